using UnityEngine;

// 한 판의 진행 규칙과 기타 적(ETCEnemy) 프리팹
public class GameRule
{
	public bool isWarnningMissile;		// 상어 미사일 경고음은 한 번만 울린다
	public GameObject[] enemySpawnObj;	// ETCEnemy 순서
}
