/*
 * Runs a timed bomb area that deals tick damage, pulses its trigger collider and grants a
 * SuperShot buff to player-tagged objects it touches. Start caches the components and schedules
 * all timed work, and the object is destroyed when the duration ends.
 */
using UnityEngine;

public class PlayerDarkSoulBomb : MonoBehaviour
{
    SphereCollider _sphereCollider;
    DamageInfo _damageInfo;
    InstantBombDamage _instantBombDamage;

    public GameObject _DarkSoul_Bomb_match_size_mesh;

    public float _duration = 5.0f;
    public float _damagePerSecond = 300.0f;
    public float _fallingDelayTime = 0.1f;

    int _attack_hit_count = 1;

    public float adjustMatchSizeRate = 1.0f;

    void OnSpawned()
    {

    }

    void Start()
    {
        _damageInfo = GetComponent<DamageInfo>();
        _sphereCollider = GetComponent<SphereCollider>();
        _instantBombDamage = GetComponent<InstantBombDamage>();

        if(_instantBombDamage != null)
        {
            _instantBombDamage.Clear();
        }

        if(_damageInfo != null)
        {
            _damageInfo.Damage = Global.Player.GameInfo.CurrentMainShip.FindPlaneAbilityData.BombTicDamage + Global.Player.GameInfo.CurrentMainShip.aeBomb.BombData.AddBombTickDamage;
        }

        // With the defaults, ClearBullet runs every 0.5 s and the collider toggles every 0.1 s.
        // The collider turns off for good at 4.5 s, and the object is destroyed at 5 s.
        InvokeRepeating("ClearBullet", 0.5f, 0.5f);
        InvokeRepeating("colliderEnable", _fallingDelayTime, _fallingDelayTime);
        Invoke("colliderOff", _duration - 0.5f);
        Invoke("Despawn", _duration);
    }

    void colliderEnable()
    {
        if (_sphereCollider != null)
        {
            // Flipping enabled on each call makes the collider alternate on and off, so trigger
            // entry can register again after each re-enable.
            _sphereCollider.enabled = _sphereCollider.enabled ? false : true;
        }
    }

    void colliderOff()
    {
        CancelInvoke("colliderEnable");

        if (_sphereCollider != null)
        {
            _sphereCollider.enabled = false;
        }
    }

    void Despawn()
    {
        CancelInvoke();
        Destroy(this.gameObject);
    }

    void Shork()
    {
        // The sign flips every frame, so the object moves by plus then minus deltaTime on x and
        // shakes in place.
        _attack_hit_count = _attack_hit_count * -1;
        transform.Translate(new Vector3((float)(1 * _attack_hit_count), 0, 0) * Time.smoothDeltaTime);
    }

    void ClearBullet()
    {
        if (_instantBombDamage != null)
        {
            _instantBombDamage.ClearBullet();
        }
    }

    void Update()
    {
        Shork();
    }
    
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            DamageInfo parentWeaponInfo = other.gameObject.GetComponent<DamageInfo>();
            if (null != parentWeaponInfo)
            {
                // Objects whose DamageInfo reports a max HP percent of zero or below get no buff.
                if (parentWeaponInfo.getMaxHP_percent <= 0)
                {
                    return;
                }
            }

            BuffInfo buff = BuffInfo.AddBuff(other.gameObject, BuffInfo.Buff_Type.SuperShot);
            // Keeps the larger of any existing buff value and this rate.
            buff.fValue = Mathf.Max(buff.fValue, adjustMatchSizeRate);
        }
    }
}
