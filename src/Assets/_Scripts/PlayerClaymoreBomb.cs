/*
 * Runs a growing blast circle. On Start it damages, once, every Enemy-tagged object within
 * m_MaxRadius. After that, each frame it widens its radius and clears the enemy bullets inside it,
 * dropping an item for each, until m_Duration has passed and the object destroys itself.
 */
using UnityEngine;

public class PlayerClaymoreBomb : MonoBehaviour 
{
	private float m_Radius;
	private float m_StartTime;

	public float m_MaxRadius = 1000.0f;
	public float m_Duration = 0.7f;

	// 폭격을 시작하면 시작하는 위치
	private float m_StartRadius = 100.0f;
	


	//=========================================================================
	//
	// For Class
	//
	//=========================================================================
	void Start()
	{
		m_StartTime = Time.time;
		DamageEnemy();
	}

	void Update()
	{
		// progress grows from 0 to m_MaxRadius over m_Duration, added to m_StartRadius. With the
		// defaults, at 0.35 s progress is 500 and the radius is 600.
		float passedTime = Time.time - m_StartTime;
		float seconds = passedTime / m_Duration;
		float progress = seconds * m_MaxRadius;
		
		if (progress > m_MaxRadius)
		{   // 시간 종료
			Destroy(gameObject);
			return;
		}

		m_Radius = m_StartRadius + progress;

		CollisionCheck();
	}



	private void CollisionCheck()
	{
		// 적 총알을 체크한다.
		GameObject[] enemyBullets = GameObject.FindGameObjectsWithTag("EnemyBullet");
		foreach (GameObject bullet in enemyBullets)
		{
			SphereCollider sphereCollider = bullet.GetComponentInChildren<SphereCollider>();
			float radius = 0f;
			if (null != sphereCollider)
			{
				radius = sphereCollider.radius;
			}
			// The distance is reduced by the radius of the first SphereCollider on the bullet or
			// its children, so a bullet counts as soon as its edge reaches the circle.
			if ((bullet.transform.position - transform.position).magnitude - radius <= m_Radius)
			{
				// 스코어 아이템을 드랍한다.
				DropScoreItem(bullet.transform.position);

				bullet.SendMessage("OnClearBullet", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	private void DamageEnemy()
	{
		// Without its own DamageInfo, nothing is damaged. Enemies that lack one are skipped.
		DamageInfo damage = gameObject.GetComponent<DamageInfo>();
		if (null != damage)
		{
			GameObject[] enemys = GameObject.FindGameObjectsWithTag("Enemy");
			foreach (GameObject enemy in enemys)
			{
				SphereCollider sphereCollider = enemy.GetComponentInChildren<SphereCollider>();
				float radius = 0f;
				if (null != sphereCollider)
				{
					radius = sphereCollider.radius;
				}
				if ((enemy.transform.position - transform.position).magnitude - radius <= m_MaxRadius)
				{
					DamageInfo dam = enemy.GetComponent<DamageInfo>();
					if (null == dam)
					{
						continue;
					}
					damage.m_DestroyDelayTime = Global.Player.GameInfo.BombAttackTime;
					dam.OnDamage(damage, enemy.transform.position);

					Global.Util.ReceiveDamageBossHPBar(damage.Damage, enemy);
				}
			}
		}
	}

	private void DropScoreItem(Vector3 bulletPos)
	{
		INGAME_ITEM_ID droppedItemID = INGAME_ITEM_ID.ScoreItem;

		// 스코어 아이템, 골드 아이템을 떨구게 한다.
		if (Random.Range(0, 100) < Global.Player.GameInfo.percentGoldItem)
		{
			droppedItemID= INGAME_ITEM_ID.GoldItem;
		}

		GameObject scoreObj = RewardInfo.CreateItem(bulletPos, droppedItemID);
	}
}
