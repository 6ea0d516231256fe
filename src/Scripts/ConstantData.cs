/*
 * Holds values shared across scenes. Each of the eight game mode visibility flags is kept in
 * PlayerPrefs under a key equal to its property name, and two more fields are kept only in memory.
 * Each property goes through IsVisible or SetVisible, which store the flag inverted, so a key that
 * has never been written reads as visible.
 */
using UnityEngine;

// ---- Values the whole game shares ----
public static class ConstantData {
	// A game mode is visible unless VisibleMode has kept 1 under its key.
	public static bool isMatchModeVisible { get { return IsVisible ("isMatchModeVisible"); } set { SetVisible ("isMatchModeVisible", value); } }
	public static bool isMinMaxModeVisible { get { return IsVisible ("isMinMaxModeVisible"); } set { SetVisible ("isMinMaxModeVisible", value); } }
	public static bool isAddPuzzleModeVisible { get { return IsVisible ("isAddPuzzleModeVisible"); } set { SetVisible ("isAddPuzzleModeVisible", value); } }
	public static bool isAddLearningModeVisible { get { return IsVisible ("isAddLearningModeVisible"); } set { SetVisible ("isAddLearningModeVisible", value); } }
	public static bool isAddExamModeVisible { get { return IsVisible ("isAddExamModeVisible"); } set { SetVisible ("isAddExamModeVisible", value); } }
	public static bool isSubPuzzleModeVisible { get { return IsVisible ("isSubPuzzleModeVisible"); } set { SetVisible ("isSubPuzzleModeVisible", value); } }
	public static bool isSubLearningModeVisible { get { return IsVisible ("isSubLearningModeVisible"); } set { SetVisible ("isSubLearningModeVisible", value); } }
	public static bool isSubExamModeVisible { get { return IsVisible ("isSubExamModeVisible"); } set { SetVisible ("isSubExamModeVisible", value); } }

	/// <summary>
	/// Kept in memory only, so it reads "0-10" again on each launch until something assigns it.
	/// </summary>
	public static string NumberGenerationRange = "0-10";
	public static bool isGiftBoxPressed;

	private static bool IsVisible (string key){
		// Any stored number other than 0 counts as hidden, not only the 1 that SetVisible writes.
		return PlayerPrefs.GetInt (key, 0) == 0;
	}

	private static void SetVisible (string key, bool isVisible){
		PlayerPrefs.SetInt (key, isVisible ? 0 : 1);
	}
}
