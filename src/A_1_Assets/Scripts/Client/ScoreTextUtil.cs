/*
 * Formats score, record, play count, date and play time values for display, using UI text entries
 * that are looked up only on first use. Each public method first runs Init if it has not run yet.
 * It then passes its value and the matching cached entry to a formatter. When an entry is missing,
 * each formatter falls back to a plain conversion.
 */
using UnityEngine;
using System;

public class ScoreTextUtil
{

    static bool _Init = false;
    static QDataUIText _textScore = null;
	static QDataUIText _textRecord = null;
	static QDataUIText _textCount = null;
	static QDataUIText _textDateTime = null;
	static QDataUIText _textPlayTime = null;

    static QDataUIText _textWinCount = null;
	
	static void Init()
	{
		_Init = true;
		
		_textScore = GaldeVioDataMgr.Get.FindUIText( eUIText.eScore );
		_textRecord = GaldeVioDataMgr.Get.FindUIText( eUIText.eRecord );
		_textCount = GaldeVioDataMgr.Get.FindUIText( eUIText.ePlayCount );
		_textDateTime = GaldeVioDataMgr.Get.FindUIText( eUIText.eCreateDateTime );
		_textPlayTime = GaldeVioDataMgr.Get.FindUIText( eUIText.eQuestPlayTime );

        _textWinCount = GaldeVioDataMgr.Get.FindUIText( eUIText.ePlayerResultLoseWinCount);
	}

	/// <summary>
	/// A zero value is shown as the entry's Context text instead of a number, and falls back to the
	/// comma-formatted digits only when the entry is null; nonzero values are always
	/// comma-formatted.
	/// </summary>
	static string NumberToText(QDataUIText uitextData, System.Int64 number)
	{
		string str;
		if( number == 0 )
		{
			if( uitextData != null )
				str = uitextData.Context;
			else
				str = Global.Util.AddComaString(number);
		}
		else
		{
			str = Global.Util.AddComaString(number);
		}
		
		return str;
		
	}
	
	static string NumberToText(QDataUIText uitextData,  int number)
	{
		return NumberToText(uitextData, System.Convert.ToInt64(number));
	}
	
	public static string ScoreToText( System.Int64 score )
	{
		if( !_Init )
			Init();
		return NumberToText(_textScore, score);
	}
	
	public static string RecordToText(  int record )
	{
		if( !_Init )
			Init();
		return NumberToText(_textRecord, record);
	}
	
	public static string CountToText(  int count )
	{
		if( !_Init )
			Init();
		return NumberToText(_textCount, count);
	}
	
	public static string DateTimeToText( System.DateTime dataValue )
	{
		if( !_Init )
			Init();
		string str;
		if( _textDateTime != null)
			str = dataValue.ToString(_textDateTime.Context);
		else
			str = dataValue.ToString();
		
		return str;
	}
	
	public static string PlayTimeToText( int playTime )
	{
		if( !_Init )
			Init();
		string str;

        // Zero reuses the record entry rather than the play time one. Otherwise, 3725 seconds
        // gives TotalHours 1.03, which is cast to 1, and Minutes 2, so Context receives 1 and 2;
        // leftover seconds are dropped and hours are not capped at 24.
        if (playTime == 0)
            str = RecordToText(playTime); 
        else
        {
            if (_textPlayTime != null)
            {
                System.TimeSpan span = TimeSpan.FromSeconds(playTime);
                str = String.Format(_textPlayTime.Context, (int)span.TotalHours, span.Minutes);
            }
            else
                str = playTime.ToString();
        }
		
		return str;
	}

    public static string WinCountToText(int winCount)
    {
        if (!_Init)
            Init();

        if (winCount == 0)
            return NumberToText(_textRecord, winCount);
        else
            return string.Format(_textWinCount.Context, winCount);
    }
}
