/*
 * Plays a timed three-dash boss attack and then removes itself. Init records the depth and parent
 * of the first intact part, detaches every part and starts the state machine. Each state in
 * SkillAction then does its moves and schedules the next one with Invoke, so the attack advances
 * on timers rather than per frame. The first two dashes use parts 0 and 1 and the third uses the
 * boss object; each is a pull-back tween, a sweep to z -50 half a second later with effects, and a
 * three-second return. Update only checks the boss HP and tears down every part when it reaches
 * zero.
 */
using UnityEngine;
using System.Collections;

public class BossTripleDashAttackSkill : MonoBehaviour
{
	/// <summary>
	/// States run in declaration order after Null, each picked up from m_NextState by
	/// ChangeNextStateToAction; Null is only the field default and SkillAction does nothing for it.
	/// </summary>
	private enum TripleDashState
	{
		Null = 0,
		DashNo1_DashReady,
		DashNo2_DashReady,
		DashNo12_Return,
		DashNo3_DashReady,
		DashNo3_Return,
		End	
	};
	
	TripleDashState			m_TripleDashState;
	
	BossSkillManager.sBossPartsInfo[]	m_aBossPartsInfo;

	QDataBossSkill			m_QData_BossSkill;
	GameObject				m_ParentBoss;
		
	/// <summary>
	/// Z of the first intact part at Init, used as the return depth for objects without
	/// BossAttackBehavior and as the depth parts are snapped to in End; stays 0 if every part was
	/// already destroyed.
	/// </summary>
	float					m_fPos_z;
	/// <summary>
	/// Original parent of the parts, restored in End; stays null when no part was intact at Init.
	/// </summary>
	Transform				m_tParentObj;
	
	/// <summary>
	/// Shared by DashReady, the delayed DashAttack and the effect methods; DashAttack reads
	/// whatever object is current when it fires, half a second after DashReady.
	/// </summary>
	GameObject				m_CurDashObj;
	
	TripleDashState				m_NextState;
	
	DamageInfo				m_ParentBossDamageInfo;
	
	public GameObject		m_DashAttackEffect;
	public GameObject		m_DashReadyEffect;
	
	void Start()
	{

	}

	public void Init(int SkillID, GameObject parentObj, ArrayList parentObjList)
	{
		m_QData_BossSkill = GaldeVioDataMgr.Get.FindBossSkillData(SkillID);
		m_ParentBoss = parentObj;
		
		// Copies the ArrayList into a typed array; every entry must be a sBossPartsInfo or the
		// cast throws.
		m_aBossPartsInfo = new BossSkillManager.sBossPartsInfo[parentObjList.Count];
		
		m_ParentBossDamageInfo = m_ParentBoss.GetComponent<DamageInfo>();
		
		for(int i = 0; i < parentObjList.Count; ++i)
		{
			m_aBossPartsInfo[i] = (BossSkillManager.sBossPartsInfo)parentObjList[i];
		}
		for(int j = 0; j < m_aBossPartsInfo.Length; ++j)
		{
			if(m_aBossPartsInfo[j].mPartDestroyed == false)
			{
				m_fPos_z =  m_aBossPartsInfo[j].mParentObject.transform.position.z;
				m_tParentObj = m_aBossPartsInfo[j].mParentObject.transform.parent;
				break;
			}
		}
		
		// Detached parts move in world space independently of the boss parent until End reattaches
		// those still without a parent.
		for(int i = 0; i < parentObjList.Count; ++i)
		{
			m_aBossPartsInfo[i].mParentObject.transform.parent = null;
		}
		
		ChangeState(TripleDashState.DashNo1_DashReady);
		SkillAction();
	}
	
	/// <summary>
	/// Six effect slots used in pairs, a ready effect at index i and its attack effect at i+1,
	/// filled and emptied from the lowest pair first.
	/// </summary>
	GameObject[]	rootDashEffect = new GameObject[6];
	void Update()
	{
		// Polled every frame, so Init must have run before the first Update or the damage info
		// read here is null.
		CheckBossDestroy();
	}
	
	void ChangeState(TripleDashState state)
	{
		m_TripleDashState = state;
	}
	
	/// <summary>
	/// Target of every Invoke in SkillAction: commits the pending state and runs it, which chains
	/// the whole attack on timers.
	/// </summary>
	void ChangeNextStateToAction()
	{
		m_TripleDashState = m_NextState;
		SkillAction();
	}
	
	void SkillAction()
	{
		switch(m_TripleDashState)
		{			
		case TripleDashState.Null:
			break;
		
		// Timeline from Init: dash 1 at 0 s, dash 2 at 1 s, both return at 3 s, boss dash at 4 s,
		// boss return at 6 s, End at 9 s; a destroyed part skips its moves but keeps the timing.
		case TripleDashState.DashNo1_DashReady:
			if(!m_aBossPartsInfo[0].mPartDestroyed)
			{
				GameObject sound = QSoundMgr.instance.Play("Sound/Sound/TwinRush_Obj", false);
				m_CurDashObj =  m_aBossPartsInfo[0].mParentObject;
				DashReady();
			}
			m_NextState = TripleDashState.DashNo2_DashReady;
			
			Invoke("ChangeNextStateToAction", 1.0f);
			break;
			
			
		case TripleDashState.DashNo2_DashReady:
			if(!m_aBossPartsInfo[1].mPartDestroyed)
			{
				GameObject sound = QSoundMgr.instance.Play("Sound/Sound/TwinRush_Obj", false);
				m_CurDashObj =  m_aBossPartsInfo[1].mParentObject;
				DashReady();
			}
			m_NextState = TripleDashState.DashNo12_Return;
			
			Invoke("ChangeNextStateToAction", 2.0f);
			break;
			
		case TripleDashState.DashNo12_Return:
			// Each return first despawns the lowest occupied effect pair, then tweens the current
			// object back; the two parts take turns in m_CurDashObj.
			if(!m_aBossPartsInfo[0].mPartDestroyed)
			{
				m_CurDashObj =  m_aBossPartsInfo[0].mParentObject;
				DespawnDashEffect();
				DashReturn();  //원래의 자리로 I
			}
			if(!m_aBossPartsInfo[1].mPartDestroyed)
			{
				m_CurDashObj =  m_aBossPartsInfo[1].mParentObject;
				DespawnDashEffect();
				DashReturn();  //원래의 자리로 II
			}

			m_NextState = TripleDashState.DashNo3_DashReady;
					
			Invoke("ChangeNextStateToAction", 1.0f);
					
			break;
	
		case TripleDashState.DashNo3_DashReady:
			GameObject sound1 = QSoundMgr.instance.Play("Sound/Sound/BossRush_Obj", false);			
			// The third dash moves the boss object itself and checks no part's destroyed flag.
			m_CurDashObj = m_ParentBoss;		//공격 III
			DashReady();
			m_NextState = TripleDashState.DashNo3_Return;
			
			Invoke("ChangeNextStateToAction", 2.0f);
			break;
			
		case TripleDashState.DashNo3_Return:
			DespawnDashEffect();
			DashReturn();	//원래의 자리로 III
			m_NextState = TripleDashState.End;
			
			Invoke("ChangeNextStateToAction", 3.0f);
			break;	

		case TripleDashState.End:
			
			// Only parts still unparented are snapped to y 0 and m_fPos_z and reattached to the
			// saved parent.
			for(int i=0; i<m_aBossPartsInfo.Length; i++)
			{
				if(m_aBossPartsInfo[i].mParentObject.transform.parent == null)
				{
					m_aBossPartsInfo[i].mParentObject.transform.position = new Vector3( m_aBossPartsInfo[i].mParentObject.transform.position.x, 0, m_fPos_z);
					m_aBossPartsInfo[i].mParentObject.transform.parent = m_tParentObj;
				}
			}
			
			// Re-enables the boss's own movement before this skill object removes itself.
			BossAttackBehavior bab = (BossAttackBehavior)m_ParentBoss.GetComponent<BossAttackBehavior>();
			if(bab != null)
			{
				bab.SetMove(true);
			}
			
			
			
			Destroy(gameObject);
			break;
		}
	}
	
	
	void DashReady()
	{
		if(m_CurDashObj != null)
		{
			if(m_CurDashObj.active == true)
			{
				Vector3 DashReadyPos = m_CurDashObj.transform.position;
				
				// Wind-up: pulls back 100 units along +z over 0.5 s, and DashAttack is scheduled
				// for when that tween ends.
				DashReadyPos += ( new Vector3(0f,0f,100) );
			
				Hashtable readyMove = new Hashtable();
				readyMove["time"] = 0.5f;
				readyMove["position"] = DashReadyPos;
				readyMove["delay"] = 0.0f; 
				readyMove["easeType"] = "easeInOutQuad";
				
				iTween.MoveTo(m_CurDashObj, readyMove );
				
				Invoke("DashAttack",0.5f);
			}			
		}
	}
	
	void DashAttack()
	{
		if(m_CurDashObj != null)
		{
			if(m_CurDashObj.active == true)
			{
				Vector3 DashAttackPos = m_CurDashObj.transform.position;
			
				// Only z changes: the object sweeps to the fixed depth -50 over one second,
				// keeping x and y.
				DashAttackPos = new Vector3( DashAttackPos.x, DashAttackPos.y, -50f );
			
				float fTime;
			
				fTime = 1f;
			
				Hashtable attackMove = new Hashtable();
				attackMove["time"] = fTime;
				attackMove["position"] = DashAttackPos;
				attackMove["delay"] = 0.0f; 
				attackMove["easeType"] = "easeInOutQuad";
			
				iTween.MoveTo(m_CurDashObj, attackMove );
				
				SpawnDashEffect();
			}	
		}
	}
	
	void DashReturn()
	{
		if(m_CurDashObj != null)
		{
			if(m_CurDashObj.active == true)
			{
				Vector3 DashReturnPos = m_CurDashObj.transform.position;
			
				BossAttackBehavior baa = (BossAttackBehavior)m_CurDashObj.GetComponent<BossAttackBehavior>();
				
				// Objects with BossAttackBehavior return to their appear transform's depth; others
				// return to m_fPos_z.
				if( null != baa)
				{
					DashReturnPos = new Vector3( DashReturnPos.x, DashReturnPos.y, baa.m_AppearTranform.position.z );
				}
				else
				{
					//처음으로 position.z를 잡아주기 값
					DashReturnPos = new Vector3( DashReturnPos.x, DashReturnPos.y, m_fPos_z );
				}
			
				float fTimeRatio;
			
				fTimeRatio = 1f;
			
				Hashtable returnMove = new Hashtable();
				returnMove["time"] = 3.0f * fTimeRatio;
				returnMove["position"] = DashReturnPos;
				returnMove["delay"] = 0.0f; 
				returnMove["easeType"] = "easeInOutQuad";
			
				iTween.MoveTo( m_CurDashObj, returnMove );
			}
		}
	}
	
	void SpawnDashEffect()
	{
		for(int i = 0; i < rootDashEffect.Length; ++i )
		{
			if(rootDashEffect[i] == null)
			{		
				rootDashEffect[i] = Global.PrefabMgr.ParticleSpawn(m_DashReadyEffect.transform);
				rootDashEffect[i].transform.position = m_CurDashObj.transform.position;
				rootDashEffect[i].transform.parent = m_CurDashObj.transform;
				
				rootDashEffect[i+1] = Global.PrefabMgr.ParticleSpawn(m_DashAttackEffect.transform);
				// The attack effect sits 150 units lower on z than the object; both effects are
				// parented so they travel with the dash.
				rootDashEffect[i+1].transform.position = new Vector3(m_CurDashObj.transform.position.x, m_CurDashObj.transform.position.y, m_CurDashObj.transform.position.z - 150f);
				rootDashEffect[i+1].transform.parent = m_CurDashObj.transform;

				break;
			}
		}
	}
	
	void DespawnDashEffect()
	{
		for(int i = 0; i < rootDashEffect.Length; ++i )
		{
			// Clears only the first occupied pair, so each call removes the effects of one dash.
			if(rootDashEffect[i] != null)
			{
				
				if(rootDashEffect[i] != null)
				{
					Global.PrefabMgr.Despawn(rootDashEffect[i]);
					rootDashEffect[i] = null;
				}
				if(rootDashEffect[i+1] != null)
				{
					Global.PrefabMgr.Despawn(rootDashEffect[i+1]);
					rootDashEffect[i+1] = null;
				}
				break;
			}
		}
		
	}
	
	
	void CheckBossDestroy()
	{

		// Dead Check
		if (0 != m_ParentBossDamageInfo.CurrentHP )	return;
		
		
		// Every part still present is deactivated and destroyed along with this skill object.
		for(int i = 0; i < m_aBossPartsInfo.Length; ++i)
		{
			if(m_aBossPartsInfo[i].mParentObject != null)
			{
				m_aBossPartsInfo[i].mParentObject.SetActiveRecursively(false);
				Destroy(m_aBossPartsInfo[i].mParentObject);
			}
		}
		
		Destroy(gameObject);

	}

}
