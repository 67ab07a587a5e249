/*
 * Moves a sub-ship parented to the player's craft. By default it holds a fixed offset from the
 * main control transform each frame. When Init sees that the current sub-ship is a Trooper, Update
 * instead switches between chasing enemies inside the world bounds, swaying in front of a caught
 * target, and flying back to the player's childLeft or childRight anchor. Start records offsets
 * and the side, and subscribes to the pause events. FindPosition, scheduled by Init, picks the
 * anchor. m_MoveDir carries each frame's end position into the next move.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class FollowObject : MonoBehaviour
{
    public enum eSidePosition
    {
        SIDE_LEFT = 0,
        SIDE_RIGHT,
    }

    /// <summary>
    /// The parent object, taken in Start. This component needs a parent.
    /// </summary>
    private GameObject m_MainCharacter;

    /// <summary>
    /// Offset from the parent captured in Start. UpdateFollow and the snap inside ReturnBaseMoving
    /// both add it back to the parent position.
    /// </summary>
    private Vector3 m_FromWingToMainChar;
    private Transform m_MainCharacterTransform;

    /// <summary>
    /// Rotation after Start's orientation setup, including the isBack turn. The Trooper branch of
    /// Update restores it before moving.
    /// </summary>
    private Quaternion m_InitRot;

    /// <summary>
    /// Clone made by AttachSub. UpdateFollow pins it back to zero position.
    /// </summary>
    private GameObject m_ChildObject;
    /// <summary>
    /// Set only by Init. While it is false, Update only follows.
    /// </summary>
    private bool m_bTrooper = false;

    /// <summary>
    /// The player's side anchor chosen by FindPosition. When it is the target it means "return
    /// home", and SeekTarget falls back to it when no enemy is in bounds.
    /// </summary>
    private GameObject m_FindObject;
    public GameObject m_TargetObject;
	private eSidePosition m_eSidePosition = eSidePosition.SIDE_LEFT;

    public bool isBack = false;

    /// <summary>
    /// Defaults to the parent transform. Start replaces it with the PlayerBehavior MainControl when
    /// a sub-ship exists. UpdateFollow positions from it.
    /// </summary>
    private Transform m_MainControl;
    /// <summary>
    /// Offset from the tagged Player. It stays zero when there is no Player or no current sub-ship,
    /// and this object then sits right on m_MainControl.
    /// </summary>
    private Vector3 m_FromWingToPlayer;

//---------------------------------------------------

    private Vector3 m_MoveDir;

    private float m_HMove = 0.0f;
    private float m_VMove = 0.0f;

    /// <summary>
    /// Countdown in seconds. AddPauseTime resets it to 3, and while it is positive the Trooper
    /// logic only follows.
    /// </summary>
    private float m_PauseTime = 3.0f; 
    public float m_StartUpdateDelay = 0.1f;

	public float m_InitAttackDis = -230f;		    //! 초기 공격모드일때에 메인캐릭에 대한 거리
    public float m_fInitAttackMoveRange = 50f;      //! 초기 공격모드일때의 움직임 범위 
    public float m_fInitAttackMoveRangeV = 20f;     //! 초기 공격모드일때의 움직임 세로 범위    
    public float m_speed = 1300f;                    //! 총알날아가는 속도
    /// <summary>
    /// Fraction of m_speed used by ChaseMoving. It starts at m_fAddSpeed, is multiplied by
    /// m_fMultiAccel after each m_fAccelDelay and is capped at 1. With the defaults it goes 0.5 →
    /// 1.0 after just over 0.1 s.
    /// </summary>
    private float m_fSpeed_V;                        //! 총알날아가는 초기 속도  - 점점 빨라짐, 변속.
    public float m_fAddSpeed = 0.5f;      //! 총알날아가는 초기 증가 속도  - 점점 빨라짐. 
    public float m_fMultiAccel = 2.0f;             //! 배율
    public float m_fAccelDelay = 0.1f;              //! 가속 딜레이  
    private float m_fAccelDelayTemp = 0.0f;         //! 가속 딜레이 저장 ( 가속대비 )  

    public float InitAttackSpeedX = 500;            //! 복귀 최소 속도
    public float InitAttackSpeedY = 100;           //! 초기 공격 가로 속도
    public float InitAttackSpeedZ = 30;             //! 초기 공격 세로 속도

    public float RunToViewDis = 200.0f;              //! 서브가 날아가는 최소 거리
    public float RunToNaturalDis = 300.0f;           //! 서브가 날아오는 최소 거리

    /// <summary>
    /// Recomputed from smoothDeltaTime on every AttackAddMoving call, so its step size follows the
    /// frame time.
    /// </summary>
    private Vector3 m_InitAttackSpeed;             
    private Vector3 m_InitAttackSpeed_save;      //! 초기 공격 저장 속도 - 저장 

    /// <summary>
    /// Sign of the current sway direction on x (H) and z (V). The sign flips whenever the offset
    /// leaves its ±range.
    /// </summary>
    private float m_fAddAttack_H = 1.0f;
    private float m_fAddAttack_V = 1.0f;

    private Vector3 m_vec_Kob_SubAttackMoving;

    /// <summary>
    /// True while swaying in front of a caught target. InitAttackMoving sets it, and it is cleared
    /// whenever a new target is sought.
    /// </summary>
    private bool p_bPaused = false;

//--------------------------------------------------


	private Bounds worldBound	{
		// Only the x and z extents of this shared bound are used, by IsIn.
		get { return Global.Bound.worldBound; }
    }
	
	public eSidePosition GetSidePosition()
	{
		return m_eSidePosition;
	}
	
    private void AddPauseTime()
    {
        m_PauseTime = 3.0f;
    }
	
	void Start()
	{
        // 0.일시정지
		Global.Player.GameInfo.OnTogglePlay += OnPause;
		Global.Player.GameInfo.addPauseTime += AddPauseTime;

		m_MainCharacter = transform.parent.gameObject;

	    // If there is no parent, the offsets stay zero. m_MainControl then stays null, and the
	    // later use of its position fails.
	    if (m_MainCharacter)
	    {
			m_MainCharacterTransform = m_MainCharacter.GetComponent<Transform>();
		}
		
		if (m_MainCharacterTransform)
	    {
	        m_FromWingToMainChar = transform.position - m_MainCharacterTransform.position;
	    }

		m_MainControl = m_MainCharacterTransform;
		
		GameObject mainCharacter = GameObject.FindWithTag("Player");
		
		if( null != mainCharacter )
		{
			// The MainControl swap, the side detection and the player offset happen only when the
			// tagged Player exists and a sub-ship is set.
			if( Global.Player.GameInfo.CurrentSubShip != null )
			{
				if(mainCharacter.GetComponent<PlayerBehavior>().MainControl )
				{
					// 타겟팅 대상 컨트롤러를 업데이트.
					m_MainControl = mainCharacter.GetComponent<PlayerBehavior>().MainControl.transform;
				}
				
				Vector3 PlayerPos =  mainCharacter.transform.position;
				
				// The side is right only when this object starts to the right of the Player on x.
				// Otherwise it stays left.
				if (PlayerPos.x < transform.position.x)
				{
					m_eSidePosition = eSidePosition.SIDE_RIGHT;
				}
			
				m_FromWingToPlayer = transform.position - mainCharacter.transform.position;
				if( m_eSidePosition == eSidePosition.SIDE_LEFT)
				{
					gameObject.SetActiveRecursively(true);
				}
				else
				{
					gameObject.SetActiveRecursively(true);
				}
			}
		}


		// 최초 정방향으로 만든다.
		transform.rotation.SetLookRotation( new Vector3(0,0,1) ,new Vector3(0,1,0) );
		
		// 180도 돌아있다면 정방향으로 회전.
		if( isBack )
		{
			// Rotates 180° around local z for objects marked as facing backward.
			transform.Rotate( new Vector3(0,0,1)*180);
		}

		m_InitRot = transform.rotation;
		// Places the object at its player offset straight away and seeds m_MoveDir with that
		// position.
		transform.position = m_MainControl.position + m_FromWingToPlayer;
		m_MoveDir = transform.position;

//--------------- 

		// 공격 초기 모드
		m_InitAttackSpeed = new Vector3(1,0,0) * Time.smoothDeltaTime * InitAttackSpeedY; // 초당 Test
		m_InitAttackSpeed_save = new Vector3(0,0,-1) * Time.smoothDeltaTime * InitAttackSpeedZ; // 초당 Test
		m_HMove = 0.0f;
		m_fAddAttack_H = 1.0f;
		m_VMove = 0.0f;
		m_fAddAttack_V = 1.0f;
		p_bPaused = false;						// 공격 초기 이동 false

		// Chase acceleration starts from its base fraction with an empty delay timer.
		m_fSpeed_V = m_fAddSpeed;
        
        m_fAccelDelayTemp = 0.0f;  //시간 값 초기화
	}
	
	/// <summary>
	/// Runs two seconds after Init. It picks the Player's childLeft or childRight child by side and
	/// makes it both the home anchor and the first target. Find(...).gameObject throws if that
	/// child does not exist.
	/// </summary>
	private void FindPosition()
    {
  		GameObject mainCharacter = GameObject.FindWithTag("Player");
		
        if(null != m_MainCharacter )
        {
			if( null != mainCharacter )
			{
            	if (m_eSidePosition == eSidePosition.SIDE_LEFT)
            	{
					m_FindObject = mainCharacter.transform.Find("childLeft").gameObject;
					m_TargetObject = m_FindObject;  // 초기 타겟은 좌측
	        	}
	        	else
	        	{
					m_FindObject = mainCharacter.transform.Find("childRight").gameObject;
					m_TargetObject = m_FindObject;  // 초기 타겟은 우측
	        	}
    	    }
        }
    }

	// 접근 방향을 리턴.
	public Quaternion GetInitRot()
	{
		return m_InitRot;
	}
	
    private bool m_pause = false;
	
	/// <summary>
	/// Handler for the play toggle. While true, Update returns before doing anything.
	/// </summary>
	private void OnPause(bool pause)
	{
		m_pause = pause;
	}

    private float m_RestFinderTime = 0f;
    /// <summary>
    /// Returns true while there is no target and less than m_StartUpdateDelay has built up, holding
    /// the object at m_MoveDir. Once the delay passes, it resets the counter and returns false so
    /// Update can seek. Example: with 0.1 s at about 0.0167 s per frame, about 7 frames are held.
    /// </summary>
    private bool RestFindTarget()
    {
        if (m_TargetObject == null)
        {
            if (m_RestFinderTime > m_StartUpdateDelay)
            {
                m_RestFinderTime = 0f;
                return false;
            }

            transform.position = m_MoveDir;
            m_RestFinderTime += Time.smoothDeltaTime;
            return true;
        }

        // Target Object have been Set.
        return false;
    }
	
	// Update is called once per frame
	void Update()
	{
		// While paused nothing moves, not even the follow.
		if(true == m_pause)
			return ;

		if (m_bTrooper)
		{

			// Recall overrides all Trooper behaviour and simply follows.
			if (Global.Player.GameInfo.StatusRecall)        // 이전 상태로 돌아감, 세팅
			{
				UpdateFollow();
				return;
			}
			else
			{
				// During the pause window m_MoveDir keeps tracking the current position, so the
				// chase resumes smoothly from there.
				if (m_PauseTime > 0.0f)
				{
					m_PauseTime -= Time.deltaTime;
					m_MoveDir = transform.position;
					UpdateFollow();
					return;
				}
			}

			if (RestFindTarget())
				return;

			// 리셋 후 딜레이 시간후에 모드 결정 
			if (m_TargetObject == null 
                || m_TargetObject.active == false   
                || m_TargetObject == m_FindObject 
                || m_TargetObject != m_FindObject && !IsIn(m_TargetObject) )
            {
                // A new target is sought when there is none, it is inactive, it is the home
                // anchor, or an enemy has left the world bounds. SeekTarget may return the anchor
                // again.
                p_bPaused = false;
    			m_TargetObject = SeekTarget();           // 타겟 결정  	
            }

            // Reached when FindPosition has not run yet and SeekTarget returned a null anchor.
            if (m_TargetObject == null)
            {
                UpdateFollow();
                return;
            }

			// 거리계산 : 타겟 대상까지
			Vector3 diff = m_TargetObject.transform.position - transform.position;
			// For enemies, the aim point is shifted by m_InitAttackDis on z. Example: with an
			// enemy 300 ahead on z and the default −230, diff.z becomes 70.
			if( m_TargetObject != m_FindObject )
			{
				diff.z += m_InitAttackDis;	// 원위치 방향 보정치
			}

			if( m_TargetObject == m_FindObject )	// 복귀중일때 다가오면, 복귀 캔슬
			{
				// Within 30 units of the anchor, the return ends and the object snaps back to
				// following.
				if( diff.magnitude < 30f )
				{
					UpdateFollow();
					return;	
				}
			}

		    transform.rotation = GetInitRot();
            m_MainCharacter.transform.rotation.SetLookRotation(new Vector3(0, 0, 1), new Vector3(0, 1, 0));
            transform.Rotate(new Vector3(1, 0, 0) * 270);
            
			// Within 30 units of the aim point, or already swaying: the first frame snaps in with
			// InitAttackMoving, and later frames sway with AttackAddMoving.
			if( diff.magnitude < 30f || p_bPaused == true )
			{
				if( p_bPaused != true )
				{
					InitAttackMoving();
				}
				else
				{
					AttackAddMoving(diff);
				}
			}	
			else
			{
				// If the object is still far away, it heads home when the target is the anchor and
				// chases otherwise.
				if (m_TargetObject == m_FindObject)
				{
					ReturnBaseMoving(diff);
				}
				else
				{
					ChaseMoving(diff);
				}
			}

			// 기존위치저장 - 모드 변환시 스무드하게..
			m_MoveDir = transform.position;

        }
        else
        {
			// Objects that are not Troopers only follow.
			UpdateFollow();	
        }


		// -------------------------------------------------------------------------

		{
			// 항상 직렬시 자전상태
			transform.localRotation = UnityEngine.Quaternion.identity;
		}

	}
	
	/// <summary>
	/// Snaps onto the aim point and marks the sway as active. It resets the sway offsets and the
	/// chase acceleration, and sets the starting sway direction by side: negative for left,
	/// positive for right.
	/// </summary>
	private void InitAttackMoving()
	{
		transform.position = new Vector3( m_TargetObject.transform.position.x, m_TargetObject.transform.position.y, m_TargetObject.transform.position.z+m_InitAttackDis );
		p_bPaused = true;

		m_HMove = 0.0f;
		m_VMove = 0.0f;
		m_fSpeed_V = m_fAddSpeed;
		m_fAccelDelayTemp = 0.0f;
        m_vec_Kob_SubAttackMoving = m_TargetObject.transform.position;
 
        // 깜짝 놀라게 하는 모션 초기 방향 셋팅
        if (m_eSidePosition == eSidePosition.SIDE_LEFT)
		{
			m_fAddAttack_H = -1.0f;
			m_fAddAttack_V = -1.0f;
		}
		else
		{
			m_fAddAttack_H = 1.0f;
			m_fAddAttack_V = 1.0f;
		}
	}

	// 자리로 돌아감.경로 산출
    private void ReturnBaseMoving(Vector3 mTargetDir)
    {
		// Speed is the larger of InitAttackSpeedX and the remaining distance. Example: 800 units
		// away it moves at 800 units/s, but 100 away it still moves at 500.
		float dist = Vector3.Distance( m_FindObject.transform.position, transform.position ); 
        float personalSpeed = Mathf.Max(InitAttackSpeedX, dist);
	
		// 일정영역에 들어갈때, 정지
		float kob_dist = Vector3.Distance( m_FindObject.transform.position, transform.position );
		// Inside 45 units it stops stepping, snaps to the parent offset and copies the parent's
		// rotation.
		if( kob_dist < 45 )
		{
			transform.position = m_MainCharacterTransform.position + m_FromWingToMainChar;
			transform.rotation = m_MainCharacterTransform.rotation;	
        }
        else 
        {
			// Steps from m_MoveDir, the last frame's end position, along the unit direction.
			mTargetDir.Normalize();
			transform.position = m_MoveDir + mTargetDir * Time.smoothDeltaTime * personalSpeed;
		}
    }

    // 추적 이동.
    private void ChaseMoving(Vector3 mTargetDir)
    {
        // Every time the delay passes, the speed fraction is multiplied and the delay timer
        // restarts.
        if( m_fAccelDelayTemp > m_fAccelDelay )
        {
            m_fSpeed_V *= m_fMultiAccel;
            m_fAccelDelayTemp = 0.0f;
        }   
        else
        {
            m_fAccelDelayTemp += Time.smoothDeltaTime;
        }

        // Caps the fraction at 1, so the chase never exceeds m_speed units per second.
        m_fSpeed_V = Mathf.Min(1.0f , m_fSpeed_V );

        float personalSpeed = m_speed * m_fSpeed_V;	// 점점 가속됨.

		mTargetDir.Normalize();
		transform.position = m_MoveDir + mTargetDir * Time.smoothDeltaTime * personalSpeed;
    }

	// 초기 공격 이동.
	private void AttackAddMoving( Vector3 mTargetDir )
	{
		// Each call adds a step scaled by the frame time: InitAttackSpeedY along x and
		// InitAttackSpeedZ along −z, in the current directions. Example: at 0.0167 s the x step is
		// about 1.67, so reaching the ±50 range takes about 30 frames.
		m_InitAttackSpeed = new Vector3(1,0,0) * Time.smoothDeltaTime * InitAttackSpeedY; // 초당 Test
		m_InitAttackSpeed_save = new Vector3(0,0,-1) * Time.smoothDeltaTime * InitAttackSpeedZ; // 초당 Test

		m_HMove += m_InitAttackSpeed.x * m_fAddAttack_H; // 초당 Test
		m_VMove += m_InitAttackSpeed_save.z * m_fAddAttack_V; // 초당 Test
		
		// Once an offset goes past ±range its direction flips, so the object sways back and forth
		// around the aim point.
		if( m_HMove > m_fInitAttackMoveRange || m_HMove < m_fInitAttackMoveRange * -1.0f)
		{
			m_fAddAttack_H *= -1;
		}
		
		if( m_VMove > m_fInitAttackMoveRangeV || m_VMove < m_fInitAttackMoveRangeV * -1.0f)
		{
			m_fAddAttack_V *= -1;
		}

// 초기 공격 무빙 --------------------------------------------------------------	
				
		transform.position = new Vector3(m_TargetObject.transform.position.x + m_HMove, 
		   								 m_TargetObject.transform.position.y , 
										 m_TargetObject.transform.position.z +  m_InitAttackDis + m_VMove );
						
	// 윙이 고정되는 영역을 벗어나가지 않도록 루프.----------------------------------		
        if(IsIn(gameObject) == false)
        {
            // If the swayed position falls outside the world bounds, the previous frame's position
            // is kept.
            transform.position = m_MoveDir; 
        }
		
        m_vec_Kob_SubAttackMoving = m_TargetObject.transform.position;        // 무빙영역 저장.

	}
        
	/// <summary>
	/// Needs a current sub-ship. Only the Trooper type turns on the chase logic and schedules
	/// FindPosition, and m_bTrooper is never cleared here.
	/// </summary>
	public void Init()
	{	

		if( null == Global.Player.GameInfo.CurrentSubShip)
			return;
			
		if( Global.Player.GameInfo.CurrentSubShip.SubData.SubType == SUB_TYPE.Trooper )
		{
			m_bTrooper = true;
		}
		
		if( m_bTrooper == true )
		{
			Invoke("FindPosition", 2.0f);	
		}
		
	}
	

	/// <summary>
	/// Places the object at the parent offset with the parent's rotation, then overwrites the
	/// position with m_MainControl plus m_FromWingToPlayer. It also stores m_MoveDir, so a later
	/// chase or return starts from here.
	/// </summary>
	void UpdateFollow()
	{
	    if (null != m_MainCharacterTransform)
		{
			transform.position = m_MainCharacterTransform.position + m_FromWingToMainChar;
		    transform.rotation = m_MainCharacterTransform.rotation;

			m_MainCharacter.transform.rotation.SetLookRotation( Vector3.forward ,Vector3.up );
			transform.Rotate( Vector3.right ,Space.Self);
			transform.Rotate( Vector3.forward ,Space.Self);
			
			// Rotating copies the parent's rotation, so the backward turn has to be applied again
			// on each follow.
			if( isBack )
			{
				transform.Rotate( new Vector3(0,0,1)*180);
			}				
        }
		
		if( null != m_ChildObject )
		{
			m_ChildObject.transform.position = Vector3.zero;
			m_ChildObject.transform.localPosition = Vector3.zero;			
		}

		Vector3 pos = m_MainControl.position + m_FromWingToPlayer;

		
		transform.position = pos;
        m_MoveDir = transform.position;
	}
	
	/// <summary>
	/// Clones copy under this object at zero position and rotation. For types that AddObject maps,
	/// it also clones that add-on prefab under the clone. Null inputs or a failed clone leave
	/// nothing attached.
	/// </summary>
	public void AttachSub(GameObject dstObj, GameObject copy, SUB_TYPE sub_type)
	{		
		if( null == dstObj )
			return;

		if( copy == null )
			return;
		
		m_ChildObject = Instantiate(copy) as GameObject;
		if( null == m_ChildObject )
			return;
			
		
		m_ChildObject.transform.parent = transform;
		m_ChildObject.transform.localRotation = UnityEngine.Quaternion.identity;
		m_ChildObject.transform.rotation = UnityEngine.Quaternion.identity;		
		m_ChildObject.transform.localPosition = new Vector3(0,0,0);
		m_ChildObject.transform.position      = new Vector3(0,0,0);			
		
		GameObject ad = AddObject( sub_type );		
		if( ad != null )
		{
			GameObject sub =  (GameObject)Instantiate(ad);
			sub.transform.parent = m_ChildObject.transform;
			sub.transform.localPosition = new Vector3(0,0,0);
		}
		
	}

	/// <summary>
	/// Only Phantom2 has an add-on prefab. Every other type gets null, so no add-on is created.
	/// </summary>
	private GameObject AddObject( SUB_TYPE subType )
	{
		switch(subType)
		{
		case SUB_TYPE.Phantom2:
			return Global.PrefabMgr.preloader.ADD_ON_Kob_Escort_Phantom_2;										
		}
		
		return null;
	}
	
	/// <summary>
	/// Collects active Enemy-tagged objects inside the world bounds and returns the home anchor if
	/// there are none. If this object is within RunToViewDis of the parent, it asks FindTarget for
	/// an enemy farther than that from the parent, and otherwise for a nearer one.
	/// </summary>
	private GameObject SeekTarget()
	{
		GameObject[] enemy = GameObject.FindGameObjectsWithTag("Enemy");

		List<GameObject> enemyList = new List<GameObject>();

		// -------------------------------
		foreach (GameObject target in enemy)
		{
            if (target.active == false)
            {
                continue;
            }

			 // 적 탐색 시에 본 체크
			GameObject kob = target;
			GameObject monBoneObject = GuidedBullet.GetEnemyBone(target);
			
			if( null != monBoneObject )
			{
				kob = target;
			}  
			
			// 영역안에 존재하는가?
			if( IsIn(kob) == false )
			{
				continue;
			}

			enemyList.Add(kob);
		}
		
		if( enemyList.Count == 0)
		{
			return m_FindObject;	
		}
		
		float fDistance = Vector3.Distance( m_MainCharacterTransform.position, transform.position );
        
        // 메인 기체와 서브비행기간의 거리가 가까우면 Out, 멀면 In

        if(fDistance < RunToViewDis)
		{
		  return FindTarget(enemyList, 1);
		}
		else
		{
		  return FindTarget(enemyList, -1);
		}
	}

	/// <summary>
	/// Makes up to ten random picks, looking for one on the wanted side of RunToViewDis: farther
	/// when OutPosition &gt; 0, nearer otherwise. If no pick matches, a random entry is returned.
	/// SeekTarget only passes non-empty lists.
	/// </summary>
	private GameObject FindTarget(List<GameObject> mObjectList, int OutPosition)
	{
		GameObject TargetObject = null;
			
		if(mObjectList.Count == 1)
		{
			return mObjectList[0];
		}
			
		for(int i = 0; i < 10; i++)
		{
			int RandomNumber = UnityEngine.Random.Range(0,mObjectList.Count);
				
			if(OutPosition > 0)
			{
				if( Vector3.Distance( mObjectList[RandomNumber].transform.position, m_MainCharacterTransform.position) > RunToViewDis)
				{
					return TargetObject = mObjectList[RandomNumber];
				}
			}
			else
			{
				if( Vector3.Distance( mObjectList[RandomNumber].transform.position, m_MainCharacterTransform.position) < RunToViewDis)
				{
					return TargetObject = mObjectList[RandomNumber];
				}
			}
		}
		
		if( TargetObject == null )
		{
			int RandomNumber = UnityEngine.Random.Range(0,mObjectList.Count);
			return mObjectList[RandomNumber];
		}
			
		return m_FindObject;
	}

	private GameObject FindNearbyTarget(List<GameObject> mObjectList, Vector3 mPosition)
	{		
		GameObject TargetObject = null;
			
		if(mObjectList.Count == 1)
		{
			return mObjectList[0];
		}

		for(int i=0; i < mObjectList.Count -1; i++)
		{
			if( Vector3.Distance( mObjectList[i].transform.position, mPosition) < Vector3.Distance( mObjectList[i+1].transform.position, mPosition) )
			{
				TargetObject = mObjectList[i];
			}
			else
			{
				TargetObject = mObjectList[i+1];
			}
		}

		if( TargetObject == null )
		{
			return m_FindObject;
		}
		else
		{
			return TargetObject;
		}		
	}

	/// <summary>
	/// Tests only x and z against the world bounds, with the edges counted as inside. The y
	/// coordinate is ignored.
	/// </summary>
	private bool IsIn(GameObject target)
	{
		if(worldBound.max.z < target.transform.position.z)
			return false;

		if(worldBound.max.x < target.transform.position.x)
			return false;
		
		if(worldBound.min.z > target.transform.position.z)
			return false;
			
		if(worldBound.min.x > target.transform.position.x)
			return false;

		return true;
	}
}
