/*
 * Runs a player bomb: on start it shows a charge effect on the player, plays two sounds and, after
 * bulletSpawnTime, damages every enemy once and spawns a wave particle. Update then fires
 * fireCount volleys, one per bulletSpawnTime, each spawning bulletCount pairs of homing bullets
 * shared round-robin over the enemies, and removes the bomb one second after the last volley. The
 * Player object, found once by tag, anchors every spawn.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerShiningBomb : MonoBehaviour {

	public GameObject readyChargePrefab;

	public GameObject[] attackEffects;

	public GameObject bombSpreadEffect;

	public int fireCount = 5;
	InstantBombDamage dmgCheckPatern;

	public int bulletCount = 30;
	public float bulletSpawnTime = 0.5f;

	GameObject Player;

	float bulletSpawnTimer;
	int curBulletCount;
	// Use this for initialization
	void Start () {
		InitShiningBomb();
	}

	void InitShiningBomb(){
		dmgCheckPatern = GetComponent<InstantBombDamage>();
		Player = GameObject.FindWithTag ("Player");
		bulletSpawnTimer = 0;
		curBulletCount = 0;
		SpawnChargeEffect();
		Invoke("SpawnWaveEffect", bulletSpawnTime);
		GameObject charge = QSoundMgr.instance.Play ("Sound/Sound/WhiteSoul_Bomb_1_Obj", false);
		GameObject waveEffect = QSoundMgr.instance.Play ("Sound/Sound/WhiteSoul_Bomb_2_Obj", false);
	}
	
	// Update is called once per frame
	void Update () {
		if(null == Player){
			// Losing the player ends the bomb at once, before any further volleys.
			OnDestroy();
			return;
		}

		if(curBulletCount >= fireCount) return;
		bulletSpawnTimer += Time.smoothDeltaTime;
		if(bulletSpawnTimer >= bulletSpawnTime){
			FireBullet();
			bulletSpawnTimer = 0;
			curBulletCount ++;
			if(curBulletCount >= fireCount) {
				Invoke("OnDestroy", 1.0f);
			}
		}
	}

	void FireBullet(){
		if(null != dmgCheckPatern){
			dmgCheckPatern.ClearBullet();
		}
		int enemyIndex = 0;
		GameObject[] findEnemys = GameObject.FindGameObjectsWithTag("Enemy");
		List<GameObject> enemyObjects = new List<GameObject>();
		foreach(GameObject foundEnemy in findEnemys){
			// Enemy-tagged objects that carry a BulletBase are skipped, so volleys aim only at
			// non-bullet enemies.
			if(null != foundEnemy.GetComponent<BulletBase>())
				continue;
			enemyObjects.Add(foundEnemy);
		}
		// Each pass spawns a left and a right bullet at the same enemy: bulletCount 30 with three
		// enemies gives 60 bullets aimed at 0,0,1,1,2,2,0,0 and so on.
		for(int i = 0; i < bulletCount; i++){
			bool isLeft = true;
			SpawnBullet(enemyObjects, enemyIndex, isLeft);
			isLeft = false;
			SpawnBullet(enemyObjects, enemyIndex, isLeft);
			enemyIndex = AddEnemyIndex(enemyObjects, enemyIndex);
		}
	}

	void DamageAllEnemy()
	{
		// This local DamageInfo hides the InstantBombDamage field; with none on the bomb no damage
		// is dealt.
		DamageInfo dmgCheckPatern = GetComponent<DamageInfo>();
		if (null == dmgCheckPatern) return;
		GameObject[] findEnemys = GameObject.FindGameObjectsWithTag("Enemy");
		
		foreach(GameObject foundEnemy in findEnemys){
			DamageInfo enemyDamageInfo = foundEnemy.GetComponent<DamageInfo>();
			if (null == enemyDamageInfo) continue;
			enemyDamageInfo.OnDamage(dmgCheckPatern, foundEnemy.transform.position);
			Debug.Log("shining bombDamage.damage : " + dmgCheckPatern.damage);
			Global.Util.ReceiveDamageBossHPBar(dmgCheckPatern.damage, foundEnemy);
		}
	}

	void SpawnBullet(List<GameObject> enemyObjects, int enemyIndex, bool isLeft){
		// Int Random.Range excludes its upper bound, so index covers every prefab and xFactor
		// below is 0.1 to 0.4.
		int index = UnityEngine.Random.Range(0, attackEffects.Length);
		GameObject shiningBombBullet = Global.PrefabMgr.EnemySpawn(attackEffects[index].transform);
		if(null != shiningBombBullet){
			Vector3 startPos = new Vector3();
			Vector3 firstDir = new Vector3();
			float xFactor = (float)(UnityEngine.Random.Range(1, 5) * 0.1f);
			if(isLeft){
				startPos = new Vector3(Player.transform.position.x - 50, 0, Player.transform.position.z);
				firstDir = new Vector3(-xFactor, 0, -0.5f);
			}else{
				startPos = new Vector3(Player.transform.position.x + 50, 0, Player.transform.position.z);
				firstDir = new Vector3(xFactor, 0, -0.5f);
			}
			shiningBombBullet.transform.position = startPos;
			// Parenting keeps the bullet moving with the player, and PlayerShiningBombBullet reads
			// this parent's position when it initialises.
			shiningBombBullet.transform.parent = Player.transform;
			PlayerShiningBombBullet shiningBomb = shiningBombBullet.GetComponent<PlayerShiningBombBullet>();
			int plusTickDmg = 0;
			if (Global.Player.GameInfo.CurrentMainShip != null)
			{
				// Extra tick damage is the plane's BombTicDamage plus the bomb's
				// AddBombTickDamage, or 0 with no current ship.
				plusTickDmg = Global.Player.GameInfo.CurrentMainShip.FindPlaneAbilityData.BombTicDamage + Global.Player.GameInfo.CurrentMainShip.aeBomb.BombData.AddBombTickDamage;
			}
			if(enemyObjects.Count == 0){
				if(null != shiningBomb)
					shiningBomb.InitShiningBombBullet(null, firstDir, isLeft, plusTickDmg);
				return;
			}
			if(null != shiningBomb)
				shiningBomb.InitShiningBombBullet(enemyObjects[enemyIndex], firstDir, isLeft, plusTickDmg);
		}
	}

	int AddEnemyIndex(List<GameObject> enemyObjects, int enemyIndex){
		// With zero or one enemy the index stays put; otherwise it wraps to 0 after the last
		// enemy.
		if(enemyObjects.Count == 0  || enemyObjects.Count == 1)
		{
			return enemyIndex;
		}else
		{
			enemyIndex ++;
			if(enemyIndex >= enemyObjects.Count){
				return 0;
			}else
			{
				return enemyIndex;
			}
		}
	}
	
	void SpawnChargeEffect(){
		if(Player != null){
			if(null != readyChargePrefab){
				GameObject chargeEffect = Global.PrefabMgr.EnemySpawn(readyChargePrefab.transform);
				Vector3 pos = Player.transform.position;
					chargeEffect.transform.position = new Vector3(pos.x, pos.y + 10, pos.z);
					chargeEffect.transform.parent = Player.transform;
					Destroy (chargeEffect, 2f);
			}
		}
	}
	
	void SpawnWaveEffect(){
		// Damage is dealt even if the player is gone; only the wave particle needs it.
		DamageAllEnemy();
		if(null == Player) return;
		GameObject waveEffect = Global.PrefabMgr.ParticleSpawn(bombSpreadEffect.transform);
		waveEffect.transform.position = Player.transform.position;
	}
	
	/// <summary>
	/// Called from Update and by Invoke; as a Unity message name it also runs when the object is
	/// destroyed.
	/// </summary>
	void OnDestroy(){
		GameObject.Destroy(gameObject);
	}
}
