/*
 * Deals one burst of area damage shortly after spawning: Start schedules SplashDamage after
 * checkImpactTime and Despawn after two seconds, and SplashDamage sends dmg, marked with the
 * player's class, to every Enemy-tagged object with a DamageInfo that CheckPosition accepts.
 */
using UnityEngine;

public class CapsuleSplashSubBullet : MonoBehaviour {
	DamageInfo dmgCheckPatern;
	public float width = 100;
	public float height = 400;
	public int dmg = 30;
	public float checkImpactTime = 0.2f;

	// Use this for initialization
	void Start () {
		dmgCheckPatern = GetComponent<DamageInfo>();
		Invoke("SplashDamage", checkImpactTime);
		Invoke ("Despawn", 2f);
	}
	
	// Update is called once per frame
	void Update () {

	}

	void SplashDamage()
	{
		GameObject[] findEnemys = GameObject.FindGameObjectsWithTag("Enemy");
		
		foreach(GameObject foundEnemy in findEnemys){
			if(!CheckPosition(foundEnemy)) continue;
			DamageInfo enemyDamageInfo = foundEnemy.GetComponent<DamageInfo>();
			if (null == enemyDamageInfo) continue;
			dmgCheckPatern.damage = dmg;
			dmgCheckPatern.hitObjWorldClass = Global.Player.GameInfo.PlayerClass;
			enemyDamageInfo.OnDamage(dmgCheckPatern);
		}
	}

	bool CheckPosition(GameObject dst){
		if (null == dst) return false;
		Vector3 bulletPos = gameObject.transform.position;
		Vector3 bulletToHeight = bulletPos;
		bulletToHeight.z += height;
		Vector3 dstPos = dst.transform.position;
		Vector3 bulletToDst = dstPos - bulletPos;
		
		// Crossing with the up axis leaves a length equal to the distance in the XZ plane, so the
		// area is a circle of radius width; an enemy 60 across and 80 ahead is at 100 and still
		// hit.
		if(Vector3.Cross(new Vector3(0,1,0),bulletToDst).magnitude > width)
		{
			return false;
		}
		
		return true;
	}
	
	void Despawn(){
		Global.PrefabMgr.EnemyDespawn(gameObject);
	}
}
