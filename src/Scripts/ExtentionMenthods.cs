using UnityEngine;

public static class ExtentionMenthods {
	// ---- puts a spawned object at the centre of its new parent, at its own size ----
	public static void ResetRectTransform (this GameObject obj){
		obj.GetComponent<RectTransform> ().localScale = Vector3.one;
		obj.GetComponent<RectTransform> ().anchoredPosition3D = Vector3.zero;
	}
}
