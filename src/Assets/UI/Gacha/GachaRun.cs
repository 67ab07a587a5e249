/*
 * Starts a gacha draw on click: looks up the sale price for this button's capsule type and draw
 * count, passes price, count and type to GachaResultBefor, and sends the request.
 */
using UnityEngine;

public class GachaRun : MonoBehaviour {
		
	private int _iPrice;
	public int m_iPrice
	{
		get { return _iPrice; }
		set { _iPrice = value; }
	}

	public GameObject m_GachaResultBefore;
	private GachaResultBefor m_GachaResultBeforeData;
	public int	m_iGachaCount;
	public int	m_iGachaCapsuleType;

	// Use this for initialization
	void Awake () {
	
	}
	
	void OnClick()
	{
		if (gameObject.active == false)
			return;

		QDataCapsuleChance m_CapsuleChanceData = GaldeVioDataMgr.Get.FindCapsuleChance(m_iGachaCapsuleType);
		// Price is the sale price for 1 or 10 draws; any other count keeps the previous m_iPrice.
		switch (m_iGachaCount)
		{
		case 1:
			{
				m_iPrice = m_CapsuleChanceData.Price_Sale;
			}
			break;
			
		case 10:
			{
				m_iPrice = m_CapsuleChanceData.Price10_Sale;
			}
			break;	
		}

		m_GachaResultBeforeData = m_GachaResultBefore.GetComponent<GachaResultBefor>();

		if (m_GachaResultBeforeData != null)
		{
			m_GachaResultBeforeData.m_iPrice = m_iPrice;
			m_GachaResultBeforeData.m_iNowGachaCount = m_iGachaCount;
			m_GachaResultBeforeData.m_iNowGachaType = m_iGachaCapsuleType;

			// No request is sent while the restart lock is set; continuecapsule false marks a
			// fresh draw.
			if (m_GachaResultBeforeData.m_bReStart == false)
			{
				REQ_GACHA req = new REQ_GACHA();
				req.accesstoken = Global.Account.AccessToken;
				req.userid = Global.Player.UserID;
				req.capsuletype = m_iGachaCapsuleType;
				req.consecutive = m_iGachaCount;
				req.continuecapsule = false;

				QUseNetworkHelper.Get.SendGachaRandomCapsule(req);
			}
		}
	}
}
