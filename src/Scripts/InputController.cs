using UnityEngine;

// ---- Lets the player's touches through, or holds them back for a while ----
public class InputController : Singleton<InputController> {
	public static bool canInput = true;

	public void DisableInput (){
		CancelInvoke ("EnableInput");
		canInput = false;
	}

	public void EnableInput (){
		CancelInvoke ("EnableInput");
		canInput = true;
	}

	public void DisableInputForDelay (float delay){
		DisableInput ();
		Invoke ("EnableInput", delay);
	}
}
