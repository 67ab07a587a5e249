using UnityEngine;

public class BrokenPlaneBehavior : EnemyBaseBehavior
{
	public override void Start()
	{
		base.Start();
	}
	
	public override void Update()
	{
		if( mMover != null)
			mMover.MoveTo(0f);
	}

	public override void MoveToDisappearPos ()
	{
		base.MoveToDisappearPos ();
	}	
}
