using System.Collections.Generic;

[System.Serializable]
public class RES_BUYPACKAGEITEM
{
    public int Core;
    public int Crystal;
    // 변경처리한 조건에 대한 정보
    public List<ConditionData> ConditionList;
    // 등록 및 변경된 조건에 해당하는 패키지목록
    public List<BuyPackageItemData> PackageList;
}

/// <summary>
/// One entry per package. PlanType is a string and PlanTypeNumber an int.
/// </summary>
[System.Serializable]
public class BuyPackageItemData
{
    public string PlanType;
    public int PlanTypeNumber;
    public int Count;
}
