/*
 * Resets rotation and plays Idle when spawned; instead of firing, attack-ready broadcasts
 * OnAppearPos to this object and its children, tolerating missing receivers.
 */
using UnityEngine;

public class DronBehavior : EnemyBaseBehavior
{
	public override void Start ()
	{
		base.Start ();
	}
	
	public override void Update ()
	{
		base.Update();
	}

	public override void AfterSpawned ()
	{
		transform.rotation = Quaternion.identity;
		
		PlayAnim( AnimationSet.Idle );
		
		base.AfterSpawned ();
	}
	
	public override void TransformAttackReady ()
	{
		BroadcastMessage("OnAppearPos", SendMessageOptions.DontRequireReceiver);
	}	

	public override void MoveToDisappearPos ()
	{
		base.MoveToDisappearPos ();
	}	
}
