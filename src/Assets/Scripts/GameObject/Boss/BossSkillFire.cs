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
	private GameObject mCurSkill = null;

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

		mCurSkill = Global.PrefabMgr.EnemySpawn(SkillPrefabs[__attackType].transform);
		if(null == mCurSkill)
		{
			return;
		}
		mCurSkill.transform.position = transform.position;

		ArrayList __partList = new ArrayList();
		BossSkillManager __manager = GetComponent<BossSkillManager>();
		if(null != __manager)
		{
			__partList = __manager.GetPartObjectList();
		}

		// 스킬 스크립트마다 Init(SkillID, 보스) 또는 Init(SkillID, 보스, 파츠목록) 을 가진다
		foreach(MonoBehaviour __skill in mCurSkill.GetComponents<MonoBehaviour>())
		{
			System.Type __type = __skill.GetType();
			MethodInfo __init = __type.GetMethod("Init", new System.Type[] { typeof(int), typeof(GameObject), typeof(ArrayList) });
			if(null != __init)
			{
				__init.Invoke(__skill, new object[] { mSkillID, gameObject, __partList });
				continue;
			}

			__init = __type.GetMethod("Init", new System.Type[] { typeof(int), typeof(GameObject) });
			if(null != __init)
			{
				__init.Invoke(__skill, new object[] { mSkillID, gameObject });
			}
		}
	}

	// 스킬 오브젝트는 끝나면 스스로 사라진다
	public bool IsEnd()
	{
		return null == mCurSkill || false == mCurSkill.active;
	}

	public void SkillDestroy()
	{
		if(false == IsEnd())
		{
			Destroy(mCurSkill);
		}
		mCurSkill = null;
	}
}
