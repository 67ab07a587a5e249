using UnityEngine;

#region 입력 조작
///<summary>
///입력 조작
///<para>모바일 서브 플랫폼 별 입력 구현</para>
///</summary>
public class InputController : MonoBehaviour
{
	///<summary>
	///입력 감지
	///</summary>
	private bool			bEnableInput = false;

	///<summary>
	///스킬 사용 가능 여부와 관계없이 폭탄 사용
	///</summary>
	public bool			IsAutoPlayerBomb = false;

	///<summary>
	///기체 좌우 기울기 (-1 ~ 1)
	///</summary>
	public float			HorizontalRoll;

	// 입력처리를 SendMessage로 처리하고 있었는데
	// SendMessage sms require stepping functionality high, 때문에 Runtime debug도중 Freeze를 야기하므로
	// 포인터로 바꾸고 Start()에서 초기화 해주는 방식으로 바꿈.	
	private PlayerBehavior	m_pPlayer;
	private PlayerBomb		m_pPlayerBomb;
	private PlayerBombInfo	m_pPlayerBombInfo;

	private const float		VirtualWidth     = 720;
	private const float		VirtualHeight    = 1080;

	// 이동 속도
	public float	shipSpeed				= 10.0f;
	public float	maxRoll					= 40.0f;		// 기체 좌우로 기울어지는 최대 각도

	private bool	bStun;
	private float	lastTap;
	private Transform	xform;
	private Bounds		bounds
	{
		get { return Global.Bound.worldBound;}
	}
	public InputMethod input;
	public bool	IsEnableInput
	{
		get { return bEnableInput; }
	}

	private Transform	ShipTransform
	{
		get{ return xform; }
		set{ xform = value; }
	}

	public float    cameraValue = 1.5f;
	// Use this for initialization
	void Start ()
	{
		if (input != null) {
			input = null;
		}	
		input	= InputMethod.CreateInput();

		GameObject go			= GameObject.FindWithTag("Player");
		if (go)
		{
			m_pPlayer			= go.GetComponent<PlayerBehavior>();
			m_pPlayerBomb		= go.GetComponent<PlayerBomb>();
			m_pPlayerBombInfo	= go.GetComponent<PlayerBombInfo>();
		}

		ShipTransform = GetComponent<Transform>();
		bEnableInput = false;
		
		// 실제 게임이 실행 될때 전역에 있는 상태가 변경 됐을 경우의 이벤트를 추가한다.
		Global.Player.GameInfo.OnPlayerPlay		+= OnPlay;
		Global.Player.GameInfo.OnTogglePlay	+= OnPause;
		Global.Player.GameInfo.OnPlayerStop		+= OnStop;
		// Game over disables input the same way as a stop.
		Global.Player.GameInfo.GameOver += OnStop;
	}

	void OnPlay ()
	{
		EnableInput(true);
	}

	void OnStop ()
	{
		EnableInput(false);
	}

	void OnPause (bool pause)
	{
		EnableInput(!pause);
	}
	
	// Update is called once per frame
	void Update ()
	{
		//입력가능하지 않으면 종료
		if (bEnableInput == false)
			return;

		//이동을 위한 준비처리
		Vector3	pos		= ShipTransform.position;			// 현재 좌표
		// Scaled by shipSpeed, this is the per-frame roll step as well.
		float	dt		= Time.smoothDeltaTime * shipSpeed;	// 주파수 영향 배제
		bool	isMove	= false;							// MoveRoll 상태

		//입력처리
		InputMethod.InputResult inputResult = input.UpdateInput();
		switch (inputResult.type)
		{
		case InputMethod.InputResult.InputType.ESC:
			Debug.Log("ESC");
			break;
		}

		//터치 처리
		if (!input.isMoving)
		{
			if (inputResult.type == InputMethod.InputResult.InputType.TOUCHED)
				processTap();
		}

		BoxCollider Collider	= (gameObject.GetComponent<Collider> () as BoxCollider);
		float		halfWidth;
		float		minZ;
		Vector3		newPos;

		// The margin is twice the collider width. Example: size.x 10 gives x in [-340, 340] and z
		// in [-500 + camZ, 500 + camZ].
		halfWidth		= Collider.size.x * 2f;
		minZ			= Camera.mainCamera.transform.position.z;

		newPos =	pos;
		//좌표 사이의 xz값 수정
		newPos.x		= Mathf.Clamp (pos.x + inputResult.moveTo.x,
									   -VirtualWidth / 2f		+ halfWidth,
									   VirtualWidth / 2f		- halfWidth);
		newPos.z		= Mathf.Clamp (pos.z + inputResult.moveTo.y,
						   			   -VirtualHeight / 2f + halfWidth * 2f + minZ,
									   VirtualHeight / 2f - halfWidth * 2f + minZ);

		if (pos.x < newPos.x)
		{
			// roll이 오른쪽으로 정상
			HorizontalRoll -= dt;
			isMove = true;
		}
		else if (newPos.x < pos.x)
		{
			// roll이 왼쪽으로 정상
			HorizontalRoll += dt;
			isMove = true;
		}

		if (!isMove)
		{	// move left or right
			// roll이 줄어들도록
			DecreaseRoll(dt * 0.3f);
		}

		HorizontalRoll = Mathf.Clamp (HorizontalRoll, -1.0f, 1.0f);
		float angle = HorizontalRoll * maxRoll;
		// Negative tilts become the equivalent angle within 0..360.
		if (HorizontalRoll < 0f)
			angle = 360f + angle;

		ShipTransform.rotation = Quaternion.AngleAxis (angle, new Vector3 (0, 0, 1));

		// While stunned the ship still tilts but does not move.
		if (bStun)
			return;

		ShipTransform.position  = newPos;
	}



	/// <summary>
	/// 자신의 캐릭터에게 폭탄스킬 뿌려주기.
	/// </summary>
	private void	processTap()
	{
		float tapped = Time.realtimeSinceStartup;

		// Two taps within 0.2 s of real time fire the bomb if it is full. Real time keeps this
		// independent of timeScale.
		if (tapped - lastTap < 0.2f)
		{
			if (m_pPlayerBombInfo.IsFull)
				m_pPlayerBomb.OnPlayerBomb ();
			// Reset to 0 so a third quick tap starts a new pair instead of firing again.
			lastTap = 0;
		}
		else
			lastTap = tapped;
		
		//스크린 터치 처리
		BossAttackBehavior[] bosses		= (BossAttackBehavior[])FindObjectsOfType (typeof(BossAttackBehavior));
		foreach (BossAttackBehavior boss in bosses)
		{
			// Every boss gets the tap position in virtual coordinates. Bosses without a handler
			// are ignored.
			boss.BroadcastMessage("TappingScreen", input.touchPosition, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// player 기체에 roll값 감소 시키기.
	/// </summary>
	/// <param name="roll_tick"></param>
	private void DecreaseRoll(float roll_tick)
	{
		if (float.Epsilon < HorizontalRoll)
		{
			HorizontalRoll -= roll_tick;
			if (HorizontalRoll < 0f)
				HorizontalRoll = 0f;
		}
		else if (HorizontalRoll < -float.Epsilon)
		{
			HorizontalRoll += roll_tick;
			if (0f < HorizontalRoll)
				HorizontalRoll = 0f;
		}
	}
	
	/// <summary>
	/// Fires when the bomb is full, or whenever IsAutoPlayerBomb is set.
	/// </summary>
	private void OnBomb()
	{
		if (null != m_pPlayerBomb)
		{
			if (null != m_pPlayerBombInfo)
			{
				if (m_pPlayerBombInfo.IsFull)
				{
					//EnableSkill
					m_pPlayerBomb.OnPlayerBomb();
				}
				else if (IsAutoPlayerBomb)
				{
					m_pPlayerBomb.OnPlayerBomb();
				}
			}
		}
	}

	public void OnStun(bool On)
	{
		bStun = On;
	}

	// 보스의 스턴탄에 맞으면 (BossBulletStun) time 초 동안 움직이지 못한다
	void OnPlayerStun(float time)
	{
		OnStun(true);
		// A new stun restarts the timer, so an earlier one cannot end it early.
		CancelInvoke("EndStun");
		Invoke("EndStun", time);
	}

	void EndStun()
	{
		OnStun(false);
	}

	void EnableInput (bool enable)
	{
		bEnableInput = enable;
		// Resyncs the last touch point so the first move after enabling does not jump.
		input.OnPlayerPlay();
	}
}
#endregion
