/*
 * Moves an enemy along a cubic Bézier curve in the XZ plane over m_MoveTime seconds, keeping its
 * y, and despawns it at the end. points[0] and points[3] come from the appear and disappear
 * positions, and points[1] and points[2] come from SetBezierPosition. All four must be set before
 * MoveTo runs with isMoving true. Each step turns the enemy to its heading and banks it by how
 * sharply that heading changes.
 */
using UnityEngine;

public class MoveBezier : MoveState {

	
	
	protected float m_BezierMove;
	
	protected Vector3 m_OldPostion;
	
	protected BezierCurve bezierCurve = new BezierCurve();
	
	protected Vector2 [] points = new Vector2[4];

	protected float m_MoveTime = 3;
	
	protected	float m_OldAngle = 180.0f;
	
	public MoveBezier(EnemyBaseBehavior Behavior):base(Behavior)
	{
		
	}
	
	
	// 移動
	public override void MoveTo(float DeltaTime)
	{
		
		if(isMoving)//帰る途中か
		{
			isAppearing = false;
			if(0 >= moveDelayTime )
			{
				
				if(m_BezierMove <= m_MoveTime)
				{
					// t runs from 0 to 1. For example, 1.5 s into a 3 s move gives 0.5.
					float bezierT = m_BezierMove/ m_MoveTime;
				
					Vector2 pos = bezierCurve.ComputeBezier4(points[0],points[1], points[2], points[3], bezierT);
				
					behavior.transform.position = new Vector3(pos.x, behavior.transform.position.y ,pos.y);
				
					Vector3 lookyPos = behavior.transform.position - m_OldPostion;
					
					// Heading in degrees from the movement since the last step; 0 means along +z.
					float newAngle = Mathf.Atan2(lookyPos.x,lookyPos.z) *180 / UnityEngine.Mathf.PI;
					
					// Roll equals the heading change times -25, clamped to ±120. For example, a 2°
					// turn gives a -50° roll.
					float angle = (newAngle - m_OldAngle) *-25;

					if(angle<-120)
					{
						angle = -120.0f;
					}
					else if(angle>120)
					{
						angle = 120.0f;
						
					}
					
					
					Quaternion rot =Quaternion.AngleAxis(newAngle,new Vector3(0,1,0));
					rot *= Quaternion.AngleAxis(angle,new Vector3(0,0,1));
					// Slerping by smoothDeltaTime*5 eases the turn instead of snapping to it.
					behavior.transform.rotation =Quaternion.Slerp(behavior.transform.rotation, rot , Time.smoothDeltaTime*5 );
					
					m_OldPostion = behavior.transform.position;
					m_OldAngle = newAngle;
				}
				else
				{	
					
					behavior.DespawnSelf();
					isMoving = false;
				}
				m_BezierMove += DeltaTime;	
			}
			else
			{
				moveDelayTime -= DeltaTime;
			}
		}
		
		base.MoveTo(DeltaTime);
		
	}

	/// <summary>
	/// Folds an angle into [-180, 180]. For example, 370 becomes 10 and -200 becomes 160.
	/// </summary>
	public float WrapAngle(float angle) 
	{
		while (angle>180)
			angle-=360;
		while (angle<-180)
			angle+=360;
		return angle;
	}
	
	
	public override void SetAppearPosition(Vector3 Position)
	{
		base.SetAppearPosition(Position);
		
		points[0].x = Position.x;
		points[0].y = Position.z;
		m_OldPostion = Position;
	}
	
	public override void SetDisAppearPosition(Vector3 Position)
	{
		base.SetDisAppearPosition(Position);
		points[3].x = Position.x;
		points[3].y = Position.z;
	}
	
	
	/// <summary>
	/// Uses the first two entries as the middle control points, as (x, z) pairs.
	/// </summary>
	public override void SetBezierPosition(Vector2[] Position)
	{
		points[1].x = Position[0].x;
		points[1].y = Position[0].y;
		points[2].x = Position[1].x;
		points[2].y = Position[1].y;
	}
}
