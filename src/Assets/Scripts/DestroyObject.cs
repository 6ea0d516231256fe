using UnityEngine;
using System.Collections;

public class DestroyObject : MonoBehaviour {
	public float Delay;
	public bool despawn = true;	
	

	private void OnEnable()
	{
		StopCoroutine("DespawnObject");
		StartCoroutine("DespawnObject");
	}
	
	IEnumerator DespawnObject()
	{
		if (transform != null && transform.gameObject != null) {
			yield return new WaitForSeconds (Delay);
			
			if (despawn) {
				ParticleSpawner.ParticlePool.Despawn (transform, Delay);

				transform.SetParent (ParticleSpawner.PartiplePoolRoot);
			} else {
				yield return new WaitForSeconds (Delay);
				
				Destroy (gameObject);
			}
		}
	}
}
