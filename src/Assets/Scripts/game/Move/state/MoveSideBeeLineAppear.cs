using UnityEngine;
public class MoveSideBeeLineAppear : MoveBeeLine {

	public MoveSideBeeLineAppear(EnemyBaseBehavior Behavior):base(Behavior)
	{
		
	}
	
	public override void MoveToAppear()
	{
		switch(m_SquaType)
		{
		case SQUADRON_TYPE.SQUAD0000:
		case SQUADRON_TYPE.SQUAD0001:
		case SQUADRON_TYPE.SQUAD1000:
		case SQUADRON_TYPE.SQUAD1001:
		case SQUADRON_TYPE.SQUAD2002:
		case SQUADRON_TYPE.SQUAD2003:
			m_MoveState = ENEMY_MOVESTATE.ENEMY_MOVESTANDBY;
			m_EnemyBase.Invoke("DelayMoveFunc",m_DelayTime+0.5f);
			break;
		default:
			base.MoveToAppear();
			break;
		}
	}
	
	public override void DelayBeeMoveToAppear()
	{
		m_MoveState = ENEMY_MOVESTATE.ENEMY_MOVESTATE_BEEMOVETOAPPEAR;
		Quaternion aimLookAt = Quaternion.AngleAxis(180.0f, Vector3.up);
		m_EnemyBase.gameObject.transform.rotation = aimLookAt;
		
		
	}
	// 移動
	public override void MoveTo(float DeltaTime)
	{
		if(m_GoingToDestination)
		{
			m_NormalMove = false;
			if(0 >= m_DelayTime )
			{
				MoveToDestPosition(m_EnemyBase.gameObject,m_ToDisAppearPos,m_Distance);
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
