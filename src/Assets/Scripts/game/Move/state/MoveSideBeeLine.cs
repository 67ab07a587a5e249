using UnityEngine;
public class MoveSideBeeLine : MoveBeeLine {
	
	
	private bool m_FirstCheck = true;
	
	public MoveSideBeeLine(EnemyBaseBehavior Behavior):base(Behavior)
	{
		
	}
	
	public override void MoveToAppear()
	{
		m_GoingToDestination = true;
	}
	
	
	// 移動
	public override void MoveTo(float DeltaTime)
	{
		
		
		if(m_GoingToDestination)//帰る途中か
		{

			m_NormalMove = false;
			if(0 >= m_DelayTime )
			{
				if(m_FirstCheck == true)
				{
					// 打ってる
					m_FirstCheck = false;
					m_EnemyBase.Invoke("EventFire",m_FireDelayTime);
				}
				
				MoveToDestPosition(m_EnemyBase.gameObject,m_ToDisAppearPos,m_Distance);
				
				// 回転
 				RotationSlerpToPos(m_EnemyBase.gameObject,m_AfterAppearPos,3,180);
				if(CheckArrivePosition(m_EnemyBase.gameObject.transform.position,
					m_ToDisAppearPos,10))
				{
					m_EnemyBase.DespawnSelf();
					m_MoveState = ENEMY_MOVESTATE.ENEMY_MOVESTANDBY;
				}
			}
			else
			{
				m_DelayTime -= DeltaTime;
			}
		}
		
		base.MoveTo(DeltaTime);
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
