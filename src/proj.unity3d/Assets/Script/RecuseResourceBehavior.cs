/*
 * When started, attaches a pooled drop-item effect as a child if a prefab is set, and returns it
 * to the prefab manager's pool when this object is destroyed.
 */
using UnityEngine;

public class RecuseResourceBehavior : MonoBehaviour {
	
	public GameObject dropItemEffectPrefab;
	private GameObject dropItemEffect;
	
	// Use this for initialization
	void Start () {
		if (null != this.dropItemEffectPrefab)
		{
			this.dropItemEffect = Global.PrefabMgr.EnemySpawn( dropItemEffectPrefab.transform );
			this.dropItemEffect.transform.parent = this.transform;
		}
	}
	
	void OnDestroy()
	{
		if (null != this.dropItemEffect)
		{
			Global.PrefabMgr.EnemyDespawn(this.dropItemEffect);
		}
	}
}
