using UnityEngine;


public class QPrefabMgr
{
    /// <summary>
    /// Fixed at false, so Spawn always instantiates and uses the pool only as a fallback when
    /// instantiation throws MissingReferenceException.
    /// </summary>
    readonly bool POOL_MGR_USED = false;
    SpawnPool m_pool;
    Preloader m_preloader;
    
    public QPrefabMgr()
    {
        Init();
    }

    public Preloader preloader
    {
        get
        {
            // A null preloader reruns Init, which also refetches m_pool.
            if( null == m_preloader )
            {
                Init();
            }

            return m_preloader;
        }
        set { m_preloader = value; }
    }

    /// <summary>
    /// Needs scene objects named "ObjectPool" and "preloader"; if either is missing, the lookup
    /// throws.
    /// </summary>
    public void Init()
    {
        m_pool      = GameObject.Find( "ObjectPool"    ).GetComponent<SpawnPool>();
        preloader   = GameObject.Find("preloader"       ).GetComponent<Preloader>();
    }

    /// <summary>
    /// Spawning
    /// </summary>
    /// <param name="t">original object</param>
    /// <returns>cloned game object</returns>
    public GameObject EnemySpawn(Transform t)
    {
        return Spawn(t);
    }

    /// <summary>
    /// Spawning
    /// </summary>
    /// <param name="t">original object</param>
    /// <returns>cloned game object</returns>
    public GameObject Spawn(Transform t)
    {
        Transform clone;
        try
        {
            if ( POOL_MGR_USED )
                clone = m_pool.Spawn(t);
            else
            {
                clone = ((GameObject)GameObject.Instantiate(t.gameObject)).transform;
                // OnSpawned receivers are optional, so prefabs without a handler still spawn.
                clone.gameObject.BroadcastMessage("OnSpawned", SendMessageOptions.DontRequireReceiver);
            }
        }
        catch (MissingReferenceException e)
        {
            clone = m_pool.Spawn(t);
        }

        GameObject obj = clone.gameObject;
        // The clone is activated whichever path created it.
        obj.active = true;

        return obj;
    }
    
    public GameObject Spawn(GameObject go, Vector3 pos, Quaternion rot)
    {
        Transform clone = null;

        try
        {
            if( POOL_MGR_USED )
                clone = m_pool.Spawn(go.transform, pos, rot);
            else
            {
                clone               = ((GameObject)GameObject.Instantiate(go)).transform;
                clone.position      = pos;
                clone.rotation      = rot;

                clone.gameObject.BroadcastMessage("OnSpawned", SendMessageOptions.DontRequireReceiver);
            }
        }
        catch ( MissingReferenceException e )
        {
            // The fallback spawns without pos and rot, so they are applied afterwards.
            clone = m_pool.Spawn(go.transform );
            clone.position = pos;
            clone.rotation = rot;
        }

        GameObject obj = clone.gameObject;
        obj.active = true;

        return obj;
    }

    /// <summary>
    /// Particles always come from the pool; returns null when the pool yields nothing.
    /// </summary>
    public GameObject ParticleSpawn(Transform t)
    {
        Transform clone = m_pool.Spawn(t);
        if (null == clone)
            return null;

        GameObject obj  = clone.gameObject;
        if ( null == obj )
            return null;

        obj.active      = true;   

        ParticleObject pobj = obj.GetComponent<ParticleObject>();
        if( null == pobj )
        {
            if( Debug.isDebugBuild )
            {
                // Only the root is checked for ParticleObject, so a child that already has one
                // gets a second one added; debug builds warn about it.
                if (obj.GetComponentInChildren<ParticleObject>() != null)
                {
                    Debug.LogWarning(string.Format("Particle:{0}, already has ParticleObject component", t.gameObject.name));
                }
            }

            // 실행 시간이 긴 particle 의 경우 particle control 이 파괴하도록 한다.
            ParticleObject obj2 = obj.AddComponent<ParticleObject>();     
        }


        return obj;
    }

    public GameObject ParticleSpawn(Transform t, Vector3 pos, Quaternion rot)
    {
        GameObject obj = ParticleSpawn(t);
        if (obj)
        {
            obj.transform.position = pos;
            obj.transform.rotation = rot;
        }

        return obj;
    }
    
    /// <summary>
    /// 적 해제(소멸하는게 아님)
    /// </summary>
    /// <param name="target"></param>
    public void EnemyDespawn(GameObject target)
    {
        Despawn(target );
    }

    /// <summary>
    /// 해제(소멸하는게 아님)
    /// </summary>
    /// <param name="target"></param>
	public void Despawn( GameObject target )
    {
		if( null == target )
			return;

        // Pool-spawned objects are stopped, rewound and returned for reuse; others are destroyed
        // after OnDespawned, and only while the pool manager is not used.
        if (m_pool.IsSpawned(target.transform))
        { 
            // pool 에 등록되어 생성 되었던 녀석은 소멸하지 않고 비활성화 시킨다.
            Animation anim = target.GetComponent<Animation>();
            if (anim)
            {
                anim.Stop();
                anim.Rewind();
            }

            target.active = false;
            m_pool.Despawn(target.transform);
        }
        else
        {
            // poolmgr에 의해서 생성되지 않고 일반 Instantiate 에 의해서 생성 되었던 넘은
            // 소멸 시킨다.
            if (!POOL_MGR_USED)
            {
                target.BroadcastMessage("OnDespawned", SendMessageOptions.DontRequireReceiver);
                GameObject.Destroy(target);
            }

        }

        // pool에 등록 한 prefab 의 경우는 animation 을 중지 시키고
        // 원래 상태로 hard coding 하였다.
	}
}

/*
	SpawnPool.Spawn 에서는 Instantiate()를 하는 경우가 한번 밖에 없다.
	pool 에 있는 object 가 없는 경우이다. 그런 경우는 kinematic 에서 최초 생성시에만 해당 된다.
	그 이후 생성 되는 상황에 find 나 addcomponent, instantiate 등이 호출 되는 경우는 없으므로
	시간상 손해가 거의 없다.
*/
