/*
 * Creates the player's ship at scene start and again when a continue succeeds. The ship prefab is
 * picked by matching its plane type to the current main ship's. The ship is then placed at the
 * spawn marker and given that ship's weapon data, and a continue also adds an ItemShield buff.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerControlMgr : MonoBehaviour
{
    public List<GameObject> AllPlayerShip;
    GameObject _player_ship;

    public GameObject PlayerShip
    {
        get
        {
            return _player_ship;
        }
        private set
        {
            _player_ship = value;
        }
    }

    void Start()
    {
		Debug.Log("PlayerControllerAwake");

        Debug.Log ("CreateMainShip");
        GameObject go = CreateMainShip();
		Debug.Log ("passed");

        // Each successful continue calls ContinueGame to build a fresh ship.
        Global.Player.GameInfo.ContinueSuccessAction += ContinueGame;
    }

    GameObject CreateMainShip()
    {
        GameObject _player_ship_prefab;
		Debug.Log(string.Format("PlayerInfo:{0}", Global.Player));
		Debug.Log(string.Format("GameInfo:{0}", Global.Player.GameInfo));
		Debug.Log(string.Format("CurrentMainShip:{0}", Global.Player.GameInfo.CurrentMainShip));
        MainShipInfo mainShipInfo = Global.Player.GameInfo.CurrentMainShip;
        // Takes the first prefab whose PlayerBehavior plane type equals the current ship's, so
        // every listed prefab needs a PlayerBehavior for this lookup.
        _player_ship_prefab = AllPlayerShip.Find(go => go.GetComponent<PlayerBehavior>().m_PlaneType == mainShipInfo.FindPlaneAbilityData.PlaneType);

		Debug.Log(string.Format("playerShipPrefab:{0}", _player_ship_prefab));
        PlayerShip = Instantiate(_player_ship_prefab) as GameObject;
		Debug.Log(string.Format("playership:{0}",PlayerShip));
		Debug.Log(string.Format("PlayerSpawnPos:{0}",GameObject.Find("PlayerSpawnPos")));
        // A scene object named PlayerSpawnPos must exist for the ship to be placed.
        PlayerShip.transform.position = GameObject.Find ("PlayerSpawnPos").transform.position;

		Debug.Log(string.Format("CurrentMainShip.Weapon:{0}", Global.Player.GameInfo.CurrentMainShip.aeBullet));
		Debug.Log(string.Format("CurrentMainShip.Weapon.Id:{0}", Global.Player.GameInfo.CurrentMainShip.aeBullet.Id));
		Debug.Log(PlayerShip.GetComponent<WeaponEquip>());
        // Weapon and sub-weapon data come from the current ship's bullet equipment.
        PlayerShip.GetComponent<WeaponEquip>().UpGradeWeaponInfo = Global.Player.GameInfo.CurrentMainShip.aeBullet.WeaponData;

		Debug.Log(string.Format("SubWeaponEquip:{0}", PlayerShip.GetComponent<SubWeaponEquip>()));
        PlayerShip.GetComponent<SubWeaponEquip>().addShotData = Global.Player.GameInfo.CurrentMainShip.aeBullet.WeaponAddData;

        return PlayerShip;
    }

    void ContinueGame()
    {
        // Lives are set to zero before the new ship is built, and the ItemShield buff gets an
        // fValue of 4.
        Global.Player.GameInfo.RemainLifeCount = 0;

        GameObject _go = CreateMainShip();
        BuffInfo avoidItemBuff = BuffInfo.AddBuff(_go, BuffInfo.Buff_Type.ItemShield);
        avoidItemBuff.fValue = 4.0f;
    }

    void Update()
    {
	}
}
