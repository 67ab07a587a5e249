/*
 * Guard machine: when it appears, it starts a repeating EventFire and faces 180° about y.
 * AngleRotate turns only the child named "GuardMachine_cannon" toward the Player-tagged object;
 * without that child, nothing turns.
 */
using UnityEngine;

public class MoveSideBeeLineGuardMachine : MoveBeeLine {
	
	public MoveSideBeeLineGuardMachine(EnemyBaseBehavior Behavior):base(Behavior)
	{
		
	}
	void Start () {
		
	}
	
	void Update () {
		
	}
	
	public override void MoveToAppear()
	{
		behavior.InvokeRepeating("EventFire",fireStartDelay,fireRepeatTime);
		Quaternion aimLookAt = Quaternion.AngleAxis(180.0f, Vector3.up);
		behavior.gameObject.transform.rotation = aimLookAt;
	}
	
	
	public override void MoveToDisAppear()
	{
		
	}
	
	
	/// <summary>
	/// Does not call the base; it schedules one EventFire after fireStartDelay.
	/// </summary>
	public override void SetDelayTime(int SpawnIndex)
	{
		behavior.Invoke("EventFire",fireStartDelay);
	}
	public override void AngleRotate()
	{
		Vector3 curPos = appearPos;
		Vector3 aimLook;
		var player = GameObject.FindGameObjectWithTag("Player") ;
		if ( null == player)
			return;
		
		aimLook = player.transform.position - curPos;
		aimLook.Normalize();
		
		Transform cannon = behavior.gameObject.transform.FindChild("GuardMachine_cannon");
		Quaternion aimLookAt = Quaternion.LookRotation(aimLook, Vector3.up);
		// Fixes pitch at 270° and keeps only the yaw toward the player.
		aimLookAt.eulerAngles = new Vector3(270,aimLookAt.eulerAngles.y,0);		
		if ( null != cannon )
		{
			cannon.transform.rotation = Quaternion.Slerp(cannon.transform.rotation, aimLookAt, Time.smoothDeltaTime * 2);
		}		
	}
}
