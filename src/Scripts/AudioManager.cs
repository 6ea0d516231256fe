/*
 * Plays the button click on this object's AudioSource, but only while sound is enabled.
 */
using UnityEngine;

public class AudioManager : Singleton<AudioManager> {
	public bool isSoundEnabled = true;
	public AudioClip ButtonClickSound;

	public void PlayButtonClickSound (){
		if (isSoundEnabled) {
			GetComponent<AudioSource> ().PlayOneShot (ButtonClickSound);
		}
	}
}
