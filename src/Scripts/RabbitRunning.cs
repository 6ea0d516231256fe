/*
 * Drives the good job rabbit's Spine animation on track 0. GoodJobDance shows the rabbit and loops
 * Dance, and RabbitMoveAfterGoodJOb loops Running, then hides the rabbit one second later.
 */
using UnityEngine;
using System.Collections;

// ---- The rabbit that dances on the good job screen and runs off after it ----
public class RabbitRunning : MonoBehaviour {
	/// <summary>
	/// Set in Awake, so it stays null until the rabbit object has first been active.
	/// </summary>
	public static RabbitRunning instance;
	private Spine.Unity.SkeletonAnimation RabbitSkeletonAnimation;

	void Awake (){
		instance = this;
		RabbitSkeletonAnimation = GetComponent<Spine.Unity.SkeletonAnimation> ();
	}

	public IEnumerator GoodJobDance (){
		gameObject.SetActive (true);
		RabbitSkeletonAnimation.state.ClearTracks ();
		RabbitSkeletonAnimation.state.SetAnimation (0, "Dance", true);
		yield break;
	}

	public IEnumerator RabbitMoveAfterGoodJOb (){
		RabbitSkeletonAnimation.state.ClearTracks ();
		RabbitSkeletonAnimation.state.SetAnimation (0, "Running", true);
		yield return new WaitForSeconds (1f);
		HideRabbit ();
	}

	public void HideRabbit (){
		RabbitSkeletonAnimation.state.ClearTracks ();
		gameObject.SetActive (false);
	}
}
