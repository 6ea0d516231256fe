using UnityEngine;
using System.Collections;

// ---- The rabbit beside the lion in the games: it comes in with a question and cheers a right answer ----
public class Rabbit_Gameplay : MonoBehaviour {
	public static Rabbit_Gameplay instance;
	private Spine.Unity.SkeletonAnimation RabbitSkeletonAnimation;

	void Awake (){
		instance = this;
		RabbitSkeletonAnimation = GetComponent<Spine.Unity.SkeletonAnimation> ();
	}

	public IEnumerator RabbitEntry (float delay = 0f){
		yield return new WaitForSeconds (delay);
		RabbitSkeletonAnimation.state.ClearTracks ();
		RabbitSkeletonAnimation.state.SetAnimation (0, "Entry", false);
	}

	public void OnRightMatch (){
		RabbitSkeletonAnimation.state.ClearTracks ();
		RabbitSkeletonAnimation.state.SetAnimation (0, "Happy_Jumping", false);
	}
}
