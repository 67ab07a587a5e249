/*
 * Runs an on-screen debug loop that keeps buying gacha capsules until a chosen reward appears. The
 * Gacha Start button checks serchID against the data tables and sends the first request. Each
 * success response arrives at res_gacharesult_success, which copies the new Core and Crystal
 * balances and scans the rewards with the check that gachaTestType selects. While nothing matches,
 * it sends the next request with continuecapsule set. continueCount counts rewards scanned and
 * totalCount counts responses; both restart at zero on each button press, and a failure response
 * only logs, which ends the loop.
 */
using UnityEngine;

public class GachaTestCode : MonoBehaviour
{
    /// <summary>
    /// Each value reaches REQ_GACHA.capsuletype through an int cast, so the explicit numbers, not
    /// the member order, are what gets sent.
    /// </summary>
    public enum GachaType
    {
        GachaNormal = 1,		// 골드
        GachaPerm = 2,			// 영구 골드
        SaleGoldCapsule = 14,	// 할인 골드
        SaleGoldCapsule2 = 15,	// 할인골드2
    }

    /// <summary>
    /// Cast to int and sent as the consecutive count; only GachaNormal and GachaPerm keep 10, and
    /// every other capsule type is sent as 1.
    /// </summary>
    public enum GachaCount
    {
        SingleGacha = 1,
        TenGacha = 10,
    }

    public enum GachaTestType
    {
        GachaParts,			// 뽑은 상품이 특정 상품만 나오고 끝나는 것을 확인
        GachaItem,			// 뽑은 상품이 특정 상품만 나오고 끝나는 것을 확인
        GachaPartsGrade,	// 뽑은 상품이 특정 등급만 나오고 끝나는 것을 확인
    }

    /// <summary>
    /// Not read by the loop; GachapartsGrade overwrites it with the grade of each parts reward it
    /// looks up, so after a run it holds the last grade seen.
    /// </summary>
    public PARTS_GRADE serchGrade;
    public int serchID = 0;

    /// <summary>
    /// These two flags are one-shot stops: when one is set, the next success response clears it and
    /// returns without sending another request.
    /// </summary>
    public bool captureTest = false;
    public bool finishAutoUpdate = false;

    public int continueCount = 0;
    public int totalCount = 0;

    public GachaTestCode.GachaType gachaType = GachaTestCode.GachaType.GachaNormal;
    public GachaTestCode.GachaCount gachaCount = GachaTestCode.GachaCount.SingleGacha;
    public GachaTestCode.GachaTestType gachaTestType = GachaTestCode.GachaTestType.GachaItem;

    void Start()
    {
    }

    void Update()
    {
    }

    void OnGUI()
    {
        if (GUI.Button(new Rect(15.0f, 125.0f, 100.0f, 50.0f), "Gacha Start"))
        {
            continueCount = 0;
            totalCount = 0;

            // Every test type needs serchID to name an existing row, including GachaPartsGrade,
            // whose stop check ignores serchID and looks only for a legend grade.
            if (CheckItem() == false)
            {
                NGUIDebug.Log("현재 serchID를 기입하시지 않았거나 없는 ID입니다. serchID와 TestType을 기입해주세요.");
                NGUIDebug.Log(string.Format("현재 서치 아이디:{0}", serchID));
                NGUIDebug.Log(string.Format("현재 테스트 타입:{0}", gachaTestType.ToString()));
                return;
            }

            REQ_GACHA Gacha = new REQ_GACHA();
            Gacha.accesstoken = Global.Account.AccessToken;
            Gacha.userid = Global.Player.UserID;
            Gacha.capsuletype = (int)gachaType;
            Gacha.consecutive = (int)gachaCount;

            // Only the normal and permanent gold capsules allow a ten-draw; for example,
            // SaleGoldCapsule with TenGacha is still sent with consecutive 1.
            if (gachaType != GachaType.GachaNormal &&
                gachaType != GachaType.GachaPerm)
            {
                Gacha.consecutive = 1;
            }

            // False marks the first draw of a run; the repeat requests sent from the success
            // callback use true.
            Gacha.continuecapsule = false;
            NetPlayManager.Instance.RequestGachaRandomCapSule(Gacha, res_gacharesult_success, res_fail_Money);
        }
    }

    private bool CheckItem()
    {
        // GachaItem is checked against gold capsule data and both parts types against parts
        // ability data; any other value passes.
        switch (gachaTestType)
        {
            case GachaTestCode.GachaTestType.GachaItem:
                {
                    QDataGoldCapsule gold = GaldeVioDataMgr.Get.FindGoldCapsule(serchID);

                    if (gold == null)
                    {
                        return false;
                    }
                    break;
                }
            case GachaTestCode.GachaTestType.GachaParts:
            case GachaTestCode.GachaTestType.GachaPartsGrade:
                {
                    QDataPartsAbility parts = GaldeVioDataMgr.Get.FindPartsAbilityItem(serchID);

                    if (parts == null)
                    {
                        return false;
                    }
                    break;
                }
        }

        return true;
    }

    public void res_fail_Money(string code, string errormsg)
    {
        NGUIDebug.Log("fail_Money");
    }

    public void res_gacharesult_success(RES_GACHA data)
    {
        // Runs before the stop checks, so the bottom UI refreshes even on the response that ends a
        // run.
        QUseNetworkHelper.Get.BottomUIUpdate();

        // The capture stop returns before the balances or totalCount are updated, while the finish
        // stop also zeroes both counters.
        if (captureTest == true)
        {
            captureTest = false;
            return;
        }

        if (finishAutoUpdate == true)
        {
            finishAutoUpdate = false;
            continueCount = 0;
            totalCount = 0;
            return;
        }

        Global.Player.Core = data.Core;
        Global.Player.Crystal = data.Crystal;

        bool bContinue = false;

        totalCount++;

        // GachaParts and GachaItem both end on an exact RewardID match with serchID;
        // GachaPartsGrade ends on any legend-grade part.
        switch (gachaTestType)
        {
            case GachaTestCode.GachaTestType.GachaParts:
            case GachaTestCode.GachaTestType.GachaItem:
                bContinue = GachaPartsID(data);
                break;
            case GachaTestCode.GachaTestType.GachaPartsGrade:
                bContinue = GachapartsGrade(data);
                break;
        }

        // The repeat request is rebuilt from the current fields, so changing gachaType or
        // gachaCount between responses takes effect on the next draw.
        if (bContinue == true)
        {
            REQ_GACHA Gacha = new REQ_GACHA();
            Gacha.accesstoken = Global.Account.AccessToken;
            Gacha.userid = Global.Player.UserID;
            Gacha.capsuletype = (int)gachaType;
            Gacha.consecutive = (int)gachaCount;
            
            if (gachaType != GachaType.GachaNormal && 
                gachaType != GachaType.GachaPerm)
            {
                Gacha.consecutive = 1;
            }

            Gacha.continuecapsule = true;
            NetPlayManager.Instance.RequestGachaRandomCapSule(Gacha, res_gacharesult_success, res_fail_Money);
        }
    }

    private bool GachapartsGrade(RES_GACHA data)
    {
        // Rewards whose ID has no parts data are counted but skipped. The method returns false at
        // the first legend part, so continueCount includes that reward; true means draw again.
        foreach (CapsuleRewardInfo info in data.CapsuleRewardList)
        {
            continueCount++;

            QDataPartsAbility parts = GaldeVioDataMgr.Get.FindPartsAbilityItem(info.RewardID);

            if (parts != null)
            {
                serchGrade = parts.GetPartsGrade();

                if (parts.GetPartsGrade() == PARTS_GRADE.PARTS_LEGEND)
                {
                    return false;
                }
            }
        }

        return true;
    }

    private bool GachaPartsID(RES_GACHA data)
    {
        // Returns false at the first reward whose ID equals serchID; for example, a ten-draw whose
        // third item matches adds 3 to continueCount.
        foreach (CapsuleRewardInfo info in data.CapsuleRewardList)
        {
            continueCount++;

            if (serchID == info.RewardID)
            {
                return false;
            }
        }

        return true;
    }
}
