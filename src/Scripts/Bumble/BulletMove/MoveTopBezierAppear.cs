/*
 * Bezier movement that eases the ship toward a 180-degree yaw after each base step. On appear,
 * triplet-round squadrons idle in TOOTHERPOINT until DelayMoveFunc runs after the ship's
 * moveDelayTime plus 0.5s. Setting a move pattern recomputes that delay from a five-step table
 * that repeats every five spawn indexes and pushes the outer rings later.
 */
using UnityEngine;

public class MoveTopBezierAppear : MoveBezier
{
	public MoveTopBezierAppear( EnemyBaseBehavior Behavior ) : base( Behavior )
	{
		
	}
	
	public override void MoveTo( float DeltaTime )
	{
		base.MoveTo(DeltaTime);
		UpdateAppearRotation();
	}
	
	public override void MoveToAppear()
	{
		switch(   squadronType   )
		{
		   case SQUADRON_TYPE.SQUADRON_TYPE_TRIPLET_ROUND:
			{
				enemyMoveState = ENEMY_MOVESTATE.ENEMY_MOVESTATE_TOOTHERPOINT;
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
		switch(   squadronType   )
		{
		   case   SQUADRON_TYPE.SQUADRON_TYPE_TRIPLET_ROUND:
		   		{
					float   value   =   SetMoveDelayTime(   SpawnIndex   ,   0.1f   , 0.2f   , 0.3f  ,  0.4f  ,  0.5f   );
				}
				break;
				
		   default:
		   		{
					float   value   =   SetMoveDelayTime(   SpawnIndex   ,   0.1f   , 0.2f   , 0.3f  ,  0.4f  ,  0.5f   );
				}
				break;		   
		}
	}
	
	public  override  float  SetMoveDelayTime(    int     SpawnIndex   ,   float   d0   ,   float   d1   ,   float   d2   ,   float   d3   ,   float   d4   )
	{
		// The step is chosen by SpawnIndex modulo five, and the ring adds a fixed offset. Index 7
		// gets d2 = 0.3 plus 0.5, so 0.8s, and index 12 gets 0.3 plus 1.0. An index outside 0 to
		// 14 keeps the previous moveDelayTime, and one above 14 still gets the extra 1.0.
		switch(   SpawnIndex   )
		{
		   //	ID = 0
		   case   0:
		   case   5:
		   case   10:
				moveDelayTime    =   d0;
				break;
			
		   //	ID = 1
		   case   1:
		   case   6:
		   case   11:
				moveDelayTime    =   d1;
				break;
			
		   //	ID = 2
		   case   2:
		   case   7:
		   case   12:
				moveDelayTime    =   d2;
				break;
			
		   //	ID = 3
		   case   3:
		   case   8:
		   case   13:
				moveDelayTime    =   d3;
				break;
			
		   //	ID = 4
		   case   4:
		   case   9:
		   case   14:
				moveDelayTime    =   d4;
				break;
		}
		
		//	외곽 비행체 보정.
		if(   SpawnIndex   >=   10   )
		{
			moveDelayTime  +=  1.0f;
		}
		else if(   SpawnIndex   >=   5   )
		{
			moveDelayTime += 0.5f;
		}
		
		return   moveDelayTime;
	}	
}
