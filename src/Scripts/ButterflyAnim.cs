using UnityEngine;
using System.Collections;
using DG.Tweening;

// ---- The butterfly that flies in over a game board and about it after each move ----
public class ButterflyAnim : MonoBehaviour {

	public void GamePlayButterFly (){
		GetComponent<RectTransform> ().localScale = Vector3.one;
		GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (-1100f, 250f, 0f);
		StartCoroutine ("setVal");
	}

	IEnumerator setVal (){
		transform.DOLocalMoveY (350f, 1f);
		yield return new WaitForSeconds (1f);
		transform.DOLocalMoveX (-700f, 2f);
		transform.DOLocalMoveY (250f, 2f);
	}
}
