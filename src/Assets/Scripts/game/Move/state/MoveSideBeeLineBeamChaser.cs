using UnityEngine;

public class MoveSideBeeLineBeamChaser : MoveBeeLine {
	
	private bool m_DisAppear;
	
	public MoveSideBeeLineBeamChaser(EnemyBaseBehavior Behavior):base(Behavior)
	{
		
	}
	
	void Start () {
		
	}
	
	void Update () {
		
	}
	
	
	public override void MoveToDisAppearPosByDelay()
	{
		if(m_DisAppear)
		{
			if(0 >= m_DelayTime )
			{
				MoveToDestPosition(m_EnemyBase.gameObject,m_ToDisAppearPos,m_Distance*2);
				
				RotationSlerpToPos(m_EnemyBase.gameObject,m_ToDisAppearPos,10,0);
				
				if(CheckArrivePosition(m_EnemyBase.gameObject.transform.position,
					m_ToDisAppearPos,10))
				{
					m_EnemyBase.DespawnSelf();
					m_MoveState = ENEMY_MOVESTATE.ENEMY_MOVESTANDBY;
				}
			}
			else
			{
				m_DelayTime -= Time.smoothDeltaTime;
			}
		}
	}
	public override void MoveToAppear()
	{
		//doNothing
	}
	
	
	// 移動
	public override void MoveTo(float DeltaTime)
	{
		
		m_EnemyBase.Invoke("DelayBeamChaserDisAppear",0.5f);
		m_MoveState = ENEMY_MOVESTATE.ENEMY_MOVESTANDBY;
	}
	
	public override void DelayBeamChaserDisAppear()
	{
		m_DisAppear = true;
	}
	
	public override void MoveToDisAppear()
	{
		// doNothing
	}
}
