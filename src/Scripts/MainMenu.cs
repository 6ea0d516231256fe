/*
 * Sets which of the eight mode buttons on the main screen are active, using the ConstantData flags
 * once in Start, and plays voice clips on this object's AudioSource. CheckVisibility takes its
 * flags by position in field order, so a caller that passes them in another order shows the wrong
 * buttons.
 */
using UnityEngine;
using System.Collections;

// ---- The main screen: its game mode buttons and its voice ----
public class MainMenu : Singleton<MainMenu> {
	public GameObject MatchMode, MinMaxMode, AddPuzzleMode, AddLearningMode, AddExamMode, SubPuzzleMode, SubLearningMode, SubExamMode;

	void Start (){
		CheckVisibility (ConstantData.isMatchModeVisible, ConstantData.isMinMaxModeVisible, ConstantData.isAddPuzzleModeVisible,
			ConstantData.isAddLearningModeVisible, ConstantData.isAddExamModeVisible, ConstantData.isSubPuzzleModeVisible, ConstantData.isSubLearningModeVisible, ConstantData.isSubExamModeVisible);
	}

	// ---- shows the game modes that are visible and hides the others ----
	public void CheckVisibility (bool isMatch, bool isMinMax, bool isAddPuzzle, bool isAddLearning, bool isAddExam, bool isSubPuzzle, bool isSubLearning, bool isSubExam){
		MatchMode.SetActive (isMatch);
		MinMaxMode.SetActive (isMinMax);
		AddPuzzleMode.SetActive (isAddPuzzle);
		AddLearningMode.SetActive (isAddLearning);
		AddExamMode.SetActive (isAddExam);
		SubPuzzleMode.SetActive (isSubPuzzle);
		SubLearningMode.SetActive (isSubLearning);
		SubExamMode.SetActive (isSubExam);
	}

	public IEnumerator PlayClip (AudioClip CurrentClip, float Delay = 0){
		if (Singleton<AudioManager>.Instance.isSoundEnabled) {
			// Sound is checked before the wait. If sound is off at the start, nothing plays and no
			// delay is spent, but turning sound off during the delay does not stop the clip.
			yield return new WaitForSeconds (Delay);
			GetComponent<AudioSource> ().PlayOneShot (CurrentClip);
		}
	}
}
