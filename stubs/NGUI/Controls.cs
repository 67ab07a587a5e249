// Stand-in for the NGUI plug-in (Tasharen Entertainment, 2.x), written for this project: the event
// camera and the controls (buttons, checkboxes, sliders, input). The host delivers events as NGUI's
// UICamera does, by SendMessage to the touched object: OnClick, and OnSelect(bool) to an input; the
// controls here react to them as NGUI's do.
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
}

public class UIButton : MonoBehaviour
{
	public GameObject tweenTarget;
	// Child objects of the button that the game's prefabs name (its background and icon sprites).
	public GameObject defaultSprite;
	public GameObject background;
	public GameObject mChild;

	Color mColor;
	bool mStarted;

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

	void Start() { if (!mStarted) Init(); }

	void OnEnable()
	{
		if (!isEnabled) UpdateColor(false, true);
	}

	void OnDisable()
	{
		if (mStarted && tweenTarget != null)
		{
			var tc = tweenTarget.GetComponent<TweenColor>();
			if (tc != null) { tc.color = mColor; tc.enabled = false; }
		}
	}

	void Init()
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

	public void UpdateColor(bool shouldBeEnabled) { UpdateColor(shouldBeEnabled, false); }

	public void UpdateColor(bool shouldBeEnabled, bool immediate)
	{
		if (!mStarted) Init();
		if (tweenTarget == null) return;
		Color c = shouldBeEnabled ? mColor : Color.grey;
		var tc = TweenColor.Begin(tweenTarget, 0.15f, c);
		if (immediate) { tc.color = c; tc.enabled = false; }
	}
}

// Named by the game's scripts; its sprites follow presses and hovers, which are not sent here.
public class UIImageButton : MonoBehaviour
{
}

public class UICheckbox : MonoBehaviour
{
	public delegate void OnStateChange(bool state);

	// The checkbox whose change is being reported (during onStateChange and the event message only).
	public static UICheckbox current;

	public bool startsChecked = true;
	public Transform radioButtonRoot;
	public GameObject eventReceiver;
	public string functionName = "OnActivate";
	public OnStateChange onStateChange;

	bool mChecked = true;
	bool mStarted;

	public bool isStartChecked { get { return startsChecked; } set { startsChecked = value; if (mStarted) isChecked = value; } }	// the tutorials check a tab by it once started

	public bool isChecked
	{
		get { return mChecked; }
		set { if (radioButtonRoot == null || value || !mStarted) Set(value); }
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

		var previous = current;
		current = this;
		if (onStateChange != null) onStateChange(mChecked);
		if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
			eventReceiver.SendMessage(functionName, mChecked, SendMessageOptions.DontRequireReceiver);
		current = previous;
	}
}

public class UISlider : MonoBehaviour
{
	public static UISlider current;

	public Transform foreground;
	public GameObject eventReceiver;
	[HideInInspector] [SerializeField] float rawValue = 1f;

	BoxCollider mCol;
	UIWidget mFGWidget;
	UIFilledSprite mFGFilled;
	bool mInitDone;
	Vector2 mSize = Vector2.zero;

	public float sliderValue
	{
		get { return rawValue; }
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
		scale.x *= nextStep;

		if (mFGFilled != null) mFGFilled.fillAmount = nextStep;
		else if (foreground != null)
		{
			scale.z = foreground.localScale.z;
			foreground.localScale = scale;
			if (mFGWidget != null) mFGWidget.enabled = nextStep > 0.001f;
		}

		var previous = current;
		current = this;
		if (eventReceiver != null) eventReceiver.SendMessage("OnSliderChange", nextStep, SendMessageOptions.DontRequireReceiver);
		current = previous;
	}
}

public class UIInput : MonoBehaviour
{
	public UILabel label;
	public int characterLimit;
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
	public GameObject target;
	public string functionName;

	void OnClick() { if (enabled) Send(); }

	void Send()
	{
		if (string.IsNullOrEmpty(functionName)) return;
		if (target == null) target = gameObject;
		target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

public class UIButtonSound : MonoBehaviour
{
	public AudioClip audioClip;

	public AudioClip buttonSound { get { return audioClip; } set { audioClip = value; } }

	void OnClick() { if (enabled) NGUITools.PlaySound(audioClip); }
}

// Named by the game's scripts (which turn it on and off); it scales a button on presses and hovers,
// which are not sent here.
public class UIButtonScale : MonoBehaviour
{
}

// Named by the game's scripts (which turn it on and off); it moves a button on presses and hovers,
// which are not sent here.
public class UIButtonOffset : MonoBehaviour
{
}
