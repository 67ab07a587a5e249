/*
 * Moves a bullet along forwardVec each frame and spends one of maxHit hits on each trigger contact
 * whose tag is not ignored. Earlier hits on enter spawn a small hit effect; the last hit spawns
 * boom, if set, and despawns the object.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 전진만 하는 유도 미사일 스크립트.
/// </summary>
public class MissileBullet : BulletBase
{
	/// <summary>
	/// 미사일의 이동 속도.
	/// </summary>
	public float speed = 10f;
	/// <summary>
	/// 렌더러 비활성화 시 파괴될 것인지를 여부.
	/// </summary>
	public bool disableRenderOnDestroy = false;

    /// <summary>
    /// boom spawn object
    /// </summary>
    public GameObject boom;
	
	public List<string> ignoreTags;

    public int maxHit = 1;

	/// <summary>
	/// Remaining hits; reset to maxHit in Start and on each spawn from the pool, so a reused
	/// missile starts with a full budget.
	/// </summary>
	int cachedHit = 1;
	
	protected override void Start()
	{
		Init();
		cachedHit = maxHit;
	}
	
	// For pooling
	void OnSpawned()
	{
		cachedHit = maxHit;
	}

    protected override void Update()
    {		
		Vector3 newPosition = this.transform.position;
		// Uses smoothDeltaTime, so the distance moved scales with frame time rather than frame
		// count.
		newPosition += forwardVec * speed * Time.smoothDeltaTime;		
        this.transform.position = newPosition;
		
		base.Update();
    }

    protected override void OnTriggerEnter(Collider other)
    {		
		if(ignoreTags != null)
		{
			foreach(string tag in ignoreTags)
			{
				if(other.gameObject.CompareTag(tag))
					return;	
			}
		}
		
        cachedHit--;

        // With maxHit 3, the first two contacts spawn hit1 at the missile; the third spends the
        // last hit and explodes instead.
        if (cachedHit > 0)
        {
            GameObject particle = Global.PrefabMgr.ParticleSpawn(Global.PrefabMgr.preloader.hit1.transform);
            if (null != particle)
            {
                particle.transform.position = this.transform.position;
            }
        }

        if (!disableRenderOnDestroy && cachedHit <= 0)
        {
            // 폭파.
            if (boom != null)
            {
                GameObject particle = Global.PrefabMgr.ParticleSpawn(boom.transform);
                if (particle != null)
                {
                    particle.transform.position = this.gameObject.transform.position;
                }
            }
			
			Global.PrefabMgr.Despawn(this.gameObject);
        }
    }
	
	protected override void OnTriggerStay(Collider other)
	{
		// Skips once the budget is spent, so repeated stay events after the last hit bring no
		// further explosions; it does nothing when disableRenderOnDestroy is set.
		if(cachedHit <= 0 || disableRenderOnDestroy)
			return;
		
		if(ignoreTags != null)
		{
			foreach(string tag in ignoreTags)
			{
				if(other.gameObject.CompareTag(tag))
					return;	
			}
		}

        cachedHit--;

        if (!disableRenderOnDestroy && cachedHit <= 0)
        {
            // 폭파.
            if (boom != null)
            {
                GameObject particle = Global.PrefabMgr.ParticleSpawn(boom.transform);
                if (particle != null)
                {
                    particle.transform.position = this.gameObject.transform.position;
                }
            }
			
			Global.PrefabMgr.Despawn(this.gameObject);
        }
	}
}
