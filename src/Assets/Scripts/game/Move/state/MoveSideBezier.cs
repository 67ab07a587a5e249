/*
 * Bézier mover that applies the base pattern, then the delay for the spawn index.
 */
using UnityEngine;

public class MoveSideBezier : MoveBezier {
	

	public MoveSideBezier(EnemyBaseBehavior Behavior):base(Behavior)
	{
		
	}

	public override void SetMovePattern(SPAWNPOSITION_PATTERN Pattern,int SpawnIndex)
	{
		base.SetMovePattern(Pattern, SpawnIndex);
		SetDelayTime(SpawnIndex);
	}
	public override void SetDelayTime(int SpawnIndex)
	{
		base.SetDelayTime(SpawnIndex);
	}
}
