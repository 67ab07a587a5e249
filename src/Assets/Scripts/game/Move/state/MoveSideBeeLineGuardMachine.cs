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
		m_EnemyBase.InvokeRepeating("EventFire",m_FireDelayTime,m_FireIntervalTime);
		Quaternion aimLookAt = Quaternion.AngleAxis(180.0f, Vector3.up);
		m_EnemyBase.gameObject.transform.rotation = aimLookAt;
	}
	
	
	public override void MoveToDisAppear()
	{
		
	}
	
	
	public override void SetDelayTime(int SpawnIndex)
	{
		m_EnemyBase.Invoke("EventFire",m_FireDelayTime);
	}
	public override void AngleRotate()
	{
		Vector3 curPos = m_AfterAppearPos;
		Vector3 aimLook;
		var player = GameObject.FindGameObjectWithTag("Player") ;
		if ( null == player)
			return;
		
		aimLook = player.transform.position - curPos;
		aimLook.Normalize();
		
		Transform cannon = m_EnemyBase.gameObject.transform.FindChild("GuardMachine_cannon");
		Quaternion aimLookAt = Quaternion.LookRotation(aimLook, Vector3.up);
		aimLookAt.eulerAngles = new Vector3(270,aimLookAt.eulerAngles.y,0);		
		if ( null != cannon )
		{
			cannon.transform.rotation = Quaternion.Slerp(cannon.transform.rotation, aimLookAt, Time.smoothDeltaTime * 2);
		}		
	}
}
