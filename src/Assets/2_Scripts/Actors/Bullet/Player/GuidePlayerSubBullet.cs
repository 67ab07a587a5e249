/*
 * Homing player shot: it flies straight until time has passed, then picks one Enemy-tagged target,
 * triples its speed and steers toward it each frame, and it despawns after two seconds either way.
 * Update runs both timers and calls SearchTarget when the wait ends, and the overridden Move does
 * the turning and moving.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuidePlayerSubBullet : PlayerSubBullet {
	
	float originSpeed;
	float timer;
	public float time = 0.2f;
	GameObject targetChar;
	GUIDESHOT_STATE State;
	float addAngle;
	public float rotSpeed = 1000;
	float deleteTimer;
	float deleteTime = 2f;
	
	
	List<GameObject> targets = new List<GameObject>();

	void Start () {
		originSpeed = speed;
		State = GUIDESHOT_STATE.GUIDE_NONE;
		base.Start();
	}
	protected override void Update () {
		if(timer > time){
			if(State == GUIDESHOT_STATE.GUIDE_NONE){
				State = GUIDESHOT_STATE.GUIDE_BEZIER;

				SearchTarget();
			}
		}else
		{
			timer += Time.smoothDeltaTime;
		}
		deleteTimer += Time.smoothDeltaTime;
		if(deleteTimer > deleteTime)
		{
			Global.PrefabMgr.EnemyDespawn(gameObject);
		}
		base.Update();

	}

	void SearchTarget(){
		GameObject[] findEnemys = GameObject.FindGameObjectsWithTag("Enemy");
		
		foreach(GameObject foundEnemy in findEnemys){
			targets.Add (foundEnemy);
		}
		if(targets.Count == 0)
		{
			targetChar = null;
		}else if(targets.Count > m_iTargetIndex)
		{
			targetChar = targets[m_iTargetIndex];
		}else
		{
			targetChar = targets[0];
		}
		
		// Without a target the state goes back to GUIDE_NONE, and since timer stays above time the
		// search runs again next frame.
		if(targetChar == null) {
			speed = originSpeed;
			State = GUIDESHOT_STATE.GUIDE_NONE;
			return ;
		}
		speed = originSpeed * 3;
	}

	public override void Move ()
	{
		if(targetChar != null)
		{
			
			forwardVec = targetChar.transform.position - transform.position;
			float cmpAngle = StreamModePlane.GetAngle(new Vector2(forwardVec.x, forwardVec.z));
			// The gap is wrapped into 0..360, then into -180..180, and the turn goes the short way
			// at rotSpeed per second; heading 30 and target 10 give 20, so addAngle falls.
			float backupAngle = GetRealAngle(addAngle - cmpAngle);
			if(backupAngle > 180)
			{
				backupAngle = -(360-backupAngle);
			}
			
			if(backupAngle > 0)
			{
				addAngle += -rotSpeed*Time.deltaTime;
			}else
			{
				addAngle += rotSpeed*Time.deltaTime;
			}
			
			// Degrees to radians; angle 0 points along +z and 90 along +x.
			float calcRad1 = 0.017453292f * addAngle;
			forwardVec.x = Mathf.Sin(calcRad1);
			forwardVec.y = 0;
			forwardVec.z = Mathf.Cos(calcRad1);
			forwardVec.Normalize();
			
			transform.rotation = Quaternion.identity;
			transform.Rotate(new Vector3(0,1,0)*addAngle);
		}
		Vector3 pos = transform.position;
		pos += forwardVec*speed*Time.smoothDeltaTime;
		transform.position = pos;
			
		
	}
	
	float GetRealAngle(float angle)
	{
		float retAngle = angle;
		if(retAngle > 360)
		{
			retAngle -= 360;
		}else if(retAngle < 0)
		{
			retAngle += 360;
		}
		
		return retAngle;
	}
}
