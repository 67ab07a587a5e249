/*
 * Runs a timed boss skill as a chain of states: the boss slides to x = 0, its parts detach and
 * spread sideways, the parts fire mirrored bullet fans, then everything returns and the parts
 * reattach before the skill object destroys itself. Each state's branch in SkillAction sets
 * NextState and schedules ChangeNextStateToAction with Invoke, which switches the state and calls
 * SkillAction again, so states advance on timers rather than per frame. MoveParts tweens whichever
 * object is held in the shared curObject field. Separately, Update tears down the parts and the
 * skill as soon as the boss's HP reads zero.
 */
using UnityEngine;

public class BossBarricadeSkill : MonoBehaviour
{
    /// <summary>
    /// eStart has no action in SkillAction; Init enters the chain at eMove.
    /// </summary>
    enum BarricadeState
    {
        eStart,
        eMove,
        eHide,
        eShot,
        eCome,
        eEnd
    }

    BarricadeState CurState;

    /// <summary>
    /// Copied from the list passed to Init. Indexes 0 and 1 are read directly in eHide, so at least
    /// two parts are expected.
    /// </summary>
    BossSkillManager.sBossPartsInfo[] PartsInfoList;    

    QDataBossSkill BossSkill = null;

    GameObject parentGameObject;

    /// <summary>
    /// Per-part world positions recorded in eHide just before the parts spread out, so eCome can
    /// tween each part back to where it was.
    /// </summary>
    Vector3[] MovePos;
    /// <summary>
    /// Target of the next MoveParts call. Each caller sets it first because MoveParts takes only
    /// the position.
    /// </summary>
    GameObject curObject = null;

    BarricadeState NextState;

    /// <summary>
    /// Yaw step between bullets in one fan. It and both edge angles flip sign after each volley.
    /// </summary>
    float Angle;
    float StartAngle, EndAngle;
    int ShotCount;

    public GameObject EnemyProjectile;

    public GameObject FireParticleObject;
    public GameObject FireParticleObject1;

    /// <summary>
    /// Parent of the first part's object when the skill starts. In eEnd every detached part is
    /// reparented here.
    /// </summary>
    Transform JointTransform;

    /// <summary>
    /// The boss position at x = 0 with its current z, computed in eMove and reused in eCome as the
    /// boss's return target.
    /// </summary>
    Vector3 SortPos;

    /// <summary>
    /// HP component of the boss object, polled every frame by CheckBossDestroy.
    /// </summary>
    DamageInfo HeavyGunnerDamageInfo;

    void Start()
    {

    }

    public void Init(int SkillID, GameObject parentObj, System.Collections.ArrayList parentObjList)
    {
        BossSkill = GaldeVioDataMgr.Get.FindBossSkillData(SkillID);
        parentGameObject = parentObj;

        PartsInfoList = new BossSkillManager.sBossPartsInfo[parentObjList.Count];
        HeavyGunnerDamageInfo = parentGameObject.GetComponent<DamageInfo>();

        MovePos = new Vector3[parentObjList.Count];

        StartAngle = BossSkill.StartAngle;
        EndAngle = BossSkill.EndAngle;        
        // Even spacing across the fan. For example, start -60, end 60 and 5 bullets give a 30
        // degree step, so bullets go at -60, -30, 0, 30 and 60.
        Angle = (BossSkill.EndAngle - BossSkill.StartAngle) / (BossSkill.BulletCount - 1);
        ShotCount = 0;


        for (int i = 0; i < parentObjList.Count; i++)
        {
            PartsInfoList[i] = (BossSkillManager.sBossPartsInfo)parentObjList[i];
        }

        JointTransform = PartsInfoList[0].mParentObject.transform.parent;

        // Init runs the first state directly; later states follow by Invoke.
        ChangeState(BarricadeState.eMove);
        SkillAction();
    }

    void Update()
    {
        CheckBossDestroy();
    }



    void ChangeState(BarricadeState state)
    {
        CurState = state;
    }

    /// <summary>
    /// Invoke target that commits the state queued in NextState and runs it, which in turn queues
    /// the next one.
    /// </summary>
    void ChangeNextStateToAction()
    {
        CurState = NextState;

        SkillAction();
    }

    void SkillAction()
    {
        switch (CurState)
        {
            case BarricadeState.eStart:
                break;
            case BarricadeState.eMove:
                curObject = parentGameObject;
                SortPos = new Vector3(0, 0, curObject.transform.position.z);

                MoveParts(SortPos);
                
                NextState = BarricadeState.eHide;
                Invoke("ChangeNextStateToAction", 1);
                break;
            case BarricadeState.eHide:
                {                   
                    for (int i = 0; i < PartsInfoList.Length; i++)
                    {
                        // Detaching lets each part be tweened in world space without the boss
                        // transform carrying it.
                        PartsInfoList[i].mParentObject.transform.parent = null;
                    }


                    // The sound plays if either of the first two parts is still intact.
                    if ( !PartsInfoList[0].mPartDestroyed || !PartsInfoList[1].mPartDestroyed)
                    {
                        GameObject obj = QSoundMgr.instance.Play("Sound/Sound/TogetherShot_Obj");
                    }

                    for (int i = 0; i < PartsInfoList.Length; i++)
                    {
                        // Recorded before the move starts so eCome can undo it.
                        MovePos[i] = PartsInfoList[i].mParentObject.transform.position;
                        curObject = PartsInfoList[i].mParentObject;
                        // Part i goes to x = i * 200 - 100, so part 0 goes to -100 and part 1 to
                        // 100; each part keeps its own z.
                        MoveParts(new Vector3((i * 200) - 100, 0, curObject.transform.position.z));
                    }
                    NextState = BarricadeState.eShot;
                    Invoke("ChangeNextStateToAction", 1);
                }
                break;
            case BarricadeState.eShot:
                // Volleys start almost at once and repeat every 0.5 s until the eCome switch 2 s
                // later cancels them, leaving about four volleys.
                InvokeRepeating("CircleShot", 0.01f, 0.5f);
                NextState = BarricadeState.eCome;
                Invoke("ChangeNextStateToAction", 2);
                break;
            case BarricadeState.eCome:
                {                    
                    CancelInvoke("CircleShot");

                    curObject = parentGameObject;
                    // Tweens the boss to the same x = 0 point used in eMove.
                    MoveParts(SortPos);

                    for (int i = 0; i < PartsInfoList.Length; i++)
                    {
                        curObject = PartsInfoList[i].mParentObject;
                        MoveParts(MovePos[i]);
                    }
                    NextState = BarricadeState.eEnd;
                    Invoke("ChangeNextStateToAction", 1);
                }
                break;
            case BarricadeState.eEnd:
                {
                    for (int i = 0; i < PartsInfoList.Length; i++)
                    {
                        // Only parts that are still detached are reparented.
                        if (PartsInfoList[i].mParentObject.transform.parent == null)
                        {
                            PartsInfoList[i].mParentObject.transform.parent = JointTransform;
                        }
                    }

                    BossAttackBehavior attackbehavior = parentGameObject.GetComponent<BossAttackBehavior>();
                    if ( attackbehavior != null)
                    {
                        // Lets the boss resume moving.
                        attackbehavior.SetMove(true);
                    }

                    Object.Destroy(this.gameObject);
                }
                break;
        }
    }

    /// <summary>
    /// Fires one fan of BulletCount projectiles from the boss child named ShotPos plus the
    /// ShotPoint number, then mirrors the angles so consecutive volleys alternate sides. For
    /// example, start 0, end 90 and 4 bullets give 0, 30, 60 and 90 degrees, then 0, -30, -60 and
    /// -90 on the next call.
    /// </summary>
    void CircleShot()
    {
        int ShotPoint = BossSkill.ShotPoint;
        string ShotNumber = "ShotPos" + ShotPoint.ToString();
        GameObject FirePoint = Global.Util.GetChild(parentGameObject, ShotNumber);

        GameObject obj = null;
        // The first volley uses FireParticleObject and every later one uses FireParticleObject1.
        if ( ShotCount == 0)
        {
            obj = Global.PrefabMgr.ParticleSpawn(FireParticleObject.transform);
        }
        else
        {
            obj = Global.PrefabMgr.ParticleSpawn(FireParticleObject1.transform);
        }
     
        if ( null != obj)
        {
            obj.transform.position = FirePoint.transform.position;
        }

        for (int i = 0; i < BossSkill.BulletCount; i++)
        {
            GameObject Projectile = Global.PrefabMgr.EnemySpawn(EnemyProjectile.transform);
            if ( null != Projectile)
            {
                Projectile.transform.position = FirePoint.transform.position;
                // Projectiles are flattened to y = 0 whatever the fire point's height.
                Projectile.transform.position = new Vector3(Projectile.transform.position.x, 0, Projectile.transform.position.z);
                Projectile.transform.Rotate(new Vector3(0, 1, 0) * (StartAngle + (Angle * i)));

                MissileBullet Mb = Projectile.GetComponent<MissileBullet>();
                if ( null != Mb)
                {
                    Mb.speed = BossSkill.BulletSpeed;
                    Mb.forwardVec = Projectile.transform.forward;
                }

                DamageInfo dInfo = Projectile.GetComponent<DamageInfo>();
                if ( null != dInfo)
                {
                    dInfo.Damage = BossSkill.Damage;
                }
            }
        }



        StartAngle = -StartAngle;
        EndAngle = -EndAngle;
        Angle = -Angle;

        ShotCount++;
    }

    /// <summary>
    /// Same volley as CircleShot, except that each bullet is turned by Angle * i from zero,
    /// ignoring StartAngle, and travels opposite its forward axis. Only StartAngle and Angle are
    /// flipped afterwards.
    /// </summary>
    void CircleShot1()
    {
        int ShotPoint = BossSkill.ShotPoint;
        string ShotNumber = "ShotPos" + ShotPoint.ToString();
        GameObject FirePoint = Global.Util.GetChild(parentGameObject, ShotNumber);

        GameObject obj = null;
        if (ShotCount == 0)
        {
            obj = Global.PrefabMgr.ParticleSpawn(FireParticleObject.transform);
        }
        else
        {
            obj = Global.PrefabMgr.ParticleSpawn(FireParticleObject1.transform);
        }

        if (null != obj)
        {
            obj.transform.position = FirePoint.transform.position;
        }

        for (int i = 0; i < BossSkill.BulletCount; i++)
        {
            GameObject Projectile = Global.PrefabMgr.EnemySpawn(EnemyProjectile.transform);
            if (null != Projectile)
            {
                Projectile.transform.position = FirePoint.transform.position;
                Projectile.transform.position = new Vector3(Projectile.transform.position.x, 0, Projectile.transform.position.z);
                Projectile.transform.Rotate(new Vector3(0, 1, 0) * (Angle * i));

                MissileBullet Mb = Projectile.GetComponent<MissileBullet>();
                if (null != Mb)
                {
                    Mb.speed = BossSkill.BulletSpeed;
                    Mb.forwardVec = -Projectile.transform.forward;
                }

                DamageInfo dInfo = Projectile.GetComponent<DamageInfo>();
                if (null != dInfo)
                {
                    dInfo.Damage = BossSkill.Damage;
                }
            }
        }

        StartAngle = -StartAngle;
      
        Angle = -Angle;

        ShotCount++;
    }

    /// <summary>
    /// Tweens curObject, not an argument, to the given world position over 0.5 s with
    /// easeInOutQuad. A null or inactive curObject is left where it is. The parameter hides the
    /// MovePos field.
    /// </summary>
    void MoveParts(Vector3 MovePos)
    {
        if (curObject != null)
        {
            if (curObject.active)
            {
                Vector3 targetPos = MovePos;
                iTween.MoveTo(curObject, iTween.Hash("time", 0.5f, "position", targetPos, "delay", 0.0f, "easeType", "easeInOutQuad"));
            }
        }
    }

    /// <summary>
    /// Runs every frame. Once the boss HP is exactly zero, it deactivates and destroys every
    /// remaining part and then this skill object.
    /// </summary>
    void CheckBossDestroy()
    {
        if (HeavyGunnerDamageInfo.CurrentHP == 0)
        {
            for (int i = 0; i < PartsInfoList.Length; i++)
            {
                if (PartsInfoList[i].mParentObject != null)
                {
                    PartsInfoList[i].mParentObject.SetActiveRecursively(false);
                    Destroy(PartsInfoList[i].mParentObject);
                }
            }
            Object.Destroy(this.gameObject);
        }
    }
}
