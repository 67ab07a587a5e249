/*
 * Drifting wreck movement: the ship flies straight toward disappearPos at 100 units per second
 * while a child mesh tumbles on all three axes with random signs. It despawns once it passes
 * disappearPos along z. The appear and disappear hooks are empty, so MoveTo is its only motion.
 */
using   UnityEngine;

public class  MoveTopBeeLineBrokenPlan  :  MoveBeeLine
{
	//	회전력
	private   float   rotPowerX1 ;
	private   float   rotPowerX2 ;
	private   float   rotPowerX3 ;
    private   float   rotMoveSpeed;
	private   string   subObjName;
	
	// 회전시킬 오브젝트 타겟.
	private   Transform   subObjTransform;
	
	public  MoveTopBeeLineBrokenPlan(   EnemyBaseBehavior   Behavior   )   :  base(   Behavior   )
	{
		rotPowerX1   =   ChooseDir();
		rotPowerX2   =   ChooseDir();
		rotPowerX3   =   ChooseDir();
		
		rotMoveSpeed   =   ChooseDir();
		
		//	서브파츠 설정.
		if(   Behavior.name   ==   "EnemyShipTemplate_Floating01(Clone)"   )
		{
			// Each of the three floating templates names its tumbling child mesh and gets a fixed
			// starting orientation, on the root for the first and on the child for the other two.
			subObjName    =   "Floating_01_Mesh";
			Behavior.transform.rotation    =   Quaternion.Euler(new Vector3( 0f  ,  0f  ,   0f   ));					
		}
		
		if(   Behavior.name   ==   "EnemyShipTemplate_Floating02(Clone)"   )
		{
			subObjName    =   "Floating_02_Mesh";
			Behavior.transform.FindChild( "Floating_02_Mesh" ).rotation    =   Quaternion.Euler(new Vector3( 357f  ,  64f  ,   137f   ));					
		}				
		else if(  Behavior.name   ==   "EnemyShipTemplate_Floating03(Clone)"   )
		{
			subObjName    =   "Floating_03_Mesh";
			Behavior.transform.FindChild( "Floating_03_Mesh" ).rotation    =   Quaternion.Euler(new Vector3( 321f  ,  340f  ,   122f   ));					
		}
		
		subObjTransform   =   Behavior.transform.FindChild(   subObjName   );
	}
	
	private  float  ChooseDir()
	{
		// Random.Range with ints excludes the upper bound, giving -1, 0 or 1; 0 becomes 1, so the
		// result is -1 one time in three and 1 otherwise.
		float	d   =   Random.Range(   -1  ,   2   );
		if(   d   ==   0   )
			d   =   1;
		
		return   d;
	}

	public  override  void  MoveTo(   float   DeltaTime   )
	{
		if(   null   !=   subObjTransform   )
		{
			// Powers (1, -1, 1) with rotMoveSpeed -1 spin the mesh at (-30, 30, -30) degrees per
			// second.
			subObjTransform.Rotate(   new  Vector3(   rotPowerX1   ,   rotPowerX2   ,   rotPowerX3   )   *   30   *   rotMoveSpeed   *    Time.smoothDeltaTime   );	
		}
		
		Vector3   myDir    =  disappearPos   -   behavior.transform.position;
		myDir.Normalize();
		
		Vector3   pos   =    behavior.transform.position;
		
		pos   +=   myDir  *  100.0f  *  Time.smoothDeltaTime;
		behavior.transform.position   =   pos;
		
		//	사망시.
		if(   behavior.transform.position.z   <   disappearPos.z   )
		{
            // The flight ends on passing below disappearPos.z rather than on a distance check.
            behavior.DespawnSelf();
		}
	}
	
	public  override  void  MoveToAppear()
	{
	}
	
	public  override  void  MoveToDisAppear()
	{
	}
}
