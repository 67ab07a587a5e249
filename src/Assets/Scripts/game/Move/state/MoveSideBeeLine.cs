/*
 * Side-entering straight mover: after moveDelayTime runs out, it heads to disappearPos, turning
 * via RotationSlerpToPos with appearPos as the target. It despawns within 10 units of
 * disappearPos. The first frame after the delay schedules one EventFire.
 */
using UnityEngine;
public class MoveSideBeeLine : MoveBeeLine {
	
	
	/// <summary>
	/// Ensures EventFire is scheduled only once per instance.
	/// </summary>
	private bool m_FirstCheck = true;
	
	public MoveSideBeeLine(EnemyBaseBehavior Behavior):base(Behavior)
	{
		
	}
	
	public override void MoveToAppear()
	{
		isMoving = true;
	}
	
	
	// 移動
	public override void MoveTo(float DeltaTime)
	{
		
		
		if(isMoving)//帰る途中か
		{

			isAppearing = false;
			if(0 >= moveDelayTime )
			{
				if(m_FirstCheck == true)
				{
					// 打ってる
					m_FirstCheck = false;
					behavior.Invoke("EventFire",fireStartDelay);
				}
				
				MoveToDestPosition(behavior.gameObject,disappearPos,moveSpeed);
				
				// 回転
 				RotationSlerpToPos(behavior.gameObject,appearPos,3,180);
				// Arrival counts within 10 units of disappearPos; the enemy despawns and goes to
				// standby.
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
	}
	

	/// <summary>
	/// Applies the base pattern first, then the delay for this spawn index.
	/// </summary>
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
