/*
 * Player main laser that deals its set damage spread over frames: InitMainLaserBullet records the
 * DamageInfo damage and the tick interval and swaps in a visual prefab for the weapon's parts
 * level, and each Update rewrites DamageInfo.damage to the share of one tick that the current
 * frame covers.
 */
using UnityEngine;

public class PlayerLaserMainBullet : MonoBehaviour {

	BoxCollider mainLaserCollider = null;
	DamageInfo damageInfo = null;
	QDataUpGradeWeapon weaponInfo = null;
	
	float tickTimer;
	float tickDuration;
	float remainTick;
	
	public GameObject[] mLauncherVisual;
	public GameObject[] SLauncherVisual;

	int BulletDamage = 0;
	float damageRevision = 0f;

	// Use this for initialization
	void Start () {
		damageInfo = GetComponent<DamageInfo>();
	}
	
	// Update is called once per frame
	void Update () {
		DamageRevision();
	}

	public void InitMainLaserBullet( QDataUpGradeWeapon mWeaponInfo, float TickInterval
	                                 , Weapon.WEAPON_ATTACK_TYPE WeaponAttackType){
		mainLaserCollider = gameObject.GetComponent<BoxCollider>();
		weaponInfo = mWeaponInfo;
		if(null == damageInfo){
			damageInfo = GetComponent<DamageInfo>();
		}
		if(damageInfo != null){
			// Kept apart from damageInfo.damage because DamageRevision overwrites that value every
			// frame.
			BulletDamage = damageInfo.damage;
		}
		ChangeBulletVisualLevel(WeaponAttackType);
		tickTimer = TickInterval;
		tickDuration = tickTimer;
		remainTick = tickTimer;
	}

	void ChangeBulletVisualLevel(Weapon.WEAPON_ATTACK_TYPE WeaponAttackType){
		switch(WeaponAttackType){
		case Weapon.WEAPON_ATTACK_TYPE.Normal:
			// Attack types other than Normal and Super leave the visual as it is.
			if(weaponInfo != null) VisualChange(weaponInfo.PartsLevel, mLauncherVisual);
			break;
		case Weapon.WEAPON_ATTACK_TYPE.Super:
			if(weaponInfo != null) VisualChange(weaponInfo.PartsLevel, SLauncherVisual);
			break;
		}

	}

	void VisualChange(int level, GameObject[] bullet){
		for(int i = 0; i < transform.childCount; i++){
			Transform child = transform.GetChild(i);
			if(null == child)
				continue;
			Destroy(child.gameObject);
		}
		// Levels count from 1 and clamp to the last entry: with three visuals, level 1 picks index
		// 0 and level 5 picks index 2.
		level = level >= bullet.Length ? bullet.Length - 1: level - 1;
		if(bullet[level] != null){
			GameObject laserVisual = Global.PrefabMgr.EnemySpawn(bullet[level].transform);
			laserVisual.transform.position = new Vector3(0,0,0);
			laserVisual.transform.parent = transform;
			laserVisual.transform.localPosition = new Vector3(0,-1,0);
			laserVisual.transform.localEulerAngles = new Vector3(0,0,0);
		}
	}

	void OnSpawned(){
	}

	void colliderEnable(){
		mainLaserCollider.enabled = (mainLaserCollider.enabled == true)? false: true;
	}

	void DamageRevision(){
		// E.g. BulletDamage 100, interval 0.5 and a 0.0167 frame give 0.0334, so damage becomes 3
		// after the int cast truncates.
		damageRevision = (Time.smoothDeltaTime/remainTick);

		if(damageInfo != null)
		{
			damageInfo.damage = (int)(damageRevision * BulletDamage);
		}
	}
}
