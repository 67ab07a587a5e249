/*
 * Runs the animated screen shown before gacha results. Update drives a timeline: the gauge
 * segments and percent label fill until m_fEffectEndTime. For m_fTargetTime more, the cube spin
 * delay is recomputed each frame, and then StopProgress shows the Gacharesult panel with a sale
 * label. GachaRun fills in price, type and count before a draw, and RestartGacha reuses them,
 * guarded by the m_bReStart lock. GachaResultBeforClose rewinds everything through ClearData.
 */
using UnityEngine;

public class GachaResultBefor : MonoBehaviour {
	const int MAX_FRAME = 15;

	/// <summary>
	/// Indices into m_GachaResultButton: 0 holds the restart button and 1 the skip button, as wired
	/// in init; MAX_BUTTON is the array size.
	/// </summary>
	private enum BUTTON_ENEBLE {
		BUTTON_ENEBLE1,
		BUTTON_ENEBLE2,
		MAX_BUTTON
	}

	/// <summary>
	/// Price, type and count below are written by GachaRun on each draw and read back for the sale
	/// label and for restart requests.
	/// </summary>
	private int _iPrice;
	public int m_iPrice
	{
		get { return _iPrice; }
		set { _iPrice = value; }
	}

	private int _iNowGachaType;
	public int m_iNowGachaType
	{
		get { return _iNowGachaType; }
		set { _iNowGachaType = value; }
	}

	private int _iNowGachaCount;
	public int m_iNowGachaCount
	{
		get { return _iNowGachaCount; }
		set { _iNowGachaCount = value; }
	}

	private int _iGachaRestartCount;
	public int m_iGachaRestartCount
	{
		get { return _iGachaRestartCount; }
		set { _iGachaRestartCount = value; }
	}

	public GameObject Guage;
	public GameObject GuageGrid;
	public GameObject Total;
	public GameObject SkipButton;
	public GameObject ReStartButton;
	public GameObject GachaResult;
	public GameObject Cube;

	private string m_strPercentPerRate;
	private string m_strSalePerRate;
	/// <summary>
	/// Timeline in seconds: the gauge fills until m_fEffectEndTime, then a second phase lasts
	/// m_fTargetTime before the result shows; m_fLoadingTime scales the gauge segments and the
	/// percent.
	/// </summary>
	public float m_fTargetTime;
	public float m_fEffectEndTime;
	public float m_fLoadingTime;
	private float m_fTimeCount;
	private float m_fGachaResultCount;
	private float m_fRestartDelayTimeCount;
	private int m_iCurrentGuage;
	/// <summary>
	/// Once StopProgress sets this, Update skips the whole timeline until ClearData clears it.
	/// </summary>
	private bool m_bGaugeSetStopFlag = false;

	private ParticleSystem m_ParticleSystem;
	private UILabel m_ProgressLable;
	public Gacharesult m_GachaResultData;
	public GameObject[] m_iCubeInitTexArray;

	private UIButton[] m_GachaResultButton = new UIButton[(int)BUTTON_ENEBLE.MAX_BUTTON];
	private string m_strCubeSpriteName = "CUBE_SPIN_";
	public UISprite m_CubeSprite;
	private int m_iCubeAnimationPlayScale = 50;
	private int m_iCubeAnimationTotalCount = 50;
	private int m_iCubeFrame;
	private float m_CubeAnimationDelay;
	private float m_CubeAnimationTimeCount;
	private bool m_bCubeAnimationFlag = true;
	private bool _bReStart;
	/// <summary>
	/// Restart lock: while it is set, GachaRun and RestartGacha send no request; Update clears it
	/// just over one second after it is set.
	/// </summary>
	public bool m_bReStart
	{
		get { return _bReStart; }
		set { _bReStart = value; }
	}
	
	// Use this for initialization
	void Start () {
		init();
	}
	
	public void init()
	{
		m_ParticleSystem = Guage.GetComponent<ParticleSystem>();
		m_ProgressLable = Total.GetComponent<UILabel>();
		m_GachaResultData = GachaResult.GetComponent<Gacharesult>();
		m_GachaResultData.Init();
		GachaResult.SetActive(false);
		m_GachaResultButton[1] = SkipButton.GetComponent<UIButton>();
		m_GachaResultButton[0] = ReStartButton.GetComponent<UIButton>();
		ResetButton(false);
		m_strPercentPerRate = GaldeVioDataMgr.Get.FindUIText(eUIText.UI_PROGRESS_NUMBER).Context;
		m_strSalePerRate = GaldeVioDataMgr.Get.FindUIText(eUIText.UI_SALE_NUMBER).Context;

		Transform skipText = m_GachaResultButton[1].transform.FindChild("Label");
		UILabel skipTextLabel = skipText.GetComponent<UILabel>();
		skipTextLabel.text = GaldeVioDataMgr.Get.FindUIText(eUIText.UI_REMOVE_CUBE).Context;

		Transform restartText = m_GachaResultButton[0].transform.FindChild("Label");
		UILabel restartTextLabel = restartText.GetComponent<UILabel>();
		restartTextLabel.text = GaldeVioDataMgr.Get.FindUIText(eUIText.UI_RESTART).Context;

		m_iCubeAnimationPlayScale = m_iCubeAnimationTotalCount;
		m_bReStart = false;
		CubeAniInit();
	}
	
	public void PlaySound() {
		GameObject cube = QSoundMgr.instance.Play ("Sound/Sound/Cube_Effect_Obj(Long)");
	}

	// Update is called once per frame
	void Update () {
		//동영상 출력이 끝날때까지 딜레이를 안쓸려고 했는데
		//버튼을 다시 A랜덤 테이블을 다시 받아서 출력해야되는데 모델을 딜레이도 없이 바로 버튼누르면 출력한테이블을 또 받아서 출력해버릴 수 있기때문에
		//딜레이를 한번 걸어주기로함.
		if (m_bReStart)
		{
			m_fRestartDelayTimeCount += Time.deltaTime;
			if(m_fRestartDelayTimeCount > 1.0f)
			{
				m_bReStart = false;
				m_fRestartDelayTimeCount = 0.0f;
			}
		}

		if (m_bGaugeSetStopFlag == true)
			return;

		m_fTimeCount += Time.deltaTime;
		if (m_fTimeCount < m_fEffectEndTime)
		{
			UpdateProgressBar();
			m_fGachaResultCount = 0.0f;
		}
		else if (m_fGachaResultCount < m_fTargetTime && m_fTimeCount >= m_fEffectEndTime)
		{
			m_fGachaResultCount += Time.deltaTime;
			// Recomputes the spin delay each frame: with scale 50, target time 1 and a 0.04 s
			// frame, 50 / 1 * 0.04 = 2 truncates to 2, so the delay is 1 / 2 / 15 ≈ 0.033 s.
			float fLastDelay = m_iCubeAnimationPlayScale / m_fTargetTime;
			fLastDelay *= Time.deltaTime;
			m_CubeAnimationDelay = 1.0f / (int)fLastDelay ;
			m_CubeAnimationDelay /= (float)MAX_FRAME;
			UpdateProgressBar();
		}
		else if (m_fGachaResultCount >= m_fTargetTime)
		{
			if (GachaResult.active == false)
			{
				if (m_bCubeAnimationFlag == true)
					m_bCubeAnimationFlag = false;
				StopProgress();
			}
		}
		CubeAnimation();
	}

	private void UpdateProgressBar()
	{
		// Segment threshold: with a loading time of 3 s and 6 segments, segment i lights once
		// elapsed time passes 0.5 * i s; the index stops at the last segment.
		float fTotalPercent = m_fLoadingTime / m_iCubeInitTexArray.Length * m_iCurrentGuage;

		if (m_fTimeCount > fTotalPercent)
		{
			Cube_Progress CubeUI = m_iCubeInitTexArray[m_iCurrentGuage].GetComponent<Cube_Progress>();
			CubeUI.GuageOnOff(true);
			
			if (m_iCurrentGuage < m_iCubeInitTexArray.Length-1)
				m_iCurrentGuage++;
		}
		
		// E.g. 1.5 s of 3 s gives 50; the label reads 100 on the frame before loading time would
		// be reached, judged by the current frame's length.
		int iPercent = (int)((m_fTimeCount / m_fLoadingTime) * 100);
		if (m_fTimeCount + Time.deltaTime >= m_fLoadingTime)
			iPercent = 100;
		m_ProgressLable.text  = string.Format(m_strPercentPerRate, iPercent);
	}

	private void StopProgress()
	{
		// Resets the spin timer, freezes the timeline and shows the result panel; the checks below
		// pick the final label text.
		if (m_fGachaResultCount >= m_fTargetTime)
		{
			m_fGachaResultCount = 0.0f;
			m_bCubeAnimationFlag = false;
			m_bGaugeSetStopFlag = true;
			GachaResult.SetActiveRecursively ( true );

			// Types 1 and 2 load their own sale format; any other type keeps the format last
			// stored, starting with the UI_SALE_NUMBER text from init.
			switch (m_iNowGachaType)
			{
			case 1:
				{
					QDataUIText m_SaleText = GaldeVioDataMgr.Get.FindUIText(eUIText.UI_CUBE_CPROGRESS_01);
					if (m_SaleText != null)
						m_strSalePerRate = m_SaleText.Context;
				}
				break;

			case 2:
				{
					QDataUIText m_SaleText = GaldeVioDataMgr.Get.FindUIText(eUIText.UI_CUBE_CPROGRESS_02);
					if (m_SaleText != null)
						m_strSalePerRate = m_SaleText.Context;
				}
				break;
			}
			
			Vector3 vec = m_ProgressLable.gameObject.transform.localPosition;
			vec.Set(vec.x, -303.0f, vec.z);
			m_ProgressLable.gameObject.transform.localPosition = vec;

			Vector3 textScale = m_ProgressLable.gameObject.transform.localScale;
			textScale.Set(34.0f, 34.0f, 1.0f);
			m_ProgressLable.gameObject.transform.localScale = textScale;

			// Ticket results show the plain sale text; other results format in the sale percent
			// and the price as arguments 0 and 1.
			if(m_GachaResultData.m_Tiket == true)
			{ 
				QDataUIText SaleText = GaldeVioDataMgr.Get.FindUIText(eUIText.UI_SALE_NUMBER);
				if (SaleText != null)
					m_ProgressLable.text = SaleText.Context;
			}
			else
				m_ProgressLable.text  = string.Format(m_strSalePerRate, GetSalePercent(), m_iPrice);
		}
	}

	/// <summary>
	/// Discount percent from the capsule price table for a 1 or 10 draw: e.g. price 100 and sale
	/// price 80 give (100 - 80) / (100 / 100) = 20, truncated to int.
	/// </summary>
	private int GetSalePercent()
	{
		float fPercent = 0;
		float fNonSalePrice = 0;
		float fSalePrice = 0;

		QDataCapsuleChance m_CapsuleChanceData = GaldeVioDataMgr.Get.FindCapsuleChance(m_iNowGachaType);
		if (m_CapsuleChanceData != null)
		{
			switch (m_iNowGachaCount)
			{
			case 1:
				{
					fNonSalePrice = m_CapsuleChanceData.Price;
					fSalePrice = m_CapsuleChanceData.Price_Sale;
				}
				break;
					
			case 10:
				{
					fNonSalePrice = m_CapsuleChanceData.Price10;
					fSalePrice = m_CapsuleChanceData.Price10_Sale;
				}
				break;	
			}

			fPercent = (fNonSalePrice-fSalePrice) / (fNonSalePrice/100);
		}
		
		return (int)fPercent;
	}

	public void ResetButton(bool bSet)
	{
		for (int i = 0; i < (int)BUTTON_ENEBLE.MAX_BUTTON; ++i)
			m_GachaResultButton[i].isEnabled = bSet;
	}

	/// <summary>
	/// Rewinds the timeline, gauge, particle and cube animation, and drops the previous response
	/// ahead of the next draw.
	/// </summary>
	public void ClearData()
	{
		m_fTimeCount = 0.0f;
		m_iCurrentGuage = 0;
		m_fGachaResultCount = 0.0f;
		m_ParticleSystem.Play ( true );
		m_bCubeAnimationFlag = true;
		m_bGaugeSetStopFlag = false;
		ResetButton(false);
		CubeAniInit();
		m_GachaResultData.m_GachaResultConvert = null;
		InitProgress();
	}

	public void InitProgress()
	{
		// 리셋
		if (m_ProgressLable != null)
		{
			Vector3 textPos = m_ProgressLable.gameObject.transform.localPosition;
			textPos.Set(textPos.x, -289.4f, textPos.z);
			m_ProgressLable.gameObject.transform.localPosition = textPos;
				
			Vector3 textScale = m_ProgressLable.gameObject.transform.localScale;
			textScale.Set(42.0f, 42.0f, 1.0f);

			m_ProgressLable.gameObject.transform.localScale = textScale;
		}

		foreach (GameObject Child in m_iCubeInitTexArray)
		{
			Cube_Progress CubeUI = Child.GetComponent<Cube_Progress>();
			CubeUI.GuageOnOff(false);
		}
	}

	/// <summary>
	/// Acts only for a button named RestartButton; sends the same capsule type and count with
	/// continuecapsule set, and counts the restart.
	/// </summary>
	void RestartGacha(GameObject Button)
	{
		if (Button == null || Button.name != "RestartButton")
			return;

		if (m_bReStart == false)
		{
			m_iGachaRestartCount++;
			REQ_GACHA req = new REQ_GACHA();
			req.accesstoken = Global.Account.AccessToken;
			req.userid = Global.Player.UserID;
			req.capsuletype = m_iNowGachaType;
			req.consecutive = m_iNowGachaCount;
			req.continuecapsule = true;

			QUseNetworkHelper.Get.SendGachaRandomCapsule(req);
		}
	}

	void GachaResultBeforComplete()
	{
		GachaResultBeforClose();
		//큐브들 선택할 수 있도록 활성화
		OnCubeSelect();
	}

	/// <summary>
	/// Also called by Gacharesult after a ticket result; resets the data before hiding and clears
	/// the restart count.
	/// </summary>
	public void GachaResultBeforClose()
	{
		ClearData();
		gameObject.SetActiveRecursively(false);
		m_iGachaRestartCount = 0;
	}

	public void OnCubeSelect()
	{
		if( Cube != null)
			Cube.gameObject.SetActiveRecursively(true);
	}

	// 큐브 애니매이션 초기화
	void CubeAniInit()
	{
		m_bCubeAnimationFlag = true;
		m_CubeAnimationDelay = 1.0f/m_iCubeAnimationTotalCount;
		m_CubeAnimationDelay /= MAX_FRAME;
		m_CubeAnimationTimeCount = 0.0f;
		m_iCubeFrame = 0;

		string pszStr = m_strCubeSpriteName + "{0}{1}";
		m_CubeSprite.name = string.Format(pszStr, 0, 0);
	}

	// 큐브 애니매이션
	void CubeAnimation()
	{
		if (m_bCubeAnimationFlag == false)
			return;
	
		m_CubeAnimationTimeCount += Time.deltaTime;
		
		// Advances one frame per elapsed delay and wraps after 15 frames (0 to 14); names are
		// zero-padded, e.g. frame 3 gives CUBE_SPIN_03 and frame 12 gives CUBE_SPIN_12.
		if (m_CubeAnimationDelay <= m_CubeAnimationTimeCount)
		{		
			m_CubeAnimationTimeCount = 0.0f;
			m_iCubeFrame++;

			if (m_iCubeFrame >= MAX_FRAME)
				m_iCubeFrame = 0;

			string strNum =  m_strCubeSpriteName;
			if (m_iCubeFrame < 10)
			{
				strNum += "{0}{1}";
				strNum = string.Format ( strNum, 0, m_iCubeFrame );
			}
			else
			{
				strNum += "{0}";
				strNum = string.Format ( strNum, m_iCubeFrame );
			}

			m_CubeSprite.spriteName = strNum;
		}
	}
}
