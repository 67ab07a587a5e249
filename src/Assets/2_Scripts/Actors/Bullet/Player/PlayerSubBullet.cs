/*
 * Bomb shot that flies straight and explodes on its first contact with a non-ignored tag or when
 * DestroyTime runs out; Explosion spawns BombVisual, fills in its SplashDamageBullet settings for
 * the chosen pattern, shows the hit particle and despawns the shot.
 */
using UnityEngine;

public class BombPlayerSubBullet : PlayerSubBullet {
	
	public GameObject BombVisual;
	bool isAreadyExplosion = false;
	public float DestroyTime = 1f;
	
	public SplashDamageCheckPatern checkImpactType;
	public int damagePlus = 0;
	
	void Start () {
		base.Start();
	}

	public override void Move(){
		// DestroyTime is counted down in place, so it holds the time left rather than the setting.
		DestroyTime = DestroyTime - Time.smoothDeltaTime;
		if(DestroyTime < 0)
		{
			Explosion();
		}
		Vector3 pos = gameObject.transform.position;
		pos += forwardVec * speed * Time.smoothDeltaTime;
		gameObject.transform.position = pos;
		
	}
	
	protected override void OnTriggerEnter(Collider other)
	{
		// Tags in ignoreCollisionTags from the base class never set off an explosion.
		foreach(string collObjTag in ignoreCollisionTags)
		{
			if(other.gameObject.CompareTag(collObjTag))
			{
				return;
			}
		}
		// The flag stops a second trigger contact from exploding again.
		if(isAreadyExplosion == false){
			
			Explosion();
			isAreadyExplosion = true;
		}
	}
	
	void Explosion(){
		if(BombVisual != null)
		{
			GameObject BombV = Global.PrefabMgr.EnemySpawn (BombVisual.transform);
			BombV.transform.position = gameObject.transform.position;
			SplashDamageBullet splashBomb = BombV.GetComponent<SplashDamageBullet>();
			if(null != splashBomb){
				splashBomb.addDamage = damagePlus;
				switch(checkImpactType)
				{
				// Enemy-tag pattern: attackDamage is the damage, over a 1000 radius.
				case SplashDamageCheckPatern.PATERN_ENEMYTAG:
					splashBomb.splashPatern = SplashDamageCheckPatern.PATERN_ENEMYTAG;
					splashBomb.damageType = SplashDamageType.DAMAGE_TYPE_TEST;
					splashBomb.splashDamage = attackDamage;
					splashBomb.splashRadius = 1000.0f;
					splashBomb.irregularity = 0.1f;
					splashBomb.minDistance = 0.2f;
					splashBomb.range = 2.0f;
					splashBomb.explosionForce = 2.0f;
					break;
				case SplashDamageCheckPatern.PATERN_TEST:
					// Test pattern: damage is fixed at 80 and attackDamage is used as the radius.
					splashBomb.splashPatern = SplashDamageCheckPatern.PATERN_TEST;
					splashBomb.damageType = SplashDamageType.DAMAGE_TYPE_TEST;
					splashBomb.splashDamage = 80;
					splashBomb.splashRadius = attackDamage;
					splashBomb.irregularity = 0.1f;
					splashBomb.minDistance = 0.2f;
					splashBomb.range = 2.0f;
					splashBomb.explosionForce = 2.0f;
					break;
				case SplashDamageCheckPatern.PATERN_DEFAULT:
					// Default pattern leaves splashRadius as the prefab has it.
					splashBomb.splashPatern = SplashDamageCheckPatern.PATERN_DEFAULT;
					splashBomb.damageType = SplashDamageType.DAMAGE_TYPE_TEST;
					splashBomb.splashDamage = attackDamage;
					splashBomb.irregularity = 0.1f;
					splashBomb.minDistance = 0.2f;
					splashBomb.range = 2.0f;
					splashBomb.explosionForce = 2.0f;
					break;
				default:
					// Any other pattern returns here, so no hit particle is shown and the shot is
					// not despawned.
					return;
				}
			}
		}
		if(bulletHitParticle != null)
		{
			GameObject destroyEffectObj = Global.PrefabMgr.EnemySpawn (this.bulletHitParticle.transform);
			destroyEffectObj.transform.position = gameObject.transform.position;
			Destroy(destroyEffectObj, 0.5f);
		}
		Global.PrefabMgr.EnemyDespawn (gameObject);
	}
}
