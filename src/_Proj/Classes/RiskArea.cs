/*
 * Tracks enemy-side colliders inside the trigger sphere and tells parent objects when the first
 * one enters or the last one leaves. Trigger events add and remove entries by instance ID. Update
 * drops entries whose collider is gone, disabled or inactive, and it sends OnRiskShot only when
 * the state changes. The radius comes from the current ship's ability data and widens with
 * RiskSensor at 1 HP.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class RiskArea : MonoBehaviour {

    bool bToggled = false;
    /// <summary>
    /// Keyed by instance ID so each collider counts once. The pruning in Update also removes
    /// colliders that leave without an exit event.
    /// </summary>
    Dictionary<int, System.WeakReference> aInstID = new Dictionary<int, System.WeakReference>();
    public string[] arTag = new string[]
    { "Enemy", "EnemyBullet", "Boss" };


    bool IsRiskObject(string tag)
    {
        foreach (string strTag in arTag)
        {
            if (strTag == tag)
                return true;
        }

        return false;
    }




    public bool IsIn
    {
        get { return aInstID.Count > 0; }
    }

    void Start()
    {
        float size = Global.Player.GameInfo.CurrentMainShip.FindPlaneAbilityData.RiskColliderSize;

        SphereCollider col = GetComponent<SphereCollider>() as SphereCollider;
        if (col != null)
            col.radius = size;

        DamageInfo damage = GetComponent<DamageInfo>();
        // Resizes the sphere each time DamageInfo reports a hit.
        if ( damage != null)
            damage.onHit = OnHPChanged;

    }

    void OnDisable()
    {
        // Disabling the area always reports false, so parents do not stay in the risk state.
        gameObject.SendMessageUpwards("OnRiskShot", false, SendMessageOptions.DontRequireReceiver);
    }


	// Update is called once per frame
	void Update () {
	    aInstID = aInstID.Where(p => {
                if (p.Value.Target != null && ((p.Value.Target as Collider) != null && (p.Value.Target as Collider).enabled && (p.Value.Target as Collider).gameObject.active))
                {
                    return true;
                }
                return false;
            }).ToDictionary(x => x.Key, x => x.Value);

        // The XOR is true only when the state changed since the last frame, so the message is not
        // repeated; entering also invokes OnShowMedalRisk.
        if (bToggled ^ IsIn)
        {
            gameObject.SendMessageUpwards("OnRiskShot", IsIn);

            if (IsIn)
            {
                if (Global.Player.GameInfo.OnShowMedalRisk != null)
                    Global.Player.GameInfo.OnShowMedalRisk();
            }
        }

        bToggled = IsIn;
	}

    void OnTriggerEnter(Collider other)
    {
        if (IsRiskObject(other.tag))
        {
            if (!aInstID.ContainsKey(other.GetInstanceID()))
            {
                aInstID.Add(other.GetInstanceID(), new System.WeakReference(other));
            }
        }
        
    }

    void OnTriggerExit(Collider other)
    {
        if (IsRiskObject(other.tag))
        {
            if (aInstID.ContainsKey(other.GetInstanceID()))
            {
                bool bRet = aInstID.Remove(other.GetInstanceID());
            }
        }
    }



    void OnHPChanged(int currentHp)
    {
        SphereCollider col = GetComponent<SphereCollider>();
        if (col == null)
            return;

        float size = Global.Player.GameInfo.CurrentMainShip.FindPlaneAbilityData.RiskColliderSize;

        // Each hit resets the radius to the base size, and it widens only at exactly 1 HP with
        // RiskSensor active, e.g. a base of 2 and an item value of 5 gives 2.5.
        if (currentHp == 1)
        {
            if (Global.Player.GameInfo.IsActive(STOREITEM_VALUETYPE.RiskSensor))
            {
                QDataStoreItem itemData = GaldeVioDataMgr.Get.FindStoreItemData(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.RiskSensor);
                size += itemData.Value / 10f;
            }
        }
        col.radius = size;
    }
}
