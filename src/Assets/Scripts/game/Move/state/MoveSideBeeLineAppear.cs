/*
 * Appearance state: for the listed squadron types, entry is deferred by putting the enemy in
 * standby and invoking DelayMoveFunc after moveDelayTime + 0.5 s. Other types use the base entry.
 * Movement matches MoveSideBeeLine without firing, and UpdateAppearRotation runs after each base
 * step.
 */
using UnityEngine;
public class MoveSideBeeLineAppear : MoveBeeLine {

	public MoveSideBeeLineAppear(EnemyBaseBehavior Behavior):base(Behavior)
	{
		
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
			// The extra 0.5 s is added on top of the delay for this spawn.
			behavior.Invoke("DelayMoveFunc",moveDelayTime+0.5f);
			break;
		default:
			base.MoveToAppear();
			break;
		}
	}
	
	public override void DelayBeeMoveToAppear()
	{
		// Switches to the move-to-appear state and faces 180° about y.
		enemyMoveState = ENEMY_MOVESTATE.ENEMY_MOVESTATE_BEEMOVETOAPPEAR;
		Quaternion aimLookAt = Quaternion.AngleAxis(180.0f, Vector3.up);
		behavior.gameObject.transform.rotation = aimLookAt;
		
		
	}
	// 移動
	public override void MoveTo(float DeltaTime)
	{
		if(isMoving)
		{
			isAppearing = false;
			if(0 >= moveDelayTime )
			{
				MoveToDestPosition(behavior.gameObject,disappearPos,moveSpeed);
				RotationSlerpToPos(behavior.gameObject,appearPos,3,180);
				if(CheckArrivePosition(behavior.gameObject.transform.position,
					disappearPos,10))
				{
					
					behavior.DespawnSelf();
					enemyMoveState = ENEMY_MOVESTATE.ENEMY_MOVESTANDBY;
				}
			}
			else
			{
				moveDelayTime -= DeltaTime;
			}
		}
		
		base.MoveTo(DeltaTime);
		// Runs after base.MoveTo so it sees this frame's state.
		UpdateAppearRotation();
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
