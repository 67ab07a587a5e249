/*
 * Handles the buttons on the lobby warp mode panel. OnClick dispatches to a handler by sending the
 * name of m_eventName as a message to its own GameObject. SetREQ_START must be called before any
 * click, because the start handlers write into and send the stored request. Normal start also
 * shows the loading view and hides the panel.
 */
using UnityEngine;

///
/// Warp mode panel Button
///
public class LobbyWarpModeEventHandler : MonoBehaviour {

	public enum WarpEvent { 
		OnWarpStart,
		OnNormalStart,
		OnBack
	}

	private REQ_START_V31	m_StartData;

	public	LobbyWarpModeEventHandler.WarpEvent	m_eventName;

	public void	SetREQ_START( REQ_START_V31 data )
	{
		m_StartData	= data;
	}

	private void	OnClick()
	{
		// The enum member's name is the method name invoked, so the handler names must match
		// WarpEvent exactly. DontRequireReceiver keeps a missing handler from raising an error.
		SendMessage( m_eventName.ToString(), SendMessageOptions.DontRequireReceiver );
	}
	
	private void	OnWarpStart()
	{
		// The mode is written before the rest-time check, so a refused warp still leaves the mode
		// updated.
		m_StartData.mode			= SetupDataInfo.Get.i_ModeLevel;
		if( Global.Util.IsWarpRestTime() )
		{
			CommonMessageBox.Instance.SendMsg( eMessage.MSG_WarpDisable, CommonMessageBox.MessageType.OK_MODE, null );
			return;
		}
		
		// Marks the request as a warp start, aimed at the stage from Global.Util.GetBestWarpStage,
		// and sends it for a warp check.
		m_StartData.warp			= 1;
		m_StartData.warpstage		= Global.Util.GetBestWarpStage();
		Debug.Log( "WarpStage : " + m_StartData.warpstage );

		QUseNetworkHelper.Get.SendWarpCheckStart( m_StartData );	
	}
	
	private void	OnNormalStart()
	{
		// Clears the warp flag, sends the start, then shows the loading view with empty text and
		// hides the panel.
		m_StartData.warp			= 0;
		QUseNetworkHelper.Get.SendStart( m_StartData );
		
		GameObject goLoading = Global.Util.GetChild_AtLobby("UILoadingView");
		if( null != goLoading ) {
			UILoadingView view	= goLoading.GetComponent<UILoadingView>();
			if( null != view ) {
				view.LoadingPop(string.Empty);
			}
		}
		
		GameObject WarpModePanel = Global.Util.GetChild_AtLobby("LobbyWarpModePanel");
		if( null != WarpModePanel )
		{
			NGUITools.SetActive(WarpModePanel, false);
		}
	}
	
	private void	OnBack()
	{
		GameObject WarpModePanel = Global.Util.GetChild_AtLobby("LobbyWarpModePanel");
		if( null != WarpModePanel )
		{
			NGUITools.SetActive(WarpModePanel, false);
		}
	}
}
