using UnityEngine;

/// <summary>
/// 보스가 떨군 파츠 아이템. 플레이어가 닿으면 PartsID 의 파츠를 획득 목록에 넣고 사라진다.
/// </summary>
public class PartsBehavior : MonoBehaviour
{
    public int PartsID;

    void OnTriggerEnter(Collider other)
    {
        if (!other.gameObject.CompareTag("Player"))
            return;

        Global.Player.GameInfo.takePartsAbility(PartsID);
        Global.PrefabMgr.EnemyDespawn(gameObject);
    }
}
