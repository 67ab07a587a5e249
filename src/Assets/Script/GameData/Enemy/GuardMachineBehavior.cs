/*
 * Guard machine that turns each frame. On attack it turns once more, then fires aimed missiles for
 * missileType 1 or fixed-lane missiles for 2; any other type fires nothing.
 */
using UnityEngine;

public class GuardMachineBehavior : EnemyBaseBehavior {
	
	
	// Use this for initialization
	public override void Start () {
		base.Start();
	}
	
	// Update is called once per frame
	public override void Update () {
		// There is no null check, so a handler must exist before the first frame.
		moveHandler.AngleRotate(); 
		base.Update();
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
		moveHandler.AngleRotate(); 
		if( missileType ==1)
		{
			MissileTargetToPlayer();
		}
		else if( missileType == 2)
		{
			MissileTargetToFixed();
		}
	}
	
	public override void MoveToDisappearPos()
	{
		base.MoveToDisappearPos();
	}
}
