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
                Global.m_Vanish.EnemyDespawn(this.gameObject);
        }
    }

    private void DestroyGameObject()
    {
        if (extEffectObj != null)
        {
            GameObject particleObj = Global.m_Vanish.ParticleSpawn(extEffectObj.transform);
            if (null != particleObj)
            {
                particleObj.transform.position = transformVenish.position;
                particleObj.transform.rotation = transformVenish.rotation;
            }
        }

        GameObject missileBoom = QSoundMgr.m_SFXSoundManager.Play("Sound/Sound/MissileBoom_Obj");

        Global.m_Vanish.EnemyDespawn(this.gameObject);
    }

    private void AfterSpawned()
    { }

    private void OnClearBullet()
    {
        Global.m_Vanish.Despawn(this.gameObject);
    }
}
