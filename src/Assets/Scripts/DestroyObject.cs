/*
 * After Delay seconds, despawns an enabled object into the shared particle pool or destroys it.
 */
using UnityEngine;
using System.Collections;

public class DestroyObject : MonoBehaviour {
	public float Delay;
	public bool despawn = true;	
	

	private void OnEnable()
	{
		// Stopping first means re-enabling a pooled object restarts a single timer.
		StopCoroutine("DespawnObject");
		StartCoroutine("DespawnObject");
	}
	
	IEnumerator DespawnObject()
	{
		if (transform != null && transform.gameObject != null) {
			yield return new WaitForSeconds (Delay);
			
			if (despawn) {
				ParticleSpawner.ParticlePool.Despawn (transform, 0);

				transform.SetParent (ParticleSpawner.PartiplePoolRoot);
			} else {
				Destroy (gameObject);
			}
		}
	}
}
