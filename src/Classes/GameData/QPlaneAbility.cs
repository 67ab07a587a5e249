using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class QDataPlaneAbility
{
    /// <summary>
    /// Discount percentages, each naming a sale-price column: 20 reads "UnLockPrice_20",
    /// "StepUpPrice1_20" and "StepUpPrice2_20". The sale arrays below are sized from this table, so
    /// a new rate needs matching columns.
    /// </summary>
    public static int[] saleStepRate = { 5, 10, 20, 30, 50 };

    // 비행기 ID
    public int PlaneID;

    // 비행기 명
    public string PlaneName;

    // 비행기 타입
    public MAIN_PLANE_TYPE PlaneType;

    // 그룹
    public int BaseGroup;

    // 최대 HP
    public int MaxHP;

    // 최대 BP
    public int MaxBP;

    // BP 충전량
    public int ChargeBP;

    // 일반 공격력
    public int AttackDamage;

    // 보스 공격 파워
    public int BombPower;

    // 보스 Tick 데미지
    public int BombTicDamage;

    // 보스 공격시 시간
    public int BombSafetyTime;

    // 적탄에 맞았을때 시간
    public int HitSafetyTime;

    // 스트림 게이지는 정해진 양에 의하여
    //		달려있는 서브기 종류에 의해 차감.
    // 미사일 : 1당 1~2, 하루스킬 : 1당 2(총 20*2=40), DENJIN : 1당 1, VULCAN : 1당 2~3. 
    public int StreamGauge;

    // 리스크 방식으로 날아가는 샷 데미지
    public int RiskShotDamage;

    // 리스크 방식으로 날아가는 샷 콜라이더 크기
    public int RiskColliderSize;

    // 보스 타격시 추가 데미지
    public int BossAddDamage;

    // BP가 꽉차서 나가냐?
    public bool IsFullBPStart;

    // 업그레이드 기본 단가
    public int UpgradeBase;

    // 무기 업 최대치
    public int MaxUpgradeWeapon;

    // 성능 업 최대치
    public int MaxUpgradeAbility;

    // 폭탄 업 최대치
    public int MaxUpgradeBomb;

    // FullUpgradePrice
    public int FullUpgradePrice;

    // BuyType		eBUY_TYPE 유료/무료/포인트 삭제
    public BUY_TYPE BuyType;

    // UnLockGold : 0 잠금해제 비용
    public int UnLockPrice;
    /// <summary>
    /// Index i holds the unlock price at saleStepRate[i] percent off.
    /// </summary>
    public int[] UnLockPriceSale = new int[saleStepRate.Length];

    //CLASS 컷 Step 1 ~ 6
    public CLASS_UPGRADE_STEP Step;

    // 스텝 업 타입 가능 하는지 체크 
    public STEPUP_TYPE[] StepUPType = new STEPUP_TYPE[2];

    // 스텝 업됐을 때 나올 PlaneID
    public int[] StepUpPlane = new int[2];

    // 스텝 업 가격
    public int[] StepUpPrice = new int[2];
    /// <summary>
    /// Indexed [step-up slot, sale index]. Slot 0 reads StepUpPrice1_* and slot 1 reads
    /// StepUpPrice2_*.
    /// </summary>
    public int[,] StepUpPriceSale = new int[2, saleStepRate.Length];

    // 스텝 업 무료 가격
    public int[] FreeStepUpPrice = new int[2];

    // IsLock		T F 잠금 여부 기본 전투기는 잠금해제
    public bool IsLock;

    // IsBase
    public bool IsBase;

    // 스텝업 성공시 주는 화폐 타입
    public STEPUP_RESULT_TYPE StepUpResult;

    // 비행기 아이콘
    public string Icon_Resource;

    // ShopPlayerShip_Prefap
    public string ShopPlayerShip_Prefap;

    // Script
    public string Script;

    //성능업 텍스트
    public string StepUpScript;

    // 비행기 클래스
    public string PlaneClass;

    // Special Ability
    public string SPAbility;

    // 추가무기
    public string AddShotResource;

    // 구매 대상 스크립트 
    public string BuyScript;

    // 초기 비행기 무료 배정
    public int BasePlaneID;

    // 가격 설명 스크립트
    public int PriceScript;

    // 고스트 모드 지속 시간
    public float GhostModeTime;

    // 아이템 드랍 빈도
    public int DropCountPowerUp;

    // 슈퍼샷 : 각 샷별 분류
    public int SuperShotAtkBonus;

    // 점수 : 기본 점수
    public int BonusScore;

    // 코어 : 기본 코어
    public int BonusCore;

    // 다중 리스크 샷 시간
    public int ItemTimeBonus;

    // 슈퍼샷 데미지
    public int SuperShotTimeBonus;

    // 쉴드 데미지
    public int ShieldTimeBonus;

    // 코어획득 지속시간
    public int DoubleCoreTimeBonus;

    // 점수획득 지속시간
    public int DoubleScoreTimeBonus;

    // 파츠 허용량
    public int MaxParts;

    // csv로부터 데이터를 읽어서 구조체를 생성한다.
    // MaxUpgradeWeapon	MaxUpgradeAbility	MaxUpgradeBomb
    public static QDataPlaneAbility Create(GaldeVioDataTable dataTable, ArrayList arrayData)
    {
        // Missing numeric and string columns read as 0 or empty. The enum columns use Enum.Parse,
        // which throws on an empty or unknown name.
        QDataPlaneAbility returnValue = new QDataPlaneAbility();

        returnValue.PlaneID = dataTable.GetDataByInt(arrayData, "PlaneID");
        returnValue.PlaneName = dataTable.GetDataByString(arrayData, "PlaneName");
        // The cell must hold an exact, case-sensitive member name or a number. A number is
        // accepted even when no member has that value.
        returnValue.PlaneType = (MAIN_PLANE_TYPE)(int)Enum.Parse(typeof(MAIN_PLANE_TYPE), dataTable.GetDataByString(arrayData, "PlaneType"));
        returnValue.BaseGroup = dataTable.GetDataByInt(arrayData, "BaseGroup");
        returnValue.MaxHP = dataTable.GetDataByInt(arrayData, "MaxHP");
        returnValue.MaxBP = dataTable.GetDataByInt(arrayData, "MaxBP");
        returnValue.ChargeBP = dataTable.GetDataByInt(arrayData, "ChargeBP");
        returnValue.AttackDamage = dataTable.GetDataByInt(arrayData, "AttackDamage");
        returnValue.BombPower = dataTable.GetDataByInt(arrayData, "BombPower");
        returnValue.BombTicDamage = dataTable.GetDataByInt(arrayData, "BombTicDamage");
        returnValue.BombSafetyTime = dataTable.GetDataByInt(arrayData, "BombSafetyTime");
        returnValue.HitSafetyTime = dataTable.GetDataByInt(arrayData, "HitSafetyTime");
        returnValue.StreamGauge = dataTable.GetDataByInt(arrayData, "StreamGauge");
        returnValue.RiskShotDamage = dataTable.GetDataByInt(arrayData, "RiskShotDamage");
        returnValue.RiskColliderSize = dataTable.GetDataByInt(arrayData, "RiskColliderSize");
        returnValue.BossAddDamage = dataTable.GetDataByInt(arrayData, "BossAddDamage");
        // IsFullBPStart is set only by exactly 1, while IsLock and IsBase below take any positive
        // value.
        returnValue.IsFullBPStart = (1 == dataTable.GetDataByInt(arrayData, "IsFullBPStart"));
        returnValue.UpgradeBase = dataTable.GetDataByInt(arrayData, "UpgradeBase");
        
		returnValue.MaxUpgradeWeapon = dataTable.GetDataByInt(arrayData, "MaxUpgradeWeapon");

            returnValue.MaxUpgradeAbility = dataTable.GetDataByInt(arrayData,"MaxUpgradeAbility");

        returnValue.MaxUpgradeBomb = dataTable.GetDataByInt(arrayData, "MaxUpgradeBomb");
        returnValue.FullUpgradePrice = dataTable.GetDataByInt(arrayData, "FullUpgradePrice");
        returnValue.BuyType = (BUY_TYPE)(int)Enum.Parse(typeof(BUY_TYPE), dataTable.GetDataByString(arrayData, "BuyType"));
        returnValue.UnLockPrice = dataTable.GetDataByInt(arrayData, "UnLockPrice");

        for (int i = 0; i < saleStepRate.Length; ++i)
        {
            returnValue.UnLockPriceSale[i] = dataTable.GetDataByInt(arrayData, string.Format("UnLockPrice_{0}", saleStepRate[i]));
        }

        // Cast straight from the int, with no check that a member exists for it.
        returnValue.Step = (CLASS_UPGRADE_STEP)dataTable.GetDataByInt(arrayData, "Step");


        returnValue.StepUPType[0] = (STEPUP_TYPE)(int)Enum.Parse(typeof(STEPUP_TYPE), dataTable.GetDataByString(arrayData, "StepUpType1"));
        returnValue.StepUPType[1] = (STEPUP_TYPE)(int)Enum.Parse(typeof(STEPUP_TYPE), dataTable.GetDataByString(arrayData, "StepUpType2"));
        returnValue.StepUpPlane[0] = dataTable.GetDataByInt(arrayData, "StepUpPlane1");
        returnValue.StepUpPlane[1] = dataTable.GetDataByInt(arrayData, "StepUpPlane2");
        returnValue.StepUpPrice[0] = dataTable.GetDataByInt(arrayData, "StepUpPrice1");
        returnValue.StepUpPrice[1] = dataTable.GetDataByInt(arrayData, "StepUpPrice2");

        // Reads 10 columns, StepUpPrice1_5 through StepUpPrice1_50 and StepUpPrice2_5 through
        // StepUpPrice2_50.
        for (int stepUpIndex = 0; stepUpIndex < 2; ++stepUpIndex)
        {
            for (int i = 0; i < saleStepRate.Length; ++i)
            {
                returnValue.StepUpPriceSale[stepUpIndex, i] = dataTable.GetDataByInt(arrayData, string.Format("StepUpPrice{0}_{1}", stepUpIndex + 1, saleStepRate[i]));
            }
        }

        returnValue.FreeStepUpPrice[0] = dataTable.GetDataByInt(arrayData, "FreeStepUpPrice1");
        returnValue.FreeStepUpPrice[1] = dataTable.GetDataByInt(arrayData, "FreeStepUpPrice2");
        returnValue.IsLock = (dataTable.GetDataByInt(arrayData, "IsLock") > 0);
        returnValue.IsBase = (dataTable.GetDataByInt(arrayData, "IsBase") > 0);
        returnValue.StepUpResult = (STEPUP_RESULT_TYPE)(int)Enum.Parse(typeof(STEPUP_RESULT_TYPE), dataTable.GetDataByString(arrayData, "StepUpResult"));
        returnValue.Icon_Resource = dataTable.GetDataByString(arrayData, "Icon_Resource");
        returnValue.ShopPlayerShip_Prefap = dataTable.GetDataByString(arrayData, "ShopPlayerShip_Prefap");
        returnValue.Script = dataTable.GetDataByString(arrayData, "Script");
        returnValue.StepUpScript = dataTable.GetDataByString(arrayData, "StepUpScript");
        returnValue.PlaneClass = dataTable.GetDataByString(arrayData, "PlaneClass");
        returnValue.SPAbility = dataTable.GetDataByString(arrayData, "SPAbility");
        returnValue.AddShotResource = dataTable.GetDataByString(arrayData, "AddShotResource");
        returnValue.BuyScript = dataTable.GetDataByString(arrayData, "BuyScript");
        returnValue.BasePlaneID = dataTable.GetDataByInt(arrayData, "BasePlaneID");
        returnValue.PriceScript = dataTable.GetDataByInt(arrayData, "PriceScript");

        // The table stores milliseconds, so 1500 becomes 1.5 s.
        returnValue.GhostModeTime = (0.001f) * dataTable.GetDataByInt(arrayData, "GhostModeTime");
        returnValue.DropCountPowerUp = dataTable.GetDataByInt(arrayData, "DropCountPowerUp");
        returnValue.SuperShotAtkBonus = dataTable.GetDataByInt(arrayData, "SuperShotAtkBonus");
        returnValue.BonusScore = dataTable.GetDataByInt(arrayData, "BonusScore");
        returnValue.BonusCore = dataTable.GetDataByInt(arrayData, "BonusCore");

        returnValue.ItemTimeBonus = dataTable.GetDataByInt(arrayData, "ItemTimeBonus");
        returnValue.SuperShotTimeBonus = dataTable.GetDataByInt(arrayData, "SuperShotTimeBonus");
        returnValue.ShieldTimeBonus = dataTable.GetDataByInt(arrayData, "ShieldTimeBonus");
        returnValue.DoubleCoreTimeBonus = dataTable.GetDataByInt(arrayData, "DoubleCoreTimeBonus");
        returnValue.DoubleScoreTimeBonus = dataTable.GetDataByInt(arrayData, "DoubleScoreTimeBonus");
        returnValue.MaxParts = dataTable.GetDataByInt(arrayData, "MaxParts");

        return returnValue;
    }
}
