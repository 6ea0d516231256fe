/*
 * Moves this object to one of the listed local positions; Id counts from 1, so Id 1 uses
 * PositionOfObjects[0].
 */
using System.Collections.Generic;
using UnityEngine;

public class SetObjectivePosition : MonoBehaviour {

	public List<Vector2> PositionOfObjects;
	
	public void OnSetPosition(int Id){
		transform.GetComponent<RectTransform> ().transform.localPosition = PositionOfObjects [Id-1];
	}
	void Start () {
		
	}
	void Update () {
		
	}
}
