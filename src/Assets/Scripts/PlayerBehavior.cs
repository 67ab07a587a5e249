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

	void Start()
	{
		ApplyPlane();
		Global.Player.GameInfo.ContinueSuccessAction += OnContinue;
	}

	// 기체 테이블의 HP 를 이 기체의 DamageInfo 에
	void ApplyPlane()
	{
		GetComponent<DamageInfo>().MaxHP = Global.Player.GameInfo.CurrentMainShip.FindPlaneAbilityData.MaxHP;
	}

	public void SetState(PLAY_STATE state)
	{
		m_PlayState = state;
		Global.Player.GameInfo.m_bStopSpawn = state == PLAY_STATE.FAILED;	// 격추된 동안은 적이 나오지 않는다 (SpawnEnemyMgr)
		if (state != PLAY_STATE.FAILED)
			return;
		// 격추 (PlayerDamageHandler): 아이템은 더 먹지 못하고, 죽음을 알리고, 이어하기 창을 연다
		Global.Player.GameInfo.CanTakeItems = false;
		if (Global.Player.GameInfo.OnPlayerDie != null) Global.Player.GameInfo.OnPlayerDie();
		if (Global.Player.GameInfo.ContinueAction != null) Global.Player.GameInfo.ContinueAction();
	}

	// 이어하기 성공 (ContinueGameDialog): 고른 기체로 HP 를 채우고 잠시 보호막을 두르고 다시 플레이 (PlayerControlMgr.ContinueGame 처럼)
	void OnContinue()
	{
		ApplyPlane();
		SetState(PLAY_STATE.PLAYING);
		GetComponentInChildren<RiskArea>().enabled = true;	// 격추 때 꺼진 RiskArea (PlayerDamageHandler.DestroyShip)
		BuffInfo.AddBuff(gameObject, BuffInfo.Buff_Type.ItemShield).fValue = 4.0f;
		if (Global.Player.GameInfo.OnPlayerPlay != null) Global.Player.GameInfo.OnPlayerPlay();
	}

	// 튜토리얼은 메시지로 플레이를 시작시킨다 (TutorialCmdHelper.PlayerBullet): 그때부터 아이템을 먹고, 보스가 공격한다 (BossSpawner.OnPlayerPlays 처럼)
	void OnPlayerPlay()
	{
		Global.Player.GameInfo.CanTakeItems = true;
		Global.Player.GameInfo.m_bPlaying = true;
	}

	// 세이브 실드가 격추를 막았다 (DamageInfo 가 HP 1 로 살린다): 한 번만 막고, 맞았을 때처럼 잠시 보호막 (PlayerDamageHandler.OnDamaged)
	void OnCrisisAvoid(GameObject attacker)
	{
		BuffInfo.RemoveBuff(gameObject, BuffInfo.Buff_Type.CrisisManagement);
		BuffInfo.AddBuff(gameObject, BuffInfo.Buff_Type.RiskShield).fValue = Global.Player.GameInfo.CurrentMainShip.FindPlaneAbilityData.HitSafetyTime * 0.001f;
	}

	public void SetSlow(bool isSlow)
	{
		m_IsSlow = isSlow;
	}

	public bool IsSlow { get { return m_IsSlow; } }	// 감속 구역 (SlowZone) 안

	public GameObject GetStreamModeColiderObject()
	{
		return StreamModeColider;
	}

	// 보스를 모두 잡으면 잡은 보스 수와 다음 보스를 이어하기(워프) 정보에 남긴다. (킬 수는 GameController.OnBossDestroy 가 센다)
	public static void IncreaseBossDestroyCount(bool isDestroyAllBoss)
	{
		if (isDestroyAllBoss)
		{
			Global.Player.GameInfo.SaveNowContinueInfo();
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
