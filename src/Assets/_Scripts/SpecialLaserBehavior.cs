/*
 * Switches a laser's collider on and off on timers. PrepareLaser disables it and enables it after
 * PreLaserDuration, and TriggerOn disables it again after LaserDuration.
 */
using UnityEngine;

public class SpecialLaserBehavior : MonoBehaviour 
{
	public float PreLaserDuration;
	public float LaserDuration;
	public Collider LaserCollider;
    int direction = 1;

    void Start()
    {
        if (null == LaserCollider)
            return;

        // Moves the collider onto the world line where y and z are 0, keeping its x.
        Vector3 pos = LaserCollider.transform.position;
        pos.y = 0;
        pos.z = 0;
        if (null != LaserCollider)
            LaserCollider.transform.position = pos;
    }
	void PrepareLaser()
	{
		TriggerOff();
		Invoke("TriggerOn", PreLaserDuration);
	}

	void TriggerOn()
	{
        if (null != LaserCollider)
            LaserCollider.enabled = true;

        Invoke("TriggerOff", LaserDuration);
	}

	void TriggerOff()
	{
        if (null != LaserCollider)
            LaserCollider.enabled = false;
	}

    void Update()
    {
        if (Application.loadedLevelName == "TutorialGameScene")
        {
            // In the tutorial scene x alternates by +1 and −1 each frame, so the laser shakes
            // between two positions.
            direction *= -1;
            this.transform.position = new Vector3(this.transform.position.x + direction, this.transform.position.y, this.transform.position.z);
        }

        // Without a collider, the laser despawns itself.
        if (null == LaserCollider)
        {
            OnClearBullet();
        }
    }
	void OnDrawGizmos()
	{

	}

    private void OnClearBullet()
    {
        Global.PrefabMgr.Despawn(this.gameObject);
    }
}
