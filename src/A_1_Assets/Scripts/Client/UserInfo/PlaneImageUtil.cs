/*
 * Sets UI sprites from game data tables: a plane icon scaled to 70 percent of its pixel size, or a
 * NOTPLANE sprite when the plane has no data, and a rank icon and rank name chosen by score from
 * the player rank table.
 */
using UnityEngine;

public class PlaneImageUtil
{
    public static void ChangeImage(UISprite uiSprite, int planeID)
    {
        QDataPlaneAbility data = GaldeVioDataMgr.Get.FindPlaneAbilityData(planeID);
        if (data != null)
        {
            uiSprite.spriteName = data.Icon_Resource;

            Vector3 scale = Vector3.one;

            // The sprite's relative size is turned into a pixel rectangle of its texture,
            // multiplied by the atlas pixel size and 0.7, then rounded; a 100 by 60 pixel sprite
            // with pixel size 1 gets a scale of 70 by 42.
            Rect r = NGUIMath.ConvertToPixels(uiSprite.relativeSize, uiSprite.mainTexture.width, uiSprite.mainTexture.height, true);
            float pixelsPerUnit = uiSprite.atlas.pixelSize;

            scale.x = Mathf.RoundToInt(r.width * pixelsPerUnit * 0.7f);
            scale.y = Mathf.RoundToInt(r.height * pixelsPerUnit *0.7f);
            scale.z = 1.0f;
            uiSprite.transform.localScale = scale;
        }
        else
        {
            uiSprite.spriteName = "NOTPLANE";
            uiSprite.MakePixelPerfect();
            
        }

    }

    public static void ChangeImage(UISprite uiSprite, UILabel uiLabel, int nHighScore)
    {
        uiSprite.spriteName = GetRankIconRes(nHighScore);
        uiLabel.text = GetRankName(nHighScore);
    }

    /// <summary>
    /// Rows are checked in the table's enumeration order and the first row that matches wins; an
    /// empty table yields an empty string.
    /// </summary>
    public static string GetRankIconRes(int score)
    {
        DataTableType table = GaldeVioDataMgr.Get.GetDataTable(GAME_DATA_TYPE.ePlayerRank);
        foreach (QDataPlayerRank rankData in table.Values)
        {
            if (score >= rankData.MinScore && score < rankData.MaxScore)
                return rankData.Icon_Resource;
            else if (score > rankData.MinScore)
                return rankData.Icon_Resource;
        }

        return string.Empty;
    }

    public static string GetRankName(int score)
    {
        DataTableType table = GaldeVioDataMgr.Get.GetDataTable(GAME_DATA_TYPE.ePlayerRank);
        foreach (QDataPlayerRank rankData in table.Values)
        {
            if (score >= rankData.MinScore && score < rankData.MaxScore)
                return rankData.UI_Text;
            else if (score > rankData.MinScore)
                return rankData.UI_Text;
        }

        return string.Empty;
    }
}
