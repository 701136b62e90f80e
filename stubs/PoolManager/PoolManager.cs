// Stands in for the PoolManager plug-in: named spawn pools that hand out prefab instances, reusing
// despawned ones. A pool is made the first time its name is asked for.
using System.Collections.Generic;
using UnityEngine;

public static class PoolManager
{
	public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
}

public class SpawnPoolsDict
{
	readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

	public SpawnPool this[string poolName] {
		get {
			SpawnPool pool;
			if (!pools.TryGetValue(poolName, out pool)) pools[poolName] = pool = new SpawnPool();
			return pool;
		}
	}
}

public class SpawnPool
{
	// spawned instance -> its prefab; despawned instances per prefab, waiting for reuse
	readonly Dictionary<Transform, Transform> spawned = new Dictionary<Transform, Transform>();
	readonly Dictionary<Transform, List<Transform>> despawned = new Dictionary<Transform, List<Transform>>();

	public Transform Spawn (Transform prefab) {
		List<Transform> free;
		if (!despawned.TryGetValue(prefab, out free)) despawned[prefab] = free = new List<Transform>();
		free.RemoveAll(t => t == null);	// lost with a level load
		Transform inst;
		if (free.Count > 0) {
			inst = free[free.Count - 1];
			free.RemoveAt(free.Count - 1);
			inst.parent = null;
		} else {
			inst = (Object.Instantiate(prefab.gameObject) as GameObject).transform;
		}
		spawned[inst] = prefab;
		inst.gameObject.SetActive(true);
		return inst;
	}

	// An instance that is not out of this pool (or already back) is left alone.
	public void Despawn (Transform instance) {
		Transform prefab;
		if (!spawned.TryGetValue(instance, out prefab)) return;
		spawned.Remove(instance);
		instance.gameObject.SetActive(false);
		despawned[prefab].Add(instance);
	}

	// The callers pass true; it changes nothing here.
	public void Despawn (Transform instance, bool flag) { Despawn(instance); }
}
