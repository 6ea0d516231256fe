/*
 * Exposes its transform as pool root in Awake, then fetches the "ParticleSpawn" pool in Start.
 */
using UnityEngine;
using PathologicalGames;

public class ParticleSpawner : MonoBehaviour {
	public static SpawnPool ParticlePool;
	public static Transform PartiplePoolRoot;

	void Awake () {
		PartiplePoolRoot = transform;
	}
	
	void Start () {
		ParticlePool = PathologicalGames.PoolManager.Pools ["ParticleSpawn"];
	}
}
