using UnityEngine;
using System.Collections;

// ---- Changes the background music as a game goes from play to a finished task and back ----
public class BgmusicChange : Singleton<BgmusicChange> {
	public AudioClip GamePlayMusic, GoodJobMusic, TaskCompleteMusic;

	public IEnumerator GoodJobBgMusic (){
		return ChangeMusic (GoodJobMusic);
	}

	public IEnumerator TaskComplete23 (){
		return ChangeMusic (TaskCompleteMusic);
	}

	public IEnumerator StartPlayAgain (){
		return ChangeMusic (GamePlayMusic);
	}

	private IEnumerator ChangeMusic (AudioClip music){
		if (Singleton<AudioManager>.Instance.isSoundEnabled) {
			GetComponent<AudioSource> ().clip = music;
			GetComponent<AudioSource> ().loop = true;
			GetComponent<AudioSource> ().Play ();
		}
		yield break;
	}
}
