// 적 소탕(한 편대를 모두 격추) 체크용 항목 : EnemySweep 이 편대(spawnID)마다 하나씩 들고 있다.
public struct EnemySweepItem {

	public int spawnID;
	
	public int enemyCount;
	
	public int enemyMaxCount;
}
