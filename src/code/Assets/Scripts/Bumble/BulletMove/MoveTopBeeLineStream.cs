/*
 * Stream-squadron movement: DelayBeeMoveToAppear puts the ship straight into MIDDLING and unlocks
 * MoveTo, which rushes it toward disappearPos at 1800 units per second. Disappearing despawns at
 * once. SetStreamDelayTime staggers ships by spawn ID parity and the global stream direction.
 */
using   UnityEngine;

public class  MoveTopBeeLineStream  :  MoveBeeLine
{
	private   bool   mIsMove;

	public  MoveTopBeeLineStream(   EnemyBaseBehavior   Behavior   )   :  base(   Behavior   )
	{
	}

	public  override  void  MoveTo(   float   DeltaTime   )
	{
		if(   mIsMove  ==  false   )   return;
	
		Vector3   myDir    =  disappearPos   -   behavior.transform.position;
		myDir.Normalize();
		
		Vector3   pos   =    behavior.transform.position;
		pos   +=   myDir  *  1800.0f  *  Time.smoothDeltaTime;
		behavior.transform.position   =   pos;
		
		//	사망시.
		if(   behavior.transform.position.z   <   -300f   )
		{
            // Past z = -300 the server end flag is cleared on every call, except in arcade mode
            // under automatic operation.
            if( (  Global.GetGameMode()   ==   GameMode.GAME_MODE_ARCADE  )  &&  (  Global.GetOperationMode()   ==   OperationMode.OP_AUTOMATIC  )   )
            {

            }
            else
            {
                Global.GServer_CreateEndFlag	=   	false;
            }
		}
	}
	
	public  override  void  MoveToAppear()
	{
	}
	
	public  override  void  MoveToDisAppear()
	{
		behavior.DespawnSelf();
	}
	
	public  override  void  DelayBeeMoveToAppear()
	{
		if(   mIsMove  ==  false   )
		{
			enemyMoveState   =   ENEMY_MOVESTATE.ENEMY_MOVESTATE_BEEMOVEMIDDLING;
			mIsMove   =   true;
		}
	}
	
	//	스트림만 따로 딜레이 타임을 설정하였다.
	public  override  float  SetStreamDelayTime(   int   SpawnIndex   , int   SpawnID   )
	{
        // Direction 1 gives even IDs the falling table (index 0 waits 0.4s) and odd IDs the rising
        // one (index 0 goes first); any other direction swaps them, so neighbouring streams start
        // from opposite ends.
        if(   Global.MatchingStreamDir   ==      1   )
        {
            if(   SpawnID   %   2   ==   0   )
			    return   SetMoveDelayTime(    SpawnIndex   ,   0.4f   , 0.3f   , 0.2f  ,  0.1f   ,  0.0f   );
            else
				return   SetMoveDelayTime(    SpawnIndex   ,   0f   , 0.1f   , 0.2f  ,  0.3f   ,  0.4f   );
        }
		else
		{
            if(   SpawnID   %   2   ==   0   )
				return   SetMoveDelayTime(    SpawnIndex   ,   0f   , 0.1f   , 0.2f  ,  0.3f   ,  0.4f   );
			else
			    return   SetMoveDelayTime(    SpawnIndex   ,   0.4f   , 0.3f   , 0.2f  ,  0.1f   ,  0.0f   );
        }
	}
}
