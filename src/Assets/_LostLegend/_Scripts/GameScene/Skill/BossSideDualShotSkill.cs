/*
 * Drives a two-part side attack as a state machine. The boss moves to x = 0, and its two side
 * parts detach, spread 100 units apart and sweep toward negative z while firing sideways volleys.
 * The parts reverse once past z = -100, and then every piece tweens home and the parts reattach.
 * Init sets everything up and enters Ready at once. Each later state is entered through
 * ChangeNextStateToAction, either from an Invoke one second after the previous step or from
 * MoveToDir when a part crosses a z threshold. Update moves the parts, turns their cannons, and
 * tears everything down if the boss's HP reaches zero.
 */
using UnityEngine;
using System.Collections;
using System;

public class BossSideDualShotSkill : MonoBehaviour
{

    private enum SideDualShotState
    { 
      None = 0 , 
      Ready ,
      EnterWall ,
      EnterWallEnd ,
      FormationTurn ,
      FormationTurnEnd ,
      EndSkill                  
    }
	
	/// <summary>
	/// curState picks the branch that SkillAction runs; moveAction holds the state to enter next
	/// and is also what MoveToDir checks to tell which sweep is in progress.
	/// </summary>
	private SideDualShotState curState;
	
	BossSkillManager.sBossPartsInfo[] bossPartsInfo;
	
	private QDataBossSkill bossSkillData;
	private GameObject parentObj;
	
	private Vector3[] PartsStartPos;
	
	/// <summary>
	/// Acts as the implicit argument of MoveParts: set it to the object to tween right before each
	/// call.
	/// </summary>
	private GameObject moveParts;
	private SideDualShotState moveAction;
	
    private bool isMoveTurn;
	private bool isForTurn;
	
	private Vector3 moveTurnEndPos;
	
    public GameObject bulletObj;

    const float fBulletSpeed = 200f;
	
	private Transform partsParent;
	
	private Vector3 forwardDir;
	
	private Vector3 ShootDir;
	
	private DamageInfo bossDamageInfo;
	
	private int SideShootBulletCount;
	
	void Start()
	{
		
	}
	
	/// <summary>
	/// Parts 0 and 1 are indexed directly, here and in MoveToDir, so parentObjList needs at least
	/// two entries. The skill is dropped at once if both parts are already destroyed. partsParent
	/// records where the parts hang so that EndSkill can reattach them.
	/// </summary>
	public void Init(int SkillID , GameObject parentObj , ArrayList parentObjList)
	{
		bossSkillData = GaldeVioDataMgr.Get.FindBossSkillData(SkillID);
	    this.parentObj = parentObj;
		
		bossPartsInfo = new BossSkillManager.sBossPartsInfo[parentObjList.Count];
		forwardDir = transform.forward;
		bossDamageInfo = this.parentObj.GetComponent<DamageInfo>();
		
		PartsStartPos = new Vector3[parentObjList.Count];
					
		for(int i = 0; i < parentObjList.Count; ++i)
		{
			bossPartsInfo[i] = (BossSkillManager.sBossPartsInfo)parentObjList[i];
		}
		
		partsParent = bossPartsInfo[0].mParentObject.transform.parent;
		
		if(bossPartsInfo[0].mPartDestroyed && bossPartsInfo[1].mPartDestroyed)
		{
			Destroy(gameObject);
			return;
		}
		
		ChangeState(SideDualShotState.Ready);
		SkillAction();
	}
	
    /// <summary>
    /// isMoveTurn is cleared while a volley fires, which pauses the sweep. isForTurn is set only
    /// after the sweep, and it turns each cannon back toward the facing captured in Init.
    /// </summary>
    void Update()
    {
	    if (isMoveTurn)
	    {
		    MoveToDir();
	    }
	
		if(isForTurn)
		{
			for(int i = 0;  i < bossPartsInfo.Length; ++i)
			{
				AngleRotateGunParts(i, forwardDir);
			}
		}
		CheckBossDestroy();
    }
	
	private void ChangeState(SideDualShotState state)
	{
		curState = state;
	}	
	
	void ChangeNextStateToAction()
	{
		curState = moveAction;
		SkillAction();
	}
	
	private void SkillAction()
	{
	
		switch(curState)
		{
		case SideDualShotState.None:	
			{
			
			}
			break;
		case SideDualShotState.Ready:
			{
				
				BossAttackBehavior attackBehavior = parentObj.GetComponent<BossAttackBehavior>();
				if(attackBehavior != null)
				{
					attackBehavior.SetMove(false);
				}			
				moveParts = parentObj;
				// The boss keeps its z but moves to x = 0 and y = 0; this position is saved so
				// that FormationTurnEnd can tween the boss back there.
				Vector3 goalPos = new Vector3(0 , 0 , moveParts.transform.position.z);
				moveTurnEndPos = goalPos;
				
				MoveParts(goalPos);
				
				moveAction = SideDualShotState.EnterWall;
				Invoke("ChangeNextStateToAction" , 1.0f);
			}
			break;
		case SideDualShotState.EnterWall:
			{
				if(!bossPartsInfo[0].mPartDestroyed || !bossPartsInfo[1].mPartDestroyed)
				{
                    GameObject soundDual = QSoundMgr.instance.Play("Sound/Sound/symmetryShot_Obj", false);
				}
				
				for(int i = 0; i < bossPartsInfo.Length; ++i)
				{
					bossPartsInfo[i].mParentObject.transform.parent = null;
				}
				
				for(int i = 0; i < bossPartsInfo.Length; ++i)
				{
					PartsStartPos[i] = bossPartsInfo[i].mParentObject.transform.position;
					moveParts = bossPartsInfo[i].mParentObject;
					// Part 0 moves 100 units toward negative x and part 1 moves 100 units toward
					// positive x, starting from positions recorded as their return points.
					Vector3 goalPos = new Vector3((moveParts.transform.position.x + (i * 200) - 100) , 0 , moveParts.transform.position.z);
					MoveParts(goalPos);
				}
							
				BossAttackBehavior attackBehavior = parentObj.GetComponent<BossAttackBehavior>();
				if(attackBehavior != null)
				{
					attackBehavior.SetMove(true);
				}					
				
				moveAction = SideDualShotState.EnterWallEnd;
				Invoke("ChangeNextStateToAction" , 1.0f);
			}
			break;
		case SideDualShotState.EnterWallEnd:
			{
				ShootDir = new Vector3(0 , 0 , -1);
				isMoveTurn = true;
				// UseDelay is in hundredths of a second, so 200 starts a volley every 2 seconds
				// while the parts sweep.
				InvokeRepeating("SidePartsShot" , bossSkillData.UseDelay * 0.01f, bossSkillData.UseDelay * 0.01f);
			}
			break;
		case SideDualShotState.FormationTurn:
			{
				ShootDir = new Vector3(0 , 0 , 1);
			}
			break;
		case SideDualShotState.FormationTurnEnd:
			{
				// Stops further volleys. The parts then tween back to their recorded starts and
				// the boss to its centred position, and EndSkill follows a second later.
				CancelInvoke("SidePartsShot");
				isMoveTurn = false;
				isForTurn = true;
				
				BossAttackBehavior attackBehavior = parentObj.GetComponent<BossAttackBehavior>();
				if(attackBehavior != null)
				{
					attackBehavior.SetMove(false);
				}	
				moveParts = parentObj;
				
				MoveParts(moveTurnEndPos);

				for(int i = 0; i < bossPartsInfo.Length; ++i)
				{
					moveParts = bossPartsInfo[i].mParentObject;
					MoveParts(PartsStartPos[i]);
				}
				
				moveAction = SideDualShotState.EndSkill;
				Invoke("ChangeNextStateToAction" , 1.0f);
			}
			break;
		case SideDualShotState.EndSkill:
			{
				for(int i = 0; i < bossPartsInfo.Length; ++i)
				{
					// Only detached parts are reattached to the parent recorded in Init.
					if(bossPartsInfo[i].mParentObject.transform.parent == null)
					{
						bossPartsInfo[i].mParentObject.transform.parent = partsParent;
					}
				}
		
				BossAttackBehavior attackBehavior = parentObj.GetComponent<BossAttackBehavior>();
				if(attackBehavior != null)
				{
					attackBehavior.SetMove(true);
				}					
				
				Destroy(gameObject);
			}
			break;
		}
	}
	
	
	/// <summary>
	/// Tweens moveParts to MovePos over 0.5 seconds; a null or inactive target is skipped.
	/// </summary>
	private void MoveParts(Vector3 MovePos)
	{
		if(moveParts != null)
		{
			if(moveParts.active)
			{
				Vector3 goalPos = MovePos;
		
				Hashtable args = new Hashtable ();
				args ["time"] = 0.5f;
				args ["position"] = goalPos;
				args ["delay"] = 0.0f;
				args ["easeType"] = "easeInOutQuad";
				iTween.MoveTo(moveParts, args);
			}
		}
	}
	
	void MoveToDir()
	{
		for(int i = 0;  i < bossPartsInfo.Length; ++i)
		{
			if(bossPartsInfo[i].mParentObject.active)
			{
				if(!bossPartsInfo[i].mPartDestroyed)
				{
					Vector3 Pos = bossPartsInfo[i].mParentObject.transform.position;
					// ShootDir also serves as the sweep direction: -z until the turn and +z after
					// it, at 200 plus AddSpeed units per second. The cannon aims at (x, 0, 0), so
					// it faces +x when the part's x is positive and -x when it is negative.
					Pos += ShootDir * (fBulletSpeed + bossSkillData.AddSpeed) * Time.smoothDeltaTime;
					
					bossPartsInfo[i].mParentObject.transform.position = Pos;
					
					AngleRotateGunParts(i, new Vector3(Pos.x , 0 , 0));
	
				}
			}
		}
		
		for(int i = 0;  i < bossPartsInfo.Length; ++i)
		{
			if(bossPartsInfo[i].mParentObject.active)
			{
				if(!bossPartsInfo[i].mPartDestroyed)
				{
					Vector3 Pos = bossPartsInfo[i].mParentObject.transform.position;
					
		
					// The first live part to cross a threshold triggers the change, and the loop
					// stops there. On the way back, both parts are snapped to their starting z so
					// they end level.
					if(Pos.z < -100 && moveAction == SideDualShotState.EnterWallEnd)
					{
						moveAction = SideDualShotState.FormationTurn;			
						ChangeNextStateToAction();
						break;
					}
					else if(Pos.z > PartsStartPos[i].z && moveAction == SideDualShotState.FormationTurn)
					{
						bossPartsInfo[0].mParentObject.transform.position = new Vector3(bossPartsInfo[0].mParentObject.transform.position.x, 0 , PartsStartPos[0].z);
						bossPartsInfo[1].mParentObject.transform.position = new Vector3(bossPartsInfo[1].mParentObject.transform.position.x, 0 , PartsStartPos[1].z);

						moveAction = SideDualShotState.FormationTurnEnd;			
						ChangeNextStateToAction();
						break;
					}
				}
			}
		}			
		
		// If both parts are inactive, the skill is ended through an Invoke with no delay.
		if(!bossPartsInfo[0].mParentObject.active)
		{
			if(!bossPartsInfo[1].mParentObject.active)
			{
				moveAction = SideDualShotState.EndSkill;			
				Invoke("ChangeNextStateToAction" , 0.0f);
			}
		}
	}
	
	private void SidePartsShot()
	{
		// The sweep pauses and the volley starts half a second later; Shot resumes the sweep once
		// it is done.
		isMoveTurn = false;
		Invoke("Shot" , 0.5f);
	}
	
	private void Shot()
	{
		for(int i = 0; i < bossPartsInfo.Length; ++i)
		{
			if(bossPartsInfo[i].mParentObject.active)
			{
				if(!bossPartsInfo[i].mPartDestroyed)
				{
					GameObject bulletObj = Global.PrefabMgr.EnemySpawn(this.bulletObj.transform);
					MissileBullet Missle = bulletObj.GetComponent<MissileBullet>();
					Missle.speed = bossSkillData.BulletSpeed;
					// Part 0 fires toward +x and part 1 toward -x, each turned 90 degrees that
					// way; the muzzle is ShotPos(i + ShotPoint).
					Missle.forwardVec = new Vector3((-i * 2 + 1) , 0 , 0);
					float angle = (-i * 2 + 1) * 90;
					Missle.transform.Rotate(new Vector3(0 , 1 , 0) * angle);

					int shotNum = i + bossSkillData.ShotPoint;
					string shotTxt = "ShotPos" + shotNum;
					GameObject laserShot = Global.Util.GetChild(bossPartsInfo[i].mParentObject , shotTxt);
					
					Missle.transform.position = new Vector3(laserShot.transform.position.x , 0 , laserShot.transform.position.z);

					DamageInfo bulletInfo = Missle.GetComponent<DamageInfo>();
					if (null != bulletInfo)
					{
						bulletInfo.Damage = bossSkillData.Damage;
					}
				}
			}
		}
		++SideShootBulletCount;
		// The counter is checked after it is incremented, so BulletCount 3 gives four volleys 0.1
		// seconds apart before the sweep resumes.
		if(SideShootBulletCount <= bossSkillData.BulletCount)
		{
			Invoke("Shot" , 0.1f);
		}
		else
		{
			SideShootBulletCount = 0;
			isMoveTurn = true;
		}
	}
	
	private void AngleRotateGunParts(int partsNum , Vector3 targetPos)//gun parts
	{		
		targetPos.Normalize();
			
		Quaternion targetRot = Quaternion.LookRotation(targetPos , Vector3.up);
		// Only the yaw of the look rotation is kept, and the cannon child eases toward it at five
		// times the frame time per frame.
		targetRot.eulerAngles = new Vector3(0 , targetRot.eulerAngles.y , 0);
		
		Transform gunTr = bossPartsInfo[partsNum].mParentObject.transform.FindChild("Boss_Trinity_sub_cannon");
		if(gunTr != null)
		{
			gunTr.transform.rotation = Quaternion.Slerp(
										gunTr.transform.rotation , 
										targetRot ,
										Time.smoothDeltaTime * 5);
		}
	}
	
	void CheckBossDestroy()
	{
		// Runs every frame, and only an HP of exactly zero tears down the detached parts and this
		// skill object.
		if (bossDamageInfo.CurrentHP != 0)
		{
			return;
		}
		
		for (int i = 0; i < bossPartsInfo.Length; ++i)
		{
			if(bossPartsInfo[i].mParentObject != null)
			{
				bossPartsInfo[i].mParentObject.SetActiveRecursively(false);
				Destroy(bossPartsInfo[i].mParentObject);
			}

		}		

		Destroy(this.gameObject);	
	}
}
