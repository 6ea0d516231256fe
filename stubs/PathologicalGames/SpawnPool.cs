// Stand-in for the PoolManager plug-in's SpawnPool and SpawnPoolsDict (not the plug-in itself), compiled
// with the game because PoolManager.cs and SpawnPool need each other. A pool keeps despawned copies of its
// prefabs and hands them out again.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public class SpawnPool : MonoBehaviour
    {
        public string poolName = "";
        public List<GameObject> prefabs = new List<GameObject>();
        readonly List<Transform> despawned = new List<Transform>();

        void Awake()
        {
            PoolManager.Pools.Add(this);
        }

        // A despawned copy of that prefab comes back, or a new one is made.
        public Transform Spawn(string prefabName)
        {
            despawned.RemoveAll(t => t == null);
            Transform instance = despawned.Find(t => t.name == prefabName);
            if (instance != null)
            {
                despawned.Remove(instance);
            }
            else
            {
                GameObject prefab = prefabs.Find(p => p.name == prefabName);
                instance = ((GameObject)Instantiate(prefab, transform)).transform;
                instance.name = prefabName;
            }
            instance.SetParent(transform, false);
            PoolManagerUtils.SetActive(instance.gameObject, true);
            return instance;
        }

        public void Despawn(Transform instance, float seconds)
        {
            StartCoroutine(DespawnAfter(instance, seconds));
        }

        IEnumerator DespawnAfter(Transform instance, float seconds)
        {
            yield return new WaitForSeconds(seconds);
            if (instance != null && !despawned.Contains(instance))
            {
                PoolManagerUtils.SetActive(instance.gameObject, false);
                despawned.Add(instance);
            }
        }
    }

    public class SpawnPoolsDict
    {
        readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

        public SpawnPool this[string poolName] { get { return pools[poolName]; } }

        public void Add(SpawnPool pool)
        {
            pools[pool.poolName] = pool;
        }
    }
}
