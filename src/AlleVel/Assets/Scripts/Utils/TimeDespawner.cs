/*
 * Counts LifeTime seconds down from Start, then hands this object to the prefab manager's Despawn.
 */
using UnityEngine;

public class TimeDespawner : MonoBehaviour
{
	public float LifeTime = 5;
	
	float LifeTimeDelay;
		
	void Start()
	{
		LifeTimeDelay = LifeTime;
	}
	
	void Update()
	{
		LifeTimeDelay -= Time.deltaTime;
		if(LifeTimeDelay <= 0)
			Global.PrefabMgr.Despawn(gameObject);
	}
}
