/*
 * Spawns WeaponMesh as a child of this object at Root's position when the component starts;
 * per-frame Update does nothing.
 */
using UnityEngine;

public class WeaponChildEquip : MonoBehaviour
{
    public delegate void OnScore();

    public GameObject WeaponMesh;
    public Transform Root;
    public OnScore OnScoreDelegate;

    // Use this for initialization
    void Start()
    {
        PlayerInfo player = Global.Player;

        GameObject go = Global.PrefabMgr.Spawn(WeaponMesh.transform);
        go.transform.parent = this.gameObject.transform;
        go.transform.position = Root.transform.position;

        if (player.GameInfo.CurrentSubShip == null)
            return;		
    }

    // Update is called once per frame
    void Update()
    {
    }
}
