/*
 * Fires a fan of bullets over vulcanTime, turning the spawner about y between shots. Init derives
 * the start angle, the per-step turn and the total shot count. Update fires whenever the countdown
 * reaches zero. Shot spawns one bullet along the current facing and fills its MissileBullet and
 * DamageInfo. After the last shot it despawns the spawner.
 */
using UnityEngine;


public class SubVulcanSpawner : MonoBehaviour
{
	public GameObject normalBullet;
	public GameObject bossBullet;
	private float shootingDelay; 
	public float default_end_Angle;
	public float vulcanTime;
	public bool right = false;
	float currShootingTime;
	float creationCurveAngle;
	public int splashDamage;
	
	public float Utility_bullet_A;
	public SUB_TYPE subWeaponType;
	public float CommandChargeAmount;	// 총알이 적중하면 채워지는 폭탄 게이지 양
	
	int totalBulletCount;
	int shotCount;
	
	private float endAngle = 30f;
	private float rotationAngle = 5f;
	public int bulletCount = 8;
	public float defaultAngle = 30f;
	public float totalCalcSpeed = 300f;
	public int subInterval = 1;

	void Start()
	{
		OnSpawned();
	}
	
	string bulletStr;
	public void SetBullet(string bulletStr) {
		this.bulletStr = bulletStr;
	}

	private void Init() {
		if (true != right) {
			endAngle = defaultAngle;
			// The left side sweeps from defaultAngle to default_end_Angle in bulletCount-1 equal
			// steps, e.g. 30 to 90 with 7 bullets gives 10 degrees; the right side mirrors this
			// from 360 - defaultAngle, turning the other way.
			rotationAngle = (default_end_Angle - endAngle) / (bulletCount-1);
		} else {
			endAngle = 360.0f - defaultAngle;
			rotationAngle = -(default_end_Angle - defaultAngle) / (bulletCount-1);
		}
		// 최소 값 보정
		if (subInterval <= 0) subInterval = 1;
		
		// Each direction is fired subInterval times, e.g. 8 bullets × 2 = 16 shots, spread evenly
		// over vulcanTime.
		shotCount = bulletCount * subInterval;
		
		shootingDelay = vulcanTime / shotCount;
	}
	
	
	// Update is called once per frame
	void Update ()
	{
		currShootingTime -= Time.deltaTime;
		if (0 >= currShootingTime)
		{
			Shot();
		}
	}
	
	void OnSpawned()
	{
		Init();
		
		currShootingTime = 0;
		creationCurveAngle = endAngle;
		totalBulletCount = 0;
		// Resetting to identity before turning to endAngle makes every spawn start its sweep from
		// the same facing.
		transform.rotation = Quaternion.identity;
		transform.Rotate(new Vector3(0, 1, 0) * endAngle);
	}
	
	public Transform CheckSubType() {
		if (this.subWeaponType == SUB_TYPE.Phantom) {
			return this.normalBullet.transform;
		} else if (this.subWeaponType == SUB_TYPE.Phantom2) {
			return this.bossBullet.transform;
		} else {
			Debug.LogWarning("incorrect Phantom SUB_TYPE ");
			return this.normalBullet.transform;
		}
	}
	
	void Shot ()
	{
		// 총알 생성
		Transform bulletPrefab = CheckSubType();
		var fxSprite = bulletPrefab.gameObject.transform.FindChild ("Sub_BeamBullet_fx").GetComponent<tk2dSprite> ();
		if (fxSprite)
		{
			var fxImageName = bulletStr;
			fxSprite.spriteId = fxSprite.GetSpriteIdByName (fxImageName);
		}
		
		if (null == bulletPrefab)
		{
			Object.Destroy (gameObject);
			return;
		}
		
		GameObject bullet = Global.PrefabMgr.EnemySpawn (bulletPrefab);
		if (null != bullet)
		{
			bullet.transform.position = transform.position;
			bullet.transform.rotation = transform.rotation;	
			
			MissileBullet comp;
			comp = bullet.GetComponent<MissileBullet>();
			if (null != comp)
			{
				comp.forwardVec = transform.forward;
				comp.speed = totalCalcSpeed;	
			}
			
			DamageInfo damageInfo;
			damageInfo = bullet.GetComponent<DamageInfo>();
			if (null != damageInfo)
			{
				damageInfo.damage = splashDamage;
				damageInfo.physicsPower = Utility_bullet_A;
				damageInfo.chargeAmount = CommandChargeAmount;
			}
		}
		
		// 인터벌이상 쏘면 초기화하기
		totalBulletCount ++;

		if (totalBulletCount >= shotCount)
		{
			Global.PrefabMgr.EnemyDespawn(gameObject);
			return;
		}
		currShootingTime = shootingDelay;
		
		// The spawner turns only after every subInterval-th shot, so each direction gets
		// subInterval bullets.
		int consumeValue = totalBulletCount % subInterval;
		if(consumeValue == 0)
		{
			transform.Rotate(new Vector3(0, 1, 0) * rotationAngle);
			creationCurveAngle += rotationAngle;
		}
	}
}
