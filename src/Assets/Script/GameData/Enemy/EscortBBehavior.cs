/*
 * Escort that turns and fires fixed-lane missiles through the base class, then leaves for its
 * disappear position once, MovementTime seconds after Start.
 */
using UnityEngine;

public class EscortBBehavior : EnemyBaseBehavior {
	
	private float m_Timer;
	
	public float MovementTime = 5.0f;
	
	/// <summary>
	/// Cleared once the exit starts, so the exit is triggered only once and the turning stops from
	/// then on.
	/// </summary>
	bool m_bMovetoDisappeaerState = true;
	// Use this for initialization
	public override void Start () {
		
		m_Timer = Time.time;
		base.Start();
	}
	
	// Update is called once per frame
	public override void Update () {
		base.Update();
		
		if( m_bMovetoDisappeaerState)
		{
			moveHandler.AngleRotate();
			
			// With the default of 5 seconds and Start at time 2, the exit begins on the first
			// frame after time 7.
			if( Time.time -m_Timer > MovementTime)
			{
				moveHandler.SetbStateMove( true);
				moveHandler.MoveToDisAppear();
				m_bMovetoDisappeaerState = false;
			}
		}
	}
	
	
	public override void AfterSpawned ()
	{
		base.AfterSpawned();
	}
	
	public override void TransformAttackReady()
	{
		Invoke ( "FireReady", 0.0f);
	}
	public override void FireReady()
	{
		Invoke ( "FireRocket", 0.0f);
	}
	public override void FireRocket()
	{
		MissileTargetToFixed();
	}
	
	public override void MoveToDisappearPos()
	{
		base.MoveToDisappearPos();
	}
}
