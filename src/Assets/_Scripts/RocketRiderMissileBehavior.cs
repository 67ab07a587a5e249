/*
 * Works like the rocket missile but reacts only to the Player-tagged object. On contact it spawns
 * an effect at the player, plays a sound and despawns. It also despawns once its Animation stops.
 */
using UnityEngine;

public class RocketRiderMissileBehavior : MonoBehaviour 
{
    public GameObject extEffectObj;
    public Animation ea;
    private Transform transformVenish;


    //------------------------------------
    // for event...
    //------------------------------------
    private void OnTriggerEnter(Collider other)
    {
        ProcessDamage(other);
    }

    /// <summary>
    /// Stay also reaches ProcessDamage, so a rocket that is already overlapping the player still
    /// explodes.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        ProcessDamage(other);
    }

    private void ProcessDamage(Collider other)
    {
        DamageInfo damageToOther = other.GetComponent<DamageInfo>();
        if (other.gameObject.CompareTag("Player"))
        {
            transformVenish = other.gameObject.transform;
            DestroyGameObject();
        }
    }

    void Update()
    {
        if (null != ea)
        {
            if (!ea.isPlaying)
                Global.PrefabMgr.EnemyDespawn(this.gameObject);
        }
    }

    private void DestroyGameObject()
    {
        if (extEffectObj != null)
        {
            GameObject particleObj = Global.PrefabMgr.ParticleSpawn(extEffectObj.transform);
            if (null != particleObj)
            {
                particleObj.transform.position = transformVenish.position;
                particleObj.transform.rotation = transformVenish.rotation;
            }
        }

        GameObject missileBoom = QSoundMgr.instance.Play("Sound/Sound/MissileBoom_Obj");

        Global.PrefabMgr.EnemyDespawn(this.gameObject);
    }

    private void AfterSpawned()
    { }

    /// <summary>
    /// Handles OnClearBullet, the message the bombs send to cleared bullets. It despawns through
    /// Despawn, with no explosion effect or sound.
    /// </summary>
    private void OnClearBullet()
    {
        Global.PrefabMgr.Despawn(this.gameObject);
    }
}
