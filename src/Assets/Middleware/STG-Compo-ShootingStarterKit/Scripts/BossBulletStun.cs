/*
 * Moves a boss projectile in a straight line. When it touches an object whose tag is in
 * m_effectHitTags, it removes itself, tells that object to stun for m_stunDuration seconds and
 * attaches a hit effect to it. Start spawns a launch particle and straightens the model, and
 * Update advances the bullet before handing over to BulletBase.
 */
using UnityEngine;
using System.Collections.Generic;

public class BossBulletStun : BulletBase 
{	
	public float m_speed = 10f;
	public float m_HorzMaxSpeed = 100f;
	public float m_stunDuration = 3f;
	
	public List<string> m_collisionTags;
	public List<string> m_effectHitTags;
	public GameObject effectObj;
    public GameObject EffectObj_OnPlayer;
	
	
	protected override void Start ()
	{
		Init();
		
		GameObject particleObj = Global.PrefabMgr.ParticleSpawn(effectObj.transform);
		if (null != particleObj)
		{
			particleObj.transform.position = transform.position;
		}
		
		// 전체 축을 원복 시키고, 뒤집혀 있는 비행기를 원복시킨다.
		if (transform.childCount > 1)
		{
			Transform tr = transform.GetChild(0);
			tr.localRotation = Quaternion.identity;
			
			Transform plane = tr.FindChild("plane");
			if (null != plane)
			{
				plane.transform.localRotation = Quaternion.identity;
			}
		}
	}

	protected override void Update ()
	{
		Vector3 pos = transform.position;
		// forwardVec comes from BulletBase. At m_speed 10 and a 0.02 s frame the bullet moves 0.2
		// units.
		pos += forwardVec * m_speed * Time.smoothDeltaTime;
		transform.position = pos;

		base.Update();
	}

	protected override void OnTriggerEnter(Collider other)
	{
		// Only the first matching tag acts, because return leaves the loop. OnPlayerStun goes out
		// by SendMessage, so the hit object needs a method of that name that takes the duration.
		foreach (var tag in m_effectHitTags)
		{
			if (other.gameObject.CompareTag(tag))
			{
				Global.PrefabMgr.EnemyDespawn(this.gameObject);
				// 히트 이벤트...
				other.gameObject.SendMessage("OnPlayerStun", m_stunDuration);

                if (null != EffectObj_OnPlayer)
                {
                    GameObject particleObj = Global.Pool.GetObject(EffectObj_OnPlayer, new Vector3(0f, 0f, 0f), Quaternion.identity);
                    particleObj.transform.localPosition = new Vector3(0f, 0f, 0f);
                    particleObj.transform.position = other.gameObject.transform.position;
                    // The parent is set after the world position, and setting it keeps that world
                    // position, so the effect sits on the target and follows it.
                    particleObj.transform.parent = other.gameObject.transform;
                }

				return;
			}
		}
	}
}
