/*
 * Fires lasers one turret at a time from the boss parts' fire points in a shuffled order, and lets
 * the turret that last fired swing toward the player each frame. Init gathers up to four fire
 * points, shuffles them, attaches itself under the boss and starts the cycle. ReadyShot shows
 * warning effects, and a second later LaserShot spawns the laser. CheckNextShot then queues the
 * next ReadyShot after UseDelay hundredths of a second or, after the last point, ChaseEnd.
 * ShotCount selects the point to fire and ChaseIndex the turret that Update steers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BossChaserLaserSkill : MonoBehaviour
{
    BossSkillManager.sBossPartsInfo[] PartsInfoList;
    private List<GameObject> ShotPosList = new List<GameObject>();

    QDataBossSkill BossSkill = null;

    GameObject parentGameObject;

    DamageInfo HeavyGunnerDamageInfo;

    GameObject TargetObject = null;
    public GameObject StartMarker;
    public GameObject FireFlash;
    public GameObject LightGun;
    public GameObject ChaserLaserObject;
    private int ShotCount;
    /// <summary>
    /// -1 means no turret is tracking. CheckNextShot raises it in step with each shot, so it points
    /// at the turret that fired most recently.
    /// </summary>
    private int ChaseIndex = -1;

    /// <summary>
    /// Index of the next turret that ReturnTurret will rotate back to rest.
    /// </summary>
    int RotateCount;

    bool IsDestroy;

    public void Init(int SkillID, GameObject parentObj, System.Collections.ArrayList parentObjList)
    {
        BossSkill = GaldeVioDataMgr.Get.FindBossSkillData(SkillID);
        parentGameObject = parentObj;
        HeavyGunnerDamageInfo = parentGameObject.GetComponent<DamageInfo>();

        PartsInfoList = new BossSkillManager.sBossPartsInfo[parentObjList.Count];

        for (int i = 0; i < parentObjList.Count; i++)
        {
            PartsInfoList[i] = (BossSkillManager.sBossPartsInfo)parentObjList[i];
        }

        
        SetLaserShotPos("ShotPos4");
        SetLaserShotPos("ShotPos2");
        SetLaserShotPos("ShotPos3");
        SetLaserShotPos("ShotPos5");

        RandomShotPos();
        PutInHeavyGunnerSkill();
        ReadyShot();
    }

    void RandomShotPos()
    {
        for (int i = 0; i < ShotPosList.Count; i++)
        {
            // The int overload of Random.Range excludes its upper bound, so the swap partner
            // ranges from 0 to Count - 2.
            int index_ = Random.Range(0, ShotPosList.Count - 1);
            GameObject temp_ = ShotPosList[i];
            ShotPosList[i] = ShotPosList[index_];
            ShotPosList[index_] = temp_;
        }
    }

    void PutInHeavyGunnerSkill()
    {
        BossHeavyGunnerBehavior BossSkill = parentGameObject.GetComponent<BossHeavyGunnerBehavior>();
        // Parenting under the boss and registering with its behaviour happen only when the boss
        // has a BossHeavyGunnerBehavior.
        if ( BossSkill != null)
        {
            this.gameObject.transform.parent = parentGameObject.transform;
            BossSkill.AddSkill(this.gameObject);
        }
    }

    /// <summary>
    /// Adds the child named ShotNumber, searched in Obj or else in each part in order. The search
    /// stops at the first part that has such a child, and that point is left out if its part is
    /// marked destroyed, so each name yields at most one point.
    /// </summary>
    void SetLaserShotPos(string ShotNumber, GameObject Obj = null)
    {
        if (Obj == null)
        {
            foreach (var info in PartsInfoList)
            {
                GameObject FirePoint = Global.Util.GetChild(info.mParentObject, ShotNumber);
                if (FirePoint != null)
                {
                    if (info.mPartDestroyed == false)
                    {
                        ShotPosList.Add(FirePoint);
                    }
                    return;
                }
            }
        }
        else
        {
            GameObject FirePoint = Global.Util.GetChild(Obj, ShotNumber);
            if (FirePoint != null)
            {
                ShotPosList.Add(FirePoint);
                return;
            }
        }
    }

    void Update()
    {
        if (IsDestroy)
        {
            return;
        }
        ChaseTurret();
    }

    void ReadyShot()
    {
        if ( ShotPosList.Count == 0)
        {
            return;
        }

        // Past the end of the list, the call only advances through CheckNextShot.
        if (ShotPosList.Count-1 < ShotCount)
        {
            CheckNextShot();
            return;
        }

        if (ShotPosList[ShotCount] != null)
        {
            // A turret whose object is inactive is skipped without a warning or a laser.
            if (ShotPosList[ShotCount].transform.parent.gameObject.active == false)
            {
                CheckNextShot();
                return;
            }

            GameObject WaringSoundObj = QSoundMgr.instance.Play("Sound/Sound/WarningMissile_Obj");
            GameObject obj;
            if (null != Global.PrefabMgr.preloader.frn)
            {
                obj = Global.PrefabMgr.EnemySpawn(Global.PrefabMgr.preloader.frn.transform);
                // The effect is placed 200 units above the fire point and removed after 1 s.
                obj.transform.position = new Vector3(ShotPosList[ShotCount].transform.position.x, 200, ShotPosList[ShotCount].transform.position.z);
                if (null != obj.transform.GetChild(0))
                {
                    obj.transform.GetChild(0).transform.localPosition = new Vector3(0, 0, 0);
                }
                obj.transform.rotation = new Quaternion(0, ShotPosList[ShotCount].transform.rotation.y, 0, 1);
                Object.Destroy(obj, 1);
            }
            
            GameObject target = Global.PrefabMgr.EnemySpawn(StartMarker.transform);
            if (target != null)
            {
                target.transform.position = ShotPosList[ShotCount].transform.position;
                target.transform.parent = ShotPosList[ShotCount].transform;
                Object.Destroy(target, 1);
            }
            // The 1 s wait matches the marker's lifetime, so the laser follows the warning.
            Invoke("LaserShot", 1);
        }
    }

    void LaserShot()
    {
        if (ShotPosList[ShotCount] != null)
        {
            if (ShotPosList[ShotCount].transform.parent.gameObject.active == false)
            {
                CheckNextShot();
                return;
            }
            GameObject laserobj = Global.PrefabMgr.EnemySpawn(ChaserLaserObject.transform);
            if (null != laserobj)
            {
                if (ShotPosList[ShotCount] != null)
                {
                    laserobj.transform.position = new Vector3(ShotPosList[ShotCount].transform.position.x, 0, ShotPosList[ShotCount].transform.position.z);
                    laserobj.transform.parent = ShotPosList[ShotCount].transform;
                    laserobj.transform.localRotation = ShotPosList[ShotCount].transform.parent.gameObject.transform.rotation;
                    laserobj.transform.localEulerAngles = new Vector3(90, 0, 0);
                }


                DamageInfo laserDamageinfo = laserobj.GetComponentInChildren<DamageInfo>();
                if (laserDamageinfo)
                {
                    laserDamageinfo.Damage = BossSkill.Damage;
                }
                // The next ReadyShot is timed from the laser's start, not its end.
                CheckNextShot();
                // The turret is sent back toward rest 2 s later, when this laser is removed.
                Invoke("ReturnTurret", 2);
                Object.Destroy(laserobj, 2);
            }
        }
    }

    void ReturnTurret()
    {
        if (RotateCount < 0)
        {
            return;
        }

        if (RotateCount >= ShotPosList.Count)
        {
            return;
        }
        if (ShotPosList[RotateCount] != null)
        {
            iTween.RotateTo(ShotPosList[RotateCount].transform.parent.gameObject, new Vector3(-90, 0, 0), 5);
            RotateCount++;
        }
    }

    void CheckNextShot()
    {
        // After the last point only ChaseIndex moves, so the final turret tracks until ChaseEnd
        // two seconds later. With 4 points, shots fire at ShotCount 0 to 3 while ChaseIndex
        // follows from 0 to 3.
        if (ShotCount == ShotPosList.Count - 1)
        {
            ChaseIndex++;
            Invoke("ChaseEnd", 2);
        }
        else
        {
            ShotCount++;
            ChaseIndex++;
            Invoke("ReadyShot",BossSkill.UseDelay * 0.01f);
        }
    }

    void ChaseTurret()
    {
        if (ChaseIndex < 0)
        {
            return;
        }

        if (ChaseIndex >= ShotPosList.Count)
        {
            return;
        }


        Vector3 CenterDirection;
        GameObject player_ = GameObject.FindWithTag("Player");
        if (player_ == null)
        {
            return;
        }
        // Steering uses only the sign of the x offset. With the player at negative x the turret
        // turns +1 about its local z, otherwise -1, at BulletSpeed degrees per second.
        CenterDirection = player_.transform.position - ShotPosList[ChaseIndex].transform.parent.gameObject.transform.position;
        CenterDirection.Normalize();
        float RotDirection;
        if (CenterDirection.x < 0)
        {
            RotDirection = 1;
        }
        else
        {
            RotDirection = -1;
        }



        ShotPosList[ChaseIndex].transform.parent.gameObject.transform.Rotate(new Vector3(0, 0, RotDirection) * BossSkill.BulletSpeed * Time.smoothDeltaTime);
    }

    void ChaseEnd()
    {
        // Stops tracking in Update, then swings every turret back to (-90, 0, 0) over 5 s.
        ChaseIndex = -1;
        for ( int i = 0; i < ShotPosList.Count; i++)
        {
            if (ShotPosList[i] != null)
            {
                iTween.RotateTo(ShotPosList[i].transform.parent.gameObject, new Vector3(-90, 0, 0), 5);
            }
        }

        Object.Destroy(this.gameObject, 2);
    }

    void SkillDestroy()
    {
        // Cancels every pending shot and timer, blocks tracking in Update and returns the turrets
        // before the object is destroyed 2 s later.
        CancelInvoke();
        IsDestroy = true;

        ChaseEnd();
        Object.Destroy(this.gameObject, 2);
    }
}
