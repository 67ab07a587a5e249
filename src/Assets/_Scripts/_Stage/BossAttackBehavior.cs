/*
 * Drives a boss through its whole lifecycle. When spawned, it tweens to a spawn point, then after
 * a delay to an appear point. On arrival it becomes damageable, notifies spawners and starts
 * sliding side to side. While in the APPEAR or PATTERN state, Update fires the skill manager's
 * normal attack and move skills on separate timers and bounces the boss off the section bounds.
 * Missile hits go to the boss's DamageInfo and to the HP gauge, which is built when BossData is
 * assigned. A hit-destroy message locks the state at DESTROY, blows up the remaining part objects
 * and disables colliders, and disappearing tweens the boss back out and despawns it.
 */
using UnityEngine;
using System.Collections;

public class BossAttackBehavior : MonoBehaviour 
{
	/// <summary>
	/// Accumulates smoothed frame time in APPEAR state until it reaches m_FireMissileSpawnTime,
	/// when the normal attack fires and the count resets.
	/// </summary>
	private float m_BarrageSpawnCountTime;
	/// <summary>
	/// Accumulates frame time while the move skill is idle; reaching m_BarrageSpawnTime starts the
	/// next move skill.
	/// </summary>
	private float m_BarrageSpawnTimer;
	/// <summary>
	/// When true, Update slides the boss along m_MoveDirection each frame; OnAppear sets it,
	/// OnHitDestroy clears it, SetMove sets it from outside.
	/// </summary>
	private bool bMove;
	private EnemyBehavior _EnemyBehavior;
	private Collider[] _Collider;
	private BossPartDamageHandler[] _PartDamageHandler;
	private GameObject _EffectWarning;
	/// <summary>
	/// While true, Update returns at once, freezing skill timers, sliding and the flame body
	/// rotation.
	/// </summary>
	private bool _bStun;
	private eBOSS_BEHAVIOR _BehaviorType;
	private BossSkillManager m_SkillManager;
	public QDataBossAbility _BossData;
	private GameObject _GO_Boss_Flame_MainBody;
	private GameObject _GO_Bone001;
	public BossHPGaugeBar bossHpBar;
	private Transform m_HitedTransform;
	private bool _flameLoad_body_stop_roation;
	private float _add_rotSpeed;
	private readonly Vector2 enemyMax = new Vector2(720.0f, 1080.0f);

	public bool m_flameLoad_body_stop_roation 
	{
		get { return _flameLoad_body_stop_roation; }
		set { _flameLoad_body_stop_roation = value; }
	}
	
	/// <summary>
	/// Plain alias of m_MoveSpeed, so setting it changes the slide speed directly.
	/// </summary>
	public float m_SpeedCoeffecient
	{
		get { return m_MoveSpeed; }
		set { m_MoveSpeed = value; }
	}

	private enum eBOSS_BEHAVIOR
	{
		NONE,
		PATTERN,
		APPEAR,
		STOP,
		DESTROY,
		DISAPPEARED
	}
	
	public float m_BarrageSpawnTime = 2.0f;
	public float m_FireMissileSpawnTime = 3.5f;
	public Vector3 m_MoveDirection = new Vector3(-1, 0, 0);
	public bool m_NoDamage = false;
	/// <summary>
	/// Once DESTROY is set, the setter ignores PATTERN, APPEAR, STOP and DISAPPEARED, so late
	/// callbacks cannot revive a dead boss; only NONE can replace it, which OnSpawned uses when the
	/// boss is spawned again.
	/// </summary>
	private eBOSS_BEHAVIOR m_BehaviorType
	{
		get { return _BehaviorType; }
		set { 
			if(_BehaviorType == eBOSS_BEHAVIOR.DESTROY && (value == eBOSS_BEHAVIOR.PATTERN || value == eBOSS_BEHAVIOR.APPEAR || value == eBOSS_BEHAVIOR.STOP || value == eBOSS_BEHAVIOR.DISAPPEARED))
				return;
			_BehaviorType = value; 
		}
	}
	public float m_MoveSpeed = 25.0f;
	/// <summary>
	/// Looks for a "Spawn Position" child under the parent and falls back to the BossSpawner
	/// object's child; it serves as both the entry waypoint and the exit target.
	/// </summary>
	private Transform m_MoveTranform
	{
		get {
				Transform spawnPosition = null;
				if(transform.parent)
				{
					spawnPosition = transform.parent.FindChild("Spawn Position");
				}
				if(spawnPosition == null)
				{
					spawnPosition = GameObject.Find("BossSpawner").transform.FindChild("Spawn Position");
				}
				return spawnPosition;
			}
	}
	public Transform m_AppearTranform
	{
		get {
				Transform appearPosition = null;
				if(transform.parent)
				{
					appearPosition = transform.parent.FindChild("Appear Position");
				}
				if(appearPosition == null)
				{
					appearPosition = GameObject.Find("BossSpawner").transform.FindChild("Appear Position");
				}
				return appearPosition;
			}
	}
	/// <summary>
	/// Assigning the data first initialises the skill manager and then builds the HP bar, which
	/// reads the manager's part list, so this order must hold and a BossSkillManager must be on the
	/// same object.
	/// </summary>
	public QDataBossAbility BossData
	{
		get { return _BossData; }
		set { 
			_BossData = value;
			m_SkillManager = gameObject.GetComponent<BossSkillManager>();
			m_SkillManager.InitSkillManager(_BossData);
			ShowBossHPBarUI();
		}
	}
	public bool m_IsBoss
	{
		get {
			return _BossData.IsBoss;
		}
	}

	public int m_Score
	{
		get {
			return _BossData.Score;
		}
	}
	
	public float add_rotSpeed
	{
		get { return _add_rotSpeed; }
		set { _add_rotSpeed = value; }
	}

	// 스폰되어 등장 중인지 (OnSpawned ~ DespawnSelf)
	public bool m_spawned = false;

	// 스테이지 마지막 보스가 아닌 중간 보스인지
	public bool IsSubBossObject
	{
		get { return !m_IsBoss; }
	}

	// 보스 크기 (파츠 충돌 범위 계산용)
	public Vector3 eScale
	{
		get { return transform.localScale; }
	}

	void Start()
	{
		_EnemyBehavior = GetComponentInChildren<EnemyBehavior>();
		_Collider = GetComponentsInChildren<Collider>();
		_PartDamageHandler = GetComponentsInChildren<BossPartDamageHandler>();
		// The body starts unkillable; OnAppear clears the flag once the boss has arrived, and
		// until then hits are not reported to the HP bar.
		DamageInfo damageInfo = GetComponent<DamageInfo>();
		if(null != damageInfo)
		{
			damageInfo.Unkillable = true;
		}

		_GO_Bone001 = Global.Util.GetChild(gameObject, "Bone001");
		_GO_Boss_Flame_MainBody = Global.Util.GetChild(gameObject, "Boss_Flame_MainBody");

		add_rotSpeed = 0.0f;
		m_flameLoad_body_stop_roation = false;
	}
	
	/// <summary>
	/// Main_Body is toggled only when a BossDestroy_Image object also exists, while the part
	/// skinned meshes are toggled in every case.
	/// </summary>
	public void HideBody(bool hide)
	{
		GameObject mainBody = RoketRiderBehavior.FindObject(gameObject, "Main_Body");
		GameObject bossDestroyImage = RoketRiderBehavior.FindObject(gameObject, "BossDestroy_Image");

		if(null != bossDestroyImage)
		{
			if(null != mainBody)
			{
				mainBody.SetActiveRecursively(!hide);
			}
		}
		if(_PartDamageHandler == null)
		{
			return;
		}
		foreach(BossPartDamageHandler targetPart in _PartDamageHandler)
		{
			if(targetPart != null)
			{			
				SkinnedMeshRenderer mesh = targetPart.GetComponent<SkinnedMeshRenderer>();

				if(null != mesh)
				{
					mesh.enabled = !hide;
				}				
			}
		}
	}
	
	public void ChangeSmokeEffect()
	{
		foreach(BossPartDamageHandler damageHandler in _PartDamageHandler)
		{
			damageHandler.ChangeDestroyEffect();
		}
	}

	void OnHitDestroy(DamageInfo.DamageResult damageResult)
	{
		// Repeat destroy messages return here, so parts are exploded and colliders disabled only
		// once.
		if( m_BehaviorType == eBOSS_BEHAVIOR.DESTROY )
			return;
		m_BehaviorType = eBOSS_BEHAVIOR.DESTROY;
		// Cancels a pending OnSpawn so the boss is not tweened to the appear point after it has
		// died.
		CancelInvoke();
		m_SkillManager.SkillDestroy();

		System.Collections.ArrayList partList = m_SkillManager.GetPartObjectList();

		for (int n = 0; n < partList.Count; n++)
		{
			BossSkillManager.sBossPartsInfo SkillObject = (BossSkillManager.sBossPartsInfo)partList[n];
			if (SkillObject.mParentObject != null)
			{
				GameObject go = Global.PrefabMgr.ParticleSpawn(Global.PrefabMgr.preloader.Explosion01.transform);
				if(null != go)
				{
					// The explosion uses the part's x and z but a fixed height of 5.
					go.transform.position = new Vector3(SkillObject.mParentObject.transform.position.x, 5, SkillObject.mParentObject.transform.position.z);
				}
				Destroy(SkillObject.mParentObject);
			}
		}

		if(null != _EnemyBehavior)
		{
			_EnemyBehavior.enabled = false;
		}		
		if(_Collider != null)
		{		
			foreach(Collider mCollider in _Collider)
			{
				mCollider.enabled = false;
			}		
		}
		
		bMove = false;
	}

	private void OnSpawned()
	{
		// Resets the state to NONE first, which the DESTROY lock allows, so Prepare's guard passes
		// even when the previous life ended in DESTROY.
		m_BehaviorType = eBOSS_BEHAVIOR.NONE;
		m_spawned = true;

		Prepare();
		
		if(null != _EnemyBehavior)
		{
			_EnemyBehavior.enabled = true;
		}
		
		if(m_IsBoss)
			BackGroundControlMgr.Get.FadeOut();
		
		HideBody(false);
	}
	
	/// <summary>
	/// Runs only from NONE. It tweens to the spawn point over 2 s, then OnSpawn runs at 3 s, one
	/// second after that tween ends, tweening to the appear point over 2 s before OnAppear.
	/// </summary>
	void Prepare()
	{
		if(m_BehaviorType != eBOSS_BEHAVIOR.NONE)
		{
			return;
		}
	    Hashtable myHashTable = new Hashtable();
	    myHashTable["time"] = 2.0f;
	    myHashTable["position"] = m_MoveTranform.position;
		iTween.MoveTo(this.gameObject, myHashTable);
		
		Invoke("OnSpawn", 3.0f);	
	}

	void OnSpawn()
	{
	    Hashtable myHashTable = new Hashtable();
	    myHashTable["time"] = 2.0f;
	    myHashTable["oncomplete"] = "OnAppear";
	    myHashTable["position"] = m_AppearTranform.position;
		iTween.MoveTo(this.gameObject, myHashTable);
	}
	
	void OnAppear()
	{
		m_BehaviorType = eBOSS_BEHAVIOR.APPEAR;
		bMove = true;
		
		// Every Spawner-tagged object and its children get BossAppeared; objects without a handler
		// are skipped rather than raising an error.
		GameObject[] spawner = GameObject.FindGameObjectsWithTag("Spawner");
		foreach(GameObject target in spawner)
		{
			target.BroadcastMessage("BossAppeared", SendMessageOptions.DontRequireReceiver);
		}
		DamageInfo damageInfo = GetComponent<DamageInfo>();
		if(null != damageInfo)
		{
			damageInfo.Unkillable = false;
			// From here the body deals its BodyDamage on contact and can be killed.
			damageInfo.Damage = _BossData.BodyDamage;
		}
	}
	
	private void ShowBossHPBarUI()
	{
		// Defaults to one gauge line when the stage panel or line-count data is missing; EASY uses
		// ModeEasy and every other mode uses ModeNormal.
		int hpLineCount = 1;
		
		HUDStageInfoHandler stageInfo = Global.Util.GetChild_AtMainGame("StageInfoPanel").GetComponent<HUDStageInfoHandler>();
		if(null != stageInfo)
		{
			int stage = stageInfo.GetCurrentStage();
			QDataBossHPLineCount lineCount = GaldeVioDataMgr.Get.FindBossHPLineCount(stage);
			if(null != lineCount)
			{
				switch((MODE_LEVEL_TYPE)SetupDataInfo.Get.i_ModeLevel)
				{
				case MODE_LEVEL_TYPE.EASY:
					hpLineCount = lineCount.ModeEasy;
					break;
				default:
					hpLineCount = lineCount.ModeNormal;
					break;
				}
			}
		}
		
		// The gauge total is body MaxHP plus the MaxHP of each part still present, e.g. body 1000
		// and two parts of 200 give 1400.
		int entireBossHP = 0;
		DamageInfo damageInfo = GetComponent<DamageInfo>();
		if(null != damageInfo)
		{
			entireBossHP = damageInfo.MaxHP;
		}
		
		System.Collections.ArrayList partList = m_SkillManager.GetPartObjectList();
		
		for (int n = 0; n < partList.Count; n++)
		{
			BossSkillManager.sBossPartsInfo SkillObject = (BossSkillManager.sBossPartsInfo)partList[n];
			if (SkillObject.mParentObject != null)
			{
				DamageInfo partDamage = SkillObject.mParentObject.GetComponent<DamageInfo>();
				if(null != partDamage)
				{
					entireBossHP += partDamage.MaxHP;
				}
			}
		}
		
		GameObject go = Global.Util.GetChild_AtMainGame("BossHP");
		
		if(null != go)
		{
			bossHpBar = go.GetComponent<BossHPGaugeBar>();
			if(null != bossHpBar)
			{
				bossHpBar.OnBossGaugeBar(hpLineCount, entireBossHP, _BossData.BossName, _BossData.Level, damageInfo, _BossData.IsBoss);
			}
		}
	}
	
	/// <summary>
	/// Sums only the parts' current HP, not the body's; destroyed parts and parts without
	/// DamageInfo add nothing, and with no parts the result is 0.
	/// </summary>
	public int GetAllCurrentPartsHP()
	{
		int health = 0;
		System.Collections.ArrayList partList = m_SkillManager.GetPartObjectList();

		for (int n = 0; n < partList.Count; n++)
		{
			BossSkillManager.sBossPartsInfo SkillObject = (BossSkillManager.sBossPartsInfo)partList[n];
			if (SkillObject.mParentObject != null)
			{
				DamageInfo partDamage = SkillObject.mParentObject.GetComponent<DamageInfo>();
				if(null != partDamage)
				{
					health += partDamage.CurrentHP;
				}
			}
		}
		
		return health;
	}
	
	void DisappearSelf()
	{
		// Cancelling invokes keeps a pending OnSpawn from pulling the boss back toward the appear
		// point during the 3-second exit tween.
		CancelInvoke();
	    Hashtable myHashTable = new Hashtable();		
	    myHashTable["time"] = 3.0f;
	    myHashTable["oncomplete"] = "DespawnSelf";
	    myHashTable["position"] = m_MoveTranform.position;
		
		m_BehaviorType = eBOSS_BEHAVIOR.DISAPPEARED;
		iTween.MoveTo(this.gameObject, myHashTable);
		
		GameObject snd = QSoundMgr.instance.Play("Sound/Sound/BossRun_Obj", false);
	}
	
	void DespawnSelf()
	{
		m_spawned = false;
		Global.PrefabMgr.EnemyDespawn(this.gameObject);
	}

	void OnDisappeared()
	{
		DisappearSelf();
	}
    
	void OnTriggerEnter( Collider other )
    {
		ProcessDamage(other);
    }
	
	void OnTriggerStay( Collider other )
	{
		ProcessDamage(other);
	}	
	
	/// <summary>
	/// Lets part colliders route their contacts through the same damage logic as the body.
	/// </summary>
	public void OnPartTriggerStay( Collider other )
	{
		ProcessDamage(other);
	}
	
	void Update()
	{
		if(m_BehaviorType == eBOSS_BEHAVIOR.DESTROY || m_BehaviorType == eBOSS_BEHAVIOR.STOP || _bStun)
		{
			return;
		}
		
		if (Global.Player.GameInfo.m_bPlaying == true)
		{
			if (m_BehaviorType == eBOSS_BEHAVIOR.APPEAR)
			{
				// The attack timer only advances while the previous normal attack has ended.
				// Reaching m_FireMissileSpawnTime (3.5 s by default) fires it and switches to
				// PATTERN, so this block runs again only after SetNormalState returns the state to
				// APPEAR.
				if ( m_SkillManager.IsEnd(BossSkillManager.BOSS_SKILL_TYPE.NORMAL_ATTACK) == true )
				{
					m_BarrageSpawnCountTime += Time.smoothDeltaTime;
					if (m_BarrageSpawnCountTime >= m_FireMissileSpawnTime)
					{
						m_SkillManager.ExcuteSkill(BossSkillManager.BOSS_SKILL_TYPE.NORMAL_ATTACK);
						m_BarrageSpawnCountTime = 0.0f;
						m_BehaviorType = eBOSS_BEHAVIOR.PATTERN;
					}
				}			
			}
			if (m_BehaviorType == eBOSS_BEHAVIOR.APPEAR || m_BehaviorType == eBOSS_BEHAVIOR.PATTERN)
			{
				// In both APPEAR and PATTERN, a new move skill starts m_BarrageSpawnTime (2 s by
				// default) after the last one ended, since the timer only runs while it is idle.
				if ( m_SkillManager.IsEnd(BossSkillManager.BOSS_SKILL_TYPE.MOVE) == true )
				{
					m_BarrageSpawnTimer += Time.deltaTime;
					if (m_BarrageSpawnTimer >= m_BarrageSpawnTime)
					{
						m_SkillManager.ExcuteSkill(BossSkillManager.BOSS_SKILL_TYPE.MOVE);
						m_BarrageSpawnTimer = 0.0f;
					}
				}			
			}
		}
		if( bMove == true )
		{
			// Normalising keeps the step at m_MoveSpeed units per second whatever length the
			// direction was given.
			m_MoveDirection.Normalize();
			Vector3 newMoveVec = m_MoveDirection * Time.smoothDeltaTime * m_MoveSpeed + gameObject.transform.position;
			
			gameObject.transform.position = newMoveVec;
			
			Bounds sectionBound = Global.Bound.GetBound();
			float length = 0;
			
			// Half the body's width is taken from whichever collider exists; later checks
			// overwrite earlier ones, so a capsule wins over a sphere and a sphere over a box.
			BoxCollider bc = gameObject.GetComponent<BoxCollider>();
			if(null != bc)
			{
				length = bc.size.x / 2.0f; 
			}		
			SphereCollider sc = gameObject.GetComponent<SphereCollider>();
			if(null != sc)
			{
				length = sc.radius;
			}
			CapsuleCollider cc = gameObject.GetComponent<CapsuleCollider>();
			if(null != cc)
			{
				length = cc.height / 2.0f;
			}
			
			// Scaling by the direction's x puts the probe on the leading edge, e.g. a box 40 wide
			// moving at x -1 probes 20 units left of centre; leaving the bounds flips the
			// direction.
			length *= m_MoveDirection.x;
			
			Vector3 final = new Vector3(newMoveVec.x + length, newMoveVec.y, newMoveVec.z);
			if(Global.Util.OutOfBound(sectionBound, final))
			{
				change_move_direction();
			}
		}
		
		// FlameLoad loteting
		if(is_Flameload())
		{
			// Bone001 spins about y at 70 + add_rotSpeed degrees per second, and the main body
			// spins the opposite way about z unless m_flameLoad_body_stop_roation is set.
			if( _GO_Bone001 )
				_GO_Bone001.transform.Rotate(new Vector3(0f,1f,0f) * (70.0f + add_rotSpeed) * Time.smoothDeltaTime);
			
			if( _GO_Boss_Flame_MainBody )
			{
				if( m_flameLoad_body_stop_roation == false )
					_GO_Boss_Flame_MainBody.transform.Rotate(new Vector3(0f,0f,1f) * -(70.0f + add_rotSpeed) * Time.smoothDeltaTime);
			}
		}		
	}
	
	public bool IsBossWarState()
	{
		if( (m_BehaviorType == eBOSS_BEHAVIOR.PATTERN) ||(m_BehaviorType == eBOSS_BEHAVIOR.APPEAR) )
			return true;
		return false;
	}
	
	/// <summary>
	/// STOP makes Update skip timers, sliding and rotation until SetNormalState restores APPEAR;
	/// after DESTROY the call has no effect.
	/// </summary>
	public void SetAvoidState()
	{
		m_BehaviorType = eBOSS_BEHAVIOR.STOP;
	}
	
	public void SetNormalState()
	{
		m_BehaviorType = eBOSS_BEHAVIOR.APPEAR;	
	}
	
	public void SetMove(bool bMove)
	{
		this.bMove = bMove;
	}
	
	public void change_move_direction()
	{
		// Reverses only the x component and zeroes y and z, so sliding stays on the x axis.
		m_MoveDirection = new Vector3(-1 * m_MoveDirection.x, 0, 0);
	}

	public void OnPartTriggerEnter(Collider other)
	{
	}
	
	/// <summary>
	/// Only Missile and Player tagged colliders have an effect, and m_NoDamage turns both off.
	/// </summary>
	void ProcessDamage(Collider other)
    {
		if(m_NoDamage)
		{
			return;
		}
		
		DamageInfo BulletInfo = other.GetComponent<DamageInfo>();
		DamageInfo enemyDamageInfo = gameObject.GetComponent<DamageInfo>();
		
        if(other.gameObject.CompareTag("Missile") )
        {

			if(null != enemyDamageInfo)
			{
				// A missile is skipped when CheckHitCountBullet returns true for it.
				if(enemyDamageInfo.CheckHitCountBullet(other.gameObject))
				{
					return;
				}
			}
			
			Collider mCollider = GetComponentInChildren<Collider>();
			
			if( mCollider )
			{
				Bounds bound = mCollider.bounds;
				// Hits are ignored while the collider's near z edge lies beyond 1080 minus the
				// camera's z.
				if( enemyMax.y -  Camera.mainCamera.transform.position.z < bound.min.z )
				{
					return;
				}
			}
			
        	m_HitedTransform = other.gameObject.transform;
			DamageInfo enemyDamage = gameObject.GetComponent<DamageInfo>();
			if(null != enemyDamageInfo)
			{
				if (null != BulletInfo)
				{
					// Damage is first adjusted for distance to the boss, then applied; the gauge
					// mirrors it only once the boss is killable, and the bullet's HitCnt is reset
					// afterwards.
					BulletInfo.DistanceRevisionDamage(gameObject.transform.position);
					enemyDamageInfo.OnDamage(BulletInfo);
					if( null != bossHpBar)
					{
						if( !enemyDamageInfo.Unkillable )
							bossHpBar.ReceiveDamage(BulletInfo.Damage, true);
					}
					BulletInfo.HitCnt = 0;
				}
			}
        }
		else if(other.gameObject.CompareTag("Player") )
		{
			m_HitedTransform = other.gameObject.transform;
			if(null != enemyDamageInfo)
			{
				if(null != BulletInfo)
				{
					// On contact with the player, the player's DamageInfo takes the boss's damage.
					BulletInfo.OnDamage(enemyDamageInfo);					
				}
			}
		}
    }
	
	void OnDamaged(DamageInfo.DamageResult damageResult)
	{
	}
	
	/// <summary>
	/// Ignored after DESTROY. Otherwise it stops Update and parents a warning effect to the boss,
	/// which DisableStun later despawns before invoking the timeEndedBossDestroy callback if one is
	/// set.
	/// </summary>
	public void EnableStun()
	{
		if( m_BehaviorType == eBOSS_BEHAVIOR.DESTROY )
			return;
		
		_bStun = true;
		_EffectWarning = Global.PrefabMgr.Spawn(Global.PrefabMgr.preloader.BossWarning.transform);
		
		if(null != _EffectWarning)
		{
			_EffectWarning.transform.position = this.transform.position;
			_EffectWarning.transform.parent = this.transform;
		}
	}
	
	public void DisableStun()
	{
		_bStun = false;
		if(null != _EffectWarning)
		{
			Global.PrefabMgr.Despawn(_EffectWarning);
			_EffectWarning = null;	
		}
		if(Global.Player.GameInfo.timeEndedBossDestroy != null)
			Global.Player.GameInfo.timeEndedBossDestroy();
	}

	void OnDestroy()
	{
		Debug.Log("Boss OnDestroy");
	}
	
	bool is_Flameload()
	{
		// Only an exact BossName match turns on the flame body rotation in Update.
		if(_BossData.BossName == "FLAME LORD" ) return true;
		return false;
	}
}
