/*
 * Skips the base per-frame logic and only calls moveHandler.MoveTo(0f) when a move handler exists.
 */
using UnityEngine;

public class BrokenPlaneBehavior : EnemyBaseBehavior
{
	public override void Start()
	{
		base.Start();
	}
	
	public override void Update()
	{
		if( moveHandler != null)
			moveHandler.MoveTo(0f);
	}

	public override void MoveToDisappearPos ()
	{
		base.MoveToDisappearPos ();
	}	
}
