using UnityEngine;

#region 입력장치
///<summary>
///입력장치
///<para>다양한 입력장치을 좌표 혹은 시작, 취소 이벤트로 대치하도록 한다.</para>
///<para>필드는 구현장치에 따라 프로퍼티로 지정되므로 override로 지정해 주어야한다.</para>
///<para>스크린 좌표 사이즈 좌표가 화면에 따른 값이 뒤짚기때문에 외부에서 사용시는 반드시 좌표를 월드 좌표로 바꾸어 사용하여야함!!</para>
///<para>마우스의 z는 카메라와의 거리이므로 좌표를 월드 좌표로 바꾸어주어야하는 점에 주의</para>
///</summary>
public abstract class InputMethod
{
	///<summary>
	///입력 형태
	///</summary>
	public struct InputResult
	{
		///<summary>
		///입력 이벤트의 형태나
		///<para>원시시대에는 interger값 처리</para>
		///<para>복사비용을 우려한 결과, 자료형 머야? 사이코~</para>
		///</summary>
		public enum InputType
		{
			///<summary> 터치 시작 </summary>
			STARTED,
			///<summary> 이벤트 없음 </summary>
			NONE,
			///<summary> 터치 상태에 따른 입력 </summary>
			MOVED,
			///<summary> 터치 중지 </summary>
			TOUCHED,
			///<summary> ESC 키 입력, 혹은 이벤트 </summary>
			ESC
		};
		
		///<summary> 입력 이벤트의 형태 </summary>
		public InputType	type;
		///<summary> 이동량 </summary>
		public Vector2		moveTo;
	};
	
	///<summary>
	///처리 여부
	/// 원시시대에는 programming으로 조정했지만
	/// 마우스 정책상 onpress 이벤트부터 초기화 되므로 onmove에서 문제가있음
	///</summary>
	protected bool isTap;

	/// <summary>
	/// 마지막 터치 위치
	/// </summary>
	private Vector2	tap;

	/// <summary>
	/// 이동값에 곱하는 보정치
	/// </summary>
	protected float MoveFactor;
	/// <summary>
	/// 해상도 기준 인덱스
	/// </summary>
	protected readonly Vector2 VirtualResolution;

	/// <summary>
	/// 입력장치의 입력 여부를 체크
	/// </summary>
	protected abstract bool EventPass			{ get; }

	/// <summary>
	///		새 터치가 시작되었는지 여부
	///</summary>
	protected abstract bool FirstTouch				{ get; }

	/// <summary>
	///		touch input의 스크린 상대위치 또는 스크린 위치
	/// </summary>
	protected abstract Vector2 TouchInput			{ get; }
	
	
	
	
	
	///<summary>
	///현재 isTap 변수
	///</summary>
	public bool isMoving {
		get { return isTap; }
		set { isTap = value; }
	}

	///<summary>
	///현재 touch 시작변수 읽기전용
	///</summary>
	public Vector2 touchPosition {
		get { return tap; }
	}
	
	///<summary>
	///생성자
	///</summary>
	public InputMethod()
	{
		// Coordinates are in a 720x1080 virtual space, whatever the screen size.
		VirtualResolution = new Vector2(720, 1080);
		MoveFactor = SetupDataInfo.Get.GetSpeed();
	}

	/// <summary>
	/// MoveFactor 갱신
	/// </summary>
	public void SetmoveFactor()
	{
		MoveFactor = SetupDataInfo.Get.GetSpeed();
	}
	
	///<summary>
	///입력을 갱신
	///</summary>
	public InputResult UpdateInput()
	{
		// Escape takes priority over any touch on the same frame.
		if (Input.GetKeyDown(KeyCode.Escape) == true)
			return new InputResult(){type = InputResult.InputType.ESC};

		// TouchInput and FirstTouch are each read once here. FirstTouch on touch updates touchId,
		// so it should not be read twice in a frame.
		if (EventPass == true)
			return ProcessInput(TouchInput, FirstTouch);

		InputResult result;
		result = new InputResult();
		result.type = InputResult.InputType.NONE;
		result.moveTo = Vector2.zero;
		// The first frame without contact after a touch reports TOUCHED once, even after a drag,
		// and then clears the flag.
		if (isTap == true)
			result.type = InputResult.InputType.TOUCHED;
		isTap = false;
		return result;
	}
	
	///<summary>
	///프로세스 입력 처리 구문.
	///</summary>
	///<params name="inputPos">입력 위치</params>
	///<params name="firstTouch">터치나 클릭, 이벤트 여부</params>
	///<returns name="InputResult">입력 처리 결과, 방향 또는 여부 등등 정보</returns>
	protected InputResult ProcessInput(Vector2 inputPos, bool firstTouch)
	{
		//ptr position
		if (firstTouch == true)
		{
			// On a new touch the last point is reset, so the first delta is zero and the ship does
			// not jump to the finger.
			tap = inputPos;
			isTap = true;
		}
		Vector2 deltaMove = inputPos - tap;
		tap = inputPos;

		InputResult result;
		result = new InputResult();
		result.type = InputResult.InputType.MOVED;
		// Example: MoveFactor 1.5 and a 10-unit drag give a move of 15.
		result.moveTo = deltaMove * MoveFactor;

		return result;
	}

	///<summary>
	///입력 인터페이스
	///</summary>
	///<returns name="InputMethod">입력 인터페이스</returns>
	public static InputMethod CreateInput()
	{
		return new InputMethodTouch();
	}
	
	///<summary>
	///Player Start
	///</summary>
	public void OnPlayerPlay()
	{
		// Starts from the current contact point so that resuming mid-touch gives no delta spike.
		if (EventPass == true)
			tap = TouchInput;
	}
};
#endregion



#region 마우스 입력
///<summary>
///마우스 입력
///</summary>
public class InputMethodMouse : InputMethod
{
	///<summary>
	///			마우스 touch 상태 체크
	///	<para>
	///			isTap 상태 체크여부 check 해상도 변경 대비 input사이즈는 icsreen의 top-left가 기준이된다.
	///	</para>
	///</summary>
	protected override bool EventPass		{ get { return 0.1f < Input.GetAxis("Fire1"); } }
	
	///<summary>
	///			이전 마우스 touch 상태에 체크
	///	<para>
	///			해상도 변경 대비 input사이즈는 icsreen의 top-left가 기준이된다.
	///	</para>
	///</summary>
	protected override bool FirstTouch		{ get { return !isTap; }}


	///<summary>
	///가상 해상도 기준 마우스 위치
	///</summary>
	protected override Vector2 TouchInput {
		get {
			// Example: on a 1440-pixel-wide camera, mouse x 720 maps to virtual x 360.
			Vector2 curResolution = new Vector2 (VirtualResolution.x / Camera.mainCamera.pixelWidth, VirtualResolution.y / Camera.mainCamera.pixelHeight);
			float x, y;
			x = Input.mousePosition.x * curResolution.x;
			y = Input.mousePosition.y * curResolution.y;
			return new Vector2(x, y);
		}
	}
};
#endregion



#region 터치 입력
///<summary>
///터치 입력
///<para>해상도 변경 대비 input사이즈는 icsreen의 top-left가 기준이된다.</para>
///</summary>
public class InputMethodTouch : InputMethod
{
	///<summary>
	///터치의 id
	///<para>다음의 조건에 터치가 일어 났을 경우 재초기화 실행</para>
	///<para>재초기화 조건은 id가 변경되는 사항을 포함</para>
	///</summary>
	private int touchId;


	///<summary>
	///touch touch 상태 체크
	///	<para>
	///	isTap 상태 체크여부 check 해상도 변경 대비 input사이즈는 icsreen의 top-left가 기준이된다.
	///	</para>
	///</summary>
	protected override bool EventPass		{ get { return 0 < Input.touchCount; } }
	
	///<summary>
	///이전 touch 상태에 체크
	///<para> 해상도 변경 대비 input사이즈는 icsreen의 top-left가 기준이된다.</para>
	///</summary>
	protected override bool FirstTouch {
		get {
			Touch touch = Input.GetTouch(0);
			bool bFirstTouch = (touch.phase == TouchPhase.Began);
			// A change of primary finger counts as a new touch, so switching fingers does not
			// produce a jump.
			if (touchId != touch.fingerId) {
				touchId = touch.fingerId;
				bFirstTouch = true;
			}
			return bFirstTouch;
		} 
	}
	
	
	///<summary>
	///가상 해상도 기준 터치 위치
	///</summary>
	protected override Vector2 TouchInput {
		get {
			Touch touch = Input.GetTouch(0);
			float x, y;
			x = touch.position.x * (VirtualResolution.x / Camera.mainCamera.pixelWidth);
			y = touch.position.y * (VirtualResolution.y / Camera.mainCamera.pixelHeight);
			return new Vector2(x, y);
		}
	}
	
}
#endregion
