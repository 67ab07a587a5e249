/*
 * Bézier mover whose entry is deferred for the listed squadron types, using standby plus
 * DelayMoveFunc after moveDelayTime + 0.5 s. Other types use the base entry. MoveTo runs
 * UpdateAppearRotation after each base step.
 */
using UnityEngine;
public class MoveSideBezierAppear : MoveBezier {
	
	
	
	public MoveSideBezierAppear(EnemyBaseBehavior Behavior):base(Behavior)
	{
		
	}
	
	// 移動
	public override void MoveTo(float DeltaTime)
	{
		base.MoveTo(DeltaTime);
		UpdateAppearRotation();
	}
	
	public override void MoveToAppear()
	{
		switch(squadronType)
		{
		case SQUADRON_TYPE.SQUAD0000:
		case SQUADRON_TYPE.SQUAD0001:
		case SQUADRON_TYPE.SQUAD1000:
		case SQUADRON_TYPE.SQUAD1001:
		case SQUADRON_TYPE.SQUAD2002:
		case SQUADRON_TYPE.SQUAD2003:
			enemyMoveState = ENEMY_MOVESTATE.ENEMY_MOVESTANDBY;
			behavior.Invoke("DelayMoveFunc",moveDelayTime+0.5f);
			break;
		default:
			base.MoveToAppear();
			break;
		}
		
	}
	public override void SetMovePattern(SPAWNPOSITION_PATTERN Pattern,int SpawnIndex)
	{
		base.SetMovePattern(Pattern, SpawnIndex);
		// The delay is set after the pattern, for this spawn index.
		SetDelayTime(SpawnIndex);
	}
	public override void SetDelayTime(int SpawnIndex)
	{
		base.SetDelayTime(SpawnIndex);
	}
}
