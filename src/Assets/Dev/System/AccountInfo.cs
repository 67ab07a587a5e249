/*
 * Holds one account's login data: the access token from the auth response, several version and
 * code strings, the last login time, and notice lists sorted by kind, each starting empty.
 */
using System;
using System.Collections.Generic;

public class AccountInfo
{
	public string AccessToken;		// 인증 응답의 access token
	public string Version;
	public string WMGuid;
	public string WMAuth;
	public string WMGameCode;
	public string InitCode;
	public DateTime LastLogin;

	// 공지사항 리스트
	public List<NoticeInfo> NoticeList = new List<NoticeInfo>();
	public List<NoticeInfo> NoticeListNormal = new List<NoticeInfo>();
	public List<NoticeInfo> LineNoticeList = new List<NoticeInfo>();
	public List<NoticeInfo> WebNoticeList = new List<NoticeInfo>();
	public List<NoticeInfo> formColorBoard = new List<NoticeInfo>();
	public List<NoticeInfo> formCircleBoard = new List<NoticeInfo>();
}
