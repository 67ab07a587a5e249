/*
 * Holds a parts ID and quantity, and marks the entry unsupported when the data manager has no
 * matching ability item.
 */
using UnityEngine;

public class PartsAbilityInfo
{
    public PartsAbilityInfo()
    {
        Id = 0;
        Quantity = 0;
        Unsupported = false;
    }

    public PartsAbilityInfo(int partsID)
    {
        Id = partsID;
        Quantity = 1;
        Unsupported = (GaldeVioDataMgr.Get.FindPartsAbilityItem(partsID) == null);
    }


    private int _id;
    private int _quantity;
    private bool _unsupported;


    public int Id
    {
        get { return _id; }
        set { _id = value; }
    }

    public int Quantity
    {
        get { return _quantity; }
        set { _quantity = value; }
    }

    public bool Unsupported
    {
        get { return _unsupported; }
        set { _unsupported = value; }
    }

    public QDataPartsAbility partsData
    {
        // Looks the item up again on every access rather than storing it.
        get { return GaldeVioDataMgr.Get.FindPartsAbilityItem(this.Id); }
    }
}
