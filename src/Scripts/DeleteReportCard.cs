using UnityEngine;

// ---- The popup that asks before the report card's rows are deleted ----
public class DeleteReportCard : MonoBehaviour {

	public void OnYesButtonPressed (){
		if (InputController.canInput) {
			Singleton<ReportCard>.Instance.DeleteAllReportData ();
			Close ();
		}
	}

	public void OnNoButtonPressed (){
		if (InputController.canInput) {
			Close ();
		}
	}

	private void Close (){
		Singleton<StackManager>.Instance.OnBackButtonPressed (false);
		Singleton<AudioManager>.Instance.PlayButtonClickSound ();
	}
}
