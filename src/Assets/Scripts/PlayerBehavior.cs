using UnityEngine;

// 플레이어 기체 (태그 "Player") 의 동작
public class PlayerBehavior : MonoBehaviour
{
	public enum PLAY_STATE
	{
		PLAYING,
		FAILED,
	}

	public MAIN_PLANE_TYPE m_PlaneType;		// 기체 프리팹의 기체 종류
	public GameObject MainControl;			// 서브기가 따라가는 타겟팅 대상 컨트롤러
	public GameObject LeftWeapon;			// 왼쪽 서브 무기 자리
	public GameObject RightWeapon;			// 오른쪽 서브 무기 자리
	public GameObject StreamModeColider;	// 스트림(웜홀) 모드에서 켜지는 충돌 오브젝트

	private PLAY_STATE m_PlayState = PLAY_STATE.PLAYING;
	private bool m_IsSlow = false;

	public void SetState(PLAY_STATE state)
	{
		m_PlayState = state;
	}

	public void SetSlow(bool isSlow)
	{
		m_IsSlow = isSlow;
	}

	public GameObject GetStreamModeColiderObject()
	{
		return StreamModeColider;
	}

	// 보스를 모두 잡으면 보스 킬 수를 올린다.
	public static void IncreaseBossDestroyCount(bool isDestroyAllBoss)
	{
		if (isDestroyAllBoss)
		{
			Global.Player.GameInfo.BossKill += 1;
		}
	}

	// 화면 내의 모든 적 터트리기
	public void ClearEnemy()
	{
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		foreach (GameObject obj in enemies)
		{
			if (!Global.Util.ContainsCamera(obj.transform.position, 0f))
			{
				continue;
			}
			DamageInfo info = obj.GetComponent<DamageInfo>();
			if (null == info)
			{
				continue;
			}
			info.OnDamage(info.CurrentHP, gameObject);
		}
	}

	// time 초 동안 사격을 멈춘다.
	public void OnStopShot(float time)
	{
		foreach (Weapon weapon in GetComponentsInChildren<Weapon>())
		{
			weapon.m_isFire = false;
		}
		CancelInvoke("ResumeShot");
		Invoke("ResumeShot", time);
	}

	private void ResumeShot()
	{
		foreach (Weapon weapon in GetComponentsInChildren<Weapon>())
		{
			weapon.m_isFire = true;
		}
	}

	// 피격시 파워업 아이템을 떨어뜨린다.
	public void DropItem()
	{
		RewardInfo.CreateItem(transform.position, INGAME_ITEM_ID.powerup);
	}
}
