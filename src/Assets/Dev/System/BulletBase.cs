/*
 * Base for bullets that despawn through PrefabMgr once they leave the world bound, which Init
 * widens by 40 units on x and z. Init has to run before Update for the widened bound to be the one
 * tested. The trigger hooks are empty for subclasses to override.
 */
using UnityEngine;

public class BulletBase : MonoBehaviour 
{
	Bounds worldBound;
	
	public Vector3 originPos;
	public Vector3 forwardVec;
	
	public virtual bool DestroyMark
	{
		get	{	return false;	}
	}

	public virtual bool IsCollisionWorldEraseArea { get { return false; } }
	
	protected virtual void Start()
	{
	}
	
	public void Init()
	{
		worldBound = Global.Bound.GetBound();
		worldBound.max = new Vector3(worldBound.max.x + 40, worldBound.max.y, worldBound.max.z + 40);
		worldBound.min = new Vector3(worldBound.min.x - 40, worldBound.min.y, worldBound.min.z - 40);
	}
	
	protected virtual void Update()
	{
		if (true == Global.Util.OutOfBound(worldBound, transform.position))
		{
			Global.PrefabMgr.Despawn(gameObject);
		}
	}
	
	protected virtual void OnTriggerEnter(Collider other)
	{
	}
	
	protected virtual void OnTriggerStay(Collider other)
	{
	}
	
	protected virtual void OnTriggerLeave(Collider other)
	{
	}
	
	protected virtual void OnClearBullet()
	{
		Global.PrefabMgr.Despawn(gameObject);
	}
}
