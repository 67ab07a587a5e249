/*
 * Turns rows of table data into plain serializable objects, and starts the data manager when a
 * scene component starts. Each QData class mirrors one table. Its static Create takes the
 * GaldeVioDataTable and one row held as an ArrayList, reads each column by header name through the
 * table's typed getters (int, string or float), and returns a new, fully filled object. Create
 * keeps no state between calls, so each row yields its own independent object. The MonoBehaviour
 * at the end only forwards Unity's Start call to GaldeVioDataMgr.Get.Init.
 */
using System;
using LitJson;
using UnityEngine;

/// <summary>
/// Marked Serializable with public fields, so Unity's serializer and the .NET serializers can
/// include these records wherever they are held in serialized data.
/// </summary>
[Serializable]
public class QDataMission
{
    public int MissionID;
    public string MissionType;
    public int SortID;
    public string Name;
    public string Script;
    public string Mode;
    public string Condition;
    public int Restraint1;
    public int Restraint2;
    public int Stage1;
    public int Stage2;
    public int CompleteCount;
    public string Repetition;
    public string PlanType;
    public int PlanTypeNumber;
    public int PlanTypeQuantity;
    
    /// <summary>
    /// Reads every column of one mission row. The string key, not the field name, picks the column,
    /// so each key must match the table's header text. Renaming a field leaves the data source
    /// unchanged, but editing a key changes which column is read.
    /// </summary>
    public static QDataMission Create(GaldeVioDataTable dataTable, System.Collections.ArrayList arrayData)
    {
        QDataMission p = new QDataMission();
        p.MissionID = dataTable.GetDataByInt(arrayData, "MissionID");
        p.MissionType = dataTable.GetDataByString(arrayData, "MissionType");
        p.SortID = dataTable.GetDataByInt(arrayData, "SortID");
        p.Name = dataTable.GetDataByString(arrayData, "Name");
        p.Script = dataTable.GetDataByString(arrayData, "Script");
        p.Mode = dataTable.GetDataByString(arrayData, "Mode");
        p.Condition = dataTable.GetDataByString(arrayData, "Condition");
        p.Restraint1 = dataTable.GetDataByInt(arrayData, "Restraint1");
        p.Restraint2 = dataTable.GetDataByInt(arrayData, "Restraint2");
        p.Stage1 = dataTable.GetDataByInt(arrayData, "Stage1");
        p.Stage2 = dataTable.GetDataByInt(arrayData, "Stage2");
        p.CompleteCount = dataTable.GetDataByInt(arrayData, "CompleteCount");
        p.Repetition = dataTable.GetDataByString(arrayData, "Repetition");
        p.PlanType = dataTable.GetDataByString(arrayData, "PlanType");
        p.PlanTypeNumber = dataTable.GetDataByInt(arrayData, "PlanTypeNumber");
        p.PlanTypeQuantity = dataTable.GetDataByInt(arrayData, "PlanTypeQuantity");

        return p;
    }
}

[Serializable]
public class QDataGoldCapsule
{
    public int GoldCapsuleID;
    public string ItemName;
    public int ReturnID;
    public int ReturnValue;
    public string ScriptName;
    public string ScriptEffect;
    public string Atlas;
    public string IconResource;
    public int CapsuleChance;
    public string Rate;
    public int CapsuleRangeMin;
    public int CapsuleRangeMax;
    public int CapsuleMaxValue;
    
    /// <summary>
    /// Uses the same column-by-name pattern as the mission row. Rate is kept as a string here,
    /// while the ticket table reads Rate as a float.
    /// </summary>
    public static QDataGoldCapsule Create(GaldeVioDataTable dataTable, System.Collections.ArrayList arrayData)
    {
        QDataGoldCapsule p     = new QDataGoldCapsule();
        p.GoldCapsuleID        = dataTable.GetDataByInt(arrayData, "GoldCapsuleID");
        p.ItemName             = dataTable.GetDataByString(arrayData, "ItemName");
        // The field is ReturnID, but the key passed to the lookup is "ReturnId". The key's
        // spelling is what must match the header, whatever the field is called.
        p.ReturnID             = dataTable.GetDataByInt(arrayData, "ReturnId");
        p.ReturnValue          = dataTable.GetDataByInt(arrayData, "ReturnValue");
        p.ScriptName           = dataTable.GetDataByString(arrayData, "ScriptName");
        p.ScriptEffect         = dataTable.GetDataByString(arrayData, "ScriptEffect");
        p.Atlas                = dataTable.GetDataByString(arrayData, "Atlas");
        p.IconResource         = dataTable.GetDataByString(arrayData, "IconResource");
        p.CapsuleChance        = dataTable.GetDataByInt(arrayData, "CapsuleChance");
        p.Rate                 = dataTable.GetDataByString(arrayData, "Rate");
        p.CapsuleRangeMin      = dataTable.GetDataByInt(arrayData, "CapsuleRangeMin");
        p.CapsuleRangeMax      = dataTable.GetDataByInt(arrayData, "CapsuleRangeMax");
        p.CapsuleMaxValue      = dataTable.GetDataByInt(arrayData, "CapsuleMaxValue");

        return p;
    }
}

/// <summary>
/// Has the same Serializable role as the other row types; every field is an int, and each is filled
/// from the column of the same name.
/// </summary>
[Serializable]
public class QDataCapsuleChance
{
   public int CapsuleID;
   public int CapsuleType;
   public int Price;
   public int Price10;
   public int Price_Sale;
   public int Price10_Sale;
   public int PartsChance;
   public int ItemChance;
   public int PartsRangeMax;
   public int ItemRangeMax;

    /// <summary>
    /// All ten columns go through GetDataByInt, including the sale prices, so a header that holds a
    /// non-integer value is handled by whatever that getter does with it.
    /// </summary>
    public static QDataCapsuleChance Create(GaldeVioDataTable dataTable, System.Collections.ArrayList arrayData)
    {
        QDataCapsuleChance p      = new QDataCapsuleChance();
        p.CapsuleID               = dataTable.GetDataByInt(arrayData, "CapsuleID");
        p.CapsuleType             = dataTable.GetDataByInt(arrayData, "CapsuleType");
        p.Price                   = dataTable.GetDataByInt(arrayData, "Price");
        p.Price10                 = dataTable.GetDataByInt(arrayData, "Price10");
        p.Price_Sale              = dataTable.GetDataByInt(arrayData, "Price_Sale");
        p.Price10_Sale            = dataTable.GetDataByInt(arrayData, "Price10_Sale");
        p.PartsChance             = dataTable.GetDataByInt(arrayData, "PartsChance");
        p.ItemChance              = dataTable.GetDataByInt(arrayData, "ItemChance");
        p.PartsRangeMax           = dataTable.GetDataByInt(arrayData, "PartsRangeMax");
        p.ItemRangeMax            = dataTable.GetDataByInt(arrayData, "ItemRangeMax");

        return p;
    }
}

/// <summary>
/// Holds one int for each difficulty name and for its _Final and _Final_Core variants, alongside
/// StageLV.
/// </summary>
[Serializable]
public class QDataContinue
{
    public int StageLV;
    public int Easy;
    public int Normal;
    public int Hell;
    public int Easy_Final;
    public int Normal_Final;
    public int Hell_Final;
    public int Easy_Final_Core;
    public int Normal_Final_Core;
    public int Hell_Final_Core;

    /// <summary>
    /// Each column here is read under exactly the same name as its field, so unlike the capsule and
    /// ticket tables, field and header can be renamed together.
    /// </summary>
    public static QDataContinue Create(GaldeVioDataTable dataTable, System.Collections.ArrayList arrayData)
    {
        QDataContinue p    = new QDataContinue();
        p.StageLV          = dataTable.GetDataByInt(arrayData, "StageLV");
        p.Easy             = dataTable.GetDataByInt(arrayData, "Easy");
        p.Normal           = dataTable.GetDataByInt(arrayData, "Normal");
        p.Hell             = dataTable.GetDataByInt(arrayData, "Hell");
        p.Easy_Final       = dataTable.GetDataByInt(arrayData, "Easy_Final");
        p.Normal_Final     = dataTable.GetDataByInt(arrayData, "Normal_Final");
        p.Hell_Final       = dataTable.GetDataByInt(arrayData, "Hell_Final");
        p.Easy_Final_Core  = dataTable.GetDataByInt(arrayData, "Easy_Final_Core");
        p.Normal_Final_Core= dataTable.GetDataByInt(arrayData, "Normal_Final_Core");
        p.Hell_Final_Core  = dataTable.GetDataByInt(arrayData, "Hell_Final_Core");

        return p;
    }
}

[Serializable]
public class QDataGaChaTiket
{
        public int CrystalTicketID;
        public string TicketName;
        public int ReturnId;
        public int ReturnValue;
        public string ScriptName;
        public string ScriptEffect;
        public string Atlas;
        public string IconResource;
        public int TicketChance;
        /// <summary>
        /// Rate is a float in this table and is read with GetDataByFloat, while QDataGoldCapsule
        /// stores Rate as a string.
        /// </summary>
        public float Rate;
        public int CapsuleRangeMin;
        public int CapsuleRangeMax;
        public int CapsuleMaxValue;

    public static QDataGaChaTiket Create(GaldeVioDataTable dataTable, System.Collections.ArrayList arrayData)
    {
        QDataGaChaTiket p    = new QDataGaChaTiket();
        p.CrystalTicketID     = dataTable.GetDataByInt(arrayData, "CrystalTicketID");
        p.TicketName          = dataTable.GetDataByString(arrayData, "TicketName");
        p.ReturnId            = dataTable.GetDataByInt(arrayData, "ReturnId");
        p.ReturnValue         = dataTable.GetDataByInt(arrayData, "ReturnValue");
        p.ScriptName          = dataTable.GetDataByString(arrayData, "ScriptName");
        p.ScriptEffect        = dataTable.GetDataByString(arrayData, "ScriptEffect");
        p.Atlas               = dataTable.GetDataByString(arrayData, "Atlas");
        p.IconResource        = dataTable.GetDataByString(arrayData, "IconResource");
        p.TicketChance        = dataTable.GetDataByInt(arrayData, "TicketChance");
        p.Rate                = dataTable.GetDataByFloat(arrayData, "Rate");
        // The Capsule* fields are filled from the Ticket* columns (TicketRangeMin, TicketRangeMax,
        // TicketMaxValue). The fields share the gold capsule's shape, while the keys follow this
        // table's own headers.
        p.CapsuleRangeMin     = dataTable.GetDataByInt(arrayData, "TicketRangeMin");
        p.CapsuleRangeMax     = dataTable.GetDataByInt(arrayData, "TicketRangeMax");
        p.CapsuleMaxValue     = dataTable.GetDataByInt(arrayData, "TicketMaxValue");

        return p;
    }
}
/// <summary>
/// Scene component whose only job is to trigger the data manager's initialization once the scene
/// starts.
/// </summary>
public class GaldeVioDataLoder : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
        // Start runs once, when the component is first enabled and before its first Update. Unity
        // runs Awake on components before any Start, so whatever Init sets up is not yet in place
        // for other components' Awake calls.
        GaldeVioDataMgr.Get.Init();
	}
}
