/*
 * Fires a sweep of short lasers along the boss's fire points, bouncing back and forth along them
 * until BulletCount shots have been scheduled. Init collects up to five points, with the boss's
 * own MainLaserPos in the middle, and picks a random starting end. It queues every ReadyShot at
 * UseDelay hundredths of a second apart and sets the object to be destroyed 2 s after SkillTime.
 * ReadyShot marks a point and advances ShotIndex; a second later LaserShot fires at readyIndex and
 * advances it the same way, so the two cursors visit the same sequence one second apart.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BossConsecutiveLaserSkill : MonoBehaviour
{

    //////////////////////////////////// Define Variable
    private enum LASER_STEP_TYPE
    {
        NORMAL,
        FORWARD,
        BACKWARD,
    }

    BossSkillManager.sBossPartsInfo[] PartsInfoList;
    private List<GameObject> ShotPosList = new List<GameObject>();

    QDataBossSkill BossSkill = null;

    GameObject parentGameObject;

    DamageInfo HeavyGunnerDamageInfo;

    GameObject TargetObject = null;


    int ShotCount;

    /// <summary>
    /// ShotIndex is the cursor for warnings and readyIndex the cursor for lasers. Each has its own
    /// step sign, so both bounce identically.
    /// </summary>
    int ShotIndex;
    int readyIndex;
    int ShotIndexStep;
    int ReadyIndexStep;


    bool IsDestroy;

    public GameObject StartMarker;
    public GameObject FireFlash;
    public GameObject LightGun;
    public GameObject ConsecutiveLaserObject;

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
        SetLaserShotPos("MainLaserPos", parentGameObject);
        SetLaserShotPos("ShotPos3");
        SetLaserShotPos("ShotPos5");


        // One ReadyShot is scheduled per bullet.
        ShotCount = BossSkill.BulletCount;

        InitDirection();
        AddLaser();

        // SkillTime is in hundredths of a second, so a value of 500 keeps the object for 7 s.
        Object.Destroy(this.gameObject, (float)BossSkill.SkillTime * 0.01f + 2.0f);
        PutInHeavyGunnerSkill();
    }

    void PutInHeavyGunnerSkill()
    {
        BossHeavyGunnerBehavior BossSkill = parentGameObject.GetComponent<BossHeavyGunnerBehavior>();
        if (BossSkill != null)
        {
            this.gameObject.transform.parent = parentGameObject.transform;
            BossSkill.AddSkill(this.gameObject);
        }
    }

    void SetLaserShotPos(string ShotNumber, GameObject Obj = null)
    {
        if (Obj == null)
        {
            foreach ( BossSkillManager.sBossPartsInfo info in PartsInfoList)
            {
                GameObject FirePoint = Global.Util.GetChild(info.mParentObject, ShotNumber);
                if (FirePoint != null)
                {
                    if ( info.mPartDestroyed == false)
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
    
    void InitDirection()
    {
        //////////////////////////////////// Random Normal Forward or Backword
        int RandNormal = Random.Range(0, 2);
        // Range(0, 2) returns 0 or 1, so each end is equally likely.
        if (RandNormal > 0)
        {
            ShotIndex = 0;
            readyIndex = 0;
            ShotIndexStep = 1;
            ReadyIndexStep = 1;
        }
        else
        {
            ShotIndex = ShotPosList.Count - 1;
            readyIndex = ShotPosList.Count - 1;
            ShotIndexStep = -1;
            ReadyIndexStep = -1;
        }
    }

    void AddLaser()
    {
        int Delay = BossSkill.UseDelay;
        for (int i = 0; i < ShotCount; i++)
        {
            // Shot i starts at Delay * i / 100 s. For UseDelay 20 that gives 0, 0.2 and 0.4 s.
            Invoke("ReadyShot", Delay * i * 0.01f);
        }
    }

    void ReadyShot()
    {
        // An inactive turret's point is removed and both cursors advance, and this scheduled shot
        // fires nothing.
        if (ShotPosList[ShotIndex].transform.parent.gameObject.active == false)
        {
            ShotPosList.RemoveAt(ShotIndex);
            ShotIndex = AddIndexCount(ShotIndex, LASER_STEP_TYPE.FORWARD);
            readyIndex = AddIndexCount(readyIndex, LASER_STEP_TYPE.BACKWARD);
            return;
        }

        if (ShotPosList[ShotIndex] != null)
        {
            // The flash sits 200 units up at the point's x, with z forced to 0.
            Vector3 up = new Vector3(ShotPosList[ShotIndex].transform.position.x, 200, 0);
            GameObject FlashObj = Global.PrefabMgr.ParticleSpawn(FireFlash.transform, up, Quaternion.identity);
            
            GameObject target = Global.PrefabMgr.EnemySpawn(StartMarker.transform);
            if ( target != null)
            {
                target.transform.position = ShotPosList[ShotIndex].transform.position;
                target.transform.parent = ShotPosList[ShotIndex].transform;
                Object.Destroy(target, 1);
            }
            Invoke("LaserShot", 1);
            ShotIndex = AddIndexCount(ShotIndex, LASER_STEP_TYPE.FORWARD);
        }

    }

    void LaserShot()
    {
        GameObject laserobj = Global.PrefabMgr.EnemySpawn(ConsecutiveLaserObject.transform);
        if (null != laserobj)
        {
            if (ShotPosList[readyIndex] != null)
            {
                laserobj.transform.position = ShotPosList[readyIndex].transform.position;
                laserobj.transform.rotation = Quaternion.identity;
                laserobj.transform.parent = ShotPosList[readyIndex].transform;
            }


            DamageInfo laserDamageinfo = laserobj.GetComponentInChildren<DamageInfo>();
            if (laserDamageinfo)
            {
                laserDamageinfo.Damage = BossSkill.Damage;
            }

            // Each laser exists for 0.3 s.
            Object.Destroy(laserobj, 0.3f);
            readyIndex = AddIndexCount(readyIndex, LASER_STEP_TYPE.BACKWARD);
        }
    }

    /// <summary>
    /// Returns the next index for the cursor named by stepType, bouncing at both ends and flipping
    /// that cursor's step sign. With five points and step +1, the sequence runs 0, 1, 2, 3, 4, 3,
    /// 2, 1, 0, 1. With zero or one point, the index is returned unchanged.
    /// </summary>
    int AddIndexCount(int index, LASER_STEP_TYPE stepType)
    {
        if ( ShotPosList.Count == 0)
        {
            return index;
        }

        if ( ShotPosList.Count == 1)
        {
            return index;
        }


        int direction = 0;
        switch (stepType)
        {
            case LASER_STEP_TYPE.FORWARD:
                direction = ShotIndexStep;
                break;
            case LASER_STEP_TYPE.BACKWARD:
                direction = ReadyIndexStep;
                break;
        }

        if (direction > 0)
        {
            if (index >= ShotPosList.Count - 1)
            {
                switch (stepType)
                {
                    case LASER_STEP_TYPE.FORWARD:
                        ShotIndexStep *= -1;
                        break;
                    case LASER_STEP_TYPE.BACKWARD:
                        ReadyIndexStep *= -1;
                        break;
                }
                // At the last index the step flips and the cursor moves to Count - 2.
                return Mathf.Max(0, ShotPosList.Count - 2);
            }
            else
            {
                return (Mathf.Min(++index, ShotPosList.Count - 1));
            }
        }
        else
        {
            if (index <= 0)
            {
                switch (stepType)
                {
                    case LASER_STEP_TYPE.FORWARD:
                        ShotIndexStep *= -1;
                        break;
                    case LASER_STEP_TYPE.BACKWARD:
                        ReadyIndexStep *= -1;
                        break;
                }
                // At or below 0 the step flips and the cursor moves up by one.
                return (Mathf.Min(++index, ShotPosList.Count - 1));
            }
            { 
                return Mathf.Max(--index, 0);
            }
        }
    }

    void SkillDestroy()
    {
        // Cancels the pending ReadyShot and LaserShot calls and destroys the object at once.
        CancelInvoke();
        Object.Destroy(this.gameObject);
    }
}
