/*
 * Closes this panel through the screen stack and, whenever it is disabled, resets the
 * why-its-free-bg animators on the settings and more-apps screens to Normal.
 */
using UnityEngine;

public class whyitsfree : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}

	// Update is called once per frame
	void Update () {
		
	}

	public void OnClose(){
		if(InputController.canInput){
			// Passes false to the back handler and does not lock input afterwards.
			Singleton<StackManager>.Instance.OnBackButtonPressed (false);
			Singleton<AudioManager>.Instance.PlayButtonClickSound ();
		}
	}
	private void OnDisable(){
		if(transform.parent.Find("SettingScreen/Setting_Content/WhyItsParent/why-its-free-bg")){
			Debug.Log("On Disable==");
			transform.parent.Find("SettingScreen/Setting_Content/WhyItsParent/why-its-free-bg").GetComponent<Animator>().SetTrigger("Normal");
		}

		if(transform.parent.Find("MoreApps/MainPanel/WhyItsParent/why-its-free-bg")){
			transform.parent.Find("MoreApps/MainPanel/WhyItsParent/why-its-free-bg").GetComponent<Animator>().SetTrigger("Normal");
		}
	}
}
