/*
 * Runs a player bomb explosion for a fixed lifetime and applies its damage in repeating ticks.
 * OnSpawned caches the damage components, resets both timers and applies the position offset.
 * Update counts both timers down, despawning at the end and refreshing damage each interval.
 */
using UnityEngine;

public class PlayerBombExplosion : MonoBehaviour
{
    public float explosionRange = 3.0f;
    public int ProjectileDestoryCount = 10;

    public float deleteTime = 0.5f;
    float timer;
    float life_time;

    public Vector3 adjustCrossPosition = Vector3.zero;

    InstantBombDamage instantBombDamage;
    DamageInfo damageInfo;
    
    void Start ()
    {
        FirstBombDamage();
    }

    void OnSpawned()
    {
        if(damageInfo == null)
        {
            damageInfo = this.GetComponent<DamageInfo>();
        }

        if(instantBombDamage == null)
        {
            instantBombDamage = this.GetComponent<InstantBombDamage>();
        }

        // Lifetime comes from explosionRange, so the default 3.0 lasts three seconds.
        life_time = explosionRange;
        timer = deleteTime;

        this.transform.position = this.transform.position + adjustCrossPosition;
    }

    void FirstBombDamage()
    {
        instantBombDamage.Clear();
    }

    void Update ()
    {
        life_time -= Time.smoothDeltaTime;
        if(life_time < 0)
        {
            Global.PrefabMgr.Despawn(gameObject);
            return;
        }

        // Tick handling waits until both components are cached.
        if(null == instantBombDamage || null == damageInfo)
        {
            return;
        }

        timer -= Time.smoothDeltaTime;
        // Each interval recomputes damage as ship tick damage plus the bomb bonus, then calls
        // Clear and zeroes the projectile count.
        if(timer < 0.0f)
        {
            //값 보정
            damageInfo.Damage = Global.Player.GameInfo.CurrentMainShip.FindPlaneAbilityData.BombTicDamage + Global.Player.GameInfo.CurrentMainShip.aeBomb.BombData.AddBombTickDamage;
            instantBombDamage.Clear();
            timer = deleteTime;
            damageInfo.CountProjectileDamage = 0;
        }
    }
}
