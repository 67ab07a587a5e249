/*
 * Moves a boss object through a dash. It first pulls back 100 units along z over half a second,
 * then charges to z 0, then returns to the boss's appear position, and finally destroys itself.
 * Init must supply the skill data and the object before Start, which destroys the skill if the
 * data is missing. Each step schedules the next with Invoke, using the same duration as its iTween
 * move. SkillTime is read in hundredths of a second. Dash particles are despawned on return or in
 * OnDestroy.
 */
using UnityEngine;
using System.Collections;

public class BossDashSkill : MonoBehaviour 
{
	public GameObject Prefab_DashParticle;
	public GameObject Prefab_DashParticle2;
	
	QDataBossSkill	mSkill;
	
	GameObject		mDashObj;
	
	GameObject[] 	ShotParticle	= new GameObject[2];
	

	// Use this for initialization
	void Start () 
	{
		if(mSkill == null)
		{
			Destroy (this.gameObject);
			return;
		}

		DashReady();
	}
	
	public void Init(int SkillID, GameObject DashObj)
	{
		mSkill = GaldeVioDataMgr.Get.FindBossSkillData(SkillID);
		
		mDashObj = DashObj;
	}
	
	void DashReady()
	{
		Vector3 vPosition = mDashObj.transform.position;
		
		// Wind-up move away along +z before the charge toward z 0.
		vPosition += new Vector3(0f, 0f, 100f);
		
		Hashtable args = new Hashtable();
		args["time"] 	  = 0.5f;
		args["position"]  = vPosition;
		args["delay"]  	  = 0f;
		args["easeType"]  = "easeInOutQuad";
		iTween.MoveTo(mDashObj, args);
		
		Invoke ("DashAttack", 0.5f);
	}
	
	void DashAttack()
	{
		if(null != mDashObj)
		{
			Vector3 vPosition = mDashObj.transform.position;

			vPosition = new Vector3(vPosition.x, vPosition.y, 0f);
			
			// Example: SkillTime 150 gives a 1.5 second charge, and the return takes three times
			// that, 4.5 seconds.
			float fTime = (float)mSkill.SkillTime / 100f;
			Hashtable args = new Hashtable();
			args["time"] 	  = fTime;
			args["position"]  = vPosition;
			args["delay"]  	  = 0f;
			args["easeType"]  = "easeInOutQuad";
			iTween.MoveTo(mDashObj, args);
			
			
			ShotParticle[0] = Global.PrefabMgr.Spawn(Prefab_DashParticle.transform);
			ShotParticle[0].transform.position = mDashObj.transform.position;
			ShotParticle[0].transform.parent = mDashObj.transform;
			
			ShotParticle[1] = Global.PrefabMgr.Spawn(Prefab_DashParticle2.transform);
			// The second particle sits 150 units behind on z and is parented so it trails the
			// object during the charge.
			ShotParticle[1].transform.position = new Vector3(mDashObj.transform.position.x, mDashObj.transform.position.y, mDashObj.transform.position.z - 150f);
			ShotParticle[1].transform.parent = mDashObj.transform;

			// DashReturn runs when the charge tween is due to finish.
			Invoke("DashReturn", fTime);
		}
	}
	
	void DashReturn()
	{
		if(null != mDashObj)
		{
			for(int i=0; i<2; ++i)
			{
				if(null != ShotParticle[i])
				{
					Global.PrefabMgr.Despawn (ShotParticle[i]);
				}
			}
			
			Vector3 vPosition = mDashObj.transform.position;
			
			// Without a BossAttackBehavior no return move or EndSkill is scheduled, so the skill
			// object stays alive.
			BossAttackBehavior boss = mDashObj.GetComponent<BossAttackBehavior>();
			if(null != boss)
			{
				// Only z changes; x and y stay where the charge ended.
				vPosition = new Vector3(vPosition.x, vPosition.y, boss.m_AppearTranform.position.z);
				float fTime = (float)mSkill.SkillTime / 100f;
				
				Hashtable args = new Hashtable();
				args["time"] 	  = 3f * fTime;
				args["position"]  = vPosition;
				args["delay"]  	  = 0f;
				args["easeType"]  = "easeInOutQuad";
				iTween.MoveTo(mDashObj, args);	
				
				Invoke ("EndSkill", (3f * fTime));
			}
		}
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
		for(int i=0; i<2; ++i)
		{
			if(null != ShotParticle[i])
			{
				Global.PrefabMgr.Despawn (ShotParticle[i]);
			}
		}
		// Drops any pending step so nothing runs on the destroyed skill.
		CancelInvoke();
	}
}
