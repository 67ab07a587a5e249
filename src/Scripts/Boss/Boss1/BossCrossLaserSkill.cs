/*
 * Runs a boss cross-laser attack as a timed sequence on the wiper part passed to Init. Init must
 * run before Start: it loads the skill data and reads which side the part attacks from, and Start
 * destroys the object if the data or part is missing. Start tilts the part and puts charge
 * particles on half of its shot points. Invoke then chains ShotLaser after two seconds,
 * DisableCollider two seconds later, and EndSkill one second after that. OnDestroy cancels pending
 * calls and despawns lasers and particles, so destroying the object at any stage cleans up.
 */
using UnityEngine;
using System.Collections.Generic;

public class BossCrossLaserSkill : MonoBehaviour 
{
	public GameObject Prefab_Laser;
	public GameObject Prefab_Particle;

	/// <summary>
	/// DisableCollider and OnDestroy walk exactly two entries of this array.
	/// </summary>
	GameObject[] 	mLaser 		= new GameObject[2];
	
	QDataBossSkill	mSkill;
	GameObject		mWiperObj;
	
	List<GameObject> mParticleList = new List<GameObject>();

	/// <summary>
	/// Copied from the part's leftAttack in Init. It picks which half of the shot points fires and
	/// the sign of both angles.
	/// </summary>
	bool mLookLeft;

	// Use this for initialization
	void Start () 
	{
		if(mSkill == null || null == mWiperObj)
		{
			Destroy(this.gameObject);
			return;
		}

		PrepareLaser();
	}

	public void Init(int SkillID, GameObject parentObj)
	{
		mSkill = GaldeVioDataMgr.Get.FindBossSkillData(SkillID);
		
		mWiperObj = parentObj;

		BossPartBehavior part = mWiperObj.GetComponent<BossPartBehavior>();
		if(null != part)
		{
			mLookLeft = part.leftAttack;
		}
	}

	void PrepareLaser()
	{
		// The tilt takes two seconds, the same delay used before ShotLaser.
		float fAngle = mLookLeft ? -30f : 30f;
		iTween.RotateTo(mWiperObj, new Vector3(-90f, 0f, fAngle), 2f);

		int nStart = 0;
		
		// Example: ShotPoint 2 and PointCount 4 give a half of 2. Left uses ShotPos2 and ShotPos3,
		// right uses ShotPos4 and ShotPos5. Integer division drops an odd leftover point.
		int nHalfPointCount = mSkill.PointCount / 2;
		if( mLookLeft )
		{
			nStart = mSkill.ShotPoint;
		}
		else
		{
			nStart = (mSkill.ShotPoint + nHalfPointCount);
		}
		
		for(int i=nStart; i<nStart+nHalfPointCount; ++i)
		{
			string shotPos = "ShotPos" + i.ToString();
			
			GameObject sP = Global.Util.GetChild(mWiperObj, shotPos);
			
			if(null != sP)
			{
				GameObject prtObj = Global.PrefabMgr.Spawn(Prefab_Particle, sP.transform.position, Quaternion.identity);
				// Parented to the shot point so the particle follows the part as it rotates.
				prtObj.transform.parent = sP.transform;
				mParticleList.Add(prtObj);
			}
		}

		Invoke ("ShotLaser", 2f);
	}

	
	void ShotLaser()
	{
		int nStart = 0;
		
		int nHalfPointCount = mSkill.PointCount / 2;
		// Left gives -30 and right gives 30, the same signs as the tilt in PrepareLaser.
		float fAngle = -30f;
		if( mLookLeft )
		{
			nStart = mSkill.ShotPoint;
		}
		else
		{
			nStart = (mSkill.ShotPoint + nHalfPointCount);
			fAngle = 30f;
		}
		
		int nIndex = 0;
		for(int i=nStart; i<nStart+nHalfPointCount; ++i)
		{
			string shotPos = "ShotPos" + i.ToString();
			
			GameObject sP = Global.Util.GetChild(mWiperObj, shotPos);
			
			if(null != sP)
			{
				mLaser[nIndex] = Global.PrefabMgr.Spawn(Prefab_Laser.transform);
				// The laser sits at ground height y 0 under the shot point before being turned by
				// fAngle about y.
				mLaser[nIndex].transform.position = new Vector3(sP.transform.position.x, 0f, sP.transform.position.z);
				mLaser[nIndex].transform.parent = sP.transform;
				mLaser[nIndex].transform.Rotate(new Vector3(0f, 1f, 0f) * fAngle);

				CapsuleCollider col = mLaser[nIndex].GetComponent<CapsuleCollider>();
				if(null != col)
				{
					// The collider only deals hits during this window; DisableCollider turns it
					// off two seconds later.
					col.enabled = true;
				}

				DamageInfo damage = mLaser[nIndex].GetComponent<DamageInfo>();
				if(null != damage)
				{
					damage.Damage = mSkill.Damage;
				}
			}

			// The index advances even when a shot point is missing, so array slots follow shot
			// point order and a slot can stay null.
			nIndex++;
		}

		Invoke ("DisableCollider", 2f);
	}
	
	void DisableCollider()
	{
		for(int i=0; i<2; i++)
		{
			if(null != mLaser[i])
			{
				CapsuleCollider col = mLaser[i].GetComponent<CapsuleCollider>();
				if(null != col)
				{
					col.enabled = false;
				}
			}
		}
		
		Invoke ("EndSkill", 1f);
	}

	void EndSkill()
	{
		Destroy(this.gameObject);
	}

	// Update is called once per frame
	void Update () 
	{

	}

	void OnDestroy()
	{
		// Stopping pending calls keeps later steps from running after destruction; lasers and
		// particles are returned here so every exit path releases them.
		CancelInvoke();
		for(int i=0; i<2; i++)
		{
			Global.PrefabMgr.Despawn(mLaser[i]);
		}

		foreach(GameObject go in mParticleList)
		{
			if(null != go)
			{
				Global.PrefabMgr.Despawn(go);
			}
		}
	}
}
