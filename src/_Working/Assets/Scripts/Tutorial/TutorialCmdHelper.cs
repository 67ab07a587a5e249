/*
 * Shared command set that tutorial missions use to act on the player and the scene. It covers
 * moving the player, input and weapon control, bomb charge, the Immortal buff, and spawning or
 * removing the tutorial boss. Get lazily creates one instance. The player object is looked up by
 * tag and cached, and most commands return quietly when it is missing. Scene lookups by object
 * name log a message and stop when nothing is found.
 */
using UnityEngine;
/// <summary>
/// 
/// 튜토리얼 컨텐츠 코드 스크립터 명령
/// 
/// </summary>
public class TutorialCmdHelper
{
    static TutorialCmdHelper m_inst;
    /// <summary>
    /// Created on first access and reused after that; Init has an empty body.
    /// </summary>
    public static TutorialCmdHelper Get
    {
        get
        {
            if(m_inst == null)
            {
                m_inst = new TutorialCmdHelper();
                m_inst.Init();
            }
            return m_inst;
        }
    }

    GameObject m_objectPlayer;

    public void Init()
    {

    }

    public GameObject GetPlayerObject()
    {
        // Unity's null check also treats a destroyed object as null, so the tag search runs again
        // after the player is destroyed.
        if(null == m_objectPlayer)
        {
            m_objectPlayer  = GameObject.FindGameObjectWithTag("Player");
        }

        return m_objectPlayer;
    }

    /// <summary>
    /// 플레이어 캐릭터 본래 자리로 이동시킴
    /// </summary>
    public void PlayerPosReset()
    {
        // Logs and leaves the player where it is when no PlayerSpawnPos object exists.
        GameObject objPos = GameObject.Find("PlayerSpawnPos");
        if(null == objPos)
        {
            Debug.Log("not find PlayerSpawnPos");
            return;
        }

        PlayerMovePos(objPos.transform.position);
    }

    /// <summary>
    /// 플레이어 캐릭터 조정 가능 여부
    /// </summary>
    /// <param name="isEnable"></param>
    public void PlayerControl(bool isEnable)
    {
        GameObject objPlayer = GetPlayerObject();
        // Delivers EnableInput, with the flag, to components on the player object.
        objPlayer.SendMessage("EnableInput", isEnable);
    }

    /// <summary>
    /// 강제 버튼 누름
    /// </summary>
    public void PlayerIsBoom(bool isBoom)
    {
        GameObject objPlayer    = GetPlayerObject();

        PlayerBombInfo bomb     = objPlayer.GetComponent<PlayerBombInfo>();
        // Unity's bool conversion on the component is false when none is attached, so the call is
        // skipped.
        if(bomb)
        {
            bomb.IncreProgress    = isBoom;
        }
    }

    /// <summary>
    /// 강제 버튼 reset
    /// </summary>
    public void PlayerBoomReset()
    {
        GameObject objPlayer    = GetPlayerObject();

        PlayerBombInfo bomb     = objPlayer.GetComponent<PlayerBombInfo>();
        if(bomb)
        {
            bomb.Reset();
        }
    }

    /// <summary>
    /// 플레이어가 상요하는 폭탄이 charge 풀충전 상태인가
    /// </summary>
    /// <returns></returns>
    public bool IsPlayerBoomFullCharge()
    {
        GameObject objPlayer    = GetPlayerObject();

        PlayerBombInfo bomb = objPlayer.GetComponent<PlayerBombInfo>();
        if(null != bomb)
        {
            // Returns false when the player has no PlayerBombInfo.
            return bomb.IsFull;
        }
        return false;
    }

    /// <summary>
    /// 무적 판넬 활성
    /// </summary>
    /// <param name="isGodMode"></param>
    public void PlayerGodMode(bool isGodMode)
    {
        GameObject objPlayer    = GetPlayerObject();
        if(null == objPlayer)
        {
            return;
        }

        // Adds or removes the Immortal buff; a missing player was already ignored above.
        if(isGodMode)
        {
            var comp = BuffInfo.AddBuff(objPlayer, BuffInfo.Buff_Type.Immortal);
        }
        else
        {
            BuffInfo.RemoveBuff(objPlayer, BuffInfo.Buff_Type.Immortal);
        }
    }

    /// <summary>
    /// 버프 제거
    /// </summary>
    public void PlayerRemoveBuff( BuffInfo.Buff_Type type)
    {
        GameObject objPlayer    = GetPlayerObject();
        if (null == objPlayer)
        {
            return;
        }

        BuffInfo.RemoveBuff(objPlayer, type);
    }

    /// <summary>
    /// 플레이어 미사일 조핳
    /// </summary>
    /// <param name="isEnable"></param>
    public void PlayerBullet(bool isEnable)
    {
        GameObject objPlayer    = GetPlayerObject();
        if(null == objPlayer)
        {
            return;
        }

        if(isEnable)
        {
            // OnPlayerPlay goes to the player object itself, while SetWeaponState is broadcast to
            // it and all its children.
            objPlayer.SendMessage("OnPlayerPlay");
            objPlayer.BroadcastMessage("SetWeaponState", Weapon.WEAPON_STATE.TOUCH_CONTINUE);
        }
        else
        {
            // DontRequireReceiver keeps Unity from logging an error when nothing handles
            // SetWeaponState.
            objPlayer.BroadcastMessage("SetWeaponState", Weapon.WEAPON_STATE.TOUCH_WAIT, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// player move position
    /// </summary>
    public void PlayerMovePos(Vector3 pos)
    {
        GameObject objPlayer    = GetPlayerObject();
        if (null == objPlayer)
        {
            return;
        }

        objPlayer.transform.position    = pos;
    }

    /// <summary>
    /// boom charge
    /// </summary>
    /// <param name="isOn"></param>
    public void BoomGage(bool isOn)
    {
        GameObject objPlayer    = GetPlayerObject();
        if(null == objPlayer)
        {
            return;
        }

        // Only true has an effect, filling the charge; false leaves the gauge as it is.
        if(isOn)
        {
            PlayerBombInfo bomb     = objPlayer.GetComponent<PlayerBombInfo>();
            if(bomb)
            {
                bomb.ChargeFull();
            }
        }
    }

    /// <summary>
    /// boss spawn
    /// </summary>
    public void BossSpawn()
    {
        // Spawn and destroy both look up the BossTutorialSpawner object and then its component,
        // logging a separate message for each missing piece.
        GameObject objSpawn = GameObject.Find("BossTutorialSpawner");
        if(null == objSpawn)
        {
            Debug.Log("find fail 'BossTutorialSpawner'");
            return;
        }

        BossTutorialSpawner tutorial = objSpawn.GetComponent<BossTutorialSpawner>();
        if(null == tutorial)
        {
            Debug.Log("find fail 'BossTutorialSpawner' script");
            return;
        }

        tutorial.ApperaTutorialBoss();
    }

    /// <summary>
    /// boss destroy
    /// </summary>
    public void BossDestroy()
    {
        GameObject objSpawn = GameObject.Find("BossTutorialSpawner");
        if(null == objSpawn)
        {
            Debug.Log("find fail 'BossTutorialSpawner'");
            return;
        }

        BossTutorialSpawner tutorial = objSpawn.GetComponent<BossTutorialSpawner>();
        if(null == tutorial)
        {
            Debug.Log("find fail 'BossTutorialSpawner' script");
            return;
        }

        tutorial.DestoryTutorialBoss();
    }

    public bool IsWeaponMaxLevel()
    {
        // Polled every frame by the plane upgrade mission while it waits in UpgradeWeaponBtn1.
        return Global.Player.mainShipInfo.aeBullet.IsMaxUpgrade;
    }
}
