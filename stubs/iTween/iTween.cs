// Stand-in for the iTween plug-in (Pixelplacement), written for this project, with the calls the game makes:
// MoveTo, RotateTo, ScaleTo and Hash. A tween moves, turns or scales its object over "time" (or at "speed"),
// after "delay", eased as "easeType" asks ("easeInOutQuad", else a fast start slowing to the end), in world
// space or, with "islocal", its parent's; "orienttopath" turns the object along its way. At its end it sends
// "oncomplete" (with "oncompleteparams") to "oncompletetarget", or to its own object. A new tween of the same
// kind on an object replaces the one running.
using UnityEngine;
using System.Collections;

public class iTween : MonoBehaviour
{
	private enum TweenType
	{
		MOVE,
		ROTATE,
		SCALE,
	}

	private TweenType mType;
	private Vector3 mFrom;
	private Vector3 mTo;
	private float mTime = 1f;
	private float mSpeed = 0f;
	private float mDelay = 0f;
	private float mElapsed = 0f;
	private bool mIsLocal = false;
	private bool mOrientToPath = false;
	private string mEaseType = null;
	private string mOnComplete = null;
	private GameObject mOnCompleteTarget = null;
	private object mOnCompleteParams = null;
	private bool mStarted = false;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hashTable = new Hashtable(args.Length / 2);
		if(args.Length % 2 != 0)
		{
			Debug.LogError("iTween.Hash : needs an even number of arguments");
			return hashTable;
		}
		for(int i = 0; i < args.Length - 1; i += 2)
		{
			hashTable[args[i]] = args[i + 1];
		}
		return hashTable;
	}

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		MoveTo(target, Hash("position", position, "time", time));
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, TweenType.MOVE, "position", args);
	}

	public static void RotateTo(GameObject target, Vector3 rotation, float time)
	{
		Launch(target, TweenType.ROTATE, "rotation", Hash("rotation", rotation, "time", time));
	}

	public static void ScaleTo(GameObject target, Vector3 scale, float time)
	{
		Launch(target, TweenType.SCALE, "scale", Hash("scale", scale, "time", time));
	}

	private static void Launch(GameObject target, TweenType type, string valueKey, Hashtable args)
	{
		if(null == target || null == args || false == args.Contains(valueKey))
		{
			return;
		}

		foreach(iTween running in target.GetComponents<iTween>())
		{
			if(running.mType == type)
			{
				running.enabled = false;
				Destroy(running);
			}
		}

		iTween tween = target.AddComponent<iTween>();
		tween.mType = type;

		object value = args[valueKey];
		if(value is Transform)
		{
			Transform tr = (Transform)value;
			if(type == TweenType.MOVE)			tween.mTo = tr.position;
			else if(type == TweenType.ROTATE)	tween.mTo = tr.eulerAngles;
			else								tween.mTo = tr.localScale;
		}
		else
		{
			tween.mTo = (Vector3)value;
		}

		if(args.Contains("time"))				tween.mTime = System.Convert.ToSingle(args["time"]);
		if(args.Contains("speed"))				tween.mSpeed = System.Convert.ToSingle(args["speed"]);
		if(args.Contains("delay"))				tween.mDelay = System.Convert.ToSingle(args["delay"]);
		if(args.Contains("islocal"))			tween.mIsLocal = (bool)args["islocal"];
		if(args.Contains("orienttopath"))		tween.mOrientToPath = (bool)args["orienttopath"];
		if(args.Contains("easeType"))			tween.mEaseType = (string)args["easeType"];
		if(args.Contains("oncomplete"))			tween.mOnComplete = (string)args["oncomplete"];
		if(args.Contains("oncompleteparams"))	tween.mOnCompleteParams = args["oncompleteparams"];
		tween.mOnCompleteTarget = target;
		if(args.Contains("oncompletetarget"))	tween.mOnCompleteTarget = (GameObject)args["oncompletetarget"];
	}

	void Update()
	{
		mElapsed += Time.deltaTime;
		if(mElapsed < mDelay)
		{
			return;
		}

		if(false == mStarted)
		{
			mStarted = true;
			mFrom = GetValue();
			if(mSpeed > 0f)
			{
				mTime = Vector3.Distance(mFrom, mTo) / mSpeed;
			}
		}

		float t = (mTime > 0f) ? Mathf.Clamp01((mElapsed - mDelay) / mTime) : 1f;
		SetValue(Ease(t));

		if(t >= 1f)
		{
			enabled = false;
			Destroy(this);
			if(null != mOnComplete && null != mOnCompleteTarget)
			{
				mOnCompleteTarget.SendMessage(mOnComplete, mOnCompleteParams, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	private Vector3 GetValue()
	{
		switch(mType)
		{
		case TweenType.MOVE:
			return mIsLocal ? transform.localPosition : transform.position;
		case TweenType.ROTATE:
			return mIsLocal ? transform.localEulerAngles : transform.eulerAngles;
		default:
			return transform.localScale;
		}
	}

	private void SetValue(float rate)
	{
		switch(mType)
		{
		case TweenType.MOVE:
			Vector3 position = mFrom + (mTo - mFrom) * rate;
			if(mOrientToPath)
			{
				Vector3 path = position - (mIsLocal ? transform.localPosition : transform.position);
				if(path.sqrMagnitude > 0f)
				{
					transform.rotation = Quaternion.LookRotation(path);
				}
			}
			if(mIsLocal)	transform.localPosition = position;
			else			transform.position = position;
			break;
		case TweenType.ROTATE:
			Vector3 angles = new Vector3(Mathf.LerpAngle(mFrom.x, mTo.x, rate), Mathf.LerpAngle(mFrom.y, mTo.y, rate), Mathf.LerpAngle(mFrom.z, mTo.z, rate));
			if(mIsLocal)	transform.localEulerAngles = angles;
			else			transform.eulerAngles = angles;
			break;
		default:
			transform.localScale = mFrom + (mTo - mFrom) * rate;
			break;
		}
	}

	// "easeInOutQuad": slow at both ends; any other: fast at the start, slowing to the end.
	private float Ease(float t)
	{
		if(mEaseType == "easeInOutQuad")
		{
			return (t < 0.5f) ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
		}
		float rest = 1f - t;
		return 1f - rest * rest * rest;
	}
}
