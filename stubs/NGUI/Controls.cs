// Stand-in for the NGUI plug-in (Tasharen Entertainment, 2.x), written for this project: the event
// camera and the controls (buttons, checkboxes, sliders, input). The host delivers events as NGUI's
// UICamera does, by SendMessage to the touched object: OnClick, OnPress(bool), OnHover(bool),
// OnDrag(Vector2); the controls here react to them as NGUI's do.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public enum ClickNotification { None, Always }

	public class MouseOrTouch
	{
		public ClickNotification clickNotification = ClickNotification.Always;
	}

	// The touch whose event is being sent; the host may replace it. Never null here, so that scripts
	// that change it from their event handlers run even when the host has not set one.
	public static MouseOrTouch currentTouch = new MouseOrTouch();
	public static GameObject hoveredObject;

	public static bool IsHighlighted(GameObject go) { return go != null && hoveredObject == go; }
}

public class UIButtonColor : MonoBehaviour
{
	public GameObject tweenTarget;
	public Color hover = new Color(0.6f, 1f, 0.2f, 1f);
	public Color pressed = Color.grey;
	public float duration = 0.2f;

	protected Color mColor;
	protected bool mStarted;
	protected bool mHighlighted;

	public Color defaultColor
	{
		get { if (!mStarted) Init(); return mColor; }
		set { if (!mStarted) Init(); mColor = value; }
	}

	void Start() { if (!mStarted) Init(); }

	protected virtual void OnEnable()
	{
		if (mStarted && mHighlighted) OnHover(UICamera.IsHighlighted(gameObject));
	}

	void OnDisable()
	{
		if (mStarted && tweenTarget != null)
		{
			var tc = tweenTarget.GetComponent<TweenColor>();
			if (tc != null) { tc.color = mColor; tc.enabled = false; }
		}
	}

	protected void Init()
	{
		mStarted = true;
		if (tweenTarget == null) tweenTarget = gameObject;
		var widget = tweenTarget.GetComponent<UIWidget>();
		if (widget != null) mColor = widget.color;
		else if (tweenTarget.renderer != null && tweenTarget.renderer.sharedMaterial != null) mColor = tweenTarget.renderer.sharedMaterial.color;
		else if (tweenTarget.light != null) mColor = tweenTarget.light.color;
		else mColor = Color.white;
		OnEnable();
	}

	public virtual void OnPress(bool isPressed)
	{
		if (!enabled) return;
		if (!mStarted) Init();
		TweenColor.Begin(tweenTarget, duration, isPressed ? pressed : (UICamera.IsHighlighted(gameObject) ? hover : mColor));
	}

	public virtual void OnHover(bool isOver)
	{
		if (!enabled) return;
		if (!mStarted) Init();
		TweenColor.Begin(tweenTarget, duration, isOver ? hover : mColor);
		mHighlighted = isOver;
	}
}

public class UIButton : UIButtonColor
{
	public Color disabledColor = Color.grey;
	// Child objects of the button that the game's prefabs name (its background and icon sprites).
	public GameObject defaultSprite;
	public GameObject background;
	public GameObject mChild;

	// As NGUI: a button is enabled while its collider is, so a disabled button gets no touches.
	public bool isEnabled
	{
		get { var col = collider; return col != null && col.enabled; }
		set
		{
			var col = collider;
			if (col == null || col.enabled == value) return;
			col.enabled = value;
			UpdateColor(value, false);
		}
	}

	protected override void OnEnable()
	{
		if (isEnabled) base.OnEnable();
		else UpdateColor(false, true);
	}

	public override void OnHover(bool isOver) { if (isEnabled) base.OnHover(isOver); }
	public override void OnPress(bool isPressed) { if (isEnabled) base.OnPress(isPressed); }

	public void UpdateColor(bool shouldBeEnabled) { UpdateColor(shouldBeEnabled, false); }

	public void UpdateColor(bool shouldBeEnabled, bool immediate)
	{
		if (!mStarted) Init();
		if (tweenTarget == null) return;
		Color c = shouldBeEnabled ? defaultColor : disabledColor;
		var tc = TweenColor.Begin(tweenTarget, 0.15f, c);
		if (immediate) { tc.color = c; tc.enabled = false; }
	}
}

public class UIImageButton : MonoBehaviour
{
	public UISprite target;
	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;
	public string disabledSprite;

	public bool isEnabled
	{
		get { var col = collider; return col != null && col.enabled; }
		set
		{
			var col = collider;
			if (col == null || col.enabled == value) return;
			col.enabled = value;
			UpdateImage();
		}
	}

	void Awake() { if (target == null) target = GetComponentInChildren<UISprite>(); }
	void OnEnable() { UpdateImage(); }

	void UpdateImage()
	{
		if (target == null) return;
		if (isEnabled) SetSprite(UICamera.IsHighlighted(gameObject) ? hoverSprite : normalSprite);
		else SetSprite(disabledSprite);
	}

	void SetSprite(string name)
	{
		if (string.IsNullOrEmpty(name)) return;
		target.spriteName = name;
		target.MakePixelPerfect();
	}

	void OnHover(bool isOver) { if (isEnabled && target != null) SetSprite(isOver ? hoverSprite : normalSprite); }

	void OnPress(bool pressed)
	{
		if (pressed) { if (target != null) SetSprite(pressedSprite); }
		else UpdateImage();
	}
}

public class UICheckbox : MonoBehaviour
{
	public delegate void OnStateChange(bool state);

	// The checkbox whose change is being reported (during onStateChange and the event message only).
	public static UICheckbox current;

	public UISprite checkSprite;
	public Animation checkAnimation;
	public bool instantTween;
	public bool startsChecked = true;
	public Transform radioButtonRoot;
	public bool optionCanBeNone;
	public GameObject eventReceiver;
	public string functionName = "OnActivate";
	public OnStateChange onStateChange;
	[HideInInspector] [SerializeField] bool option;

	bool mChecked = true;
	bool mStarted;

	public bool isStartChecked { get { return startsChecked; } set { startsChecked = value; if (mStarted) isChecked = value; } }	// the tutorials check a tab by it once started

	public bool isChecked
	{
		get { return mChecked; }
		set { if (radioButtonRoot == null || value || optionCanBeNone || !mStarted) Set(value); }
	}

	void Awake()
	{
		if (checkSprite != null) checkSprite.alpha = startsChecked ? 1f : 0f;
		if (option)
		{
			option = false;
			if (radioButtonRoot == null) radioButtonRoot = transform.parent;
		}
	}

	void Start()
	{
		if (eventReceiver == null) eventReceiver = gameObject;
		mChecked = !startsChecked;
		mStarted = true;
		Set(startsChecked);
	}

	void OnClick() { if (enabled) isChecked = !isChecked; }

	void Set(bool state)
	{
		if (!mStarted)
		{
			mChecked = state;
			startsChecked = state;
			if (checkSprite != null) checkSprite.alpha = state ? 1f : 0f;
			return;
		}
		if (mChecked == state) return;

		// A radio button unchecks the others under the same root.
		if (radioButtonRoot != null && state)
		{
			foreach (var cb in radioButtonRoot.GetComponentsInChildren<UICheckbox>(true))
				if (cb != this && cb.radioButtonRoot == radioButtonRoot) cb.Set(false);
		}

		mChecked = state;
		if (checkSprite != null)
		{
			if (instantTween) checkSprite.alpha = mChecked ? 1f : 0f;
			else TweenAlpha.Begin(checkSprite.gameObject, 0.15f, mChecked ? 1f : 0f);
		}

		var previous = current;
		current = this;
		if (onStateChange != null) onStateChange(mChecked);
		if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
			eventReceiver.SendMessage(functionName, mChecked, SendMessageOptions.DontRequireReceiver);
		current = previous;

		if (checkAnimation != null) checkAnimation.Play();
	}
}

public class UISlider : MonoBehaviour
{
	public enum Direction { Horizontal }
	public delegate void OnValueChange(float val);

	public static UISlider current;

	public Transform foreground;
	public Transform thumb;
	public Direction direction = Direction.Horizontal;
	public GameObject eventReceiver;
	public string functionName = "OnSliderChange";
	public OnValueChange onValueChange;
	public int numberOfSteps;
	[HideInInspector] [SerializeField] float rawValue = 1f;

	BoxCollider mCol;
	UIWidget mFGWidget;
	UIFilledSprite mFGFilled;
	bool mInitDone;
	Vector2 mSize = Vector2.zero;

	public float sliderValue
	{
		get
		{
			float val = rawValue;
			if (numberOfSteps > 1) val = Mathf.Round(val * (numberOfSteps - 1)) / (numberOfSteps - 1);
			return val;
		}
		set { Set(value, false); }
	}

	// Other names that the game's scripts use for sliderValue.
	public float Value { get { return sliderValue; } set { sliderValue = value; } }
	public float fInitValue { get { return sliderValue; } set { sliderValue = value; } }

	public UIWidget foregroundWidget { get { return foreground != null ? foreground.GetComponent<UIWidget>() : null; } }

	void Init()
	{
		mInitDone = true;
		mCol = collider as BoxCollider;
		if (foreground != null)
		{
			mFGWidget = foreground.GetComponent<UIWidget>();
			mFGFilled = mFGWidget as UIFilledSprite;
			if (mSize == Vector2.zero) mSize = foreground.localScale;
		}
		else if (mCol != null)
		{
			if (mSize == Vector2.zero) mSize = mCol.size;
		}
	}

	void Start()
	{
		Init();
		Set(rawValue, true);
	}

	void Set(float input, bool force)
	{
		if (!mInitDone) Init();
		float val = Mathf.Clamp01(input);
		if (val < 0.001f) val = 0f;
		float prevStep = sliderValue;
		rawValue = val;
		float nextStep = sliderValue;
		if (!force && prevStep == nextStep) return;

		Vector3 scale = mSize;
		if (direction == Direction.Horizontal) scale.x *= nextStep;
		else scale.y *= nextStep;

		if (mFGFilled != null) mFGFilled.fillAmount = nextStep;
		else if (foreground != null)
		{
			scale.z = foreground.localScale.z;
			foreground.localScale = scale;
			if (mFGWidget != null) mFGWidget.enabled = nextStep > 0.001f;
		}

		if (thumb != null && foreground != null)
		{
			Vector3 pos = thumb.localPosition;
			if (mFGFilled != null)
			{
				if (direction == Direction.Horizontal) pos.x = foreground.localPosition.x + mSize.x * (nextStep - 0.5f);
				else pos.y = foreground.localPosition.y + mSize.y * (nextStep - 0.5f);
			}
			else if (direction == Direction.Horizontal) pos.x = foreground.localPosition.x + scale.x;
			else pos.y = foreground.localPosition.y + scale.y;
			thumb.localPosition = pos;
		}

		var previous = current;
		current = this;
		if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
			eventReceiver.SendMessage(functionName, nextStep, SendMessageOptions.DontRequireReceiver);
		if (onValueChange != null) onValueChange(nextStep);
		current = previous;
	}
}

public class UIInput : MonoBehaviour
{
	public UILabel label;
	public int characterLimit;
	public GameObject eventReceiver;
	[SerializeField] string mText = "";

	public string text
	{
		get { return mText; }
		set
		{
			mText = value ?? "";
			if (characterLimit > 0 && mText.Length > characterLimit) mText = mText.Substring(0, characterLimit);
			if (label != null) label.text = mText;
		}
	}

	bool selected;

	void Awake()
	{
		if (label == null) label = GetComponentInChildren<UILabel>();
		if (label != null && string.IsNullOrEmpty(mText)) mText = label.text;
	}

	// selected by a touch (the camera's OnSelect), it takes the text typed while selected
	void OnSelect(bool isSelected) { selected = isSelected; }

	void Update()
	{
		if (selected && Input.inputString.Length > 0) text = mText + Input.inputString;
	}
}

public class UIButtonMessage : MonoBehaviour
{
	public enum Trigger { OnClick, OnMouseOver, OnMouseOut, OnPress, OnRelease, OnDoubleClick }

	public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;
	public bool includeChildren;

	void OnHover(bool isOver)
	{
		if (enabled && ((isOver && trigger == Trigger.OnMouseOver) || (!isOver && trigger == Trigger.OnMouseOut))) Send();
	}

	void OnPress(bool isPressed)
	{
		if (enabled && ((isPressed && trigger == Trigger.OnPress) || (!isPressed && trigger == Trigger.OnRelease))) Send();
	}

	void OnClick() { if (enabled && trigger == Trigger.OnClick) Send(); }
	void OnDoubleClick() { if (enabled && trigger == Trigger.OnDoubleClick) Send(); }

	void Send()
	{
		if (string.IsNullOrEmpty(functionName)) return;
		if (target == null) target = gameObject;
		if (includeChildren)
		{
			foreach (var t in target.GetComponentsInChildren<Transform>())
				t.gameObject.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
		}
		else target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

public class UIButtonSound : MonoBehaviour
{
	public enum Trigger { OnClick, OnMouseOver, OnMouseOut, OnPress, OnRelease }

	public AudioClip audioClip;
	public Trigger trigger = Trigger.OnClick;
	public float volume = 1f;
	public float pitch = 1f;

	public AudioClip buttonSound { get { return audioClip; } set { audioClip = value; } }

	void OnHover(bool isOver)
	{
		if (enabled && ((isOver && trigger == Trigger.OnMouseOver) || (!isOver && trigger == Trigger.OnMouseOut)))
			NGUITools.PlaySound(audioClip, volume, pitch);
	}

	void OnPress(bool isPressed)
	{
		if (enabled && ((isPressed && trigger == Trigger.OnPress) || (!isPressed && trigger == Trigger.OnRelease)))
			NGUITools.PlaySound(audioClip, volume, pitch);
	}

	void OnClick() { if (enabled && trigger == Trigger.OnClick) NGUITools.PlaySound(audioClip, volume, pitch); }
}

public class UIButtonScale : MonoBehaviour
{
	public Transform tweenTarget;
	public Vector3 hover = new Vector3(1.1f, 1.1f, 1.1f);
	public Vector3 pressed = new Vector3(1.05f, 1.05f, 1.05f);
	public float duration = 0.2f;

	Vector3 mScale;
	bool mStarted;
	bool mHighlighted;

	void Start()
	{
		if (mStarted) return;
		mStarted = true;
		if (tweenTarget == null) tweenTarget = transform;
		mScale = tweenTarget.localScale;
	}

	void OnEnable() { if (mStarted && mHighlighted) OnHover(UICamera.IsHighlighted(gameObject)); }

	void OnDisable()
	{
		if (mStarted && tweenTarget != null)
		{
			var tc = tweenTarget.GetComponent<TweenScale>();
			if (tc != null) { tc.scale = mScale; tc.enabled = false; }
		}
	}

	void OnPress(bool isPressed)
	{
		if (!enabled) return;
		if (!mStarted) Start();
		TweenScale.Begin(tweenTarget.gameObject, duration, isPressed ? Vector3.Scale(mScale, pressed)
			: (UICamera.IsHighlighted(gameObject) ? Vector3.Scale(mScale, hover) : mScale)).method = UITweener.Method.EaseInOut;
	}

	void OnHover(bool isOver)
	{
		if (!enabled) return;
		if (!mStarted) Start();
		TweenScale.Begin(tweenTarget.gameObject, duration, isOver ? Vector3.Scale(mScale, hover) : mScale).method = UITweener.Method.EaseInOut;
		mHighlighted = isOver;
	}
}

public class UIButtonOffset : MonoBehaviour
{
	public Transform tweenTarget;
	public Vector3 hover = Vector3.zero;
	public Vector3 pressed = new Vector3(2f, -2f);
	public float duration = 0.2f;

	Vector3 mPos;
	bool mStarted;
	bool mHighlighted;

	void Start()
	{
		if (mStarted) return;
		mStarted = true;
		if (tweenTarget == null) tweenTarget = transform;
		mPos = tweenTarget.localPosition;
	}

	void OnEnable() { if (mStarted && mHighlighted) OnHover(UICamera.IsHighlighted(gameObject)); }

	void OnDisable()
	{
		if (mStarted && tweenTarget != null)
		{
			var tc = tweenTarget.GetComponent<TweenPosition>();
			if (tc != null) { tc.position = mPos; tc.enabled = false; }
		}
	}

	void OnPress(bool isPressed)
	{
		if (!enabled) return;
		if (!mStarted) Start();
		TweenPosition.Begin(tweenTarget.gameObject, duration, isPressed ? mPos + pressed
			: (UICamera.IsHighlighted(gameObject) ? mPos + hover : mPos)).method = UITweener.Method.EaseInOut;
	}

	void OnHover(bool isOver)
	{
		if (!enabled) return;
		if (!mStarted) Start();
		TweenPosition.Begin(tweenTarget.gameObject, duration, isOver ? mPos + hover : mPos).method = UITweener.Method.EaseInOut;
		mHighlighted = isOver;
	}
}
