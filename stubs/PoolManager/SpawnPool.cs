// Stand-in for the PoolManager plug-in's SpawnPool (Path-o-logical Games), written for this project.
// Spawn instantiates the prefab, or reuses a despawned instance of the same prefab and reactivates it;
// Despawn deactivates an instance and keeps it for reuse. Both broadcast OnSpawned / OnDespawned to
// the instance, as PoolManager does. Instances are kept under the pool's transform (its group).
using System.Collections.Generic;
using UnityEngine;

public class SpawnPool : MonoBehaviour
{
	public string poolName = "";

	sealed class PrefabPool
	{
		public readonly List<Transform> spawned = new List<Transform>();
		public readonly List<Transform> despawned = new List<Transform>();
		public int total;
	}

	readonly Dictionary<Transform, PrefabPool> pools = new Dictionary<Transform, PrefabPool>(ReferenceEqualityComparer.Instance);
	readonly Dictionary<Transform, PrefabPool> owners = new Dictionary<Transform, PrefabPool>(ReferenceEqualityComparer.Instance);

	public Transform group { get { return transform; } }

	public Transform Spawn(Transform prefab) { return Spawn(prefab, Vector3.zero, Quaternion.identity); }

	public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
	{
		PrefabPool pool;
		if (!pools.TryGetValue(prefab, out pool)) pools[prefab] = pool = new PrefabPool();
		Prune(pool);
		Transform inst;
		if (pool.despawned.Count > 0)
		{
			inst = pool.despawned[0];
			pool.despawned.RemoveAt(0);
			inst.position = pos;
			inst.rotation = rot;
			inst.gameObject.SetActive(true);
		}
		else
		{
			inst = ((GameObject)Instantiate(prefab.gameObject, pos, rot)).transform;
			inst.name += (++pool.total).ToString("000");
			owners[inst] = pool;
			inst.gameObject.SetActive(true);
		}
		pool.spawned.Add(inst);
		if (inst.parent != group) inst.parent = group;
		inst.gameObject.BroadcastMessage("OnSpawned", SendMessageOptions.DontRequireReceiver);
		return inst;
	}

	// Instances destroyed from outside are forgotten.
	void Prune(PrefabPool pool)
	{
		foreach (var list in new[] { pool.spawned, pool.despawned })
			foreach (var t in list.ToArray())
				if (t == null) { list.Remove(t); owners.Remove(t); }
	}

	public bool IsSpawned(Transform instance)
	{
		PrefabPool pool;
		return instance != null && owners.TryGetValue(instance, out pool) && pool.spawned.Contains(instance);
	}

	public void Despawn(Transform instance)
	{
		PrefabPool pool;
		if (instance == null || !owners.TryGetValue(instance, out pool) || !pool.spawned.Contains(instance))
		{
			Debug.LogError("SpawnPool " + poolName + ": " + (instance == null ? "null" : instance.name) + " was not spawned by this pool");
			return;
		}
		pool.spawned.Remove(instance);
		pool.despawned.Add(instance);
		instance.gameObject.BroadcastMessage("OnDespawned", SendMessageOptions.DontRequireReceiver);
		if (instance.parent != group) instance.parent = group;
		instance.gameObject.SetActive(false);
	}
}
