using UnityEngine;

// ---- Gives the one live T of the scene, found the first time it is asked for ----
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {
	private static T instance;

	public static T Instance {
		get {
			if (instance == null) {
				instance = (T)FindObjectOfType (typeof(T), true);
			}
			return instance;
		}
	}
}
