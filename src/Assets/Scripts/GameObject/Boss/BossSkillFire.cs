using UnityEngine;
using System.Collections;
using System.Reflection;

// 보스의 스킬 슬롯 하나. BossSkillManager 가 고른 스킬의 프리팹을 생성하고 스킬이 끝날 때까지 관리한다.
public class BossSkillFire : MonoBehaviour
{
	public BossSkillManager.BOSS_SKILL_TYPE Slot;		// 이 발사기가 맡는 스킬 슬롯

	public GameObject[] SkillPrefabs;					// 스킬 프리팹 (스킬 데이터의 AttackType 순서)

	private bool mControl = false;
	private int mSkillID = 0;
	private ArrayList mCurSkills = new ArrayList();	// 발사한 스킬 오브젝트 (파츠 스킬은 파츠마다 하나)

	// 스킬을 발사해서 끝날 때까지 BossSkillManager 가 지켜보는 중인지
	public bool Control
	{
		get { return mControl; }
		set { mControl = value; }
	}

	// 지금(마지막으로) 발사한 스킬 ID
	public int SkillID
	{
		get { return mSkillID; }
	}

	public void FireSkill(BossSkillManager.sSkillInfo info)
	{
		mSkillID = info.mSkillID;
		mControl = true;

		QDataBossSkill __skillData = Global.GameData.FindBossSkillData(mSkillID);
		if(null == __skillData || null == SkillPrefabs)
		{
			return;
		}

		int __attackType = (int)__skillData.AttackType;
		if(__attackType < 0 || __attackType >= SkillPrefabs.Length || null == SkillPrefabs[__attackType])
		{
			Debug.Log(string.Format("BossSkillFire : no skill prefab for skill {0} (AttackType {1})", mSkillID, __attackType));
			return;
		}

		ArrayList __partList = new ArrayList();
		BossSkillManager __manager = GetComponent<BossSkillManager>();
		if(null != __manager)
		{
			__partList = __manager.GetPartObjectList();
		}

		// 몸체의 스킬은 보스가, 파츠의 스킬은 그 종류의 살아 있는 파츠마다 파츠가 쏜다 (파츠가 부서지면 스킬도 같이 꺼진다)
		ArrayList __owners = new ArrayList();
		if(BOSS_PARTS_TYPE.None == info.mDestroyBlockPartsType)
		{
			__owners.Add(gameObject);
		}
		foreach(BossSkillManager.sBossPartsInfo __part in __partList)
		{
			if(BOSS_PARTS_TYPE.None != info.mDestroyBlockPartsType && false == __part.mPartDestroyed && null != __part.mPartBehavior && __part.mPartBehavior.mShotType == info.mDestroyBlockPartsType)
			{
				__part.mPartBehavior.mNowSkillID = mSkillID;
				__owners.Add(__part.mParentObject);
			}
		}

		foreach(GameObject __owner in __owners)
		{
			GameObject __skillObj = Global.PrefabMgr.EnemySpawn(SkillPrefabs[__attackType].transform);
			if(null == __skillObj)
			{
				continue;
			}
			__skillObj.transform.position = __owner.transform.position;
			if(__owner != gameObject)
			{
				__skillObj.transform.parent = __owner.transform;
			}
			mCurSkills.Add(__skillObj);
			InitSkill(__skillObj, __owner, __partList);
		}
	}

	// 스킬 스크립트마다 Init(SkillID, 쏘는 오브젝트) 또는 Init(SkillID, 보스, 파츠목록) 을 가진다
	void InitSkill(GameObject skillObj, GameObject owner, ArrayList partList)
	{
		foreach(MonoBehaviour __skill in skillObj.GetComponents<MonoBehaviour>())
		{
			System.Type __type = __skill.GetType();
			MethodInfo __init = __type.GetMethod("Init", new System.Type[] { typeof(int), typeof(GameObject), typeof(ArrayList) });
			if(null != __init)
			{
				__init.Invoke(__skill, new object[] { mSkillID, owner, partList });
				continue;
			}

			__init = __type.GetMethod("Init", new System.Type[] { typeof(int), typeof(GameObject) });
			if(null != __init)
			{
				__init.Invoke(__skill, new object[] { mSkillID, owner });
				continue;
			}

			// 스킬 ID 만 받는 스킬 : SetSkill(SkillID) 또는 SetBossSkill(SkillID)
			__init = __type.GetMethod("SetSkill", new System.Type[] { typeof(int) }) ?? __type.GetMethod("SetBossSkill", new System.Type[] { typeof(int) });
			if(null != __init)
			{
				__init.Invoke(__skill, new object[] { mSkillID });
			}
		}
	}

	// 스킬 오브젝트는 끝나면 스스로 사라진다
	public bool IsEnd()
	{
		foreach(GameObject __skill in mCurSkills)
		{
			if(null != __skill && __skill.active)
			{
				return false;
			}
		}
		return true;
	}

	public void SkillDestroy()
	{
		foreach(GameObject __skill in mCurSkills)
		{
			if(null != __skill)
			{
				Destroy(__skill);
			}
		}
		mCurSkills.Clear();
	}
}
