/*
 * Reacts to an enemy being hit or destroyed. Each hit spawns a throttled hit particle, starts a
 * short shader flash on the enemy's renderers and credits the player-tagged object's bomb gauge. A
 * destroying hit also credits the gauge, then DestroyShip updates kill and combo counts, spawns an
 * explosion, broadcasts MakeRewards, plays a sound, reports sweep and quick-shot data, runs the
 * kill callback and despawns the object last. Update decays the two timers that OnDamaged sets.
 */
using UnityEngine;

[AddComponentMenu("Game/Damage/EnemyDamageHandler")]
public class EnemyDamageHandler : MonoBehaviour
{
	/// <summary>
	/// Cooldown between hit particles. OnDamaged spawns only when it is zero and then resets it to
	/// 0.05 s, so at 60 fps a hit every frame spawns roughly one particle every three frames.
	/// </summary>
	private float HitParticleTimer = 0;
	public enum Hit_Particle_Type
	{
		USUAL = 0,
		ATTACK = 1,
		RED = 2,
		PURPLE = 3,
		AQUA = 4,
	}

	public bool isReward = true;

	public Renderer[] m_Renderers;

	public Hit_Particle_Type HitType;

	private float _rendererDamagedTime;

	/// <summary>
	/// USUAL and PURPLE have their own effects, while ATTACK, RED and AQUA all fall through to
	/// ShipHitFX.
	/// </summary>
	private GameObject HitParticle
	{
		get
		{
			if (HitType == Hit_Particle_Type.USUAL) { return Global.PrefabMgr.preloader.BaseGameEffect; }
			else if (HitType == Hit_Particle_Type.PURPLE) { return Global.PrefabMgr.preloader.ShipHitFieldDamgeFX; }
			else { return Global.PrefabMgr.preloader.ShipHitFX; }
		}
	}

	void Start()
	{
		_rendererDamagedTime = 0.0f;
		// An empty inspector list means every renderer on this object and its children gets the
		// flash.
		if (m_Renderers.Length == 0)
		{
			m_Renderers = GetComponentsInChildren<Renderer>();
		}
	}

	void Update()
	{
		HitParticleTimer = Mathf.Max(0, HitParticleTimer - Time.smoothDeltaTime);

		if (0 < m_Renderers.Length)
		{
			foreach (var Renderer in m_Renderers)
			{
				if (null != Renderer)
				{
					// The value is pushed before it decays, so a fresh hit reaches the shader as
					// 0.6. At 60 fps the shader then gets about 0.27 and then 0 on the next
					// frames.
					Renderer.material.SetFloat("_DamagedTime", _rendererDamagedTime);
				}
			}
		}

		// Decays twenty times faster than real time, so a value of 0.6 lasts about 0.03 s.
		_rendererDamagedTime = Mathf.Max(0, _rendererDamagedTime - Time.smoothDeltaTime * 20f);
	}

	void OnDamaged(DamageInfo.DamageResult damageResult)
	{
		if (HitParticle != null)
		{
			if (HitParticleTimer <= 0)
			{
				HitParticleTimer = 0.05f;

				Vector3 pos = damageResult.hitPosition;
				GameObject newHitParticle;
				newHitParticle = Global.PrefabMgr.ParticleSpawn(HitParticle.transform);
				if (null != newHitParticle)
				{
					newHitParticle.transform.position = Global.Util.GetHitPositionCheckLaserTypeBullet(damageResult, gameObject, false);
				}
			}
		}

		// Set even when no particle spawned, so every hit restarts the flash.
		_rendererDamagedTime = 0.6f;

		GameObject tempPlayer = GameObject.FindGameObjectWithTag("Player");
		if (tempPlayer != null)
		{
			PlayerBombInfo playerBomb = tempPlayer.GetComponent<PlayerBombInfo>();
			playerBomb.IncreaseBp(damageResult);
		}
	}

	void OnHitDestroy(DamageInfo.DamageResult damageResult)
	{
		GameObject tempPlayer = GameObject.FindGameObjectWithTag("Player");
		if (tempPlayer != null)
		{
			PlayerBombInfo playerBomb = tempPlayer.GetComponent<PlayerBombInfo>();
			playerBomb.IncreaseBp(damageResult);
		}

		DestroyShip();
	}

	protected void DestroyShip()
	{
		if (this.gameObject == null)
		{

			return;
		}


		// Enemies with isReward off skip both the kill count and the combo.
		if (isReward)
			Global.Player.GameInfo.Kill += 1;
		if (isReward)
			Global.Player.GameInfo.CurrentCombo += 1;	// 격추마다 콤보 (HUD 의 ComboUI, 정산의 kill / MaxCombo)

		Transform explodeTransform = GetComponent<Transform>();
		GameObject newParticle = Global.PrefabMgr.preloader.ShipExplodeFX;
		// RED and AQUA use their own explosions, and every other type uses ShipExplodeFX.
		if (HitType == Hit_Particle_Type.RED)
		{
			newParticle = Global.PrefabMgr.preloader.FireExdFx;
		}
		else if (HitType == Hit_Particle_Type.AQUA)
		{
			newParticle = Global.PrefabMgr.preloader.BreakExdFx;
		}
		if (null != newParticle)
		{
			GameObject newExplodeEffect;

			newExplodeEffect = Global.PrefabMgr.ParticleSpawn(newParticle.transform);
			if (null != newExplodeEffect)
			{
				newExplodeEffect.transform.position = explodeTransform.position;
				newExplodeEffect.transform.rotation = explodeTransform.rotation;
			}
		}

		// 적 사망 이펙트는 적의 위치를 posision으로 보내준다.
		if (null != newParticle)
			this.gameObject.BroadcastMessage("MakeRewards", explodeTransform.position, SendMessageOptions.DontRequireReceiver);

		// 소리
		if (Random.Range(0, 2) == 0)
		{
			// Random.Range(0, 2) on ints yields 0 or 1, so this sound and the other one each play
			// half the time.
			GameObject soundObj = QSoundMgr.instance.Play("Sound/Sound/SlaveDamage_Obj", false);
		}
		else
		{
			GameObject soundObj = QSoundMgr.instance.Play("Sound/Sound/SlaveDamage2_Obj", false);
		}

		EnemyBaseBehavior enemyBehavior = this.gameObject.GetComponent<EnemyBaseBehavior>();
		if (enemyBehavior != null)
		{
			// Sweep and quick-shot bookkeeping runs only outside boss rush, and only for enemies
			// that have EnemyBaseBehavior.
			if (!Global.Player.GameInfo.BossRushMode)
			{
				int enemyHPScore = this.gameObject.GetComponent<EnemyInfo>().m_enemyInfo.Score;
				int spawnID = enemyBehavior.GetEnemySpawnID();
				int maxCount = enemyBehavior.GetEnemyMaxCount();
				int dropDotMoney = this.gameObject.GetComponent<RewardInfo>().RecollectionScoreReward;


				// 적 소탕하기 위한 정보
				SpawnEnemyMgr.Instance._YEnemySweep.AddEnemySweepItem(spawnID, maxCount, transform.position, enemyHPScore, dropDotMoney);

				float quickShotMinTime = enemyBehavior.GetQuickShotTime();
				float appearTime = enemyBehavior.GetAppearTime();

				// A quick-shot time of zero keeps this enemy out of the quick-shot check.
				if (quickShotMinTime != 0.0f)
				{
					SpawnEnemyMgr.Instance.CheckQuickShot(quickShotMinTime, appearTime);
				}
			}
		}

		if (null != Global.Player.GameInfo.OnMonsterKill)
		{
			Global.Player.GameInfo.OnMonsterKill(this.gameObject);

		}

		// Despawn comes last because the steps above still read this object's transform and
		// components.
		Global.PrefabMgr.Despawn(this.gameObject);
	}
}
