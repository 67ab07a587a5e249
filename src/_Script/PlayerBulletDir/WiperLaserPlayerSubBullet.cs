/*
 * Wiper laser bullet that sweeps and then despawns. Start runs the base Start. Init then copies
 * attackDamage into DamageInfo, sets the box collider's width to attackRange, and picks a side
 * from the sign of forwardVec.x. After m_ActiveTime seconds, ChangeState switches to Destroy, and
 * Move handles that state by despawning through the prefab manager.
 */
using UnityEngine;

public class WiperLaserPlayerSubBullet : PlayerSubBullet {

	BoxCollider m_BoxCollider;

	WIPERLASERBULLET_STATE m_CurState;
    
    float m_Angle;

	private bool m_isRight;
	private Vector3 vecDir;
	
	// 타겟 각도(constant)
	private float m_TargetAngle = 135f;

	// 초기 각도(constant)
	private float m_InitAngle = -15f;

	public float m_Speed = 3f;

	/// <summary>활성화 타임.</summary>
	public float m_ActiveTime = 1.3f;

	// 각도..
	float offset_deg = 0.02f;

	void Start()
	{
		//초기화 함수 실행
		base.Start();
		Init();
		Invoke("ChangeState", m_ActiveTime);
	}

	void Init()
	{
		// 데미지를 준다.
		DamageInfo damageIfo = gameObject.GetComponent<DamageInfo>();
		if(damageIfo != null)
			damageIfo.Damage = attackDamage;

		// 레이저 빔은 발사되는 방향이없이 고정샷
		m_BoxCollider = gameObject.GetComponent<BoxCollider>();

		Vector3 tmp = m_BoxCollider.size;
		m_BoxCollider.size = new Vector3(attackRange, tmp.y, tmp.z);
        m_isRight = (forwardVec.x > 0) ? true : false;

		// The right side starts turned 135 degrees about Y and, in the Init state, sweeps toward a
		// nearly forward direction leaning slightly left. The left side mirrors this with 225
		// degrees and a mirrored collider center.
		if(m_isRight == true)
        {
			m_Angle = m_TargetAngle;
			vecDir = new Vector3(-offset_deg, 0f, 1f);
			// 00이 변경되면 정확도를 높이기 보다는 위치가 바뀌게 됨. ㅠㅠ 다른 무기들처럼 변형이 필요하면 사용..
			m_BoxCollider.center = new Vector3(m_BoxCollider.center.x, m_BoxCollider.center.y, m_BoxCollider.center.z);
		}
		else
		{
			m_Angle = 360 - m_TargetAngle;
			vecDir = new Vector3(offset_deg, 0f, 1f);
			m_BoxCollider.center = new Vector3(-m_BoxCollider.center.x, m_BoxCollider.center.y, m_BoxCollider.center.z);
		}

		// x, y, z Axis(축) : Y 축 회전을 하기 때문에 y에 1을 지정해준다.
		transform.Rotate(new Vector3(0,1,0),m_Angle);
	}

	void colliderEnable()
	{
		m_BoxCollider.enabled = (m_BoxCollider.enabled) ? false : true;
	}

	protected override void Update()
    {
        Move();
	}

	public override void Move()
    { 
		switch(m_CurState)
        {
			case WIPERLASERBULLET_STATE.Init:
                Quaternion lookdir = Quaternion.LookRotation(vecDir, Vector3.up);
				// A Slerp with t = deltaTime × m_Speed closes a fixed share each frame. At 60 fps
				// and speed 3 that is about 5% of the remaining angle, so the sweep eases out
				// rather than stopping sharply.
				transform.rotation = Quaternion.Slerp (transform.rotation, lookdir, Time.smoothDeltaTime * m_Speed);
                break;
			case WIPERLASERBULLET_STATE.Charge: {
                }
                break;
			case WIPERLASERBULLET_STATE.Active: {
                }
                break;
			case WIPERLASERBULLET_STATE.Destroy:
                Global.PrefabMgr.EnemyDespawn(gameObject);
                break;
        }
    }

    void OnTriggerEnter(Collider other)
    {
		foreach(string compare in ignoreCollisionTags)
        {
            if (other.gameObject.CompareTag(compare))
            {
				return;
            }
        }
    }

	void ChangeState()
	{
		m_CurState = WIPERLASERBULLET_STATE.Destroy;
	}
}
