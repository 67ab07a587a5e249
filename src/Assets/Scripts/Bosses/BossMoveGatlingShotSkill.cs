/*
 * Runs one boss skill in which up to two detachable boss parts leave the boss, slide sideways
 * while firing bursts of bullets, then glide back and re-attach. Init reads the skill data and
 * records each part's starting x, then starts a timed state chain. SkillAction performs the
 * current state's entry work and uses Invoke to call ChangeNextStateToAction later, which moves to
 * oNextState. The chain runs MOVE_PARTS, then FIRE_SHOT, then RETURN_PARTS, then DELETE_OBJECT.
 * While rMoveParts is set, Update moves the parts each frame and reverses them at the limits. On
 * every frame it also tears everything down once the boss's HP reaches zero.
 */
using UnityEngine;
using System.Collections;
public class BossMoveGatlingShotSkill : MonoBehaviour {
	
	private enum MoveGatlingState {
		NON_SKILL,
		MOVE_PARTS,
		FIRE_SHOT,
		RETURN_PARTS,
		DELETE_OBJECT
	}
	
	private MoveGatlingState oState;
	/// <summary>
	/// One entry per part passed to Init, in list order. CheckBound and SpawnParticle index entries
	/// 0 and 1 directly, so at least two parts are expected.
	/// </summary>
	private BossSkillManager.sBossPartsInfo[] tParts;
	private QDataBossSkill tData;
	private GameObject parentObj;
	private MoveGatlingState oNextState;
	
	GameObject[] spawnParticle = new GameObject[2];
	public GameObject prefabBullet;
	public GameObject prefabParticle;
	private Vector3 vecMove;
	private float moveSpeed = 100f;
	/// <summary>
	/// Each part's world x at Init, used as the target when the parts return and as the anchor for
	/// the 360-unit travel limit on a lone part.
	/// </summary>
	private float[] originPosX;
	private bool rMoveParts;
	/// <summary>
	/// Parent of the first part that is not destroyed, used to re-attach parts after they were
	/// detached for free movement.
	/// </summary>
	private Transform orignParent;
	private Vector3 vecOrigin;
	private DamageInfo damageInfo;
	private int shotCount;
	
	private Bounds boundPossible;
	
	
	void Start ()
	{
		
	}
	
	public void Init(int SkillID, GameObject parentObj, ArrayList parentObjList)
	{
		tData = GaldeVioDataMgr.Get.FindBossSkillData(SkillID);
		this.parentObj = parentObj;
		
		tParts = new BossSkillManager.sBossPartsInfo[parentObjList.Count];
		damageInfo = this.parentObj.GetComponent<DamageInfo>();
		
		// The usable play area is narrowed by 40 units on both x sides. For example, a bound from
		// -300 to 300 becomes -260 to 260, which keeps the parts' reversal point inside the
		// screen.
		boundPossible = Global.Bound.GetBound();
		boundPossible.max = new Vector3(boundPossible.max.x - 40f,boundPossible.max.y,boundPossible.max.z);
		boundPossible.min = new Vector3(boundPossible.min.x + 40f,boundPossible.min.y,boundPossible.min.z);
		originPosX = new float[parentObjList.Count];
		
		for(int i = 0; i < parentObjList.Count; i ++)
		{
			tParts[i] = (BossSkillManager.sBossPartsInfo)parentObjList[i];
			originPosX[i] = tParts[i].mParentObject.transform.position.x;
		}
		
		// Parts start moving toward the centre: a boss left of x = 0 sends them toward +x,
		// otherwise toward -x.
		if (this.parentObj.transform.position.x < 0f)
		{
			vecMove = new Vector3(1f, 0f, 0f);
		}
		else
		{
			vecMove = new Vector3(-1f, 0f, 0f);
		}
		
		for (int i = 0 ; i < tParts.Length ; i ++)
		{
			if (false == tParts[i].mPartDestroyed)
			{
				orignParent = tParts[i].mParentObject.transform.parent;
				break;
			}
		}
		
		// With both parts gone the skill has nothing to move or fire, so it removes itself before
		// any state runs.
		if (tParts[0].mPartDestroyed && tParts[1].mPartDestroyed)
		{
			Destroy(gameObject);
			return;
		}
		
		ChangeState(MoveGatlingState.MOVE_PARTS);
		
		SkillAction();
	}
	
	/// <summary>
	/// Movement and bound checks run only between MOVE_PARTS and RETURN_PARTS. The HP check runs
	/// every frame in every state.
	/// </summary>
	void Update ()
	{
		if(rMoveParts)
		{			
			MoveParts();
			CheckBound();
		}
		
		CheckBossDestroy();
	}
	
	private void ChangeState(MoveGatlingState state)
	{
		oState = state;
	}
	//so trick so care with it!
	private void ChangeNextStateToAction()
	{
		// Target of the delayed Invoke calls. Each state's entry code sets oNextState first, so
		// this always advances exactly one step along the chain.
		oState = oNextState;
		SkillAction();
	}
	
	private void SkillAction()
	{
		switch(oState)
		{
		case MoveGatlingState.NON_SKILL:
			
			break;
		case MoveGatlingState.MOVE_PARTS:			
			// The parent's position is stored before the parts detach so RETURN_PARTS can tween
			// the boss back to this x.
			SpawnParticle();
			vecOrigin = parentObj.gameObject.transform.position;
			
			for(int i = 0; i < tParts.Length; i ++)
			{				
				// Detaching lets the parts move in world space on their own, independent of the
				// boss transform. DELETE_OBJECT re-parents them afterwards.
				tParts[i].mParentObject.transform.parent = null;
			}	
			rMoveParts = true;	
			
			
			oNextState = MoveGatlingState.FIRE_SHOT;
			Invoke("ChangeNextStateToAction", 1.5f);
			break;
		case MoveGatlingState.FIRE_SHOT:
			// UseDelay and SkillTime are in hundredths of a second. With UseDelay 50, a burst
			// starts every 0.5 s.
			InvokeRepeating("GatlingShot", tData.UseDelay * 0.01f, tData.UseDelay * 0.01f);
			
			oNextState = MoveGatlingState.RETURN_PARTS;
			// The firing window is SkillTime minus 350 hundredths. For example, SkillTime 1000
			// gives (1000 - 350) * 0.01 = 6.5 s before the return starts.
			Invoke("ChangeNextStateToAction", (tData.SkillTime - 350) * 0.01f);
			break;
		case MoveGatlingState.RETURN_PARTS:
			BossAttackBehavior rAtckBehavior = parentObj.GetComponent<BossAttackBehavior>();
			
			if(null != rAtckBehavior)
				rAtckBehavior.SetMove(false);
			
			// Boss movement is frozen, and the boss is tweened back to its stored x. The gatling
			// repeat is then cancelled before the parts get their own return tweens.
			ReturnParts(parentObj, vecOrigin.x);
			rMoveParts = false;
			
			CancelInvoke("GatlingShot");
			for(int i = 0; i < tParts.Length; i ++)
			{	
				ReturnParts(tParts[i].mParentObject, originPosX[i]);
			}
			oNextState = MoveGatlingState.DELETE_OBJECT;
			Invoke("ChangeNextStateToAction", 1.5f);
			break;
		case MoveGatlingState.DELETE_OBJECT:
			// Only parts still without a parent are re-attached, and boss movement is re-enabled
			// before the skill object is removed.
			for(int i = 0; i < tParts.Length; i ++)
			{
				if(null == tParts[i].mParentObject.transform.parent)
				{
					tParts[i].mParentObject.transform.parent = orignParent;
				}
			}

			BossAttackBehavior rEndBehavior = parentObj.GetComponent<BossAttackBehavior>();
			
			if(null != rEndBehavior)
				rEndBehavior.SetMove(true);

			Destroy(gameObject);			
			break;
		}
	}
	
	private void SpawnParticle()
	{
		// The sound plays once if at least one part survives. A marker particle is then spawned at
		// height 100 above each surviving part and despawned 1.5 s later.
		if(!tParts[0].mPartDestroyed || !tParts[1].mPartDestroyed)
		{
			GameObject act = QSoundMgr.instance.Play("Sound/Sound/MoveGatling_Obj", false);
		}

		for(int i = 0; i < tParts.Length; i ++)
		{
			if(false == tParts[i].mPartDestroyed)
			{
				if(null != prefabParticle)
				{
					GameObject particle;
					particle = Global.PrefabMgr.Spawn( prefabParticle.transform );
					particle.transform.position = new Vector3(tParts[i].mParentObject.transform.position.x, 100, tParts[i].mParentObject.transform.position.z);	
					particle.transform.parent = tParts[i].mParentObject.transform;
					
					spawnParticle[i] = particle;				
				}
			}			
		}
		
		if(null != spawnParticle[0] || null != spawnParticle[1])
		{
			Invoke("DespawnParticle", 1.5f);
		}
	}	
	
	private void DespawnParticle()
	{
		for(int i = 0; i < tParts.Length; i ++)
		{
			if(null != spawnParticle[i])
			{
				Global.PrefabMgr.Despawn(spawnParticle[i]);
				
				spawnParticle[i] = null;
			}
		}
	}	
	
	private void GatlingShot()
	{
		Shot();
	}
	/// <summary>
	/// Fires one bullet per live part, then re-invokes itself 0.1 s later until shotCount passes 3.
	/// Each GatlingShot tick therefore yields four volleys: counts 1, 2 and 3 reschedule, and at 4
	/// the count resets to 0.
	/// </summary>
	private void Shot()
	{
		for(int i = 0; i < tParts.Length; i ++)
		{
			if(tParts[i].mParentObject.active && false == tParts[i].mPartDestroyed)
			{
				MissileBullet bullet = Global.PrefabMgr.EnemySpawn(prefabBullet.transform).GetComponent<MissileBullet>();
				bullet.speed = tData.BulletSpeed;
				bullet.forwardVec = new Vector3(0, 0, -1);
				// The muzzle child is chosen by index. With ShotPoint 1, part 0 fires from
				// "ShotPos1" and part 1 from "ShotPos2". Bullets travel toward -z at y = 0.
				int shotPos = i + tData.ShotPoint;
				string strShotPos = "ShotPos" + shotPos.ToString();
				GameObject shotObject = Global.Util.GetChild(tParts[i].mParentObject,strShotPos);
				bullet.transform.position = new Vector3(shotObject.transform.position.x, 0, shotObject.transform.position.z);

				DamageInfo _damageInfo = bullet.GetComponent<DamageInfo>();
				if(null != _damageInfo)
				{
					_damageInfo.Damage = tData.Damage;
				}
			}
		}
		shotCount ++;
		if(shotCount <= 3)
		{
			Invoke("Shot",0.1f);
		}
		else
		{
			shotCount = 0;
		}
	}
	
	private void MoveParts()
	{
		for(int i = 0; i < tParts.Length; i ++)
		{
			if(tParts[i].mParentObject.active && false == tParts[i].mPartDestroyed)
			{
				Vector3 vecNextPos = tParts[i].mParentObject.transform.position;
				// Speed is (100 + AddSpeed) units per second, scaled by smoothDeltaTime. For
				// example, AddSpeed 50 moves a part about 2.5 units in a 1/60 s frame.
				vecNextPos +=  vecMove * (moveSpeed + tData.AddSpeed) * Time.smoothDeltaTime;
				tParts[i].mParentObject.transform.position = vecNextPos;	
			}
		}
	}
	
	private void ReturnParts(GameObject parts, float orignx)
	{
		// Null or inactive objects are skipped. Active ones tween over 0.5 s to the given x, with
		// y forced to 0 and z kept.
		if(null != parts)
		{
			if(parts.active)
			{
				Vector3 vecPosition = parts.transform.position;
				vecPosition = new Vector3(orignx, 0, parts.transform.position.z);				
			    Hashtable args = new Hashtable();    
			    args["time"] = 0.5f;
			    args["position"] = vecPosition;
			    args["delay"] = 0f;
			    args["easeType"] = "easeInOutQuad";
			    iTween.MoveTo(parts, args);
			}
		}
	}
	
	private void CheckBossDestroy()
	{
		// Only an HP of exactly zero triggers teardown. Every part object is then deactivated and
		// destroyed along with the skill.
		if(0 != damageInfo.CurrentHP)
		{
			return ;
		}
		
		for(int i = 0; i < tParts.Length ; i++)
		{
			if(null != tParts[i].mParentObject)
			{
				tParts[i].mParentObject.SetActiveRecursively(false);
				Destroy(tParts[i].mParentObject);
			}
		}
		
		Destroy(gameObject);
	}
	private void CheckBound()
	{
		// Parts 0 and 1 each get a 5-unit nudge back inward when they leave the narrowed bound,
		// and the direction flips. The early returns allow at most one reversal per frame.
		if(false == tParts[0].mPartDestroyed)
		{		
			if(true == Global.Util.OutOfBound(boundPossible,tParts[0].mParentObject.transform.position))
			{
				tParts[0].mParentObject.transform.position = new Vector3(tParts[0].mParentObject.transform.position.x + 5.0f,0,
														   tParts[0].mParentObject.transform.position.z);
				vecMove *= -1f;
				return ;
			}
		}
		if(false == tParts[1].mPartDestroyed)
		{	
			if(true == Global.Util.OutOfBound(boundPossible,tParts[1].mParentObject.transform.position))
			{

				tParts[1].mParentObject.transform.position = new Vector3(tParts[1].mParentObject.transform.position.x - 5.0f,0,
														   tParts[1].mParentObject.transform.position.z);
				vecMove *= -1f;
				return ;
			}
		}
		
		// With one part destroyed, the survivor also turns back after travelling 360 units from
		// its start. Part 1 is limited on the -x side and part 0 on the +x side.
		if(tParts[0].mPartDestroyed)
		{
			Vector3 vecNowPosition = tParts[1].mParentObject.transform.position;
			if(vecNowPosition.x < originPosX[1] - 360.0f)
			{
				tParts[1].mParentObject.transform.position = new Vector3(tParts[1].mParentObject.transform.position.x + 5.0f,0,
														   tParts[1].mParentObject.transform.position.z);
				vecMove *= -1f;		
				return ;
			}
		}
		
		if(tParts[1].mPartDestroyed)
		{
			Vector3 vecNowPosition = tParts[0].mParentObject.transform.position;
			if(vecNowPosition.x > originPosX[0] + 360.0f)
			{
				tParts[0].mParentObject.transform.position = new Vector3(tParts[0].mParentObject.transform.position.x - 5.0f,0,
														   tParts[0].mParentObject.transform.position.z);
				vecMove *= -1f;
				return ;
			}
		}
	}
	
}
