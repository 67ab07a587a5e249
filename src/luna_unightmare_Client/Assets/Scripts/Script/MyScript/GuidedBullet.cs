/*
 * Moves a homing bullet on the XZ plane. After an initial delay, and then every strmCheckTime, it
 * picks the nearest enemy that is not behind it. Each frame it turns its heading angle toward that
 * target at strmRotSpeed, speeds up, moves along the heading and destroys itself after
 * strmLifeTime. TotalTime drives the search timing and is reset after each search, while strmTime
 * counts lifetime separately. Touching anything whose tag is not excluded spawns a short effect
 * and despawns the bullet.
 */
using UnityEngine;
using System.Collections.Generic;

#region 유도 총알
///<summary>
///유도 총알
///<para>스트림 글에 참조된 에너미 혹은 에너미 본을 검사해 총알을 이동</para>
///</summary>
public class GuidedBullet : BulletBase
{	
	public float strmBulletSpeed = 10f;
	public float strmCheckTime = 0.1f;
	public List<string> strmExclusionTagList;
	public List<string> strmFindTagList;
	public float strmLifeTime = 2f;
	public float strmNexttimeToFindTarget = 0.5f;
	public float strmNextTimeToIncrease = 10;
	public float strmRotSpeed = 90;

	private Transform Child;
	private GameObject strmTarget;
	private float strmTime = 0;
	private float TotalTime;
	private bool bMove = false;
	private float angle = 0;
	
	protected override void Start()
	{
		Child  = transform.FindChild("SimplePlane");
		if (Child != null)
		{
			// The plane child is aimed with whatever forwardVec held before Start; the reset to +Z
			// below only affects movement.
			Child.localRotation = Quaternion.LookRotation(forwardVec);
		}

		// A delay of zero or less picks a target right away instead of waiting for the first timed
		// search.
		if (strmNexttimeToFindTarget <= 0)
		{
			SeekTarget();
		}

		forwardVec = new Vector3 (0, 0, 1);
	}

	/// <summary>
	/// Wraps by 360 only once: 400 gives 40, and -30 gives 330.
	/// </summary>
	float GetRealAngle (float _angle)
	{
		float RealAngle = _angle;

		if (RealAngle > 360)
		{
			RealAngle -= 360;
		}
		else if (RealAngle < 0)
		{
			RealAngle += 360;
		}
		
		return RealAngle;
	}
	
	protected override void Update()
	{
		TotalTime += Time.smoothDeltaTime;

		//타겟 재정의
		if (!bMove && strmNexttimeToFindTarget < TotalTime)
		{
			TotalTime = 0;

			bMove = true;
			SeekTarget();
		}
		else
		{
			if (strmCheckTime < TotalTime)
			{
				SeekTarget();
				TotalTime = 0;
			}
			// Also runs during the wait before the first search. With the defaults, speed rises by
			// 10 per second, from 10 to 15 after half a second.
			strmBulletSpeed += strmNextTimeToIncrease * Time.smoothDeltaTime;
		}

		//방향, 각도 계산
		if (null != strmTarget)
		{
			//대상과의 방향 구하기
			forwardVec = strmTarget.transform.position - transform.position;

			float MyAngle = StreamModePlane.GetAngle (new Vector2 (forwardVec.x, forwardVec.z));
			// Maps the angle difference into (-180, 180]. For example, angle 10 and target 350
			// give -340, then 20, which is positive, so angle decreases toward 350.
			float BulletAngle = GetRealAngle (angle - MyAngle);
			if (BulletAngle > 180) BulletAngle = -(360 - BulletAngle);

			//그 대상을 바라보고싶음...
			if (0 < BulletAngle)	//시계
			{
				angle += -strmRotSpeed * Time.deltaTime;
			}
			else	//반시계
			{
				angle += strmRotSpeed * Time.deltaTime;
			}


			// Converts degrees to radians. Sine feeds x and cosine feeds z, so angle 0 points
			// along +Z and 90 along +X, matching the Y rotation below.
			float radian = 0.017453292f * this.angle;
			
			forwardVec.x = Mathf.Sin (radian);
			forwardVec.y = 0;
			forwardVec.z = Mathf.Cos (radian);
			forwardVec.Normalize ();
		}

		//방향에 곱하기 속도 넣어서 이동
		transform.rotation = Quaternion.identity;
		// Rotation is rebuilt from identity each frame, so the facing always equals angle about Y.
		transform.Rotate (new Vector3 (0f, 1f, 0f) * angle);

		// Calculate possible new position.
		Vector3 newPosition = transform.position;			

		newPosition += forwardVec * strmBulletSpeed * Time.deltaTime;
		
		// Assign newPosition to GameObject position.
		transform.position = newPosition;

		//자기자신을 죽여버려...
		strmTime += Time.deltaTime;
		// Uses its own counter because TotalTime is reset by target searches.
		if (strmTime >= strmLifeTime)
		{
			GameObject.Destroy (gameObject);
		}
	}

	/// <summary>
	/// Searches depth-first and returns the object itself if tagged EnemyBone, otherwise the first
	/// match in child order. Inactive objects and their subtrees yield null.
	/// </summary>
	public static GameObject GetEnemyBone (GameObject parentObject)
	{
		if (parentObject.active == false)
			return null;

		if (parentObject.tag == "EnemyBone")
		{
			return (parentObject);
		}

		//자식들을 돌리면서 파일 찾기
		int childCount = parentObject.transform.childCount;
		for (int i = 0; i < childCount; i++)
		{
			GameObject child = parentObject.transform.GetChild(i).gameObject;
			GameObject foundFile = GetEnemyBone(child);

			if ((null != foundFile))
			{
				return (foundFile);
			}
		}

		return null;
	}

	private void SeekTarget()
	{
		//찾을 대상을 검색해 목록에 추가
		List<GameObject> gameObjectList = new List<GameObject>();

		// 대상을 검색한다.
		GameObject[] objs = GameObject.FindGameObjectsWithTag("Enemy");
		foreach (GameObject obj in objs)
		{	
			if (obj.active == false)
				continue;
		
			GameObject addObj = GetEnemyBone(obj);

			if (null != addObj)
				gameObjectList.Add(addObj);
			else
				gameObjectList.Add(obj);
		}

		strmTarget = null;

		if (0 < gameObjectList.Count)
		{
			// Only targets within 2000 units with z not below the bullet's count, and the nearest
			// wins. If none qualifies, strmTarget stays null and the bullet keeps its current
			// heading.
			float distanceCalc = 2000;
			
			for (int i = 0; i < gameObjectList.Count; ++i) 
			{
				var target = gameObjectList[i];

				Vector3 Pos = target.transform.position;
				if (Pos.z < this.transform.position.z)
					continue;

				float distance = (target.transform.position - this.transform.position).magnitude;
				if (distanceCalc > distance) 
				{
					strmTarget = target;
					distanceCalc = distance;
				}
			}
		}
	}

	private bool IsEnemy(GameObject target)
	{
		if (target.active == false)
			return false;

		//포함태그 중 한개라도 없으면 에너미가 아님
		foreach (string find in strmFindTagList)
		{
			if (target.CompareTag(find) == false)
				return false;
		}
		Debug.Log(target.name+target.tag);
		return true;
	}

	/// <summary>
	/// An excluded tag ends the call before any effect. Otherwise the effect is placed at the
	/// bullet, destroyed after 0.5 seconds, and the bullet itself goes back through EnemyDespawn.
	/// </summary>
	protected override void OnTriggerEnter (Collider other)
	{
		foreach (string exclusionTag in strmExclusionTagList)
		{
			if (other.gameObject.CompareTag(exclusionTag) == true)
			{
				return;
			}
		}
		
		GameObject effect = Global.PrefabMgr.EnemySpawn(Global.PrefabMgr.preloader.fmz.transform);
		
		if (effect != null)
		{
			effect.transform.position = gameObject.transform.position;
		}
		Destroy (effect, 0.5f);

		Global.PrefabMgr.EnemyDespawn(gameObject);
	}
}
#endregion
