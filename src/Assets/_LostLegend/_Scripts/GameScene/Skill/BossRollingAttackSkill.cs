/*
 * Runs one rolling attack for a boss. Init picks a random diagonal heading and records where the
 * boss started. Start spawns an effect parented to the boss and starts a chain of Invokes:
 * EnableMove after 2 seconds, EndSkill after SkillTime hundredths of a second, and DestroySelf 0.5
 * seconds later. Throughout, Update spins the boss and, once it is moving, bounces it inside the
 * world bounds.
 */
using UnityEngine;
using System;
using System.Collections;
using QDataAccess;

public class BossRollingAttackSkill : MonoBehaviour
{
	private Bounds WorldBound
	{	
		get
		{
			return Global.Bound.worldBound;	
		}
	}

	public GameObject effectObj;

	private GameObject bossObj;
	private QDataBossSkill bossSkillData;
	private float moveSpeed;
	private Vector3 bossPos;
	private bool isMove;
	private bool isRotate;
	private GameObject effect;

	private Vector3 MoveTargetPos;

	/// <summary>
	/// Must run before Start, which destroys this object if the skill data or the boss is missing.
	/// Random.Range(1, 3) yields 1 or 2, so ranDir becomes +1 or -1. Because x and z share both
	/// ranX and the sign, normalizing cancels ranX, and the heading is always (0.707, 0, 0.707) or
	/// its negation.
	/// </summary>
	public void Init(int SkillID , GameObject Obj)
	{
		bossSkillData = GaldeVioDataMgr.Get.FindBossSkillData(SkillID);
		bossObj = Obj;
		
		if( bossObj == null)
		{
			return;
		}
				
		bossPos = bossObj.transform.position;
		
		float ranX = UnityEngine.Random.Range(0.1f, 0.8f);
		int ranDir = UnityEngine.Random.Range(1, 3);
		if( ranDir == 2 )
		{
			ranDir = -1;
		}
		
		Vector3 moveDir = new Vector3(ranX * ranDir, 0 ,ranX* ranDir);
		
		MoveTargetPos = moveDir.normalized;
	}

	void Start()
	{
		if( bossSkillData == null || bossObj == null)
		{
			Destroy(gameObject);
			return;
		}
		
		isMove = false;
		isRotate = true;
				
		BossAttackBehavior bossBehavior = bossObj.GetComponent<BossAttackBehavior>();
		if( null != bossBehavior )
		{
			// The speed comes from the boss's BossAttackBehavior; without one it stays 0 and the
			// boss only spins.
			moveSpeed = bossBehavior.m_MoveSpeed;
			Debug.Log("RollingAttack Speed:: " + moveSpeed);
		}
				
		effect = Global.PrefabMgr.Spawn(effectObj.transform);
		if( null != effect )
		{
			effect.transform.position = bossObj.transform.position;
			effect.transform.parent = bossObj.transform;
		}
		Invoke("EnableMove",2);
	}
	
	void EnableMove()
	{
		isMove = true;
		
		// SkillTime is in hundredths of a second, so 300 gives 3 seconds of rolling.
		Invoke("EndSkill" , bossSkillData.SkillTime * 0.01f);
	}
	
	void EndSkill()
	{
		if( bossObj == null) 
		{
			return;
		}
				
		isMove = false;
		isRotate = false;
		// The rotation is reset and the boss tweens back over 0.5 seconds to the position stored
		// in Init; DestroySelf is timed to match that tween.
		bossObj.transform.rotation = Quaternion.identity;
		
		Hashtable args = new Hashtable ();
		args ["time"] = 0.5f;
		args ["position"] = bossPos;
		args ["delay"] = 0.0001f;
		args ["easeType"] = "easeInOutQuad";
		iTween.MoveTo(bossObj, args);
		
		Invoke("DestroySelf", 0.5f);
	}
	
	void DestroySelf()
	{
		Global.PrefabMgr.EnemyDespawn(effect);
		Destroy(gameObject);
	}

	void Update ()
	{
		if( bossObj == null) return;
		
		if( isRotate )
			bossObj.transform.Rotate(new Vector3(0 , 1 , 0) * 360 * Time.smoothDeltaTime);
	
		if( isMove )
		{
			Vector3 bossMovePos = bossObj.transform.position;
			bossMovePos += MoveTargetPos * moveSpeed * Time.smoothDeltaTime;
			
			Vector3 fixMovePos = bossMovePos;
			
			bool xFlag = false;
			bool zFlag = false;
			
			// Each axis is clamped separately, and an axis that hit an edge has its heading
			// component flipped, so the boss bounces; for example, heading (0.707, 0, -0.707)
			// crossing min.z becomes (0.707, 0, 0.707).
			if( fixMovePos.x < WorldBound.min.x )
			{
				fixMovePos.x = WorldBound.min.x;
				xFlag = true;
			}	
			else if(fixMovePos.x > WorldBound.max.x)
			{
				fixMovePos.x = WorldBound.max.x;
				xFlag = true;
			}
			
			if(fixMovePos.z < WorldBound.min.z)
			{
				fixMovePos.z = WorldBound.min.z;
				zFlag = true;
			}
			else if(fixMovePos.z > WorldBound.max.z)
			{
				fixMovePos.z = WorldBound.max.z;
				zFlag = true;
			}

			if(xFlag)
			{
				MoveTargetPos.x = -MoveTargetPos.x;
			}
			
			if(zFlag)
			{
				MoveTargetPos.z = -MoveTargetPos.z;
			}

			bossObj.transform.position = fixMovePos;
		}
	}
	
	void OnDestroy()
	{
		Global.PrefabMgr.Despawn(effect);
	}
}
