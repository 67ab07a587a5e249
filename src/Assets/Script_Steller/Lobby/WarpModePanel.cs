/*
 * Fills the warp mode panel's stage and point labels from the player's best warp record when the
 * panel wakes. SetWarpModePanelData is public, so it can be called again to refresh them.
 */
using UnityEngine;


public class WarpModePanel : MonoBehaviour 
{
    //라벨에 텍스트 넣기
    void SetLabelText(string labelName, string labelText)
    {
        // A missing child or label is skipped without notice.
        GameObject m_Name = Global.Util.GetChild(this.gameObject, labelName);
        if(m_Name != (GameObject)null)
        {
            UILabel uiLabel = m_Name.GetComponent<UILabel>();
            if(uiLabel != (UILabel)null)
            {
                uiLabel.text = labelText;
            }
        }
    }

	void Awake () 
    {
	    SetWarpModePanelData();
	}

    //Warp패널 출력데이터를 셋팅한다.
    public void SetWarpModePanelData()
    {
        QDataUIText orgStageDesc = Global.GameData.FindUIText(eUIText.Text_301);
        if (orgStageDesc != (QDataUIText)null)
        {
            // If no boss row is found, the stage stays 0 and is still shown.
            int iStage = 0;
            
            // 최고기록을 넘으면 다음 보스 스테이지 출력
            QDataBossApper bossAppearData = Global.GameData.FindBossAppearData(Global.Player.m_BestWarpInfo.useCoupon.GetSafty());
            if( bossAppearData != (QDataBossApper)null )
            {
                int iAreaOffset = 0;
                // Outside Easy mode each remainCoupon step above 1 adds 20 stages: remainCoupon 3
                // with boss Stage 5 gives 2 × 20 + 5 = 45, while Easy mode shows 5.
                if (SetupDataInfo.Get.m_eModeLevelType != MODE_LEVEL_TYPE.Easy)
                {
                    iAreaOffset = (Global.Player.m_BestWarpInfo.remainCoupon.GetSafty() - 1) * 20;
                }
                iStage = iAreaOffset + bossAppearData.Stage;
            }

            string stageName = string.Format(orgStageDesc.Context, iStage.ToString());
            SetLabelText("Label_Stage", stageName);
            // "#,##0" groups thousands, e.g. 1234567 becomes "1,234,567".
            SetLabelText("Label_Point", Global.Player.m_BestWarpInfo.goldSafeInt.GetSafty().ToString("#,##0"));
        }
    }
}
