/*
 * Moves a helper object, which otherwise rides along through a FollowObject, toward random enemies
 * inside the world bounds. For the first 3 seconds it stays idle. FindPosition, invoked once after
 * 3 seconds, picks the player's left or right child as its home (m_Parent). After that, each frame
 * keeps or replaces the target and turns FollowObject off while this script moves the object
 * itself, then back on once the object is home or has nothing to chase. m_OldPos carries the
 * previous frame's position as the base for each step.
 */
using UnityEngine;

using System.Collections.Generic;

public class SubTargetFollowObject : MonoBehaviour
{
	//속도
	public float m_Speed = 1000;
	
	/// <summary>
	/// Added to an enemy target's z so the object trails it rather than sitting on it.
	/// </summary>
	public float m_posZOffset = -230;

    // 보조 팔로우가 될 타겟 오브젝트
    public GameObject m_Target = null;

    private FollowObject m_FollowObject;
    private GameObject m_Parent;

    /// <summary>
    /// Refreshed at every exit from Update, so each step starts from last frame's position.
    /// </summary>
    private Vector3 m_OldPos;

    // 일정시간이 지나면 타겟 서칭을 재개한다.
    private float m_NewTargetReSearchTime = 3.0f;

	/// 서브 팔로우 오브젝트가 들어 있을 수 있는 경계
	private Bounds WorldBound
	{
		get { return Global.Bound.worldBound; }
	}
	
	// Use this for initialization
	void Start()
    {
        m_FollowObject = (FollowObject)GetComponent(typeof(FollowObject));
		
        // m_Parent stays null until this runs; SeekTarget returns it when no enemy qualifies, and
        // Update treats a null target by re-enabling FollowObject.
        Invoke("FindPosition", 3.0f);

		m_OldPos = this.transform.position;
	}

    void FindPosition()
    {
        GameObject player = GameObject.FindWithTag("Player");

        if (m_FollowObject != null)
        {
            if (player != null)
            {
                if (m_FollowObject.GetSidePosition() == FollowObject.eSidePosition.SIDE_LEFT)
                {
                    m_Parent = player.transform.Find("childLeft").gameObject;
                }
                else
                {
                    m_Parent = player.transform.Find("childRight").gameObject;
                }
            }
        }
    }

	// Update is called once per frame
	void Update()
    {
        if (m_NewTargetReSearchTime > 0.0f)
        {
            m_NewTargetReSearchTime -= Time.deltaTime;

			m_OldPos = this.transform.position;

			return;
        }

		// The target is replaced when it is missing, inactive or an enemy that has left the
		// bounds, and also whenever it is home, so home is checked again for enemies every frame.
		if (null == m_Target || false == m_Target.active || m_Target == m_Parent || (m_Target != m_Parent && false == IsIn(m_Target)))
		{
			m_Target = SeekTarget();
		}

	    if (m_Target == null)
	    {
	        SetFollowObjectEnabled(true);

	        m_OldPos = this.transform.position;

	        return;
	    }

		/// 타겟의 방향벡터 구하기
        Vector3 vt = m_Target.transform.position - this.transform.position;
        
		/// 부모가 아닌 경우에 자연스럽게 따라다니게 하기 위해, z값을 더한다.
		if (m_Target != m_Parent)
		{
			// With the default −230, the object aims 230 units behind the enemy on z.
			vt.z += m_posZOffset;
		}

        /// 부모일 때 부모의 위치로 셋팅
        if (m_Target == m_Parent)
        {
            // 어느 정도 가까운 경우에는 정확히 포지션을 설정시킨다.
            if (vt.magnitude < 30.0f)
            {
                SetFollowObjectEnabled(true);

                m_OldPos = this.transform.position;

                this.transform.position = m_Parent.transform.position;
                this.transform.localPosition = Vector3.zero;
                return;
            }
        }

		SetFollowObjectEnabled(false);

		/// 초기 방향
		if (m_FollowObject != (FollowObject)null)
		{
			// Rotation is reset to FollowObject's starting rotation on every chase frame.
			this.transform.rotation =  m_FollowObject.GetInitRot();
		}

        /// 대상에 가까운 경우
        if (vt.magnitude < 30.0f)
		{
            /// 대상의 위치로 바로 이동시킨다.
            this.transform.position = new Vector3(m_Target.transform.position.x,
                m_Target.transform.position.y,
                m_Target.transform.position.z + m_posZOffset);
		}
		else
		{
            float fSpeed = m_Speed;

            vt.Normalize();

            /// 타겟 방향으로 이동시킨다.
            this.transform.position = m_OldPos + vt * Time.smoothDeltaTime * fSpeed;
        }

        m_OldPos = this.transform.position;
	}

    GameObject SeekTarget()
    {
        // FindGameObjectsWithTag returns only active objects, and the loop checks active again.
        GameObject[] arrObj = GameObject.FindGameObjectsWithTag("Enemy");

        List<GameObject> lTargets = new List<GameObject>();

        foreach (GameObject obj in arrObj)
        {
            if (!obj.active)
                continue;

            GameObject targetObj = obj;
            GameObject boneObj = GuidedBullet.GetEnemyBone(obj);
            if (boneObj != (GameObject)null)
            {
                targetObj = obj;
            }

            if (!IsIn(targetObj))
                continue;

            lTargets.Add(targetObj);
        }

        // With no enemy in bounds, the home point becomes the target.
        if (lTargets.Count == 0)
        {
            return m_Parent;
        }
        else
        {
            // The integer Random.Range excludes its upper bound, so every index from 0 to Count −
            // 1 can be picked.
            int rnd = Random.Range(0, lTargets.Count);

            return lTargets[rnd];
        }
    }

	void SetFollowObjectEnabled(bool enabled)
	{
        if ( m_FollowObject == (FollowObject)null )
        {
            return;
        }

		m_FollowObject.enabled = enabled;
	}

	bool IsIn(GameObject target)
	{		
		// Only x and z are checked, y is ignored, and a point lying exactly on a bound counts as
		// inside.
		if (WorldBound.max.z < target.transform.position.z || 
		    WorldBound.max.x < target.transform.position.x)
		{
			return false;
		}

		if (WorldBound.min.z > target.transform.position.z || 
		    WorldBound.min.x > target.transform.position.x)
		{
			return false;
		}

		return true;
	}
}
