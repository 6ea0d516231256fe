/*
 * Runs a timed celebration when this object wakes. Awake plays an intro sound and switches the
 * background music. The Start coroutine then raises the banner canvas, starts character
 * animations, plays a voice, loops a firework sound and spawns a firework burst, and about 2.7
 * seconds in it slides the next button into view.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class goodjob : MonoBehaviour {
	public AudioClip BeforeGoodJobSound;
	public AudioClip GoodJobVoice;
	public AudioClip FireWork;
	private void Awake()
	{
		StartCoroutine(PlayClip(BeforeGoodJobSound));
		StartCoroutine(Singleton<BgmusicChange>.Instance.GoodJobBgMusic());
	}
	private IEnumerator Start()
	{
		// Sorting order stays 7 for the first 2.2 seconds (1.3 + 0.9), then drops to 2.
		transform.Find("good_job").GetComponent<Canvas>().sortingOrder=7;
		StartCoroutine( Singleton<LionSpine_GamePlay>.Instance.GoodJobAnimation());	
		yield return new WaitForSeconds(1.3f);			
		StartCoroutine(PlayClip(GoodJobVoice));
		yield return new WaitForSeconds(0.9f);;		
		transform.Find("good_job").GetComponent<Canvas>().sortingOrder=2;		
		StartCoroutine(RabbitRunning.instance.GoodJobDance());
		StartCoroutine(PlayClip1(FireWork));
		Transform blastParticles = ParticleSpawner.ParticlePool.Spawn("blast_color_fireworks");
		blastParticles.SetParent(transform);
		// The burst is parented to this object and placed 333 units below its anchor.
		blastParticles.GetComponent<RectTransform>().anchoredPosition3D = new Vector2(0, -333f);
		blastParticles.GetComponent<RectTransform>().localScale = new Vector3(1f, 1.47f, 1f);		
		yield return new WaitForSeconds(0.5f);
		transform.parent.Find("GamePlayClose/NextButton").transform.DOLocalMoveY(-265f, 0.2f, true).SetEase(Ease.Linear);
	}

	/// <summary>
	/// With Delay left at 0, the clip plays in the same frame the coroutine starts; nothing plays
	/// when sound is disabled.
	/// </summary>
	IEnumerator PlayClip( AudioClip CurrentClip ,float Delay = 0 ){
		if (Singleton<AudioManager>.Instance.isSoundEnabled) {
			if (Delay != 0) {
                    yield return new WaitForSeconds (Delay);
                    GetComponent<AudioSource> ().PlayOneShot (CurrentClip);
			} else { 
                    GetComponent<AudioSource> ().PlayOneShot (CurrentClip);
			}
		}
	}
	/// <summary>
	/// Unlike PlayClip, this sets the clip on the source and loops it rather than using
	/// PlayOneShot.
	/// </summary>
	IEnumerator PlayClip1( AudioClip CurrentClip){
		yield return new WaitForSeconds (0);
		if (Singleton<AudioManager>.Instance.isSoundEnabled) {
			GetComponent<AudioSource> ().clip = CurrentClip;
			GetComponent<AudioSource> ().Play ();
			GetComponent<AudioSource> ().loop = true;
		}
	}
}	
