/*
 * Knocks a MissileBullet back on contact. A trigger hit from a collider whose tag is not in
 * ignoreTags cuts its speed to a tenth and moves it hitBackLength units back along world z. Update
 * then accelerates it again toward the speed recorded at Start.
 */
using UnityEngine;

public class HitBackBullet : MonoBehaviour
{
	private MissileBullet thisBullet;
	private float behaviorSpeed;
	public float hitBackLength = 20;
	
	void Start ()
	{
		thisBullet = gameObject.GetComponent<MissileBullet>();
		behaviorSpeed = thisBullet.speed;
	}

	void Update ()
	{
		if (null == thisBullet)
		{
			thisBullet = gameObject.GetComponent<MissileBullet>();
		}
		if (null != thisBullet)
		{
			// 시간 지날 수록 빨라짐
			if (thisBullet.speed < behaviorSpeed)
			{
		        thisBullet.speed += behaviorSpeed * Time.smoothDeltaTime;
			}
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		foreach(string tag in thisBullet.ignoreTags)
		{
			if (other.gameObject.CompareTag(tag))
			{
				return;
			}
		}
		if (null != thisBullet)
		{
			thisBullet.speed /= 10;
		}
		gameObject.transform.position += new Vector3(0, 0, -hitBackLength);
	}
}
