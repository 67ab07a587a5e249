// Stand-in for the NGUI plug-in (Tasharen Entertainment, 2.x), written for this project: tweens. A tween
// started by Begin moves from where its object is to the value given, over its duration in real time (so
// it also ends while the game is paused), eased as its method asks; at its end it stops and calls onFinished.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	// The easings the game asks for: none (Linear, the default), a slow start (EaseIn), a slow start and end (EaseInOut).
	public enum Method { Linear, EaseIn, EaseInOut }
	public delegate void OnFinished(UITweener tween);

	public Method method = Method.Linear;
	public float duration = 1f;
	public OnFinished onFinished;

	float mElapsed;

	void Update()
	{
		mElapsed += Time.unscaledDeltaTime;
		bool done = duration <= 0f || mElapsed >= duration;
		Sample(done ? 1f : mElapsed / duration, done);
		if (!done) return;
		// Stopped before the call, so that a receiver that begins this tween again keeps it running.
		enabled = false;
		if (onFinished != null) onFinished(this);
	}

	// Puts the object at the share of the way given (0 the start, 1 the end), after the easing.
	public void Sample(float share, bool isFinished)
	{
		float t = Mathf.Clamp01(share);
		if (method == Method.EaseIn) t = t * t;
		else if (method == Method.EaseInOut) t = t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
		OnUpdate(t, isFinished);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	// Starts (or starts again) the object's tween of this kind, from its start, with no receiver yet.
	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.duration = duration;
		comp.mElapsed = 0f;
		comp.onFinished = null;
		comp.enabled = true;
		return comp;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	// The names that one obfuscated build of the plug-in gave to `to` and `duration`.
	public Vector3 aak { get { return to; } set { to = value; } }
	public float abr { get { return duration; } set { duration = value; } }

	public Vector3 position { get { return transform.localPosition; } }

	protected override void OnUpdate(float factor, bool isFinished) { transform.localPosition = from * (1f - factor) + to * factor; }

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		var comp = Begin<TweenPosition>(go, duration);
		comp.from = comp.position;
		comp.to = pos;
		if (duration <= 0f) { comp.Sample(1f, true); comp.enabled = false; }
		return comp;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	public Vector3 scale { get { return transform.localScale; } }

	protected override void OnUpdate(float factor, bool isFinished)
	{
		transform.localScale = from * (1f - factor) + to * factor;
	}

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		var comp = Begin<TweenScale>(go, duration);
		comp.from = comp.scale;
		comp.to = scale;
		if (duration <= 0f) { comp.Sample(1f, true); comp.enabled = false; }
		return comp;
	}
}

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	public Quaternion rotation { get { return transform.localRotation; } }

	protected override void OnUpdate(float factor, bool isFinished)
	{
		transform.localRotation = Quaternion.Slerp(Quaternion.Euler(from), Quaternion.Euler(to), factor);
	}

	public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
	{
		var comp = Begin<TweenRotation>(go, duration);
		comp.from = comp.rotation.eulerAngles;
		comp.to = rot.eulerAngles;
		if (duration <= 0f) { comp.Sample(1f, true); comp.enabled = false; }
		return comp;
	}
}

public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	public Color color
	{
		get
		{
			var w = GetComponent<UIWidget>();
			if (w != null) return w.color;
			if (renderer != null && renderer.sharedMaterial != null) return renderer.sharedMaterial.color;
			if (light != null) return light.color;
			return Color.black;
		}
		set
		{
			var w = GetComponent<UIWidget>();
			if (w != null) w.color = value;
			else if (renderer != null && renderer.material != null) renderer.material.color = value;
			else if (light != null) light.color = value;
		}
	}

	protected override void OnUpdate(float factor, bool isFinished) { color = Color.Lerp(from, to, factor); }

	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		var comp = Begin<TweenColor>(go, duration);
		comp.from = comp.color;
		comp.to = color;
		if (duration <= 0f) { comp.Sample(1f, true); comp.enabled = false; }
		return comp;
	}
}
