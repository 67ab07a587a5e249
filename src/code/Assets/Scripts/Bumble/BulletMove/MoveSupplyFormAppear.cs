/*
 * Straight-line movement for supply formations. On appear, wing, trident and quadruple-mania
 * squadrons idle until DelayMoveFunc, while the others use the base appear. After that, every ship
 * starts repeated firing and snaps to a 180-degree yaw. Disappearing tweens the ship to
 * disappearPos and despawns it when the tween ends.
 */
using UnityEngine;

public class MoveSupplyFormAppear : MoveBeeLine
{
	public MoveSupplyFormAppear( EnemyBaseBehavior Behavior ) : base( Behavior )
	{
	}
	
	public override void  MoveToAppear()
	{
		switch( squadronType )
		{
		   case SQUADRON_TYPE.SQUADRON_TYPE_LEFT_WING:
		   case SQUADRON_TYPE.SQUADRON_TYPE_RIGHT_WING:
		   case SQUADRON_TYPE.SQUADRON_TYPE_TRIDENT:
		   case SQUADRON_TYPE.SQUADRON_TYPE_QUADRUPLE_MANIA_STEP:
		   case SQUADRON_TYPE.SQUADRON_TYPE_QUADRUPLE_MANIA_LEFT:
		   case SQUADRON_TYPE.SQUADRON_TYPE_QUADRUPLE_MANIA_RIGHT:
			{
				enemyMoveState   =   ENEMY_MOVESTATE.ENEMY_MOVESTATE_TOOTHERPOINT;				
				behavior.Invoke( "DelayMoveFunc" ,   moveDelayTime   +   0.5f   );
			}
			break;
			
		   default:
            {
				base.MoveToAppear();
			}
            break;
		}
		// Fire repeats every fireRepeatTime seconds, starting after fireStartDelay, whatever the
		// squadron type.
		behavior.InvokeRepeating( "EventFire"   ,   fireStartDelay   ,   fireRepeatTime );
        Quaternion   mRot   =   Quaternion.AngleAxis(   180   ,   Vector3.up   );
        behavior.transform.rotation   =   mRot;
	}

	
	public override void MoveToDisAppear()
	{
		if(  isMoving   ==   true   )
		{
			// Only runs once isMoving is set; the tween waits 0.5s, then moves at moveSpeed.
			MoveToSpeed(   behavior.gameObject   ,   disappearPos   ,   moveSpeed   ,   "DespawnSelf"   );
		}
	}
	
	/// <summary>
	/// Replaces the delay tables with a single EventFire call after fireStartDelay, so
	/// moveDelayTime keeps its earlier value.
	/// </summary>
	public override  void  SetDelayTime(   int   SpawnIndex   )
	{
		behavior.Invoke( "EventFire"   ,   fireStartDelay );
	}
		
	public override  void  AngleRotate()
	{
		// Aims from appearPos rather than the current position and eases the yaw toward the
		// Player-tagged object; with no such object the rotation is left alone.
		Vector3   myPos   =   appearPos;
        Vector3   dir;
		
		GameObject   target   =   GameObject.FindGameObjectWithTag("Player");
		if(   null   ==   target   )
			return;
		
        dir   =   target.transform.position   -   myPos   ;  
	    dir.Normalize();
		
		Quaternion  LastRot   =	 Quaternion.LookRotation(  dir   ,    Vector3.up  );
		float   ResultAngle   =   LastRot.eulerAngles.y;
		
		LastRot   =   Quaternion.AngleAxis(   ResultAngle   ,   new   Vector3(0,1,0)   );
		behavior.transform.rotation = Quaternion.Slerp(  behavior.transform.rotation ,  LastRot ,  Time.smoothDeltaTime * 5 );
	}
}
