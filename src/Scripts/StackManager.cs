using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

// ---- The stack of screens under the UI root: the top one is the one in use ----
public class StackManager : Singleton<StackManager> {
	private List<GameObject> Screens = new List<GameObject> ();

	// ---- makes a copy of a prefab under the UI root, named after its resource; isRespawn marks a
	// second copy of the same kind (a replay, the second of a pair) and is made the same way ----
	public GameObject SpawnPrefabFromResources (string path, bool isRespawn = false){
		GameObject prefab = Resources.Load (path, typeof(GameObject)) as GameObject;
		GameObject spawned = Instantiate (prefab, transform) as GameObject;
		spawned.name = prefab.name;
		return spawned;
	}

	public GameObject SpawnUIScreen (string screenName, bool hidePrevious, bool pushOnStack){
		if (hidePrevious && Screens.Count > 0) {
			PeekScreen ().SetActive (false);
		}
		GameObject screen = SpawnPrefabFromResources ("Prefabs/UIScreens/" + screenName);
		if (pushOnStack) {
			Screens.Add (screen);
		}
		return screen;
	}

	public GameObject PeekScreen (){
		return Screens [Screens.Count - 1];
	}

	// ---- takes the top screen off; a game screen closes its game first ----
	public void OnBackButtonPressed (bool showPrevious){
		if (Screens.Count < 2) {
			return;
		}
		GameObject screen = PeekScreen ();
		Screens.Remove (screen);
		if (showPrevious) {
			PeekScreen ().SetActive (true);
		}
		StartCoroutine (CloseScreen (screen));
	}

	private IEnumerator CloseScreen (GameObject screen){
		foreach (MonoBehaviour script in screen.GetComponents<MonoBehaviour> ()) {
			MethodInfo onClose = script.GetType ().GetMethod ("OnClose");
			if (onClose != null && onClose.ReturnType == typeof(IEnumerator)) {
				yield return onClose.Invoke (script, null);
			}
		}
		Destroy (screen);
	}
}
