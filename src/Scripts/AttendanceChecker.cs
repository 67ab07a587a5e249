/*
 * At start, opens the attendance panel with a gold or crystal card, but only while the current
 * player still has a check-in reward pending.
 */
using UnityEngine;
using System.Collections.Generic; // Dictonary를 위하여
using System.Xml; // XML 파서를 위하여

public class AttendanceChecker : MonoBehaviour
{
	public AttendancePanel		panel;						// 출석체크 이벤트

	void Start ()
	{
		PlayerInfo userInfo = Global.Player;
		if (null == userInfo)
		{
			return;
		}
		
		if (userInfo.CheckInReward)
		{
			// A count of exactly 7 gives the crystal card and any other count the gold card; for
			// example, CheckInCount 3 gives GOLD.
			panel.SetCard((userInfo.CheckInCount == 7) ? CardAnimation.CARD_TYPE.CRYSTAL : CardAnimation.CARD_TYPE.GOLD);
			panel.Open(AttendancePanel.EventType.Attendance);
		}
	}
}
