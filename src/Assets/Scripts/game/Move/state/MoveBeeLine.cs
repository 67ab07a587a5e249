/*
 * Straight-line movement state that changes nothing from MoveState; subclasses override its hooks.
 */
using UnityEngine;

public class MoveBeeLine : MoveState 
{
	public MoveBeeLine(EnemyBaseBehavior Behavior):base(Behavior)
	{
		
	}
	
	
	public override void MoveToAppear()
	{
		base.MoveToAppear();
	}

}
