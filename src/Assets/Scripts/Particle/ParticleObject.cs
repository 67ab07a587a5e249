/*
 * Despawns a particle effect once none of its particle systems is alive or a time limit has
 * passed. Start sets the limit from the longest duration among alive systems, OnSpawned restarts
 * the timer, and Update checks both, using systemObj's children when it is set.
 */
using UnityEngine;

public class ParticleObject : MonoBehaviour
{
	public GameObject systemObj;
	float particleLifetime;
	float currentLifeTimer;

	void Start ()
	{
		ParticleSystem[] pss = gameObject.GetComponentsInChildren<ParticleSystem>();

		foreach (ParticleSystem ps in pss)
		{
			if (ps.IsAlive(true))
			{
				if (ps.duration > particleLifetime)	particleLifetime = ps.duration;
			}
		}
		// Adds one second of slack, so durations 2 and 3 give a limit of 4.
		particleLifetime++;
	}

	void OnSpawned()
	{
		currentLifeTimer = 0;
	}

	void Update()
	{
		GameObject rootgo = gameObject;
		if (systemObj != null)
		{
			rootgo = systemObj;
		}

		currentLifeTimer += Time.deltaTime;
		if (particleLifetime > currentLifeTimer)
		{
			ParticleSystem[] psArr = rootgo.GetComponentsInChildren<ParticleSystem>();
			foreach (ParticleSystem child in psArr)
			{
				if (child.IsAlive(true)) return;
			}
		}
		
		Global.PrefabMgr.EnemyDespawn(gameObject);
	}
}
