/*
 * Runs a boss's skills and its breakable parts. InitSkillManager builds a list of skills from the
 * boss ability data and from each part's ability data, and collects the child objects Object01 to
 * Object08 as parts. ExcuteSkill picks a random eligible skill of the requested type and passes it
 * to the BossSkillFire component in that type's slot. OnPartDestroyed updates the shared part and
 * skill lists, unlocking skills that wait on a destroyed part type and rechecking skills supplied
 * by that type. Update watches each slot for a finished skill and gives the boss back its movement
 * and normal state; Start must fill the slots before Update or ExcuteSkill use them.
 */
using UnityEngine;
using System.Collections;

public class BossSkillManager : MonoBehaviour
{
	/// <summary>
	/// Slot indices for BossSkillFire components. SPAWN is also used as the slot count, so only
	/// NORMAL_ATTACK (0) and MOVE (1) get a slot.
	/// </summary>
	public enum BOSS_SKILL_TYPE
	{
		NORMAL_ATTACK = 0,
		MOVE,
		SPAWN,
	}

	private QDataBossAbility mData;

	/// <summary>
	/// Set once any skill that waits on a destroyed part type is unlocked; from then on ExcuteSkill
	/// alternates between part-gated and ungated attacks.
	/// </summary>
	private bool mNormalDestroyed = false;
	/// <summary>
	/// True when the last attack fired needed a destroyed part; ExcuteSkill reads it to choose the
	/// other kind next.
	/// </summary>
	private bool mEssencialDestroyed = false;

	/// <summary>
	/// Holds sBossPartsInfo structs. They are value types, so a change only sticks when it is
	/// written back by index.
	/// </summary>
	private ArrayList mPartObjectList = new ArrayList();
	/// <summary>
	/// Indexed by (int)mShotType and set once every part of that type is destroyed.
	/// </summary>
	private bool[] mDestroyStatus = new bool[18];

	private BossAttackBehavior mBossAttackBehavior;

	/// <summary>
	/// sSkillInfo structs; the same write-back-by-index rule applies.
	/// </summary>
	private ArrayList mSkillInfoList = new ArrayList();

	private BossSkillFire[] mBossSkillFire = new BossSkillFire[(int)BOSS_SKILL_TYPE.SPAWN];

	/// <summary>
	/// Last non-move skill fired; ExcuteSkill leaves it out of the next pick, so one attack never
	/// fires twice in a row.
	/// </summary>
	private int mLastSkillID = 0;

	private int mValidSkillSlot = 8;

	public bool mStop = false;// stop the script
	
	public struct sBossPartsInfo
	{
		public GameObject mParentObject;
		public BossPartBehavior mPartBehavior;
		public bool mPartDestroyed;
	}

	public struct sSkillInfo
	{
		public int mSkillID;
		public bool mCanShot;
		/// <summary>
		/// Part type whose data supplied this skill, or None for boss-level skills.
		/// </summary>
		public BOSS_PARTS_TYPE mDestroyBlockPartsType;
		/// <summary>
		/// Part type that must be destroyed before this skill may fire.
		/// </summary>
		public BOSS_PARTS_TYPE mNeedDestroyPartsType;
		public BOSS_SKILL_TYPE mMySkillType;
	};

	public ArrayList GetPartObjectList()
	{
		return mPartObjectList;
	}
	
	// Use this for initialization
	void Start ()
	{
		for(int i = 0 ; i < mDestroyStatus.Length ; i++)
		{
			mDestroyStatus[i] =false;
		}

		BossSkillFire [] skillFire =  GetComponents<BossSkillFire>();
		foreach(BossSkillFire bsf in skillFire)
		{
			// Each BossSkillFire fills the slot named by its Slot; a later component with the same
			// slot replaces an earlier one.
			mBossSkillFire[(int)bsf.Slot] = bsf;
		}

		mBossAttackBehavior = gameObject.GetComponent<BossAttackBehavior>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(mStop)
		{
			return;
		}

		for(int i = 0 ; i < (int)BOSS_SKILL_TYPE.SPAWN ; i++)
		{
			BossSkillFire _fire = mBossSkillFire[i];

           if(_fire!=null)
           {
			if(null != _fire && _fire.Control)
			{
				// MoveType 0 skills stopped the boss when fired, so movement resumes here.
				// Clearing Control makes this run once per firing.
				if(_fire.IsEnd())
				{
					QDataBossSkill __skillData = Global.GameData.FindBossSkillData(mBossSkillFire[i].SkillID);
					if(__skillData.MoveType ==0)
					{
						if(null != mBossAttackBehavior)
						{
							mBossAttackBehavior.SetMove(true);
						}
					}
					if(i == (int)BOSS_SKILL_TYPE.NORMAL_ATTACK)
					{
						mBossAttackBehavior.SetNormalState();
					}
					_fire.Control = false;
				}
			}
           }

		}
	}

	public void InitSkillManager(QDataBossAbility ability)
	{
		mData = ability;

		int i;

		// Up to 10 boss-level skill IDs; 0 marks an empty entry.
		for(i = 0 ; i < 10 ; i++)
		{
			if(mData.SkillID[i] !=0)
			{
				CategorizeSkill(mData.SkillID[i], BOSS_PARTS_TYPE.None);
			}
		}

		// j = 0 looks for "Object01". Missing children are skipped, so a list index can differ
		// from the number in the name.
		for(int j = 0 ; j < mValidSkillSlot ; j++)
		{
			string __objName = "Object0" + (j+1).ToString();
			
			GameObject __findObj = Global.Util.GetChild(gameObject, __objName);
			
			if( null != __findObj)
			{
				sBossPartsInfo __info;
				__info.mParentObject = __findObj;
				__info.mPartBehavior = __findObj.GetComponent<BossPartBehavior>();
				__info.mPartDestroyed = false;
				
				mPartObjectList.Add(__info);
			}
		}
		
		for(i = 0 ; i < 5 ; i++)
		{
			if(mData.Parts[i] !=0)
			{
				QDataBossPartsAbility __partData = Global.GameData.FindBossPartsAbilityData(mData.Parts[i]);

				for(int j = 0 ; j < mPartObjectList.Count ; j++)
				{
					sBossPartsInfo __info = (sBossPartsInfo)mPartObjectList[j];
					// Every part object whose type matches gets this ability, so two objects of
					// one type share it.
					if(null != __info.mPartBehavior && __info.mPartBehavior.mShotType == __partData.PartsType)
					{
						__info.mPartBehavior.InitAbility(mData.Parts[i]);
					}
				}

				for(int j = 0 ; j < 2 ; j++)
				{
					if(__partData.SkillIDs[j] !=0)
					{
						CategorizeSkill(__partData.SkillIDs[j], __partData.PartsType);
					}
				}
			}
		}
	}

	/// <summary>
	/// Unknown IDs are dropped. Part-gated skills start locked. Any SkillType other than MOVE,
	/// spawn included, is filed as NORMAL_ATTACK.
	/// </summary>
	void CategorizeSkill(int SkillID, BOSS_PARTS_TYPE partType)
	{
		QDataBossSkill __skillData = Global.GameData.FindBossSkillData(SkillID);
		sSkillInfo __info = new sSkillInfo();

		if(__skillData !=null)
		{
			__info.mSkillID = SkillID;
			__info.mDestroyBlockPartsType = partType;

			__info.mNeedDestroyPartsType = __skillData.DestroyParts;
			
			if(__skillData.DestroyParts != BOSS_PARTS_TYPE.None)
			{
				__info.mCanShot = false;
			}
			else
			{
				__info.mCanShot = true;
			}

			if(__skillData.SkillType == (int)BOSS_SKILL_TYPE.MOVE)
			{
				__info.mMySkillType = BOSS_SKILL_TYPE.MOVE;
			}

			else
			{
				__info.mMySkillType = BOSS_SKILL_TYPE.NORMAL_ATTACK;
			}

			mSkillInfoList.Add(__info);
		}
	}

	public void ExcuteSkill(BOSS_SKILL_TYPE eType)
	{
		ArrayList __excuteInfoList = new ArrayList();

		sSkillInfo __info;

		for(int i = 0 ; i < mSkillInfoList.Count ; i++)
		{
			bool __activate = true;
			
			__info = (sSkillInfo)mSkillInfoList[i];

			// Move skills that can shoot are always candidates. Once mNormalDestroyed is set, a
			// gated attack is followed by ungated ones and the reverse. Example: if skill 5 was
			// gated, the next candidates are ungated skills other than 5.
			if(__info.mMySkillType != eType)
			{
				continue;
			}

			if(__info.mCanShot)
			{
			 if(__info.mMySkillType !=  BOSS_SKILL_TYPE.MOVE)
			 {
				if(mNormalDestroyed)
				{
					if(mEssencialDestroyed)
					{
						if(__info.mNeedDestroyPartsType != BOSS_PARTS_TYPE.None)
						{
							__activate = false;
						}
					}				
					else
					{
						if(__info.mNeedDestroyPartsType == BOSS_PARTS_TYPE.None)
						{
							__activate = false;
						}
					}
				}

				if(__info.mSkillID == mLastSkillID)
				{
					__activate = false;
				}
			 }

				if(__activate)
				{
					__excuteInfoList.Add(__info);
				}
			}
		}

		if(__excuteInfoList.Count  > 0)
		{
			// The int overload excludes the upper bound, so the index runs from 0 to Count - 1.
			int __rand = Random.Range(0, __excuteInfoList.Count);
			
			__info = (sSkillInfo)__excuteInfoList[__rand];
			
			if(__info.mSkillID !=0)
			{
				mBossSkillFire[(int)eType].FireSkill(__info);

				if(__info.mMySkillType !=  BOSS_SKILL_TYPE.MOVE)
				{
					if(__info.mNeedDestroyPartsType != BOSS_PARTS_TYPE.None)
					{
						mEssencialDestroyed =  true;
					}
					else
					{
						mEssencialDestroyed = false;
					}

					mLastSkillID = __info.mSkillID;
				}

				QDataBossSkill __skillData = Global.GameData.FindBossSkillData(__info.mSkillID);

				if(__skillData.MoveType == 0)
				{
					mBossAttackBehavior.SetMove(false);
				}
			}
		}

		else
		{
			// When no attack qualifies, the boss returns to its normal state at once.
			if(eType == BOSS_SKILL_TYPE.NORMAL_ATTACK)
			{
				mBossAttackBehavior.SetNormalState();
			}
		}
	}

	/// <summary>
	/// partName must match the name of a part behavior's GameObject.
	/// </summary>
	public void OnPartDestroyed(string partName)
	{
		Debug.Log("Destroy Part : "+partName);
		int __partIndex = GetPartEnum(partName);

		if(__partIndex == -1)
		{
			Debug.Log(string.Format("Wrong Part Name({0}) Destroyed", partName));
			return;
		}
		
		sBossPartsInfo __info = (sBossPartsInfo)mPartObjectList[__partIndex];

		if(__info.mPartBehavior.mShotType == BOSS_PARTS_TYPE.TrinityArms)
		{
			__info.mParentObject.SetActiveRecursively(false);
		}

		__info.mPartDestroyed = true;
		
		mPartObjectList[__partIndex] = __info;


		// Another part with the same shot type; if there are several, the last one found is kept.
		int __pairingIndex = -1;
		
		for(int i = 0 ; i < mPartObjectList.Count ; i++)
		{
			if(__partIndex == i)
			{
				continue;
			}

			sBossPartsInfo __tempInfo = (sBossPartsInfo)mPartObjectList[i];

			if(null != __tempInfo.mPartBehavior)
			{
				__info.mPartBehavior.CancelSkill();
			}
			for(int j = 0 ; j < (int)BOSS_SKILL_TYPE.SPAWN ; j++)
			{
				if(mBossSkillFire[j].SkillID == __info.mPartBehavior.mNowSkillID)
				{
					mBossSkillFire[j].SkillDestroy();
				}
			}

			if(__info.mPartBehavior)
			{
				if(__tempInfo.mPartBehavior && __info.mPartBehavior.mShotType == __tempInfo.mPartBehavior.mShotType)
				{
					__pairingIndex = i;
				}
			}
		}

		// A part with no partner counts as its type being fully destroyed. Example: two arms share
		// a type; destroying the first unlocks nothing, and destroying the second does.
		bool __bAllPairingPartDestroy = true;
		if(__pairingIndex != -1)
		{
			if(((sBossPartsInfo)mPartObjectList[__pairingIndex]).mPartDestroyed)
			{
				__bAllPairingPartDestroy = true;
			}
			else
			{
				__bAllPairingPartDestroy = false;
			}
		}
		
		if(__bAllPairingPartDestroy)
		{
			mDestroyStatus[(int)__info.mPartBehavior.mShotType] = true;
			
			for(int i = 0 ; i < mSkillInfoList.Count ; i ++)
			{
				sSkillInfo __tempInfo = (sSkillInfo)mSkillInfoList[i];

				if(__tempInfo.mNeedDestroyPartsType == __info.mPartBehavior.mShotType)
				{
					// Unlocks skills that wait on this part type and turns on attack alternation.
					__tempInfo.mCanShot = true;

					mNormalDestroyed = true;

					mSkillInfoList[i] = __tempInfo;
				}

				// Skills supplied by this part type stay shootable only while some part of that
				// type is still intact, found by scanning every part.
				if(__tempInfo.mDestroyBlockPartsType ==  __info.mPartBehavior.mShotType)
				{
					bool __blockDestroy = false;
					for(int j = 0 ; j < mPartObjectList.Count ; j++)
					{
						sBossPartsInfo __allPartInfo = (sBossPartsInfo)mPartObjectList[j];
						if(__allPartInfo.mPartBehavior != null && 
							__allPartInfo.mPartBehavior.mShotType == __info.mPartBehavior.mShotType &&
							!__allPartInfo.mPartDestroyed)
						{

						     __blockDestroy = true;
						}
					}
					
					__tempInfo.mCanShot = __blockDestroy;

					mSkillInfoList[i] = __tempInfo;
				}
			}
		}

		if(isAllPartsDestroy())
		{
			// Once every part is gone, the boss gets extra rotation speed.
			mBossAttackBehavior.add_rotSpeed = 70.0f;
		}
	}

	/// <summary>
	/// Returns the list index, not the part type, or -1 if no part matches.
	/// </summary>
	int GetPartEnum(string partName)
	{
		for(int i = 0 ; i < mPartObjectList.Count ; i ++)
		{
			if(((sBossPartsInfo)mPartObjectList[i]).mPartBehavior.gameObject.name == partName)
			{
				return i;
			}
		}

		return -1;
	}

	/// <summary>
	/// Returns true for an empty list.
	/// </summary>
	bool isAllPartsDestroy()
	{
		for(int i = 0; i < mPartObjectList.Count ; i ++)
		{
			if(((sBossPartsInfo)mPartObjectList[i]).mPartDestroyed == false)
				return false;
		}
		return true;
	}
	
	public sBossPartsInfo GetPartsInfo(int nPartsIndex)
	{
		return (sBossPartsInfo)mPartObjectList[nPartsIndex];
	}
	
	public int GetParstCount()
	{
		return mPartObjectList.Count;
	}

	public bool IsEnd(BOSS_SKILL_TYPE eType)
	{
		return mBossSkillFire[(int)eType].IsEnd();
	}

	/// <summary>
	/// Cancels every part's skill, then stops both slots.
	/// </summary>
	public void SkillDestroy()
	{
		for(int j = 0; j < mPartObjectList.Count ; j++)
		{
       		sBossPartsInfo __allPartInfo = (sBossPartsInfo)mPartObjectList[j];
            
			if(null != __allPartInfo.mPartBehavior)
			{
			 	__allPartInfo.mPartBehavior.CancelSkill();
			}
		}

		for(int ii = 0 ; ii < (int)BOSS_SKILL_TYPE.SPAWN ; ii++)
		{
			mBossSkillFire[ii].SkillDestroy();
		}
	}
}
