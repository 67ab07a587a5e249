// Stand-in for the NGUI plug-in's tweens, written for this project from the game's calls: a tween takes
// its object from where it stands to the place, size or turn given, over its duration in real time (so it
// also ends while the game is paused), eased as its method asks; at the end it stops and tells onFinished.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	// The easings the game asks for: even (Linear, the default), slow away (EaseIn), slow away and in (EaseInOut).
	public enum Method { Linear, EaseIn, EaseInOut }
	public delegate void OnFinished(UITweener tween);

	public Method method = Method.Linear;
	public float duration = 1f;
	public OnFinished onFinished;

	// Seconds run; below zero until the start is taken (at Begin, or on the first frame of a tween added bare).
	float mRun = -1f;

	// Keeps where the object stands now as the start of the way.
	protected abstract void TakeStart();

	// Puts the object at this share of its way (0 the start, 1 the end).
	protected abstract void Place(float share);

	void Update()
	{
		if (mRun < 0f) { TakeStart(); mRun = 0f; }
		mRun += Time.unscaledDeltaTime;
		float share = duration > 0f ? Mathf.Clamp01(mRun / duration) : 1f;
		if (method == Method.EaseIn) Place(share * share);
		else if (method == Method.EaseInOut) Place(share * share * (3f - 2f * share));
		else Place(share);
		if (share < 1f) return;
		// Off before the call, so that a receiver that begins this tween again leaves it running.
		enabled = false;
		if (onFinished != null) onFinished(this);
	}

	// The object's tween of this kind (added when it has none), run anew from where the object stands.
	protected static T Restart<T>(GameObject go, float duration) where T : UITweener
	{
		T tween = go.GetComponent<T>();
		if (tween == null) tween = go.AddComponent<T>();
		tween.TakeStart();
		tween.mRun = 0f;
		tween.duration = duration;
		tween.onFinished = null;
		tween.enabled = true;
		return tween;
	}
}

public class TweenPosition : UITweener
{
	Vector3 mStart;
	Vector3 mEnd;

	// The names that one obfuscated build of the plug-in gave to the end place and the duration.
	public Vector3 aak { get { return mEnd; } set { mEnd = value; } }
	public float abr { get { return duration; } set { duration = value; } }

	protected override void TakeStart() { mStart = transform.localPosition; }
	protected override void Place(float share) { transform.localPosition = Vector3.Lerp(mStart, mEnd, share); }

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		var tween = Restart<TweenPosition>(go, duration);
		tween.mEnd = pos;
		return tween;
	}
}

public class TweenScale : UITweener
{
	Vector3 mStart;
	Vector3 mEnd;

	protected override void TakeStart() { mStart = transform.localScale; }
	protected override void Place(float share) { transform.localScale = Vector3.Lerp(mStart, mEnd, share); }

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		var tween = Restart<TweenScale>(go, duration);
		tween.mEnd = scale;
		return tween;
	}
}

public class TweenRotation : UITweener
{
	Quaternion mStart;
	Quaternion mEnd;

	protected override void TakeStart() { mStart = transform.localRotation; }
	protected override void Place(float share) { transform.localRotation = Quaternion.Slerp(mStart, mEnd, share); }

	public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
	{
		var tween = Restart<TweenRotation>(go, duration);
		tween.mEnd = rot;
		return tween;
	}
}
