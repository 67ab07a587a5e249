using UnityEngine;
using System.Collections.Generic;

// 멸망전(Hell 모드) 보스 헤비거너. BossSpawner 가 소환(Init)하고 단계마다 다시 등장(Enter)시킨다.
public class BossHeavyGunnerBehavior : MonoBehaviour
{
	private List<GameObject> mSkillList = new List<GameObject>();	// 보스에 붙어 있는 스킬 오브젝트

	// 소환 직후
	public void Init()
	{
		ClearSkill();
	}

	// 다음 단계에서 다시 등장 : 남은 스킬을 정리하고 등장 이동을 다시 시작한다
	public void Enter()
	{
		ClearSkill();
		gameObject.SendMessage("OnSpawned", SendMessageOptions.DontRequireReceiver);
	}

	// 보스에 붙은 스킬 오브젝트를 등록한다
	public void AddSkill(GameObject skillObj)
	{
		mSkillList.RemoveAll(delegate(GameObject skill) { return null == skill; });
		mSkillList.Add(skillObj);
	}

	void ClearSkill()
	{
		foreach(GameObject skill in mSkillList)
		{
			if(null != skill)
			{
				Destroy(skill);
			}
		}
		mSkillList.Clear();
	}
}
