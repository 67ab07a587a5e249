/*
 * Switches a panel between four label layouts: hidden, a level text, a buy amount with a currency
 * icon, or a message with an exclamation mark. SetPanelState first makes sure the object is
 * active, then turns on one label group and shows or hides the icon and the exclamation mark.
 * Start fills the amount value label once from the UI text table.
 */
using UnityEngine;

public class MainPriceAndLevelPanel : MonoBehaviour {
	public UILabel lblLevel;
	public UILabel lblAmount;			// 금액
	public UILabel lblAmountValue;
	public UILabel lblText;				// 메시지
	public GameObject goCoreIcon;
	public GameObject goExclamationMark;
	public ePanelState mState;

	public enum ePanelState
	{
		hide = 0,
		free = 1,
		soojungBuy = 2,
		done = 3,
	};

	void Start()
	{
		QDataUIText qdata = GaldeVioDataMgr.Get.FindUIText(eUIText.EUI_MsgFree);
		lblAmountValue.text = qdata.Context;
	}

	void Update()
	{
	}

	/// <summary>
	/// NGUITools.SetActive is called only when the active flag differs, so repeated calls with the
	/// same value do nothing; the flag read after the change is returned.
	/// </summary>
	public bool SetActive(bool isVisible)
	{
		if ( gameObject.active != isVisible )
		{
			NGUITools.SetActive( gameObject, isVisible );
		}

		return gameObject.active;
	}

	public void SetPanelState( ePanelState state, string strText = "", BUY_TYPE buyType = BUY_TYPE.None)
	{
		// Activating first means every state except hide shows the panel; hide activates it and
		// then turns it straight off again.
		bool ret = SetActive(true);
		switch( state )
		{
			case ePanelState.hide:
				bool b = SetActive( false );
				break;

			case ePanelState.done:
				lblAmount.enabled = false;
				lblAmountValue.enabled = false;
				lblLevel.enabled = false;
				lblText.enabled = true;
				lblText.text = strText;

				SetCoreActive( false );
				SetExclamationMark( true );
				break;

			case ePanelState.free:
				lblAmount.enabled = false;
				lblAmountValue.enabled = false;
				lblText.enabled = false;
				lblLevel.enabled = true;
				lblLevel.text = strText;

				SetCoreActive( false );
				SetExclamationMark( false );
				break;

			case ePanelState.soojungBuy:
				// Core and Crystal each pick a sprite; any other buy type, including the default
				// None, keeps whatever sprite the icon had before.
				if ( buyType == BUY_TYPE.Core )
				{
					goCoreIcon.GetComponent<UISprite>().spriteName = "COM_ICO_GOLD";
				}
				else if ( buyType == BUY_TYPE.Crystal )
				{
					goCoreIcon.GetComponent<UISprite>().spriteName = "COM_ICO_SOOJUNG";
				}

				lblAmount.enabled = true;
				lblAmountValue.enabled = true;
				lblLevel.enabled = false;
				lblText.enabled = false;
				// The caller's text goes into lblAmount, while lblAmountValue keeps the text Start
				// loaded.
				lblAmount.text = strText;

				SetCoreActive( true );
				SetExclamationMark( false );
				break;
		}
	}

	/// <summary>
	/// Uses the same change-only guard as SetActive, here for the currency icon.
	/// </summary>
	void SetCoreActive( bool isVisible )
	{
		if ( goCoreIcon.active != isVisible )
		{
			NGUITools.SetActive( goCoreIcon, isVisible );
		}
	}

	void SetExclamationMark( bool isVisible )
	{
		if ( goExclamationMark.active != isVisible )
		{
			NGUITools.SetActive( goExclamationMark, isVisible );
		}
	}
};
