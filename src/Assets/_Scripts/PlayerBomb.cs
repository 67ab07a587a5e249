/*
 * Carries out the player's two bomb actions, together with bullet clearing and buffs. OnAirBombing
 * spawns fixed bomb prefabs, clears enemy bullets, gives a two-second magnet and shield, and turns
 * isPlayerShot off until OnRetrunEnemyShotBullet turns it back on. OnPlayerBomb runs only when
 * PlayerBombInfo reports a full, ready gauge. It picks a bomb prefab by plane group and grade,
 * sets the bomb's damage, then grants buffs for a duration built from plane and parts data. Both
 * actions notify OnInGameInfoChanged listeners, and each cleared bullet drops a score or gold
 * item.
 */
using UnityEngine;

public class PlayerBomb : MonoBehaviour 
{
	/// <summary>
	/// Start caches player and playerBehavior. OnAirBombing looks them up again, but OnPlayerBomb
	/// uses the cached values.
	/// </summary>
	private GameObject player;
	private PlayerBehavior playerBehavior;
	private PlayerBombInfo playerBombInfo;

	public GameObject bombEffectObj;
	public GameObject bigBomb;
	public GameObject bigBomb2;
	public GameObject deformedBomb;
	public GameObject deformedBomb_Trail;
	public GameObject bombMtm;

	private void Start()
	{
		player = GameObject.FindWithTag("Player");
		if (null != player)
		{
			playerBehavior = player.GetComponent<PlayerBehavior>();
		}

		playerBombInfo = GetComponent<PlayerBombInfo>();
	}

	public void OnAirBombing()
	{
		player = GameObject.FindWithTag("Player");
		if (null != player)
		{
			playerBehavior = player.GetComponent<PlayerBehavior>();
		}
		GameObject bombObj = null;

		// 비행기 주변에 이펙트를 발생시킨다.
		if (bombEffectObj)
		{
			bombObj = Global.Pool.GetObject(bombEffectObj, new Vector3(0f, 0f, 0f), Quaternion.identity);
		}
		if (null != bombObj)
		{
			if(null != player)
			{
				bombObj.transform.parent = player.transform;
				bombObj.transform.localPosition = new Vector3(0f, 0f, 0f);
			}
		}

		// 총알을 없앤다.
		GameObject tempEnemyBullet;
		if( null != deformedBomb )
		{
			tempEnemyBullet = Global.PrefabMgr.EnemySpawn(deformedBomb.transform);
			tempEnemyBullet.transform.position = Vector3.zero;
		}

		// 변형폭탄을 발생시킨다
		GameObject bomb3;
		DamageInfo dmgInfo;
		if(null != deformedBomb_Trail)
		{
			bomb3 = Global.PrefabMgr.EnemySpawn(deformedBomb_Trail.transform);
			bomb3.transform.position = new Vector3(0f, 0f, 0f);
			bomb3.transform.localPosition = new Vector3(0f, 0f, 0f);
			dmgInfo = bomb3.GetComponentInChildren<DamageInfo>();

			if (dmgInfo)
			{
				// The trail bomb's damage is the plane's BombPower only, without the add-on and
				// parts bonuses that OnPlayerBomb applies.
				dmgInfo.Damage = Global.Player.GameInfo.CurrentMainShip.FindPlaneAbilityData.BombPower;
				Debug.Log(dmgInfo.Damage.ToString());
				dmgInfo.m_DestroyDelayTime = 0f;
			}
		}

		const float magneticDuration = 2f;
		// 자신에게 자석버프를 부여한다.
		// 자신에게 실드버프(결함) 부여
		if (null != playerBehavior)
		{
			// Without a PlayerBehavior, neither the clearing nor the buffs happen.
			ClearBullet();
			BuffInfo.AddBuff(this.gameObject, BuffInfo.Buff_Type.BombMagnetic).fValue = magneticDuration;
			if(false == IsHasShieldBuff(magneticDuration))
			{
				BuffInfo.AddBuff(this.gameObject, BuffInfo.Buff_Type.RiskShield).fValue = magneticDuration;
			}
		}

		// 일정시간 후에 날렸던 탄알이 돌아온다.
		Global.Player.GameInfo.isPlayerShot = false;
		// Invoke calls the method by its name after 2 seconds to restore isPlayerShot, so the
		// string must match the method below.
		Invoke("OnRetrunEnemyShotBullet", magneticDuration);

		if (Global.Player.GameInfo.OnInGameInfoChanged != null)
		{
			Global.Player.GameInfo.OnInGameInfoChanged();
		}

		// 사운드 출력
		GameObject bgmPlayer = QSoundMgr.instance.Play("Sound/Sound/ItemBoom_Obj");
	}

	/// <summary>
	/// Finds the first ItemShield, RiskShield or RiskControlShield buff on this object, refreshes
	/// it, and raises its fValue to at least duration. For example, 1.5 with a duration of 4
	/// becomes 4, while 6 stays 6. Callers add a new RiskShield only when this returns false.
	/// </summary>
	private bool IsHasShieldBuff(float duration)
	{
		bool bHasShield = false;

		BuffInfo[] buffs = this.gameObject.GetComponents<BuffInfo>();
		foreach (BuffInfo buff in buffs)
		{
			if (buff.type == BuffInfo.Buff_Type.ItemShield || buff.type == BuffInfo.Buff_Type.RiskShield || buff.type == BuffInfo.Buff_Type.RiskControlShield)
			{
				bHasShield = true;
				buff.CheckShieldBuff();
				buff.fValue = Mathf.Max(buff.fValue, duration);
				
				break;
			}
		}

		return bHasShield;
	}

	public void OnPlayerBomb()
	{
		// Both flags must be true, or nothing is spent or spawned.
		if (false == playerBombInfo.IsFull ||
			false == playerBombInfo.IncreProgress)
		{
			return;
		}

		playerBombInfo.Reset();
		Global.Player.GameInfo.UseBombCount += 1;

		// 원폭 폭탄
		GameObject bombObj = null;
		// 폭탄 주변에 이펙트를 발생시킨다.
		if(bombEffectObj)
		{
			bombObj = Global.Pool.GetObject(bombEffectObj, new Vector3(0f, 0f, 0f), Quaternion.identity);
		}
		if (null != bombObj)
		{
			if (null != player)
			{
				bombObj.transform.parent = player.transform;
				bombObj.transform.localPosition = new Vector3(0f, 0f, 0f);
			}
		}
		// 폭탄을 발생한다.
		bool isNewType = true;
		MAIN_PLANE_GROUP planeGroup;
		// Each group uses its upgraded preloader prefab when the ability data's Step is GRADE_R or
		// higher. It uses its serialized prefab otherwise, or when no ability data is found.
		planeGroup = Global.Util.GetPlayerGroup(playerBehavior.m_PlaneType);
		QDataPlaneAbility evoPlaneData = GaldeVioDataMgr.Get.FindPlaneAbilityData(playerBehavior.m_PlaneType);
		GameObject bomb = null;
		if (planeGroup == MAIN_PLANE_GROUP.GROUP_HAGORA_1)
		{
            if (evoPlaneData != null)
            {
                if(evoPlaneData.Step >= CLASS_UPGRADE_STEP.GRADE_R)
                {
                    bomb = Global.PrefabMgr.EnemySpawn(Global.PrefabMgr.preloader.playerBRBomb.transform);
                }
                else
                {
                    bomb = Global.PrefabMgr.EnemySpawn(bombMtm.transform);
                }
            }
			else bomb = Global.PrefabMgr.EnemySpawn(bombMtm.transform);
			if (bomb != null)
			{
				// This bomb is parented so it follows the ship, whereas the paladin bomb below is
				// only placed at the player's position.
				bomb.transform.parent = player.transform;
				bomb.transform.position = player.transform.position;
				GameObject bbb = QSoundMgr.instance.Play("Sound/Sound/PlayerBoom2_Obj");
			}
		}
		else if (planeGroup == MAIN_PLANE_GROUP.GROUP_PALADIN || planeGroup == MAIN_PLANE_GROUP.GROUP_PALADIN_FULLMOUNT)
		{
            if (evoPlaneData != null)
            {
                if(evoPlaneData.Step >= CLASS_UPGRADE_STEP.GRADE_R)
                {
                    bomb = Global.PrefabMgr.EnemySpawn(Global.PrefabMgr.preloader.onBRBomb.transform);
                }
                else
                {
                    bomb = Global.PrefabMgr.EnemySpawn(bigBomb2.transform);
                }
            }
            else
            {
                bomb = Global.PrefabMgr.EnemySpawn(bigBomb2.transform);
            }
			
			if (bomb != null)
			{
				bomb.transform.position = player.transform.position;
				GameObject cll = QSoundMgr.instance.Play("Sound/Sound/ClayBoom_Obj");
				GameObject ch = QSoundMgr.instance.Play("Sound/Sound/PlayerBoomSuper_Obj");
				isNewType = false;
			}
		}
		else if (planeGroup == MAIN_PLANE_GROUP.GROUP_DARK_SOUL)
		{
			// Only DarkSoul1 and HolyAvenger1 spawn a bomb here. Any other type leaves bomb null,
			// so no damage is set below.
			if (playerBehavior.m_PlaneType == MAIN_PLANE_TYPE.DarkSoul1)
			{
				bomb = Global.PrefabMgr.EnemySpawn(Global.PrefabMgr.preloader.darkSoulBRBomb.transform);
				if (bomb != null)
				{
					bomb.transform.position = player.transform.position;
				}
                if (bomb != null)
                {
                    GameObject BombSoundClip = QSoundMgr.instance.Play("Sound/Sound/DarkSoulBombSound");
                }
			}
			else if (playerBehavior.m_PlaneType == MAIN_PLANE_TYPE.HolyAvenger1)
			{
				bomb = Global.PrefabMgr.EnemySpawn(Global.PrefabMgr.preloader.holyAvenger.transform);
			}
		}
        else
        {
            if (evoPlaneData != null)
            {
                if(evoPlaneData.Step >= CLASS_UPGRADE_STEP.GRADE_R)
                {
                    bomb = Global.PrefabMgr.EnemySpawn(Global.PrefabMgr.preloader.palBRBomb.transform);
                }
                else
                {
                    bomb = Global.PrefabMgr.EnemySpawn(bigBomb.transform);
                }
            }
            else bomb = Global.PrefabMgr.EnemySpawn(bigBomb.transform);
			
			if (bomb != null)
			{
				GameObject bawmClip = QSoundMgr.instance.Play("Sound/Sound/PlayerBoom_Obj");
			}
        }

		// Damage is BombPower plus the equipped bomb's AddBombPower, raised by the parts'
		// BombDamage percent. For example, 1000 with BombDamage 15 gives 1150, and the int cast
		// drops fractions. The bonus is applied only when the bomb has a DamageInfo.
		int bombPower = 0;
		if (Global.Player.GameInfo.CurrentMainShip != null)
		{
			bombPower = Global.Player.GameInfo.CurrentMainShip.FindPlaneAbilityData.BombPower + Global.Player.GameInfo.CurrentMainShip.aeBomb.BombData.AddBombPower;
		}

		DamageInfo damageInfo;
		if (bomb != null)
		{
			damageInfo = bomb.GetComponentInChildren<DamageInfo>();
			if (damageInfo)
			{
				damageInfo.m_DestroyDelayTime = 0f;

				if(Global.Player.GameInfo != null)
				{
					if(Global.Player.GameInfo.InGamePartsInfo != null)
					{
						bombPower += (int)(bombPower * Global.Player.GameInfo.InGamePartsInfo.BombDamage * 0.01f);
					}
				}

				damageInfo.Damage = bombPower;
			}
		}

		// 총알 제거 연출에서 보너스 타임이 지원되지 않아  여기에서 보너스 타임을 계산한다.
		float shieldTime = Global.Player.GameInfo.CurrentMainShip.FindPlaneAbilityData.ItemTimeBonus * 0.001f;
		// In seconds, BombSafetyTime × 0.001, plus ItemTimeBonus × 0.001, plus the parts'
		// BombShieldTime × 0.01. For example, 3000, 500 and 50 give 4.
		float duration = Global.Player.GameInfo.CurrentMainShip.FindPlaneAbilityData.BombSafetyTime * 0.001f;
		duration += shieldTime;
		// 파츠 시간 추가
		if(Global.Player.GameInfo != null)
		{
			if(Global.Player.GameInfo.InGamePartsInfo != null)
			{
				duration += Global.Player.GameInfo.InGamePartsInfo.BombShieldTime * 0.01f;
			}
		}

		// 자신에게 자석버프를 부여한다.
		// 자신에게 실드버프(결함) 부여
		if (null != playerBehavior)
		{

			// 플레이어의 기체에 따라 다른 방식으로 탄을 제거한다.
			if (playerBehavior.m_PlaneType == MAIN_PLANE_TYPE.HolyAvenger1)
			{
				BuffInfo.AddBuff(this.gameObject, BuffInfo.Buff_Type.SuperShot).fValue = duration;
			}

			// 원폭 기체들은 처리 방식이 다릅니다.
			if (planeGroup == MAIN_PLANE_GROUP.GROUP_PALADIN || planeGroup == MAIN_PLANE_GROUP.GROUP_PALADIN_FULLMOUNT)
			{
                if (evoPlaneData != null)
                {
                    if (evoPlaneData.Step >= CLASS_UPGRADE_STEP.GRADE_R)
                    {
                        BuffInfo.AddBuff(this.gameObject, BuffInfo.Buff_Type.ClaymoreShield_GradeR).fValue = duration;
                    }
                    else
                    {
                        BuffInfo.AddBuff(this.gameObject, BuffInfo.Buff_Type.ClaymoreShield).fValue = duration;
                    }
                }
                else
                {
                    BuffInfo.AddBuff(this.gameObject, BuffInfo.Buff_Type.ClaymoreShield).fValue = duration;
                }

				BuffInfo.AddBuff(this.gameObject, BuffInfo.Buff_Type.SuperShot).fValue = duration;
			}
			else if(isNewType)
			{
				// Other planes clear all enemy bullets. They get a RiskShield unless an existing
				// shield buff was extended instead.
				ClearBullet();
				if (false == IsHasShieldBuff(duration))
				{
					Debug.Log("RiskShield duration: " + duration.ToString());
					BuffInfo.AddBuff(this.gameObject, BuffInfo.Buff_Type.RiskShield).fValue = duration;
				}

			}
			

			BuffInfo.AddBuff(this.gameObject, BuffInfo.Buff_Type.BombMagnetic).fValue = duration;
		}



		// 폭탄이 남지 않았다면 모드를 꺼준다 
		if (Global.Player.GameInfo.RemainBombCount <= 0)
		{
			// When no bombs remain, the BombOn item is switched off and OnInGameInfoChanged2 fires
			// before the general OnInGameInfoChanged.
			Global.Player.GameInfo.ActiveItem(STOREITEM_VALUETYPE.BombOn, false);

			if (Global.Player.GameInfo.OnInGameInfoChanged2 != null)
			{
				Global.Player.GameInfo.OnInGameInfoChanged2();
			}
		}

        if (Global.Player.GameInfo.OnInGameInfoChanged != null)
        {
            Global.Player.GameInfo.OnInGameInfoChanged();
        }
	}

	private void OnRetrunEnemyShotBullet()
	{
		Global.Player.GameInfo.isPlayerShot = true;
	}

	/// <summary>
	/// Each object tagged EnemyBullet drops an item at its position and is sent OnClearBullet.
	/// DontRequireReceiver means a bullet without that method causes no error.
	/// </summary>
	private void ClearBullet()
	{
		Debug.Log("ClearBullet");
		GameObject[] enemyBullets = GameObject.FindGameObjectsWithTag("EnemyBullet");
		foreach (GameObject bullet in enemyBullets)
		{
			// 스코어 아이템을 드랍한다.
			DropScoreItem(bullet.transform.position);

			// 총알을 소멸시킨다.
			bullet.SendMessage("OnClearBullet", SendMessageOptions.DontRequireReceiver);
		}
	}

	private void DropScoreItem(Vector3 bulletPos)
	{
		// Random.Range(0, 100) yields 0 to 99, so a percentGoldItem of 30 gives gold 30 percent of
		// the time, and a value of 0 never does.
		INGAME_ITEM_ID droppedItemID = INGAME_ITEM_ID.ScoreItem;

		// 스코어 아이템, 골드 아이템을 떨구게 한다.
		if (Random.Range(0, 100) < Global.Player.GameInfo.percentGoldItem)
		{
			droppedItemID = INGAME_ITEM_ID.GoldItem;
		}

		GameObject scoreObj = RewardInfo.CreateItem(bulletPos, droppedItemID);
	}
}
