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

// A button takes touches while its collider is on; while off, its target widget shows greyed.
public class UIButton : MonoBehaviour
{
	// The widget that shows the button's state (the button's own object when none is set).
	public GameObject tweenTarget;
	// Child objects of the button that the game's prefabs name (its background and icon sprites).
	public GameObject defaultSprite;
	public GameObject background;
	public GameObject mChild;

	Color mLit;
	bool mLitKept;

	public bool isEnabled
	{
		get { return collider != null && collider.enabled; }
		set
		{
			if (collider == null || collider.enabled == value) return;
			collider.enabled = value;
			UpdateColor(value);
		}
	}

	public void UpdateColor(bool shouldBeEnabled) { UpdateColor(shouldBeEnabled, true); }

	// Nothing is drawn here, so the colour changes at once whether or not it is asked to be immediate.
	public void UpdateColor(bool shouldBeEnabled, bool immediate)
	{
		var widget = (tweenTarget != null ? tweenTarget : gameObject).GetComponent<UIWidget>();
		if (widget == null) return;
		if (!mLitKept) { mLit = widget.color; mLitKept = true; }
		widget.color = shouldBeEnabled ? mLit : Color.grey;
	}
}

// Named by the game's scripts; its sprites follow presses and hovers, which are not sent here.
public class UIImageButton : MonoBehaviour
{
}

// A checkbox turns over on a click and tells its change to onStateChange and, by a message, to its
// event receiver. The checkboxes that share a radio button root are one group: checking one unchecks the
// others, and a checked one goes off only so.
public class UICheckbox : MonoBehaviour
{
	public delegate void OnStateChange(bool state);

	// The checkbox whose change is being told (while onStateChange and the message run).
	public static UICheckbox current;

	public bool startsChecked = true;
	public Transform radioButtonRoot;
	public GameObject eventReceiver;
	// The message sent on a change; the game's receivers take it as OnActivate when none is named.
	public string functionName;
	public OnStateChange onStateChange;

	bool mChecked;
	bool mLive;	// from Start on; before it, a change only sets how the checkbox starts

	public bool isStartChecked { get { return startsChecked; } set { startsChecked = value; if (mLive) isChecked = value; } }	// the tutorials check a tab by it once started

	public bool isChecked
	{
		get { return mLive ? mChecked : startsChecked; }
		set
		{
			if (!mLive) startsChecked = value;
			else if (value != mChecked && (value || radioButtonRoot == null)) Turn(value);
		}
	}

	// It starts by telling its first state, checked or not.
	void Start()
	{
		mLive = true;
		Turn(startsChecked);
	}

	void OnClick() { if (enabled) isChecked = !isChecked; }

	void Turn(bool state)
	{
		if (state && radioButtonRoot != null)
			foreach (var other in radioButtonRoot.GetComponentsInChildren<UICheckbox>(true))
			{
				if (other == this || other.radioButtonRoot != radioButtonRoot || !other.isChecked) continue;
				if (other.mLive) other.Turn(false);
				else other.startsChecked = false;
			}
		mChecked = state;
		var telling = current;
		current = this;
		if (onStateChange != null) onStateChange(state);
		GameObject receiver = eventReceiver != null ? eventReceiver : gameObject;
		receiver.SendMessage(string.IsNullOrEmpty(functionName) ? "OnActivate" : functionName, state, SendMessageOptions.DontRequireReceiver);
		current = telling;
	}
}

// A slider: its value (0 to 1) fills its foreground from the left, as a filled sprite's fill or else as a
// share of the foreground's width, and each change of it is told to the event receiver (OnSliderChange).
public class UISlider : MonoBehaviour
{
	public Transform foreground;
	public GameObject eventReceiver;

	[SerializeField] float mValue = 1f;
	Vector3 mFull;
	bool mFullKept;

	public float sliderValue
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (v == mValue) return;
			mValue = v;
			Fill();
			if (eventReceiver != null) eventReceiver.SendMessage("OnSliderChange", v, SendMessageOptions.DontRequireReceiver);
		}
	}

	// Other names that the game's scripts use for sliderValue.
	public float Value { get { return sliderValue; } set { sliderValue = value; } }
	public float fInitValue { get { return sliderValue; } set { sliderValue = value; } }

	public UIWidget foregroundWidget { get { return foreground != null ? foreground.GetComponent<UIWidget>() : null; } }

	void Start() { Fill(); }

	void Fill()
	{
		if (foreground == null) return;
		var filled = foreground.GetComponent<UIFilledSprite>();
		if (filled != null) { filled.fillAmount = mValue; return; }
		if (!mFullKept) { mFull = foreground.localScale; mFullKept = true; }
		foreground.localScale = new Vector3(mFull.x * mValue, mFull.y, mFull.z);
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

	// selected by a touch (the camera's OnSelect), it goes on from the text its label shows (which the game may have
	// written), and takes the text typed while selected
	void OnSelect(bool isSelected)
	{
		selected = isSelected;
		if (isSelected && label != null) mText = label.text;
	}

	// a backspace ('\b') deletes the character before it
	void Update()
	{
		if (!selected || Input.inputString.Length == 0) return;
		string typed = mText;
		foreach (char c in Input.inputString)
			typed = c != '\b' ? typed + c : typed.Length > 0 ? typed.Substring(0, typed.Length - 1) : typed;
		text = typed;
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
