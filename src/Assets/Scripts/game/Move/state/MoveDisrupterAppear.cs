/*
 * Disrupter state: when it appears, it starts a repeating EventFire on the behaviour and faces
 * 180° about y. AngleRotate then turns it toward the object tagged Player, keeping only yaw.
 * Disappearing does nothing.
 */
using UnityEngine;

public class MoveDisrupterAppear : MoveBeeLine 
{
	public MoveDisrupterAppear(EnemyBaseBehavior Behavior):base(Behavior)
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
	/// Does not call the base SetDelayTime; it schedules one EventFire after fireStartDelay.
	/// </summary>
	public override void SetDelayTime(int SpawnIndex)
	{
		behavior.Invoke("EventFire",fireStartDelay);
	}
	public override void AngleRotate()
	{
		// Aims from appearPos, not from the current position.
		Vector3 curPos = appearPos;
		Vector3 aimLook;
		var player = GameObject.FindGameObjectWithTag("Player") ;
		if ( null == player)
			return;
		
		aimLook = player.transform.position - curPos;
		aimLook.Normalize();
		
		Quaternion aimLookAt = Quaternion.LookRotation(aimLook, Vector3.up);
		
		// Drops pitch and roll so only the yaw follows the player.
		aimLookAt.eulerAngles = new Vector3(0,aimLookAt.eulerAngles.y,0);
		
		behavior.gameObject.transform.rotation = Quaternion.Slerp(behavior.gameObject.transform.rotation, aimLookAt, Time.smoothDeltaTime * 2);
	}
}
