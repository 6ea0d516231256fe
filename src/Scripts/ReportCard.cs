/*
 * Shows the saved results in GameDataManager's report XML as a list of rows, filtered to addition
 * or subtraction records by their SubModeName attribute. Start restores the last chosen tab from
 * PlayerPrefs, overrides it when only one kind of record exists, then has SetReportcardData build
 * the rows. The selection methods clear the rows, save the new choice and rebuild;
 * DeleteAllReportData removes the current kind from the XML, saves and rebuilds. TypeOfselection
 * is the filter that every rebuild and delete reads.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Xml.Linq;
using System.Linq;


public class ReportCard : Singleton<ReportCard> {
	XElement[] PuzzleArray;
	public GameObject AddObject,SubObject,DeleteButton;
	public GameObject ReportcardContent,NoReportCard,Titlebar;
	string TypeOfselection;

	void Start (){
		TypeOfselection = "Add";
		// A stored empty string is ignored and the filter stays "Add"; any other stored value is
		// used as is, and one other than Add or Sub leaves both tab objects untouched.
		if(PlayerPrefs.GetString ("ReportcardSelectionType", "Add") != string.Empty){
			TypeOfselection = PlayerPrefs.GetString ("ReportcardSelectionType", "Add");
		}

		if (TypeOfselection == "Add" ) {
			AddObject.SetActive (true);
			SubObject.SetActive (false);
		} else if (TypeOfselection == "Sub") {
			AddObject.SetActive (false);
			SubObject.SetActive (true);
		}

		// Only MathsData elements directly under the root are counted, and each is expected to
		// carry a SubModeName attribute, since .Value is read directly.
		var innerDocElements = (from o in Singleton<GameDataManager>.Instance.xDocReport.Root.Elements("MathsData") select o).ToList();

		int subCount = 0, addCount = 0;
		subCount =innerDocElements.Count(o => o.Attribute("SubModeName").Value == "Sub" );
		addCount =innerDocElements.Count(o => o.Attribute("SubModeName").Value == "Add" );
		// If one kind has no records, the other tab is forced without saving it: with 4 Add and 0
		// Sub records, a saved "Sub" still opens on Add. With no records at all, Add wins.
		if (subCount == 0) {
			AddObject.SetActive (true);
			SubObject.SetActive (false);
			TypeOfselection = "Add";
		} else if(addCount == 0){
			AddObject.SetActive (false);
			SubObject.SetActive (true);
			TypeOfselection = "Sub";
		}
		SetReportcardData ();
	}

	private void SetReportcardData(){
		// The root element must be named Resources and have child nodes; matching rows are then
		// taken from all descendants, not only direct children.
		if(Singleton<GameDataManager>.Instance.xDocReport.Element("Resources").Nodes().Count() != 0){
			PuzzleArray = (from weapon in Singleton<GameDataManager>.Instance.xDocReport.Element("Resources").Descendants("MathsData")
				where (string)weapon.Attribute("SubModeName") == TypeOfselection
				select weapon).ToArray();
			if (PuzzleArray.Length != 0) {
				DeleteButton.SetActive (true);
				NoReportCard.SetActive (false);
				Titlebar.SetActive (true);
				// Height grows 100 units per record, e.g. 5 records give 840 by 500.
				ReportcardContent.GetComponent<RectTransform> ().sizeDelta = new Vector2 (840, PuzzleArray.Length * 100);
				int index = 1;
				// Walking the array backwards gives the last matching element number 1: with three
				// records, element 2 becomes row 1 and element 0 becomes row 3.
				for (int i = PuzzleArray.Length - 1; i >= 0; i--) {
					GameObject rows = Instantiate (Resources.Load ("Prefabs/DataRow", typeof(GameObject)) as GameObject);
					rows.transform.SetParent (ReportcardContent.transform);
					rows.GetComponent<RectTransform>().localScale = Vector3.one;
					rows.GetComponent<RectTransform> ().anchoredPosition3D = Vector3.zero;				
					rows.transform.Find ("No").GetComponent<Text> ().text = (index++).ToString ();
					rows.transform.Find ("Equation").GetComponent<Text> ().text = PuzzleArray [i].Attribute ("Equation").Value;
					rows.transform.Find ("Mode").GetComponent<Text> ().text = PuzzleArray [i].Attribute ("ModeName").Value;
					rows.transform.Find ("Retry").GetComponent<Text> ().text = PuzzleArray [i].Attribute ("Retry").Value;
					rows.transform.Find ("DateTime").GetComponent<Text> ().text = PuzzleArray [i].Attribute ("Date").Value+"\n" +PuzzleArray [i].Attribute ("time").Value;
				}
			} else {
				DeleteButton.SetActive (false);
				NoReportCard.SetActive (true);
				Titlebar.SetActive (false);
			}
		}else{
			DeleteButton.SetActive (false);
			Titlebar.SetActive (false);
			NoReportCard.SetActive (true);
		}
	}

	public void AdditionSelection(){
		// Scrolls back to the top before clearing; Destroy takes effect at the end of the frame,
		// after the new rows are added.
		ReportcardContent.GetComponent<RectTransform> ().anchoredPosition3D = new Vector2(ReportcardContent.GetComponent<RectTransform>().anchoredPosition3D.x,0);
		foreach(Transform rows in ReportcardContent.transform){
			Destroy (rows.gameObject);
		}
		Singleton<AudioManager>.Instance.PlayButtonClickSound ();
		SubObject.SetActive (false);
		AddObject.SetActive (true);
		TypeOfselection = "Add";
		PlayerPrefs.SetString ("ReportcardSelectionType", TypeOfselection);
		SetReportcardData ();
	}
	public void SubtractionSelection(){
		ReportcardContent.GetComponent<RectTransform> ().anchoredPosition3D = new Vector2(ReportcardContent.GetComponent<RectTransform>().anchoredPosition3D.x,0);
		foreach(Transform rows in ReportcardContent.transform){
			Destroy (rows.gameObject);
		}
		Singleton<AudioManager>.Instance.PlayButtonClickSound ();
		AddObject.SetActive (false);
		SubObject.SetActive (true);
		TypeOfselection = "Sub";
		PlayerPrefs.SetString ("ReportcardSelectionType", TypeOfselection);
		SetReportcardData ();
	}

	public void DeleteAllReportData(){
		// Only records of the current tab are collected, so the other kind survives; ToArray fills
		// the array before any element is removed.
		PuzzleArray = (from weapon in Singleton<GameDataManager>.Instance.xDocReport.Element("Resources").Descendants("MathsData")
			where (string)weapon.Attribute("SubModeName") == TypeOfselection
			select weapon).ToArray();

		foreach (var ele in PuzzleArray){
            ele.Remove ();
		}
		foreach (Transform row in ReportcardContent.transform) {
			Destroy (row.gameObject);
		}
		// Persists the trimmed XML, then rebuilds, which now shows the empty state for this tab.
		Singleton<GameDataManager>.Instance.SaveReportData ();
		SetReportcardData ();
	}

	public void OnDeleteButtonPress(){
		if (InputController.canInput) {
			// Blocks input for one second before spawning the DeleteReportCard screen.
			Singleton<InputController>.Instance.DisableInputForDelay (1f);
            Singleton<AudioManager>.Instance.PlayButtonClickSound ();
            Singleton<StackManager>.Instance.SpawnUIScreen ("DeleteReportCard", false, true);
        }
    }
    
	// ---- This function is call when back button is press------
	public void OnCloseButtonPressed(){
		if(InputController.canInput){
			Singleton<StackManager>.Instance.OnBackButtonPressed (true);
			Singleton<InputController>.Instance.DisableInputForDelay (0.5f);
			Singleton<AudioManager>.Instance.PlayButtonClickSound ();
		}
	}

	private void OnDisable(){
		// Resets the why-its-free-bg animators on sibling screens to Normal, skipping any that is
		// not found.
		if(transform.parent.Find("SettingScreen/Setting_Content/WhyItsParent/why-its-free-bg")){
			transform.parent.Find("SettingScreen/Setting_Content/WhyItsParent/why-its-free-bg").GetComponent<Animator>().SetTrigger("Normal");
		}

		if(transform.parent.Find("MoreApps/MainPanel/WhyItsParent/why-its-free-bg")){
			transform.parent.Find("MoreApps/MainPanel/WhyItsParent/why-its-free-bg").GetComponent<Animator>().SetTrigger("Normal");
		}
	}
}
