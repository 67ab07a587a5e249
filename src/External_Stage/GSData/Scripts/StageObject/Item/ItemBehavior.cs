/*
 * Moves a collectible item after it spawns and applies its effect when the player picks it up.
 * Update adds to a survival timer and then runs the routine stored in m_UpdateLogic. That delegate
 * works as a small state machine: simulatePhysics after OnSpawned, defaultUpdateLogic from Awake,
 * bounceItem, and MoveToPlayer once the player is within magnetic range. MoveToPlayer pulls the
 * item in, and within 10 units TakeItem applies the effect for the item's category, fires the
 * game-info take callback and despawns the item. The static PlayTakeFx limits how often pickup
 * effects and sounds play, using cooldown state that every item instance shares.
 */
using UnityEngine;
using QHashTable = System.Collections.Generic.Dictionary<string, object>;
using QArrayList = System.Collections.Generic.List<object>;
using News_LIst = System.Collections.Generic.List<string>;
public class ItemBehavior : MonoBehaviour
{

    /// <summary>
    /// Velocity in units per second. The x part moves along world X after being multiplied by
    /// m_iBonusType, and the y part moves along world Z.
    /// </summary>
    public Vector2 m_Speed;
    /// <summary>
    /// Set to 1 or -1 in OnSpawned, which mirrors the X velocity so items scatter to either side.
    /// </summary>
    private int m_iBonusType = 0;
    
    public GameObject m_TakeFx;

    public GameObject m_MagnetFx;

    public float m_afSpeed = 1f;
    public float m_RotateSpeed = 7f;
    /// <summary>
    /// Ranges for the random launch speed in OnSpawned: 0 to 150 for X and 9 to 400 for Z.
    /// </summary>
    Vector2 m_fTargetPos = new Vector2(150, 400);
    /// <summary>
    /// Multiplies Global.ItemGravity before it is added to the Z speed each physics frame.
    /// </summary>
    public float m_GravityYValue = 20;
    public int m_iAxisXSpeed = 3;

    /// <summary>
    /// Key passed to FindInGameItemData, so it picks this item's data row and therefore its
    /// category and values.
    /// </summary>
    public int m_SpawnIndex;
    public int ValueType;
    private GameObject m_Target;

    /// <summary>
    /// Behaviour that runs each frame. Assigning a different routine switches the item's state from
    /// the next Update on.
    /// </summary>
    System.Action m_UpdateLogic;

    //이펙트
    static float m_fTakeFxCool = 0f;
    /// <summary>
    /// Time each sound last played, keyed by the sound object's name. It is shared by all items, so
    /// sounds with the same name throttle together.
    /// </summary>
    static System.Collections.Generic.Dictionary<string, float> m_dicTakeCoolTime = new System.Collections.Generic.Dictionary<string, float>();
    //거리값
    private float m_fMagnetSpeed = 1500;
    /// <summary>
    /// Copied from GameInfo.MagneticRange each frame and compared with the distance on the XZ plane
    /// only.
    /// </summary>
    float m_fMagnetDist;

    /// <summary>
    /// Seconds since OnSpawned. ScoreItem items start homing once this passes 1.
    /// </summary>
    float m_fSurviveTime;


    Bounds WorldBound
    {
        get { return Global.Bound.worldBound; }
    }


    /// <summary>
    /// Runs the lookup again on every access. On a miss it logs the item name and index and returns
    /// null.
    /// </summary>
    public QDataInGameItem InGameItemData
    {
        get
        {
            QDataInGameItem data = GaldeVioDataMgr.Get.FindInGameItemData(m_SpawnIndex);

            if(data == null)
            {
                Debug.LogError(string.Format("Item({1}) is null:{0}", m_SpawnIndex, gameObject.name));
                return null;
            }
            return data;
        }
    }

    bool _isTakeOrLooseItem = false;

    /// <summary>
    /// Setting true replaces the velocity with (0, -1000), a fast drop along -Z. Setting false
    /// leaves the velocity as it is.
    /// </summary>
    public bool IsTakeOrLooseItem
    {
        get { return _isTakeOrLooseItem; }

        set
        {
            _isTakeOrLooseItem = value;
            if(IsTakeOrLooseItem == true)
            {
                m_Speed.x = 0;
                m_Speed.y = -1000;
            }
        }

    }

    /// <summary>
    /// Gives an item that is never sent OnSpawned a routine that only waits for magnet range.
    /// </summary>
    void Awake()
    {
        m_UpdateLogic = defaultUpdateLogic;
    }

    // Use this for initialization
    void OnSpawned()
    {
        // Worked example: x is drawn from 0..150, then 3 + 75 = 78 is subtracted, giving -78..72
        // centred near zero. z is drawn from 9..400.
        m_Speed.x = Random.Range(0, m_fTargetPos.x);
        m_Speed.y = Random.Range(9, m_fTargetPos.y);        
        m_Speed.x -= (m_iAxisXSpeed + m_fTargetPos.x / 2);

        m_iBonusType = (UnityEngine.Random.Range(0f, 1f) > 0.5f ? 1 : -1);
        // Launches with simulated motion instead of the idle magnet check.
        m_UpdateLogic = simulatePhysics;
        // Reset so the one-second ScoreItem check counts from this spawn.
        m_fSurviveTime = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // smoothDeltaTime is used for all motion here, so steps follow the smoothed frame time.
        m_fSurviveTime += Time.smoothDeltaTime;
        if (m_UpdateLogic != null)
        {
            m_UpdateLogic();
        }
    }

    private void defaultUpdateLogic()
    {
        m_fMagnetDist = Global.Player.GameInfo.MagneticRange;

        if (m_Target == null)
        {
            m_Target = GameObject.FindGameObjectWithTag("Player");
        }

        if (m_Target)
        {
            // Height is ignored; only X and Z enter the distance.
            Vector2 targetPos = new Vector2(m_Target.transform.position.x, m_Target.transform.position.z);
            Vector2 mePos = new Vector2(this.transform.position.x, this.transform.position.z);
            if ((targetPos - mePos).magnitude < m_fMagnetDist)
            {
                // From here on the item homes in. MoveToPlayer only falls back to physics if no
                // player can be found.
                m_UpdateLogic = MoveToPlayer;
            }
        }

    }

    private void simulatePhysics()
    {
        if (m_Target == null)
        {
            m_Target = GameObject.FindGameObjectWithTag("Player");
        }

        m_fMagnetDist = Global.Player.GameInfo.MagneticRange;


        // The Y component is zero, so movement stays in the XZ plane.
        Vector3 dir = new Vector3(m_Speed.x * m_iBonusType, 0, m_Speed.y);
        gameObject.transform.position += dir * Time.smoothDeltaTime;

        // Drag proportional to speed. With a ratio of 2 and dt 0.02, both components shrink by 4%
        // per frame.
        m_Speed += -m_Speed * Global.ItemXRessitanceRatio * Time.smoothDeltaTime;
        // Only the Z speed receives gravity, so the item curves along Z as drag slows its X
        // motion.
        m_Speed.y += Global.ItemGravity * Time.smoothDeltaTime * m_GravityYValue;

        Vector3 pos = gameObject.transform.position;


        // X축 바위벽
        if (pos.x < WorldBound.min.x + 40)
        {
            // Clamps the item 40 units inside the world bounds and reverses the X speed. Because
            // direction is m_Speed.x times m_iBonusType, the flip bounces it back whichever sign
            // m_iBonusType has.
            pos.x = WorldBound.min.x + 40;
            m_Speed.x = -m_Speed.x;
        }
        else if (pos.x > WorldBound.max.x - 40)
        {
            pos.x = WorldBound.max.x - 40;
            m_Speed.x = -m_Speed.x;
        }

        // Writes back the clamped position that was computed above.
        gameObject.transform.position = pos;

        //아이템 회전
        switch (InGameItemData.Category)
        {
            case INGAME_ITEM_CATEGORY.Core:
                // Core items spin around local forward while they fly.
                gameObject.transform.RotateAroundLocal(Vector3.forward, m_RotateSpeed * Time.smoothDeltaTime);
                break;
            case INGAME_ITEM_CATEGORY.ScoreItem:
                // ScoreItem homes after one second whatever the distance and whether or not
                // CanTakeItems is set.
                if(m_fSurviveTime > 1)
                {
                    m_UpdateLogic = MoveToPlayer;
                }
                break;
        }
        // Items that pass below the camera's Z offset are removed without being collected.
        if(pos.z < Global.Util.CameraOffset_Z)
        {
            DespawnItem();
        }
        else if(m_Target != null)
        {
            // While taking is disabled, the item keeps its physics but is never magnetised by
            // distance.
            if (!Global.Player.GameInfo.CanTakeItems)
            {
                return;
            }

            Vector2 targetPos = new Vector2(m_Target.transform.position.x, m_Target.transform.position.z);
            Vector2 mePos = new Vector2(this.transform.position.x, this.transform.position.z);
            if ((targetPos - mePos).magnitude < m_fMagnetDist)
            {
                m_UpdateLogic = MoveToPlayer;
            }

        }
    }

    private void MoveToPlayer()
    {
        if (m_Target == null)
        {
            m_Target = GameObject.FindGameObjectWithTag("Player");
            if (m_Target == null)
            {
                // Without a player the item returns to physics, which searches for the player
                // again each frame.
                m_UpdateLogic = simulatePhysics;
                return;
            }
        }

        // A full 3D offset, so the item also closes any height gap.
        Vector3 pos = m_Target.transform.position - this.transform.position;
        float dist = pos.magnitude;
        pos.Normalize();
        // Capping at dist stops overshoot. At speed 1500 and dt 0.02 the step is 30 units, but
        // with 20 units left it moves only 20.
        float moveDist = Mathf.Min(m_fMagnetSpeed * Time.smoothDeltaTime, dist);


        gameObject.transform.position += moveDist * pos;

        // dist is measured before this frame's move, so the take happens on a frame that starts
        // within 10 units.
        if(dist < 10)
        {
            TakeItem(m_Target);
        }
    }

    /// <summary>
    /// Moves at a constant 300 units per second along the normalised velocity and reflects off all
    /// four XZ walls. Speed magnitude has no effect, only direction.
    /// </summary>
    private void bounceItem()
    {
        m_Target = GameObject.FindGameObjectWithTag("Player");

        m_fMagnetDist = Global.Player.GameInfo.MagneticRange;



        Vector3 dir = new Vector3(m_Speed.x * m_iBonusType, 0, m_Speed.y);
        dir.Normalize();
        gameObject.transform.position += dir * 300.0f * Time.smoothDeltaTime;

        Vector3 pos = gameObject.transform.position;


        if (pos.x < WorldBound.min.x + 40)
        {
            pos.x = WorldBound.min.x + 40;
            m_Speed.x = -m_Speed.x;
        }
        else if (pos.x > WorldBound.max.x - 40)
        {
            pos.x = WorldBound.max.x - 40;
            m_Speed.x = -m_Speed.x;
        }

        // Unlike simulatePhysics, this routine also bounces off the Z walls by flipping the Z
        // speed.
        if (pos.z < WorldBound.min.z + 40)
        {
            pos.z = WorldBound.min.z + 40;
            m_Speed.y = -m_Speed.y;
        }
        else if (pos.z > WorldBound.max.z - 40)
        {
            pos.z = WorldBound.max.z - 40;
            m_Speed.y = -m_Speed.y;
        }

        gameObject.transform.position = pos;

        //아이템 회전
        switch (InGameItemData.Category)
        {
            case INGAME_ITEM_CATEGORY.Core:
                gameObject.transform.RotateAroundLocal(Vector3.forward, m_RotateSpeed * Time.smoothDeltaTime);
                break;
            case INGAME_ITEM_CATEGORY.ScoreItem:
                if (m_fSurviveTime > 1)
                {
                    m_UpdateLogic = MoveToPlayer;
                }
                break;
        }
        if (pos.z < Global.Util.CameraOffset_Z)
        {
            DespawnItem();
        }
        else if (m_Target != null)
        {
            if (!Global.Player.GameInfo.CanTakeItems)
            {
                return;
            }
            Vector2 targetPos = new Vector2(m_Target.transform.position.x, m_Target.transform.position.z);
            Vector2 mePos = new Vector2(this.transform.position.x, this.transform.position.z);
            if ((targetPos - mePos).magnitude < m_fMagnetDist)
            {
                m_UpdateLogic = MoveToPlayer;
            }

        }
    }

    /// <summary>
    /// Applies the category's effect, then the callback, then the despawn. An unknown category
    /// throws before the callback or despawn run.
    /// </summary>
    private void TakeItem(GameObject player)
    {
        switch (InGameItemData.Category)
        {
            case INGAME_ITEM_CATEGORY.Core:
                TakeCore(player);
                break;
            case INGAME_ITEM_CATEGORY.SuperShot:
                AttachSupershotBuff(player);
                break;
            case INGAME_ITEM_CATEGORY.DoubleCore:
                AttachDoubleCoreBuff(player);
                break;
            case INGAME_ITEM_CATEGORY.DoubleScore:
                AttachDoubleScoreBuff(player);
                break;
            case INGAME_ITEM_CATEGORY.Shield:
                AttachShieldBuff(player);
                break;
            case INGAME_ITEM_CATEGORY.BPCharger:
                ChargeBp(player);
                break;
            case INGAME_ITEM_CATEGORY.CallBombard:
                CallBombard(player);
                break;
            case INGAME_ITEM_CATEGORY.LifeUp:
                RecoveryHp(player);
                break;
            case INGAME_ITEM_CATEGORY.PowerUp:
                PowerUp(player);
                break;
            case INGAME_ITEM_CATEGORY.ScoreItem:
                ScoreUp();
                break;
            default:
                throw new System.Exception(string.Format("Not implement: New Item({0})", InGameItemData.Category));
        }







        // Runs after the effect has been applied, so listeners see the updated state.
        if(Global.Player.GameInfo.m_OnTakeItem != null)
        {
            Global.Player.GameInfo.m_OnTakeItem();
        }

        DespawnItem();
    }

    private void AttachSupershotBuff(GameObject target)
    {
        // Durations are in milliseconds and converted to seconds. Example: 5000 + 1000 = 6000
        // gives 6, plus ItemTimeBonus 500 and SuperShotTimeBonus 0 gives 6.5 seconds.
        float buffTime = InGameItemData.BuffTime + Global.Player.GameInfo.CurrentMainShip.aeAbility.AbilityData.SuperShotTime;
        buffTime *= 0.001f;

        float bonus = Global.Player.GameInfo.CurrentMainShip.FindPlaneAbilityData.ItemTimeBonus * 0.001f;
        float eBonus = Global.Player.GameInfo.CurrentMainShip.FindPlaneAbilityData.SuperShotTimeBonus * 0.001f;

        buffTime += bonus + eBonus;

        BuffInfo buff = BuffInfo.AddBuff(target, BuffInfo.Buff_Type.SuperShot);

        // Taking a max keeps whichever time is longer, the remaining time or the new one, so
        // pickups do not add together.
        buff.fValue = Mathf.Max(buff.fValue, buffTime);

        GameObject newFx = Global.PrefabMgr.ParticleSpawn(Global.PrefabMgr.preloader.m_BombSuperShotStart.transform, this.gameObject.transform.position, Quaternion.identity);

        PlayTakeFx(transform.position, m_MagnetFx);
    }

    private void PowerUp(GameObject target)
    {
        // BroadcastMessage reaches the target and all its children.
        target.BroadcastMessage("OnPowerUp");

        WeaponEquip weapon = GameObject.FindGameObjectWithTag("Player").GetComponent<WeaponEquip>();

        if (weapon != null)
        {
            // The take effect plays only while bPowerUpDropped is false on the tagged player's
            // WeaponEquip.
            if (!weapon.bPowerUpDropped)
            {
                PlayTakeFx(transform.position, m_MagnetFx);
            }
        }
    }

    private void ChargeBp(GameObject target)
    {
        PlayerBombInfo bp = target.GetComponent<PlayerBombInfo>();

        // Example: _max_bp 200 and PercentValue 25 give 200 * 0.25 = 50. The int cast truncates
        // any fraction.
        int charge = (int)(bp._max_bp * (InGameItemData.PercentValue * 0.01f));

        bp.Increase(charge);


        GameObject newFx = Global.PrefabMgr.ParticleSpawn(Global.PrefabMgr.preloader.m_EffectBPCharger.transform, this.gameObject.transform.position, Quaternion.identity);

        this.MakeItemText("ChargeBp");
        PlayTakeFx(transform.position, m_MagnetFx);
    }

    private void CallBombard(GameObject target)
    {
        // DontRequireReceiver means no error is raised if nothing handles OnAirBombing.
        target.SendMessage("OnAirBombing", SendMessageOptions.DontRequireReceiver);
        if(Global.PrefabMgr.preloader.m_InGameItemEffect_CallStrike)
        {
            GameObject newFx = Global.PrefabMgr.ParticleSpawn(Global.PrefabMgr.preloader.m_InGameItemEffect_CallStrike.transform, gameObject.transform.position, Quaternion.identity);
        }
        this.MakeItemText("CallBombard");
        PlayTakeFx(transform.position, m_MagnetFx);
    }

    private void RecoveryHp(GameObject target)
    {
        DamageInfo hp = target.GetComponent<DamageInfo>();

        // HP is added only when DamageInfo exists. The particle effect plays either way.
        if(hp)
        {
            hp.CurrentHP += InGameItemData.IntValue;
        }

        GameObject newFx = Global.PrefabMgr.ParticleSpawn(Global.PrefabMgr.preloader.m_EffectRecoveryHp.transform, this.gameObject.transform.position, Quaternion.identity);

        PlayTakeFx(transform.position, m_MagnetFx);
    }

    private void ScoreUp()
    {
        // Adds the raw IntValue. The DoubleScore buff is not consulted here.
        Global.Player.GameInfo.Score += InGameItemData.IntValue;

        PlayTakeFx(transform.position, m_MagnetFx);
    }

    private void AttachDoubleCoreBuff(GameObject target)
    {
        BuffInfo buff = BuffInfo.AddBuff(target, BuffInfo.Buff_Type.DoubleCore);

        // Both values keep the larger of the existing and the new value. PercentValue 30 becomes a
        // probability of 0.3.
        buff.fValue = Mathf.Max(buff.fValue, InGameItemData.BuffTime * 0.001f);
        buff.m_BuffProbability = System.Math.Max(buff.m_BuffProbability, InGameItemData.PercentValue * 0.01f);

        GameObject newFx = Global.PrefabMgr.ParticleSpawn(Global.PrefabMgr.preloader.m_BombDoubleStart.transform, this.gameObject.transform.position, Quaternion.identity);

        MakeItemText("Double Core");
        PlayTakeFx(transform.position, m_MagnetFx);
    }

    private void AttachDoubleScoreBuff(GameObject target)
    {
        BuffInfo buff = BuffInfo.AddBuff(target, BuffInfo.Buff_Type.DoubleScore);

        buff.fValue = Mathf.Max(buff.fValue, InGameItemData.BuffTime * 0.001f);
        buff.m_BuffProbability = System.Math.Max(buff.m_BuffProbability, InGameItemData.PercentValue * 0.01f);

        if(Global.PrefabMgr.preloader.m_BombDoubleScore)
        {
            GameObject newFx = Global.PrefabMgr.ParticleSpawn(Global.PrefabMgr.preloader.m_BombDoubleScore.transform, this.gameObject.transform.position, Quaternion.identity);
        }

        MakeItemText("Double Score");
        PlayTakeFx(transform.position, m_MagnetFx);
    }

    private void AttachShieldBuff(GameObject target)
    {
        // Same millisecond-to-second conversion and bonus sum as SuperShot, using the shield
        // bonus.
        float buffTime = InGameItemData.BuffTime * 0.001f;

        float bonus = Global.Player.GameInfo.CurrentMainShip.FindPlaneAbilityData.ItemTimeBonus * 0.001f;
        float sBonus = Global.Player.GameInfo.CurrentMainShip.FindPlaneAbilityData.ShieldTimeBonus * 0.001f;

        buffTime += bonus + sBonus;

        bool hasShieldBuff = false;

        BuffInfo[] buffInfos = target.GetComponents<BuffInfo>();

        foreach (BuffInfo curBuff in buffInfos)
        {
            // Any of the three shield kinds counts as an existing shield. Only the first one found
            // is checked and extended.
            if (curBuff.type == BuffInfo.Buff_Type.ItemShield ||
                curBuff.type == BuffInfo.Buff_Type.RiskShield ||
                curBuff.type == BuffInfo.Buff_Type.RiskControlShield)
            {
                hasShieldBuff = true;

                curBuff.CheckShieldBuff();

                curBuff.fValue = Mathf.Max(curBuff.fValue, buffTime);

                break;
            }
        }

        if (hasShieldBuff == false)
        {
            // Adds an ItemShield only when none of the three shield kinds is present.
            BuffInfo buff = BuffInfo.AddBuff(target, BuffInfo.Buff_Type.ItemShield);
            buff.fValue = Mathf.Max(buff.fValue, buffTime);
        }

        if(Global.PrefabMgr.preloader.m_EffectShield)
        {
            GameObject newFx = Global.PrefabMgr.ParticleSpawn(Global.PrefabMgr.preloader.m_EffectShield.transform, this.gameObject.transform.position, Quaternion.identity);
        }
        MakeItemText("shield");
        PlayTakeFx(transform.position, m_MagnetFx);
    }


    private void TakeCore(GameObject target)
    {
        if(InGameItemData == null)
        {
            return;
        }
        int val = InGameItemData.IntValue;
        
        // Example: IntValue 10 with an active DoubleCore buff adds 20.
        if(BuffInfo.HasBuff(target, BuffInfo.Buff_Type.DoubleCore))
        {
            val *= 2;
        }


        Global.Player.GameInfo.CurrentCore += val;

        // LevelingCore gets whatever AddLevelingBonusCore returns for the amount after doubling,
        // which is not necessarily val.
        Global.Player.GameInfo.LevelingCore += SpawnEnemyMgr.Instance._YSpawnStageLeveling.AddLevelingBonusCore(val);

        MakeItemText(string.Format("{0} core", val));
        PlayTakeFx(transform.position, m_MagnetFx);
    }
    
    private void DespawnItem()
    {
        // Despawning goes through the prefab manager's EnemyDespawn for items too.
        Global.PrefabMgr.EnemyDespawn(this.gameObject);
    }

    void MakeItemText(string text)
    {
    }

    private void BounceItem()
    {
        // Switches the per-frame routine to bounceItem from the next Update.
        m_UpdateLogic = bounceItem;
    }
    
    /// <summary>
    /// Uses two separate 0.05 s throttles: one global throttle for the take particle and one per
    /// sound name. Example: with takes at 1.00 and 1.03, the second is skipped because 1.00 + 0.05
    /// is not less than 1.03.
    /// </summary>
    public static void PlayTakeFx(Vector3 pos, GameObject soundObj)
    {
        if(Global.PrefabMgr.preloader.m_TakeSoundFx != null)
        {
            if (m_fTakeFxCool + 0.05f < Time.time)
            {
                GameObject newFx = Global.PrefabMgr.ParticleSpawn(Global.PrefabMgr.preloader.m_TakeSoundFx.transform);
                if(null != newFx)
                {
                    newFx.transform.position = pos;
                    newFx.transform.rotation = Quaternion.identity;
                }

                // Stamped only when a spawn was attempted, so skipped calls do not extend the
                // cooldown.
                m_fTakeFxCool = Time.time;
            }
        }

        if (soundObj != null)
        {
            if (!m_dicTakeCoolTime.ContainsKey(soundObj.name))
            {
                // First use of a name starts at 0, so its first play passes the check as soon as
                // Time.time exceeds 0.05.
                m_dicTakeCoolTime[soundObj.name] = 0f;
            }

            if (((float)m_dicTakeCoolTime[soundObj.name]) + 0.05f < Time.time)
            {
                GameObject snd = QSoundMgr.instance.Play(soundObj, false);

                m_dicTakeCoolTime[soundObj.name] = Time.time;
            }
        }
    }

}
