/*
 * Turns a ranking number into display text using UI text entries cached on first call, and cuts a
 * string to what fits on one line of a label.
 */
using UnityEngine;

public class RankTextUtil
{
    static bool _InitForRank = false;
    static QDataUIText _textFirst = null;
    static QDataUIText _textSecond = null;
    static QDataUIText _textThird = null;
    static QDataUIText _textNumber = null;

    static void Init()
    {
        _InitForRank = true;

        _textFirst = GaldeVioDataMgr.Get.FindUIText(eUIText.eRanking_1);
        _textSecond = GaldeVioDataMgr.Get.FindUIText(eUIText.eRanking_2);
        _textThird = GaldeVioDataMgr.Get.FindUIText(eUIText.eRanking_3);
        _textNumber = GaldeVioDataMgr.Get.FindUIText(eUIText.eRanking4plus);
    }

    //--------------------------------------------------------------------------------------
    //---- Rank
    //--------------------------------------------------------------------------------------
    public static string ConvertRankText(int nRanking)
    {
        if (!_InitForRank)
            Init();

        // Rankings 1 to 3 get their own entry, and every other value, including 0 and negatives,
        // uses the 4-and-above entry. The ranking is passed as {0}, so 5 becomes Format(Context,
        // 5); a missing entry gives the bare number.
        QDataUIText dataUIText = _textNumber;
        switch (nRanking)
        {
            case 1:
                dataUIText = _textFirst;
                break;
            case 2:
                dataUIText = _textSecond;
                break;
            case 3:
                dataUIText = _textThird;
                break;
        }
        if (dataUIText != null)
            return string.Format(dataUIText.Context, nRanking);

        return nRanking.ToString();
    }

    //--------------------------------------------------------------------------------------
    //---- slice text once - by width ( in unity ui )
    //--------------------------------------------------------------------------------------
    public static string TextSliceByWidth(UILabel uiLabel, string sourceText, int sliceWidth)
    {
        if (null == uiLabel)
            return string.Empty;
        if (sourceText == null)
            return string.Empty;

        // The pixel width is divided by the label's x scale to get the font's own units, so 200 at
        // scale 20 wraps at 10; the limit of one line keeps only the first line of the wrapped
        // text.
        return uiLabel.font.WrapText(
                    sourceText,
                    sliceWidth / uiLabel.transform.localScale.x,
                    1,
                    uiLabel.supportEncoding,
                    uiLabel.symbolStyle);
    }     

}
