/*
 * Beam chaser: MoveTo never moves the enemy. It schedules DelayBeamChaserDisAppear for 0.5 s later
 * and goes to standby. Once that flag is set, MoveToDisAppearPosByDelay counts down moveDelayTime,
 * then flies to disappearPos at double speed and despawns within 10 units.
 */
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
			if(0 >= moveDelayTime )
			{
				MoveToDestPosition(behavior.gameObject,disappearPos,moveSpeed*2);
				
				RotationSlerpToPos(behavior.gameObject,disappearPos,10,0);
				
				if(CheckArrivePosition(behavior.gameObject.transform.position,
					disappearPos,10))
				{
					behavior.DespawnSelf();
					enemyMoveState = ENEMY_MOVESTATE.ENEMY_MOVESTANDBY;
				}
			}
			else
			{
				// No delta is passed in here, so the countdown uses smoothDeltaTime.
				moveDelayTime -= Time.smoothDeltaTime;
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
		
		// Each call to MoveTo schedules another invoke.
		behavior.Invoke("DelayBeamChaserDisAppear",0.5f);
		enemyMoveState = ENEMY_MOVESTATE.ENEMY_MOVESTANDBY;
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
