using UnityEngine;
using System.Collections;
using DG.Tweening;

// ---- The sticker, gift and stamp screens: once slid in, they bring their game's Next button back ----
public class MotivatedScreen : MonoBehaviour {
	private IEnumerator Start()
	{
		while (transform.localPosition.x != 0)
			yield return null;
		transform.parent.Find("GamePlayClose/NextButton").transform.DOLocalMoveY(-265f, 0.2f, true).SetEase(Ease.Linear);
	}
}
