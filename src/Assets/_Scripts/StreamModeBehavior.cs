/*
 * Destroys enemies it touches. Any collider tagged Enemy is sent OnHitDestroy, with the
 * Player-tagged object as attacker and a zero hit position.
 */
using UnityEngine;

public class StreamModeBehavior : MonoBehaviour 
{
	GameObject PlayerObj;

	public GameObject removeParticle;
	//====================================================================
	//
	// For Class
	//
	//====================================================================
	void Start()
	{
        PlayerObj = GameObject.FindWithTag("Player");
	}

	void Update()
	{
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Enemy")
		{
			DamageInfo.DamageResult damageResult = new DamageInfo.DamageResult();
			damageResult.attacker = PlayerObj;
			damageResult.hitPosition = new Vector3(0f, 0f, 0f);

			// 트리거 위임 컴포넌트가 있다면 상위로 전달한다.
			if (null != other.GetComponent<TriggerDelegate>())
			{
				// SendMessageUpwards also reaches the collider's parent objects, so an enemy whose
				// trigger sits on a child still receives the hit.
				other.SendMessageUpwards("OnHitDestroy", damageResult, SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				other.SendMessage("OnHitDestroy", damageResult, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
