/*
 * Movement state for one enemy: it holds the spawn, appear and disappear points, speeds, delays
 * and a move state, and MoveToState advances it one step per call. A ship idles in TOOTHERPOINT,
 * eases from spawnPos to appearPos in BEEMOVETOAPPEAR and waits 0.5s in BEEMOVETODISAPPEAR. In
 * BEEMOVEMIDDLING each step goes to the virtual MoveTo. SetDelayTime fills moveDelayTime from
 * per-squadron, per-pattern tables of five staggered values, one per spawn index. Motion uses
 * either direct transform updates or iTween tweens.
 */
using   UnityEngine;
using   System.Collections;

public class  MoveState  
{
    /// <summary>
    /// This is the current phase read by MoveToState, and subclasses change it to move the ship
    /// between phases.
    /// </summary>
    public   ENEMY_MOVESTATE   enemyMoveState;
    public   EnemyBaseBehavior   behavior;
    protected   bool   isMoving;
    /// <summary>
    /// Gates UpdateAppearRotation; here only SetAppearState sets it.
    /// </summary>
    protected   bool   isAppearing;
    protected   SPAWNPOSITION_PATTERN   spawnPattern;
    protected   int   spawnIndex;
    protected   Vector3   appearPos;
    protected   Vector3   disappearPos;
    public   Vector3   spawnPos;
    /// <summary>
    /// Per-ship stagger in seconds, set by SetMoveDelayTime from the spawn index; subclasses add it
    /// to the DelayMoveFunc wait or count it down before moving.
    /// </summary>
    protected   float   moveDelayTime;
    /// <summary>
    /// Seconds passed to Invoke before EventFire is called in MoveToDisAppear.
    /// </summary>
    public   float   fireStartDelay;
    protected   float   fireRepeatTime;
    protected   BEZIER_TYPE   bezierType;
    /// <summary>
    /// easeRemainTime and easeVelocity carry the easing progress between Move_easeInOutQuad calls.
    /// easeRemainTime must be primed, for example to easeDuration, before the ease starts, because
    /// at 0 the first call finishes the move at once.
    /// </summary>
    public   float   easeRemainTime;
    public   float   easeVelocity;
    protected   SQUADRON_TYPE   squadronType;
    protected   float   moveSpeed   =   300f;
    public   float   easeDuration   =   1f;
    /// <summary>
    /// Countdown for the pause in BEEMOVETODISAPPEAR; it is reset to 0.5 each time it runs out, so
    /// every pause has the same length.
    /// </summary>
    private   float   disappearWaitTime   =   0.5f;

    public  MoveState(EnemyBaseBehavior   Behavior)
    {
        behavior   =  Behavior;
        bezierType   =   default( BEZIER_TYPE );
        behavior.SetAppearTime(Time.time);
    }
	public  void  SetEnemyPosition(   Vector3       appear   ,  Vector3     disappear   ,  Vector3   spawn )
    {
		appearPos   =   appear ;
		disappearPos   =   disappear ;
		spawnPos   =   spawn ;
    }
    
	public  void  SetbStateMove(   bool   t )
	{
		isMoving   =   t ;
	}
	
	public  void  SetFireDelayTime(   float   mDelayTime )
	{
		fireRepeatTime   =   mDelayTime ;
	}
	
	public  float  GetFireDelayTime()
	{
		return fireRepeatTime;
	}
	
	public virtual  void  SetSquadronType(   SQUADRON_TYPE   type )
	{
		squadronType   =   type ;
	}
	
	public virtual  void  SetAppearPosition(   Vector3   Position   )
	{
		appearPos   =   Position ;
	}
	
	public virtual  void  SetDisAppearPosition(   Vector3   Position   )
	{
		disappearPos   =   Position ;
	}
	
	public virtual  Vector3  GetDisAppearPosition()
	{
		return disappearPos;
	}
	
	public virtual  void  SetBezierPosition(   Vector2[]   Position   )
	{
	}
	
	public virtual  void  SetMovePattern(   SPAWNPOSITION_PATTERN   Pattern   ,  int   Index   )
    {
		spawnPattern   =   Pattern ;
		spawnIndex   =   Index ;
    }
	
	/// <summary>
	/// While isAppearing is set, each call turns the ship a share of the way toward a fixed
	/// 180-degree yaw. At 60 fps, smoothDeltaTime * 5 is about 8% per call, so the turn slows as it
	/// closes in. Stream squadrons keep their rotation.
	/// </summary>
	public  void  UpdateAppearRotation()
	{
		if(   squadronType   ==   SQUADRON_TYPE.SQUADRON_TYPE_STREAM   )
			return;
		
		if(   isAppearing   ==  true   )
		{
	        Quaternion   m2   =   Quaternion.AngleAxis(   180   ,   new   Vector3(0,1,0)   );
	        behavior.transform.rotation   =  Quaternion.Slerp(   behavior.transform.rotation,   m2,  Time.smoothDeltaTime * 5   );
		}
	}
	
	public virtual  void  AngleRotate()
	{
	}
	
	public virtual  void  DelayBeamChaserDisAppear()
	{
	}
	
	public virtual  void  DelayBeeMoveToAppear()
	{
		enemyMoveState   =   ENEMY_MOVESTATE.ENEMY_MOVESTATE_BEEMOVETOAPPEAR;
	}
	
	public virtual  void  DelayBezierMoveToAppear()
	{
		enemyMoveState   =   ENEMY_MOVESTATE.ENEMY_MOVESTATE_BEEMOVETOAPPEAR;
	}
	
	/// <summary>
	/// Starts an iTween move at constant speed with a quadratic ease, facing along the path, after
	/// a 0.5s delay; iTween calls funName when the tween ends.
	/// </summary>
	public virtual  void  MoveToSpeed(   GameObject   target   ,   Vector3   Position   ,   float   Speed   , string   funName)
	{
	        Hashtable   v1   =   new Hashtable();
            v1.Add( "position"   ,   Position );
			v1.Add( "speed"	,   Speed );
            v1.Add("easeType"    ,    "easeInOutQuad");
			v1.Add("orienttopath",  true   );
			v1.Add("delay"   ,   0.5f   );
			v1.Add("oncomplete"   ,   funName  );
			
    	    iTween.MoveTo(   target   ,   v1   );
	}
	
	public  void  DirectionMoveToTime(   GameObject   target   ,   Vector3   Position   ,   Vector3   Direction  ,   float   Time   , string   funName)
	{
		if(   squadronType   ==   SQUADRON_TYPE.SQUADRON_TYPE_STREAM   )
			return;
		
		// Yaw comes from the flat direction: (1,0,0) gives 90 degrees and (0,0,-1) gives 180. The
		// ship snaps to it before the timed tween starts. Stream squadrons return above without
		// moving, so funName is not called for them.
		float   Angle   =   Mathf.Atan2(   Direction.x   ,  Direction.z   )   *   Mathf.Rad2Deg;
		
		behavior.transform.rotation   =  Quaternion.AngleAxis(   Angle   ,   new   Vector3(0,1,0)   );
		
        Hashtable   v1   =   new Hashtable();
        v1.Add( "position"   ,   Position );
		v1.Add( "time"	,   Time);
		v1.Add("oncomplete"   ,   funName  );
		
	    iTween.MoveTo(   target   ,   v1   );
	}
	
	public virtual  void  MoveTo(   float   DeltaTime   )
	{
	}
	
	public  void  MoveToState()
	{
		// TOOTHERPOINT and END do nothing, so the ship stays put until something else changes
		// enemyMoveState.
		switch(   enemyMoveState   )
		{
		case   ENEMY_MOVESTATE.ENEMY_MOVESTATE_TOOTHERPOINT:
			break;
		
		case   ENEMY_MOVESTATE.ENEMY_MOVESTATE_BEEMOVETOAPPEAR:
			Move_easeInOutQuad(   behavior.gameObject   ,   spawnPos   ,   appearPos   );
			break;
			
		case   ENEMY_MOVESTATE.ENEMY_MOVESTATE_BEEMOVETODISAPPEAR:
			// Waits 0.5s of smoothed frame time, then resets the timer and moves on to MIDDLING.
			disappearWaitTime    -=   Time.smoothDeltaTime;
			if(   disappearWaitTime   <   0   )
			{
				disappearWaitTime   =   0.5f;
				enemyMoveState   =   ENEMY_MOVESTATE.ENEMY_MOVESTATE_BEEMOVEMIDDLING;
			}
			break;
			
		case   ENEMY_MOVESTATE.ENEMY_MOVESTATE_BEEMOVEMIDDLING:
			MoveTo( Time.smoothDeltaTime );
			break;
			
		case   ENEMY_MOVESTATE.ENEMY_MOVESTATE_END:
			break;
		}
	}
	
	/// <summary>
	/// Turns myObj in yaw only, toward targetpos plus AddAngle; with the default 180, the ship's
	/// back points at the target. Each call covers Rotspeed * smoothDeltaTime of the remaining
	/// turn, for example 3 * 0.0167, about 5% at 60 fps.
	/// </summary>
	public  void  RotationSlerpToPos(   GameObject   myObj   ,   Vector3   targetpos    ,   float   Rotspeed   ,  float   AddAngle =   180   )
	{
        Vector3   m2   =   targetpos   -   myObj.transform.position   ;
        m2.Normalize();
        Quaternion    rotation    =   Quaternion.LookRotation(   m2   ,   Vector3.up   );
        rotation.eulerAngles   =   new   Vector3(   0f   ,   rotation.eulerAngles.y   +   AddAngle   ,   0f   );
        myObj.transform.rotation   =   Quaternion.Slerp(   myObj.transform.rotation   ,   rotation   ,   Time.smoothDeltaTime   *   Rotspeed   );
	}
	
	public   bool  CheckArrivePosition(   Vector3   destPos   ,   Vector3   myPos   ,   float   dist  =   10.0f   )
	{
		if(	Vector3.Distance(   myPos   ,   destPos   ) < dist)
		{
			return true;
		}
		
		return false;
	}
	
	public  void  Move_easeInOutQuad(   GameObject   myObj   ,   Vector3   startPos   ,   Vector3   destPos   )
	{
		// In the first half of the ease, easeVelocity grows each call, so each step removes more
		// time than the last. Position is start + (dest - start) * (1 - easeRemainTime /
		// easeDuration). With easeDuration 1, easeRemainTime 1 and deltaTime 0.02, velocity
		// becomes 0.01, the remaining time 0.985, and the ship sits 1.5% along the path.
		if(   easeRemainTime    >   easeDuration * 0.5   )
		{
			easeVelocity   +=   Time.deltaTime / 2f;
			easeRemainTime   -=   Time.deltaTime / 2f  +   easeVelocity / 2f;
			Vector3   vector31 =   (   destPos   -   startPos   ) * (   easeRemainTime / easeDuration   ); 
            Vector3   vector32 =   destPos   -   startPos   -  vector31;
            Vector3   position =   startPos + vector32;
            myObj.transform.position = position;
		}
		else
		{
			// In the second half, velocity shrinks and is clamped at zero, so each step still
			// removes at least deltaTime / 2 and the ease always ends.
			easeVelocity     -=   Time.deltaTime / 2f;
			if(   easeVelocity   <   0   )
				easeVelocity   =   0;
			
			easeRemainTime    -=   Time.deltaTime / 2f + easeVelocity / 2f;
           
			Vector3   vector41 =   (destPos - startPos) * (  easeRemainTime   /   easeDuration   );
            Vector3   vector42 =   destPos - startPos  -  vector41;
            Vector3   vector4 =   startPos + vector42;
            myObj.transform.position = vector4;
		}

		// On overshoot, the ship snaps exactly to destPos and the ease values are cleared for the
		// next use. The state then moves to the disappear wait and behavior.MoveToDisappearPos is
		// called.
		if(   easeRemainTime   <   0.0f   )
        {
			easeVelocity   =   0;
			easeRemainTime    =    0.0f;
            myObj.transform.position  =   destPos;
            enemyMoveState   =   ENEMY_MOVESTATE.ENEMY_MOVESTATE_BEEMOVETODISAPPEAR;
			behavior.MoveToDisappearPos();
        }
	}
	
	/// <summary>
	/// Linear version of the same interpolation: easeRemainTime drops by deltaTime per call, so
	/// easeDuration 1 covers the path in one second, followed by the same snap and hand-off.
	/// </summary>
	public  void  MoveToDestPositionByTime(   GameObject   myObj   ,   Vector3   startPos   ,   Vector3   destPos   )
	{
       easeRemainTime   -=   Time.deltaTime;
       Vector3   vector31  =  (  destPos  -  startPos  ) * (  easeRemainTime  /  easeDuration   ); 
       Vector3   vector32  =  destPos  -  startPos  -  vector31;
       Vector3   position   =  startPos  +  vector32;
       myObj.transform.position  =  position;

		if(   easeRemainTime   <   0.0f   )
        {
			easeRemainTime    =    0.0f;
            myObj.transform.position  =   destPos;
            enemyMoveState   =   ENEMY_MOVESTATE.ENEMY_MOVESTATE_BEEMOVETODISAPPEAR;
			behavior.MoveToDisappearPos();
        }
	}
	
	/// <summary>
	/// Steps toward destPos at mSpeed * 1.2 per second of smoothed frame time with no clamp, so the
	/// caller must test arrival; speed 900 at 60 fps moves about 18 units per call. At destPos the
	/// normalized direction is zero and the ship stays put.
	/// </summary>
	public  void  MoveToDestPosition(   GameObject   myObj   ,   Vector3   destPos   ,   float   mSpeed   )
	{
       Vector3   dir  =   (  destPos   -   myObj.transform.position  );  
	   dir.Normalize();
       Vector3   pos =   myObj.transform.position;

	   //	속도 보정값.
	   pos   +=   dir * mSpeed * Time.smoothDeltaTime * 1.2f;
	   myObj.transform.position   =   pos;
	}
	
	/// <summary>
	/// Flies straight at triple moveSpeed (900 by default) and, once within 10 units of appearPos,
	/// switches to the disappear wait.
	/// </summary>
	public virtual  void  MoveToAppearPos()
	{
		if(   CheckArrivePosition(   appearPos   ,   behavior.gameObject.transform.position,   10   ))
		{
			enemyMoveState   =   ENEMY_MOVESTATE.ENEMY_MOVESTATE_BEEMOVETODISAPPEAR;
			behavior.MoveToDisappearPos();
			return;
		}
		
		MoveToDestPosition(   behavior.gameObject   ,   appearPos   ,   moveSpeed * 3 );
	}
	
    public  virtual  void  MoveToDisAppearPosByDelay()
    {
	}
	
	public  virtual  void  MoveToAppear()
	{   
	}
	
	public  virtual  void  MoveToDisAppear()
	{
		isMoving   =   true;
		
		behavior.Invoke( "EventFire" ,   fireStartDelay );
	}
	
	public  void  SetMoveState(   bool  State   )
    {
        isMoving   =   State;
    }
	
	public  void  SetAppearState(   bool  State   )
	{
        isAppearing   =   State;
	}

    public  bool  GetMoveState()
    {
        return   isMoving;
    }
	
	public  void  SetSpeed(   float   Speed   )
	{
		moveSpeed   =   Speed;
	}
	
	public virtual float  SetStreamDelayTime(   int   SpawnIndex   ,  int   SpawnID   )
	{
		return 0;
	}
	
	/// <summary>
	/// Stores d0 to d4 for spawn indexes 0 to 4; any other index leaves the previous moveDelayTime
	/// in place.
	/// </summary>
	public virtual  float  SetMoveDelayTime(    int     SpawnIndex   ,   float   d0   ,   float   d1   ,   float   d2   ,   float   d3   ,   float   d4   )
	{
		switch(   SpawnIndex   )
		{
		case   0:
			moveDelayTime    =   d0;
			break;
			
		case   1:
			moveDelayTime    =   d1;
			break;
			
		case   2:
			moveDelayTime    =   d2;
			break;
			
		case   3:
			moveDelayTime    =   d3;
			break;
			
		case   4:
			moveDelayTime    =   d4;
			break;
		}
		
		return   moveDelayTime;
	}
	
	/// <summary>
	/// Picks a five-value delay table by squadron type and, for wing, quadruple-mania and trident
	/// squadrons, also by spawn pattern. A left wing in PARALLEL gets 0.2, 0, 0.4, 0.8, 0.6, so
	/// ship 1 moves first and ship 3 last. Unlisted squadrons step by 0.3s from 0 to 1.2.
	/// </summary>
	public virtual  void  SetDelayTime(   int   SpawnIndex   )
    {
		switch(   squadronType   )
		{
		   case   SQUADRON_TYPE.SQUADRON_TYPE_LEFT_WING:
	            switch(   spawnPattern   )
  				{
    			case   SPAWNPOSITION_PATTERN.SPAWNPOSITION_PATTERN_PARALLEL:
					{
                		float   value   =   SetMoveDelayTime(   SpawnIndex   ,   0.2f   ,   0f   ,   0.4f   ,   0.8f   ,   0.6f   );
					}
                	break;
					
    			case   SPAWNPOSITION_PATTERN.SPAWNPOSITION_PATTERN_FORK:
					{
                		float   value   =   SetMoveDelayTime(   SpawnIndex   ,   0.6f   ,   0.8f   ,   0.4f   ,   0   ,   0.2f   );
					}
                	break;
						
					default:
					{
						float   value   =   SetMoveDelayTime(   SpawnIndex  ,   0f   ,   0.3f   ,   0.3f   ,   0.3f   ,   0f   );
					}
						break;
				}
	            break;
			
		   case   SQUADRON_TYPE.SQUADRON_TYPE_RIGHT_WING:
	            switch(   spawnPattern   )
  				{
    			case   SPAWNPOSITION_PATTERN.SPAWNPOSITION_PATTERN_PARALLEL:
					{
                		float   value   =   SetMoveDelayTime(   SpawnIndex   ,   0.8f   ,   0.6f   ,   0.4f   ,   0.2f   ,   0f   );
					}
                	break;
					
    			case   SPAWNPOSITION_PATTERN.SPAWNPOSITION_PATTERN_FORK:
					{
                		float   value   =   SetMoveDelayTime(   SpawnIndex   ,   0f   ,   0.2f   ,   0.4f   ,   0.6f   ,   0.8f   );
					}
                	break;						
					
   					default:
					{
						float   value   =   SetMoveDelayTime(   SpawnIndex  ,   0f   ,   0.3f   ,   0f   ,  0.3f   ,   0f   );
					}
						break;
				}
	            break;
			
		   case   SQUADRON_TYPE.SQUADRON_TYPE_QUADRUPLE_MANIA_RIGHT:
		   case   SQUADRON_TYPE.SQUADRON_TYPE_QUADRUPLE_MANIA_LEFT:
		   case   SQUADRON_TYPE.SQUADRON_TYPE_QUADRUPLE_MANIA_STEP:
	            switch(   spawnPattern   )
  				{
    			case   SPAWNPOSITION_PATTERN.SPAWNPOSITION_PATTERN_PARALLEL:
					{
                		float   value   =   SetMoveDelayTime(   SpawnIndex   ,   0.8f   ,   0.6f   ,   0.4f   ,   0.2f   ,   0f   );
					}
                	break;
					
    			case   SPAWNPOSITION_PATTERN.SPAWNPOSITION_PATTERN_FORK:
					{
                		float   value   =   SetMoveDelayTime(   SpawnIndex   ,   0f   ,   0.2f   ,   0.4f   ,   0.6f   ,   0.8f   );
					}
                	break;						
					
   					default:
					{
						float   value   =  SetMoveDelayTime(   SpawnIndex  ,   0f   ,   0.3f   ,   0.6f   ,   0.9f   ,   1.2f   );
					}
						break;
				}
	            break;

		   case   SQUADRON_TYPE.SQUADRON_TYPE_TRIDENT:
	            switch(   spawnPattern   )
  				{
    			case   SPAWNPOSITION_PATTERN.SPAWNPOSITION_PATTERN_PARALLEL:
					{
                		float   value   =   SetMoveDelayTime(   SpawnIndex   ,   0.4f   ,   0.2f   ,   0.2f   ,   0.2f   ,   0f   );
					}
                	break;
					
    			case   SPAWNPOSITION_PATTERN.SPAWNPOSITION_PATTERN_FORK:
					{
                		float   value   =   SetMoveDelayTime(   SpawnIndex   ,   0f   ,   0.2f   ,   0.2f   ,   0.2f   ,   0.4f   );
					}
                	break;						
					
   					default:
					{
						float   value  =  SetMoveDelayTime(   SpawnIndex  ,   0f   ,   0.3f   ,   0.6f   ,   0.9f   ,   1.2f   );
					}
						break;
				}
	            break;
			
		   case   SQUADRON_TYPE.SQUADRON_TYPE_QUINTUPLE_SHIP:
            {
                float   value   =   SetMoveDelayTime(   SpawnIndex   ,   0f   ,   0.2f   ,   0.4f   ,   0.6f   ,   0.8f   );
            }
            break;
			
		   case   SQUADRON_TYPE.SQUADRON_TYPE_QUINTUPLE_CENTER:
            {
                float   value   =   SetMoveDelayTime(   SpawnIndex   ,   0.8f   ,   0.6f   ,   0.4f   ,   0.2f   ,   0f   );
            }
            break;

		   case   SQUADRON_TYPE.SQUADRON_TYPE_CROSS_TYPE_RIGHT:
            {
                float   value   =   SetMoveDelayTime(   SpawnIndex   ,   0.4f   ,   0.2f   ,   0f   ,   0.2f   ,   0.4f   );
            }
            break;

		   case   SQUADRON_TYPE.SQUADRON_TYPE_SIXTUPLE_RIGHT:
            {
                float   value   =   SetMoveDelayTime(   SpawnIndex   ,   0.4f   ,   0.2f   ,   0f   ,   0.2f   ,   0.4f   );
            }
            break;

		   case   SQUADRON_TYPE.SQUADRON_TYPE_STREAM_last:
			{
				float   value   =  SetMoveDelayTime( SpawnIndex   ,   0f   , 0f   , 0f   , 0f   , 0f    );
			}
			break;
			
		   default:
			{
				float   value  =  SetMoveDelayTime( SpawnIndex   ,   0f   , 0.3f   , 0.6f   , 0.9f   , 1.2f    );
			}
			break;
		}
	}
}
