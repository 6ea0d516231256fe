/*
 * Lets the player hide game play modes with eight toggles while stopping the last visible one from
 * being switched off. Each mode's flag lives in ConstantData and is saved to PlayerPrefs with 1
 * meaning hidden and 0 meaning visible. countOffSwitch and listOfModeWhichIsOff track how many and
 * which modes are off. When the seventh goes off, the one toggle still on becomes
 * non-interactable, and turning any mode back on unlocks them all. When the screen is disabled,
 * the final flags are passed to MainMenu.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//-------------------The script controls the visibility toggles of the game play modes----------------------------
public class VisibleMode : MonoBehaviour {
	/// <summary>
	/// Toggles pair with MatchMode, MinMaxMode, AddPuzzleMode, AddLearningMode, AddExamMode,
	/// SubPuzzleMode, SubLearningMode and SubExamMode in that order; ToggleIsOff relies on this
	/// pairing.
	/// </summary>
	public Toggle GamePlayMode1, GamePlayMode2, GamePlayMode3, GamePlayMode4, GamePlayMode5, GamePlayMode6, GamePlayMode7, GamePlayMode8;
	/// <summary>
	/// Number of modes counted as off; ToggleIsOff never raises it above 7.
	/// </summary>
	private int countOffSwitch;	
	/// <summary>
	/// Only holds the name a switched-off handler passes to ToggleIsOff.
	/// </summary>
	private string modeName = string.Empty;
	private List<string> listOfModeWhichIsOff = new List<string>();

	private void Start () {
		// Mirrors the saved flags onto the toggles and counts each hidden mode through
		// ToggleIsOff, so the off count and lock state match what was saved before any player
		// input.
		if(ConstantData.isMatchModeVisible){
			GamePlayMode1.isOn = true;
		}else{
			GamePlayMode1.isOn = false;
			ToggleIsOff ("MatchMode");
		}

		if (ConstantData.isMinMaxModeVisible) {
			GamePlayMode2.isOn = true;
		}else{
			GamePlayMode2.isOn = false;
			ToggleIsOff ("MinMaxMode");
		}

		if (ConstantData.isAddPuzzleModeVisible) {
			GamePlayMode3.isOn = true;
		}else{
			GamePlayMode3.isOn = false;
			ToggleIsOff ("AddPuzzleMode");
		}

		if (ConstantData.isAddLearningModeVisible) {
			GamePlayMode4.isOn = true;
		}else{
			GamePlayMode4.isOn = false;
			ToggleIsOff ("AddLearningMode");
		}

		if (ConstantData.isAddExamModeVisible) {
			GamePlayMode5.isOn = true;
		}else{
			GamePlayMode5.isOn = false;
			ToggleIsOff ("AddExamMode");
		}

		if (ConstantData.isSubPuzzleModeVisible) {
			GamePlayMode6.isOn = true;
		}else{
			GamePlayMode6.isOn = false;
			ToggleIsOff ("SubPuzzleMode");
		}

		if (ConstantData.isSubLearningModeVisible) {
			GamePlayMode7.isOn = true;
		}else{
			GamePlayMode7.isOn = false;
			ToggleIsOff ("SubLearningMode");
		}

		if (ConstantData.isSubExamModeVisible) {
			GamePlayMode8.isOn = true;
		}else{
			GamePlayMode8.isOn = false;
			ToggleIsOff ("SubExamMode");
		}
	} 

	/// <summary>
	/// Reports all eight flags to MainMenu, then resets the why-its-free-bg animators on sibling
	/// screens to Normal when they are found.
	/// </summary>
	private void OnDisable(){
		// check list of visible mode and sta on perticuller screen
		Singleton<MainMenu>.Instance.CheckVisibility (ConstantData.isMatchModeVisible, ConstantData.isMinMaxModeVisible, ConstantData.isAddPuzzleModeVisible, 
			ConstantData.isAddLearningModeVisible, ConstantData.isAddExamModeVisible, ConstantData.isSubPuzzleModeVisible, ConstantData.isSubLearningModeVisible, ConstantData.isSubExamModeVisible);

		if(transform.parent.Find("SettingScreen/Setting_Content/WhyItsParent/why-its-free-bg")){
			transform.parent.Find("SettingScreen/Setting_Content/WhyItsParent/why-its-free-bg").GetComponent<Animator>().SetTrigger("Normal");
		}

		if(transform.parent.Find("MoreApps/MainPanel/WhyItsParent/why-its-free-bg")){
			transform.parent.Find("MoreApps/MainPanel/WhyItsParent/why-its-free-bg").GetComponent<Animator>().SetTrigger("Normal");
		}
	}

	// -------------this function is set the gameMode of  this mats as visible ---------------
	public void GamePlayMode1Visible(Toggle Status){
		// Each press locks input for 0.2 seconds; Status is read after the toggle has already
		// changed.
		if (InputController.canInput){
			Singleton<InputController>.Instance.DisableInputForDelay(0.2f);
			Singleton<AudioManager>.Instance.PlayButtonClickSound ();	 
			// Turning a mode on lowers the count and removes its name, then unlocks every toggle,
			// since fewer than seven are off afterwards.
			if(Status.isOn){
				countOffSwitch = countOffSwitch - 1;			
				listOfModeWhichIsOff.Remove("MatchMode");
				PlayerPrefs.SetInt("isMatchModeVisible", 0); 
				ConstantData.isMatchModeVisible = true;
				IntreactAllToggle();
			} else{
				modeName = "MatchMode";
				// The hidden flag is saved only while fewer than seven are off; at seven,
				// ToggleIsOff has already locked the one toggle still on.
				if(countOffSwitch < 7){ 
					PlayerPrefs.SetInt("isMatchModeVisible", 1); 
					ConstantData.isMatchModeVisible = false;
				}		
				ToggleIsOff (modeName);
			}
		}
	}

	/// <summary>
	/// Handles MinMaxMode the same way as the MatchMode handler, under its own PlayerPrefs key.
	/// </summary>
	public void GamePlayMode2Visible(Toggle Status){
		if (InputController.canInput){
			Singleton<InputController>.Instance.DisableInputForDelay(0.2f);
			Singleton<AudioManager>.Instance.PlayButtonClickSound ();			
			if(Status.isOn){
				countOffSwitch = countOffSwitch - 1;			
				listOfModeWhichIsOff.Remove("MinMaxMode");
				PlayerPrefs.SetInt("isMinMaxModeVisible", 0);  
				ConstantData.isMinMaxModeVisible = true;
				IntreactAllToggle();
			} else{
				modeName = "MinMaxMode";
				if(countOffSwitch < 7){ 
					PlayerPrefs.SetInt("isMinMaxModeVisible", 1); 
					ConstantData.isMinMaxModeVisible = false;
				}
				ToggleIsOff (modeName);
			}
		}
	}

	/// <summary>
	/// Same pattern for AddPuzzleMode.
	/// </summary>
	public void GamePlayMode3Visible(Toggle Status){
		if (InputController.canInput){
			Singleton<InputController>.Instance.DisableInputForDelay(0.2f);
			Singleton<AudioManager>.Instance.PlayButtonClickSound ();			
			if(Status.isOn){
				countOffSwitch = countOffSwitch - 1;			
				listOfModeWhichIsOff.Remove("AddPuzzleMode");
				PlayerPrefs.SetInt("isAddPuzzleModeVisible", 0); 
				ConstantData.isAddPuzzleModeVisible = true;
				IntreactAllToggle();
			} else{
				modeName = "AddPuzzleMode";
				if(countOffSwitch < 7){ 
					PlayerPrefs.SetInt("isAddPuzzleModeVisible", 1); 
					ConstantData.isAddPuzzleModeVisible = false;
				}			
				ToggleIsOff (modeName);
			}
		}
	}

	/// <summary>
	/// Same pattern for AddLearningMode.
	/// </summary>
	public void GamePlayMode4Visible(Toggle Status){
		if (InputController.canInput){
			Singleton<InputController>.Instance.DisableInputForDelay(0.2f);
			Singleton<AudioManager>.Instance.PlayButtonClickSound ();			
			if(Status.isOn){
				countOffSwitch = countOffSwitch - 1;			
				listOfModeWhichIsOff.Remove("AddLearningMode");
				PlayerPrefs.SetInt("isAddLearningModeVisible", 0);  
				ConstantData.isAddLearningModeVisible = true;
				IntreactAllToggle();
			} else{
				modeName = "AddLearningMode";
				if(countOffSwitch < 7){ 
					PlayerPrefs.SetInt("isAddLearningModeVisible", 1); 
					ConstantData.isAddLearningModeVisible = false;
				}
				ToggleIsOff (modeName);
			}
		}
	}

	/// <summary>
	/// Same pattern for AddExamMode.
	/// </summary>
	public void GamePlayMode5Visible(Toggle Status){
		if (InputController.canInput){
			Singleton<InputController>.Instance.DisableInputForDelay(0.2f);
			Singleton<AudioManager>.Instance.PlayButtonClickSound ();			
			if(Status.isOn){
				countOffSwitch = countOffSwitch - 1;			
				listOfModeWhichIsOff.Remove("AddExamMode");
				PlayerPrefs.SetInt("isAddExamModeVisible", 0);  
				ConstantData.isAddExamModeVisible = true;
				IntreactAllToggle();
			} else{
				modeName = "AddExamMode";
				if(countOffSwitch < 7){ 
					PlayerPrefs.SetInt("isAddExamModeVisible", 1); 
					ConstantData.isAddExamModeVisible = false;
				}
				ToggleIsOff (modeName);
			}
		}
	}

	/// <summary>
	/// Same pattern for SubPuzzleMode.
	/// </summary>
	public void GamePlayMode6Visible(Toggle Status){
		if (InputController.canInput){
			Singleton<InputController>.Instance.DisableInputForDelay(0.2f);
			Singleton<AudioManager>.Instance.PlayButtonClickSound ();			
			if(Status.isOn){
				countOffSwitch = countOffSwitch - 1;			
				listOfModeWhichIsOff.Remove("SubPuzzleMode");
				PlayerPrefs.SetInt("isSubPuzzleModeVisible", 0); 
				ConstantData.isSubPuzzleModeVisible = true;
				IntreactAllToggle();
			} else{
				modeName = "SubPuzzleMode";
				if(countOffSwitch < 7){ 
					PlayerPrefs.SetInt("isSubPuzzleModeVisible", 1); 
					ConstantData.isSubPuzzleModeVisible = false;
				}				
				ToggleIsOff (modeName);
			}
		}
	}

	/// <summary>
	/// Same pattern for SubLearningMode.
	/// </summary>
	public void GamePlayMode7Visible(Toggle Status){
		if (InputController.canInput){
			Singleton<InputController>.Instance.DisableInputForDelay(0.2f);
			Singleton<AudioManager>.Instance.PlayButtonClickSound ();			
			if(Status.isOn){
				countOffSwitch = countOffSwitch - 1;			
				listOfModeWhichIsOff.Remove("SubLearningMode");
				PlayerPrefs.SetInt("isSubLearningModeVisible", 0);  
				ConstantData.isSubLearningModeVisible = true;
				IntreactAllToggle();
			} else{
				modeName = "SubLearningMode";
				if(countOffSwitch < 7){ 
					PlayerPrefs.SetInt("isSubLearningModeVisible", 1); 
					ConstantData.isSubLearningModeVisible = false;
				}			
				ToggleIsOff (modeName);
			}
		}
	}

	/// <summary>
	/// Same pattern for SubExamMode.
	/// </summary>
	public void GamePlayMode8Visible(Toggle Status){
		if (InputController.canInput){
			Singleton<InputController>.Instance.DisableInputForDelay(0.2f);
			Singleton<AudioManager>.Instance.PlayButtonClickSound ();			
			if(Status.isOn){
				countOffSwitch = countOffSwitch - 1;			
				listOfModeWhichIsOff.Remove("SubExamMode");
				PlayerPrefs.SetInt("isSubExamModeVisible", 0); 
				ConstantData.isSubExamModeVisible = true;
				IntreactAllToggle();
			} else{
				modeName = "SubExamMode";
				if(countOffSwitch < 7){ 
					PlayerPrefs.SetInt("isSubExamModeVisible", 1); 
					ConstantData.isSubExamModeVisible = false;
				}				
				ToggleIsOff (modeName);
			}
		}
	}
	// ------------This function is used to close button----------
	public void OnCloseButtonPressed(){
		// Passes false to the back handler and, unlike the mode toggles, does not lock input
		// afterwards.
		if(InputController.canInput){
			Singleton<StackManager>.Instance.OnBackButtonPressed (false);
			Singleton<AudioManager>.Instance.PlayButtonClickSound ();
		}
	}
		
	// --------------This function is switch this toggle off---------------
	private void ToggleIsOff(string modeName){
		// Counting stops at seven, so a further call adds neither to the count nor to the list.
		if(countOffSwitch < 7){
			countOffSwitch = countOffSwitch + 1;
			listOfModeWhichIsOff.Add (modeName);
			// With seven distinct names listed, exactly one of the eight is missing; the chain
			// checks in toggle order and locks the first mode not listed. Example: everything off
			// except SubExamMode falls through to GamePlayMode8.
			if(countOffSwitch == 7){
				if (!listOfModeWhichIsOff.Contains ("MatchMode")) {
					GamePlayMode1.interactable = false;
				}else if (!listOfModeWhichIsOff.Contains ("MinMaxMode")) {
					GamePlayMode2.interactable = false;
				}else if (!listOfModeWhichIsOff.Contains ("AddPuzzleMode")) {
					GamePlayMode3.interactable = false;
				}else if (!listOfModeWhichIsOff.Contains ("AddLearningMode")) {
					GamePlayMode4.interactable = false;
				}else if (!listOfModeWhichIsOff.Contains ("AddExamMode")) {
					GamePlayMode5.interactable = false;
				}else if (!listOfModeWhichIsOff.Contains ("SubPuzzleMode")) {
					GamePlayMode6.interactable = false;
				}else if (!listOfModeWhichIsOff.Contains ("SubLearningMode")) {
					GamePlayMode7.interactable = false;
				}else if (!listOfModeWhichIsOff.Contains ("SubExamMode")) {
					GamePlayMode8.interactable = false;
				}
			}
		}
	}
	/// <summary>
	/// Re-enables all eight toggles, undoing the lock set when seven were off.
	/// </summary>
	private void IntreactAllToggle(){
		GamePlayMode1.interactable = true;
		GamePlayMode2.interactable = true;
		GamePlayMode3.interactable = true;
		GamePlayMode4.interactable = true;
		GamePlayMode5.interactable = true;
		GamePlayMode6.interactable = true;
		GamePlayMode7.interactable = true;
		GamePlayMode8.interactable = true;
	}
}
