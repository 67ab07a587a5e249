/*
 * Player-side bomb trigger: asks SpawnEnemyMgr whether a bomb is allowed now and, if so, starts
 * it.
 */
using UnityEngine;

/// <summary>
/// 플레이어 폭탄
/// </summary>
public class PlayerBomb : MonoBehaviour
{
    void Start()
    {
    }

	public void OnPlayerBomb()
	{
        if (!SpawnEnemyMgr.Instance.IsPossiblePlayerBomb())
            return;

        SpawnEnemyMgr.Instance.Play_PlayerBomb();
	}

    void OnBombInvincibility(float invincibilityTime)
    {
    }
}
