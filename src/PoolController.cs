using UnityEngine;

/// <summary>
/// Spawns Resources prefabs through the PoolManager pools.
/// </summary>
public class PoolController : MSingleton<PoolController> {

	public Transform SpawnItem (string prefabPath, string poolName)
	{
		GameObject prefab = Resources.Load (prefabPath) as GameObject;
		return PoolManager.Pools [poolName].Spawn (prefab.transform);
	}
}
