/*
 * Moves a bomb either straight along a fixed direction or, in GUIDED mode, through a timed cycle
 * aimed at the Player-tagged object. In the cycle, eFire picks a random sideways heading and
 * eMove_1 drifts for 2 seconds. ePreMove_2 then aims at the player's current position, and after 1
 * second eMove_2 speeds up and slows down along that line. When its countdown runs out, the bomb
 * returns to eFire 1 second later. Each state change is queued with Invoke and applied by
 * ChangeState.
 */
using UnityEngine;

public class BombObject : MonoBehaviour 
{
	// NORMAL, GUIDED
	public BOMB_MOVE_TYPE BombMoveType;

	private GUIDEMINE_MOVE_STATE m_GuidedMoveState;
	private GUIDEMINE_MOVE_STATE m_GuidedMoveNextState;
	private float m_ndStateTime;
	private float m_plStateTime;	
	private float m_EaseInCount; // 가속이 증가 중일때 사용
	private Vector3 m_BezPos; // 베지어 곡선 가운데 점
	private Vector3 m_BezDesPos; // 베지어 곡선 도착지점
	private Vector3 m_Direction = new Vector3(0f, 0f, -1f);

	public float m_MoveSpeed = 500.0f;
	private float m_mvForce;
	public float m_MaxMoveForce;
	GameObject m_Destination;
	private Transform m_Owner;

	Transform ownerTransform
	{
		set
		{
			m_Owner = value;
		}
		get
		{
			return m_Owner;
		}
	}

	/// <summary>
	/// Finds the Player-tagged object on first use and caches it. While none exists, it searches
	/// again on every access and returns null.
	/// </summary>
	GameObject destination
	{
		get
		{
			if (null == m_Destination)
			{
				return m_Destination = GameObject.FindWithTag("Player");
			}
			return m_Destination;
		}
	}

	void Start()
	{
		switch ((int)BombMoveType)
		{
			case (int)BOMB_MOVE_TYPE.NORMAL:
				ownerTransform = gameObject.transform;
				m_Direction.Normalize();
				break;
			case (int)BOMB_MOVE_TYPE.GUIDED:
				m_GuidedMoveState = GUIDEMINE_MOVE_STATE.eFire;
				ownerTransform = gameObject.transform;
				
				break;
		}
	}

	void Update()
	{
		switch ((int)BombMoveType)
		{
			case (int)BOMB_MOVE_TYPE.NORMAL:
				NormalMove();
				break;
			case (int)BOMB_MOVE_TYPE.GUIDED:
				GuidedMove();
				break;
		}
	}

	private void NormalMove()
	{
		Vector3 pos = m_Direction * Time.smoothDeltaTime * m_MoveSpeed + ownerTransform.position;
		ownerTransform.position = pos;
	}

	private void GuidedMove()
	{
		switch (m_GuidedMoveState)
		{
			case GUIDEMINE_MOVE_STATE.eFire: // 무기 사용과 같음
				// SetNextState switches to eMove_1 at once, so this case runs for only one frame.
				SetNextState(GUIDEMINE_MOVE_STATE.eMove_1, GUIDEMINE_MOVE_STATE.ePreMove_2, 2f);
				if (null != destination)
				{
					m_Direction = destination.transform.position - this.gameObject.transform.position;
					m_Direction.Normalize();
				}
                // Replaces the aimed x with a random value from -1.0 to 1.0 in 0.1 steps (the int
                // Random.Range excludes 11) and sets y to 0. Only the aimed z is kept.
                m_Direction = new Vector3(Random.Range(-10, 11) * 0.1f, 0f, m_Direction.z);
				break;
			case GUIDEMINE_MOVE_STATE.eMove_1:
				Vector3 pos = m_Direction * Time.smoothDeltaTime * m_MoveSpeed;
				ownerTransform.position += pos;
				break;
			case GUIDEMINE_MOVE_STATE.ePreMove_2: // 단순한 방향을 향해서 돌진
				if (null != destination)
				{
					m_BezPos = destination.transform.position;
					m_BezDesPos = this.gameObject.transform.position;
					m_Direction = m_BezPos - this.gameObject.transform.position;
					m_Direction.Normalize();

					m_plStateTime = 5f;
					m_ndStateTime = m_plStateTime;
					m_EaseInCount = 0f;
					m_mvForce = 0f;
				}

				SetNextState(GUIDEMINE_MOVE_STATE.ePreEnd, GUIDEMINE_MOVE_STATE.eMove_2, 1f);
				break;
			case GUIDEMINE_MOVE_STATE.eMove_2:
				AddmoveSpeed_easeInOutQuad();
				break;
			case GUIDEMINE_MOVE_STATE.eEnd:
				break;
			case GUIDEMINE_MOVE_STATE.ePreEnd:
				break;
		}
	}

	public void AddmoveSpeed_easeInOutQuad()
	{
		// The bomb accelerates while the countdown is above half its start (5, so 2.5) and
		// decelerates below it, and m_mvForce stays between 0 and m_MaxMoveForce. The countdown
		// falls by half the frame time plus half m_EaseInCount, so it runs faster as the ramp
		// grows. With dt 0.02 the first frame raises m_EaseInCount to 0.01 and adds m_MaxMoveForce
		// × 0.015.
		if (m_ndStateTime > m_plStateTime * 0.5)
		{
			m_EaseInCount += Time.deltaTime / 2;
			m_mvForce = Mathf.Min(m_mvForce += m_MaxMoveForce * ((Time.deltaTime / 2) + m_EaseInCount / 2), m_MaxMoveForce);
		}
		else
		{
			m_EaseInCount -= Time.deltaTime / 2;
			if (m_EaseInCount < 0)
				m_EaseInCount = 0;

			m_mvForce = Mathf.Max(m_mvForce -= m_MaxMoveForce * ((Time.deltaTime / 2) + m_EaseInCount / 2), 0);
		}

		m_ndStateTime -= Time.deltaTime / 2 + m_EaseInCount / 2;

		Vector3 pos = m_Direction * Time.smoothDeltaTime * (m_MoveSpeed + m_mvForce);
		ownerTransform.position += pos;

		if (m_ndStateTime < 0)
		{
			m_EaseInCount = 0;
			m_ndStateTime = 0;
			SetNextState(GUIDEMINE_MOVE_STATE.eEnd, GUIDEMINE_MOVE_STATE.eFire, 1f);
		}
	}

	/// <summary>
	/// Only one pending next state is stored, so a later call changes the state that an earlier
	/// pending Invoke will apply.
	/// </summary>
	private void SetNextState(GUIDEMINE_MOVE_STATE currState, GUIDEMINE_MOVE_STATE nextState, float mtime)
	{
		m_GuidedMoveState = currState;
		m_GuidedMoveNextState = nextState;
		Invoke("ChangeState", mtime);
	}

	private void ChangeState()
	{
		m_GuidedMoveState = m_GuidedMoveNextState;
	}
}
