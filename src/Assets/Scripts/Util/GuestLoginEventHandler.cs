using UnityEngine;
using LitJson;

public class GuestLoginEventHandler : MonoBehaviour
{
	public CommonMessageBox _messageBox;

	void OnEnable ()
	{

	}

	void OnClick ()
	{
		NetPlayManager.Instance.StopAllCoroutines();	// 진행 중인 로그인(AUTH, INIT ...) 요청을 끝낸다
		KakaoManager.Instance.bIsStartLogin = true;	// 아직 시작 전인 자동 로그인도 시작하지 않는다
		// Drops any logged-in session so the game starts as a guest.
		Global.Account.AccessToken = null;
		Global.Player.GameInfo = null;

		GuestGameData data;

		string strJsonData = DataSerializeMgr.GetString("GuestGameData");
		if (string.IsNullOrEmpty(strJsonData))
		{
			data = new GuestGameData();
			data.PlayDate = System.DateTime.Now;
		}
		else
		{
			data = JsonMapper.ToObject<GuestGameData>(strJsonData);
		}

		//마지막으로 처음 시작한 날이 수일 경우 초기화
		if (data.PlayDate.Date != System.DateTime.Today.Date)
		{
			data.PlayCount = 0;
			data.PlayDate = System.DateTime.Now;
		}
				
		//하루에 기공할 수 있는 횟수를 넘겼을 경우
		if (data.PlayCount >= 5)
		{
			if(_messageBox)
			{
				_messageBox.SendMsg(eMessage.MSG_LoginGuestMassage, CommonMessageBox.MessageType.OK_MODE, null );
				return;
			}
		}
	
		// The play is counted and saved before the scene starts loading.
		data.PlayCount++;
		DataSerializeMgr.SetString("GuestGameData", JsonMapper.ToJson(data));

		GameObject loadingObject = GameObject.Find("UILoadingView");
		UILoadingView loadingView = loadingObject != null ? loadingObject.GetComponent<UILoadingView>() : null;
		if (loadingView != null)
		{
			loadingView.LoadingPop("MainGameScene");
		}
		else
		{
			Application.LoadLevel("MainGameScene");
		}
	}
}
