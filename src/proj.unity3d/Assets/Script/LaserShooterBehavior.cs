using UnityEngine;

/// <summary>
/// LaserSpawner 가 띄우는 레이저 기체. 레이저 공격력을 자신(과 자식)의 DamageInfo 에 넣는다.
/// </summary>
public class LaserShooterBehavior : MonoBehaviour {

	private int m_LaserDamage;

	public int laserDamage
	{
		get { return m_LaserDamage; }
		set
		{
			m_LaserDamage = value;
			foreach (DamageInfo info in GetComponentsInChildren<DamageInfo>())
			{
				info.Damage = value;
			}
		}
	}
}
