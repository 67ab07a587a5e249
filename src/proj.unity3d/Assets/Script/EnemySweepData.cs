// 적 소탕 체크용 항목 (이전 방식) : EnemySweepold 이 편대(spawnID)마다 격추 수를 센다.
public struct EnemySweepData {

	public int spawnID;
	
	public int count;
}
