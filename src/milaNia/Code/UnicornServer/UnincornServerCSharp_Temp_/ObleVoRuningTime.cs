/*
 * Persistent singleton, created on demand, that tracks two timeouts. One is a session countdown of
 * FixServerSessionHour hours, run in Update only while IsRuningCheck is true. The other compares
 * how long the app was paused with FixPausedWatingTimeMin minutes. Either expiry calls Reset and
 * shows a message box whose OnMsgRev callback returns to LoginScene.
 */
using UnityEngine;

public class ObleVoRuningTime : MonoBehaviour
{
	private bool RuningCheck = false;

	static ObleVoRuningTime m_Instance = null;
	
	/// <summary>
	/// Awake overwrites the initial values below.
	/// </summary>
	private float m_BackgroundTime = 1800.0f;
	public float m_PausedWatingTime = 1800.0f;
	public float FixPausedWatingTimeMin = 30;

	public float m_FixServerSessionTime = 14400;
	public float m_ServerSessionTime = 14400;
	public float FixServerSessionHour = 4;

	static public ObleVoRuningTime Get
	{
		get
		{
			if( null == m_Instance )
			{
				m_Instance = FindObjectOfType( typeof( ObleVoRuningTime ) ) as ObleVoRuningTime;
				if( null == m_Instance )
				{
					GameObject obj = new GameObject( "ObleVoRuningTime" );
					m_Instance = obj.AddComponent( typeof( ObleVoRuningTime ) ) as ObleVoRuningTime;
				}
			}

			return m_Instance;
		}

	}

	void OnApplicationQuit()
	{
		m_Instance = null;
	}
	
	void Awake()
	{
		DontDestroyOnLoad( this );
		
		// Minutes and hours are converted to seconds: 30*60 = 1800, 4*60*60 = 14400.
		m_PausedWatingTime = FixPausedWatingTimeMin * 60;
		m_BackgroundTime = m_PausedWatingTime;

		m_FixServerSessionTime = FixServerSessionHour * 60 * 60;
		m_ServerSessionTime = m_FixServerSessionTime;
	}

	// Use this for initialization
	void Start ()
	{

	}

	void Update()
	{
		if (false == RuningCheck)
			return;

		// 서버 세션시간
		if (isServerSessionTime())
		{
			// Expiry is acted on only outside MainGameScene. Inside it, the countdown stays at or
			// below zero and fires as soon as the scene changes.
			if (Application.loadedLevelName != "MainGameScene")
			{
				Debug.Log("server session time over");
				// Reset clears RuningCheck, so Update stops and the message is sent once.
				Reset();
				
				CommonMessageBox.Instance.SendMsg(eMessage.MSG_LongTimeGamePlayOverText, CommonMessageBox.MessageType.OK_MODE, OnMsgRev);
			}
		}
	}

	public void OnMsgRev(bool isOK)
	{
		KakaoManager.Instance.gameIsStart = false;	// 롱타임로그인시 kakao login 오류
		QUseNetworkHelper.Get.InitLoginScene();
		Application.LoadLevel("LoginScene");
	}

	void GotoLoginScene()
	{
		
	}

	void FixedUpdate()
	{

	}

	/// <summary>
	/// Runs whether or not IsRuningCheck is set.
	/// </summary>
	void OnApplicationPause(bool isPause)
	{
		if (isSleepModeTime(isPause))
		{
			Debug.Log("over sleep mode");
			Reset();

			CommonMessageBox.Instance.SendMsg(eMessage.MSG_WatingTimeOverText, CommonMessageBox.MessageType.OK_MODE, OnMsgRev);
		}
	}
	
	bool isServerSessionTime()
	{
		float deltaTime = Time.deltaTime;
		bool isTimeOver = false;

		if (0.0f < m_ServerSessionTime)
		{
			m_ServerSessionTime -= deltaTime;
		}
		else
		{
			isTimeOver = true;
		}

		return isTimeOver;
	}

	/// <summary>
	/// On pause, records the real time; on resume, compares the elapsed real time with the limit.
	/// Example: paused at 100 s and resumed at 2000 s gives 1900 &gt; 1800, which returns true.
	/// </summary>
	bool isSleepModeTime(bool isPause)
	{
		bool _result = false;

		float _realTime = Time.realtimeSinceStartup;

		if (isPause == true)
		{
			m_BackgroundTime = _realTime;
		}
		else
		{
			float _diff = _realTime - m_BackgroundTime;
			if (_diff > m_PausedWatingTime)
			{
				_result = true;
			}
		}

		Debug.Log("isPause : " + isPause + " realTime : " + _realTime);

		return _result;
	}

	public void Reset()
	{
		RuningCheck = false;

		m_ServerSessionTime = m_FixServerSessionTime;
	}

	public bool IsRuningCheck
	{
		get { return RuningCheck; }
		set { RuningCheck = value; }
	}
}
