/*
 * Bezier movement that, after each base move step, eases the ship toward a 180-degree yaw. On
 * appear it holds six squadron types in place until a delayed DelayMoveFunc call, and setting a
 * move pattern recomputes the delays.
 */
using UnityEngine;

public class MoveTopBezier : MoveBezier
{
	public MoveTopBezier( EnemyBaseBehavior Behavior ) : base( Behavior )
	{
		
	}
	
	public override void MoveTo( float DeltaTime )
	{
		base.MoveTo(DeltaTime);
		UpdateAppearRotation();
	}
	
	public override void MoveToAppear()
	{
        switch (squadronType)
        {
            case SQUADRON_TYPE.SQUADRON_TYPE_QUINTUPLE_SHIP:
            case SQUADRON_TYPE.SQUADRON_TYPE_QUINTUPLE_CENTER:
            case SQUADRON_TYPE.SQUADRON_TYPE_CROSS_TYPE_RIGHT:
            case SQUADRON_TYPE.SQUADRON_TYPE_SIXTUPLE_RIGHT:
            case SQUADRON_TYPE.SQUADRON_TYPE_RIGHT_WING:
            case SQUADRON_TYPE.SQUADRON_TYPE_LEFT_WING:
				{
					enemyMoveState = ENEMY_MOVESTATE.ENEMY_MOVESTATE_TOOTHERPOINT;
					// MoveToState does nothing in TOOTHERPOINT, so the ship stays here until the
					// behavior runs DelayMoveFunc.
					behavior.Invoke( "DelayMoveFunc" ,   moveDelayTime   +   0.5f   );
				}
                break;

            default:
				{
					base.MoveToAppear();
				}
                break;
        }
	}
	
	public override void SetMovePattern( SPAWNPOSITION_PATTERN Pattern, int SpawnIndex )
    {
		base.SetMovePattern( Pattern, SpawnIndex );
		
		SetDelayTime( SpawnIndex );
    }
	
	public override  void  SetDelayTime(   int   SpawnIndex   )
	{
		base.SetDelayTime( SpawnIndex );
		
		// Fire starts 0.5s sooner when there is room: 1.2 becomes 0.7, while 0.4 stays 0.4, so the
		// delay never goes negative.
		if(   fireStartDelay   >=   0.5f   )
		{
			fireStartDelay   =   fireStartDelay - 0.5f;
		}
	}
}
