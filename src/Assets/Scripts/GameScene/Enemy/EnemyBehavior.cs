/*
 * Handles an enemy's removal off-screen, damage exchange on trigger contact, and its death effect
 * and rewards. Start caches components through Init and widens the global bound, which Update uses
 * to destroy the object once it strays outside. Trigger enter and stay both run CollisionRoutine:
 * missiles damage this enemy after a distance correction, while player contact damages the player
 * and remembers the contact transform. DestroyShip later uses that transform, or an Effect child,
 * to place the death effect and reward broadcast.
 */
using UnityEngine;

[AddComponentMenu("Game/Enemy/EnemyBehavior")]
public class EnemyBehavior : MonoBehaviour
{
	
	public GameObject myDeathEffect;	

	public GameObject immediateTriggerItemList;	
	
	public float expPer = 1.0f;
	
	public bool Reward = true;

	protected Renderer[] rendererComponent;
	
	protected float	totalMoveDis;
	
	/// <summary>
	/// Only y is used, as a z limit of 1080 minus camera z: with the camera at z 200, an enemy
	/// whose collider starts beyond z 880 ignores missiles.
	/// </summary>
	private readonly Vector2 DEFAULT_RESOLUTION = new Vector2(720, 1080);	
	
	public GameObject FairyObj;

	GameObject		playerShip;
	DamageInfo 		myDamageInfo;
	
	#region accessor
	
	private GameObject PlayerShip
	{
		get
		{
			return playerShip;
		}
		set
		{
			playerShip = value;
		}
	}
	
	private DamageInfo MyDamageInfo
	{
		get
		{
			return myDamageInfo;
		}
		set
		{
			myDamageInfo = value;
		}
	}
	
#endregion

	private Transform		EffectTransform;
	private Bounds			bounds;
	private Transform		lastTriggeredTransform = null;
	
	public void Start()
	{
		Init();
				
		bounds = Global.Bound.GetBound();
		
		// Adds 300 units of slack on x and z at each side before Update checks it, e.g. a max x of
		// 360 becomes 660.
		bounds.max = new Vector3( bounds.max.x + 300, bounds.max.y, bounds.max.z + 300);
		bounds.min = new Vector3( bounds.min.x - 300, bounds.min.y, bounds.min.z - 300);
	}
	
	public void Init()
	{
		MyDamageInfo = (DamageInfo)GetComponent<DamageInfo>();
		PlayerShip = GameObject.FindWithTag("Player");
		
		rendererComponent = (Renderer[])GetComponentsInChildren<Renderer>();

		// Optional child named Effect; when present it positions the death effect, otherwise
		// lastTriggeredTransform does.
		EffectTransform = (Transform)transform.FindChild("Effect");
	}
	
	void Update()
	{
		if( Global.Util.OutOfBound(bounds, transform.position))
		{
			Destroy(gameObject);
		}	
	}
	
	void OnTriggerEnter(Collider other)
	{
		CollisionRoutine( other );
	}

	/// <summary>
	/// Stay also routes here, so a lasting overlap is processed on every physics step unless
	/// CheckHitCountBullet returns true.
	/// </summary>
	void OnTriggerStay(Collider other)
	{
		CollisionRoutine( other );
	}

	private void CollisionRoutine( Collider other )
	{
		DamageInfo otherDamageInfo = (DamageInfo)other.GetComponent<DamageInfo>();
		DamageInfo damageInfo = (DamageInfo)gameObject.GetComponent<DamageInfo>();
		
		if( damageInfo != null )
		{
			// A true result discards the hit before any damage is applied.
			if( damageInfo.CheckHitCountBullet( other.gameObject ) )
				return;
		}

		ProcessDamage( other );
		
		if(otherDamageInfo != null)
		{
			// The other collider's hit counter is reset after the hit is processed.
			otherDamageInfo.HitCnt = 0;
		}
	}

	protected void ProcessDamage( Collider other )
	{
		DamageInfo otherDamageInfo = (DamageInfo)other.GetComponent<DamageInfo>();

		if(other.gameObject.CompareTag("Missile"))
		{
			Collider col = GetComponentInChildren<Collider>();	
			if(col)
			{
				Bounds aabb = col.bounds;
				
				if( DEFAULT_RESOLUTION.y - ((Camera)Camera.mainCamera).transform.position.z < aabb.min.z)
				{
					return;
				}			
			}

			if(otherDamageInfo != null)
			{
				otherDamageInfo.DistanceRevisionDamage(gameObject.transform.position);	//거리보정 데미지
			}
			
			// A lost cached DamageInfo is fetched again; if it is still missing the hit is
			// dropped.
			if(MyDamageInfo == null)
			{
				Debug.Log(gameObject.name + " damageInfo null");
				
				MyDamageInfo = (DamageInfo)GetComponent<DamageInfo>();
				
				if( MyDamageInfo != null)
				{
					MyDamageInfo.OnDamage( otherDamageInfo );
				}
			}
			else
			{
				MyDamageInfo.OnDamage( otherDamageInfo );
			}
		}
		else if(other.gameObject.CompareTag("Player"))
		{
			// Remembers the player contact for DestroyShip; the player must carry DamageInfo,
			// since it is used unchecked.
			lastTriggeredTransform = other.gameObject.transform;	//전부 player주위를 마지막으로 공격한 위치로 초기화 시킨다
			
			if(MyDamageInfo == null)
			{
				Debug.Log(gameObject.name + " damageInfo null");
				
				MyDamageInfo = (DamageInfo)GetComponent<DamageInfo>();
				
				if( MyDamageInfo != null)
				{
					otherDamageInfo.OnDamage( MyDamageInfo );
				}
			}
			else
			{
				otherDamageInfo.OnDamage( MyDamageInfo );
			}
		}
	}

	// killed by player
	virtual protected void DestroyShip(bool despawn = true)
	{
		if(gameObject == null)
			return;
		
		Transform ThisGameObjectTransform = (Transform)GetComponent<Transform>();
		if(myDeathEffect != null)
		{
			GameObject Effect = (GameObject)Global.PrefabMgr.ParticleSpawn( myDeathEffect.transform );
			
			// Effect child present: the death effect spawns at it with no rotation.
			if(null != EffectTransform) // transform child로 넣어준 데쓰이펙트를 사용하는 형식 (가장 최신양식)
			{   
				if(null != Effect)
				{
					Effect.transform.localPosition = Vector3.zero;
					Effect.transform.position = EffectTransform.transform.position;
					Effect.transform.rotation = Quaternion.identity ;
				}
			}
			else if( null == EffectTransform )  // enemy가 죽어있던 그 위치에서 데쓰이펙트를 spawn하는 형식
			{
				
				// No contact recorded: fall back to this enemy's own transform.
				if(lastTriggeredTransform == null)	//만일 OnTriggerEnter에서 설정한 TriggerTrnasform이 없었다면 = 우리쪽 총탄에 직접사망
				{
					lastTriggeredTransform = ThisGameObjectTransform;
				}

				if(null != Effect)
				{
					Effect.transform.position = lastTriggeredTransform.position;
					Effect.transform.rotation = lastTriggeredTransform.rotation ;
				}
			}
		}
		
			
		if( Reward )
		{
			if(lastTriggeredTransform == null)
			{
				lastTriggeredTransform = ThisGameObjectTransform;
			}
			
			// Rewards are broadcast only when a death effect is also assigned.
			if( null != myDeathEffect )
			{
				gameObject.BroadcastMessage("MakeRewards", lastTriggeredTransform.position, SendMessageOptions.DontRequireReceiver);		
			}
		}

		GameObject kill = QSoundMgr.instance.Play("Sound/Sound/SlaveDamage_Obj", false);
	}
	
	void AfterSpawned()
	{
		Animation Anim = FairyObj.GetComponent<Animation>();
		if(Anim)
		{
			// Each clip found gets its speed from FairyObj's EnemyInfo and restarts from the
			// beginning; if both exist, the StopAll play of 01_A stops Take 001.
			AnimationState state = Anim.animation["Take 001"];
			
			if( null != state )
			{
				EnemyInfo info = FairyObj.GetComponent<EnemyInfo>();
				
				state.speed = info.animationSpeed;
				Anim.Rewind("Take 001");
				Anim.Play("Take 001", PlayMode.StopAll);
			}
			
			state = Anim.animation["01_A"];
			
			if( null != state )
			{
				EnemyInfo info = FairyObj.GetComponent<EnemyInfo>();
				
				state.speed = info.animationSpeed;
				Anim.Rewind("01_A");
				Anim.Play("01_A", PlayMode.StopAll);	
			}

			Debug.Log(string.Format("{0} - EnemyBehavior.AfterSpawned()", FairyObj.name));
		}
	}
	
	public bool isStunLock
	{
		// True while this object carries a stun buff.
		get { return BuffInfo.HasBuff(gameObject, BuffInfo.Buff_Type.Stun); }
	}
}
