/*
 * Drives a one-shot tween. Update advances elapsed up to duration and passes the 0-to-1 ratio to
 * the subclass's Tweening; BeginTweening restarts it from zero.
 */
using UnityEngine;

public abstract class animTweener : MonoBehaviour
{
	public	float	duration;
	public	float	elapsed;

	public	bool	startAtEnd;

	// Use this for initialization
	void Start ()
	{
		// This makes the tween count as finished from the start, so nothing runs until
		// BeginTweening.
		if(startAtEnd)
		{
			elapsed = duration;
		}
		Init();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(IsEnd)
		{
			return;
		}
		elapsed += Time.smoothDeltaTime;
		elapsed = Mathf.Min(elapsed, duration);
		float factor = elapsed / duration;
		Tweening(factor);
	}
	
	public abstract void Init();
	public	virtual	void Reset()
	{
		elapsed = 0.0f;
	}
	
	public	void BeginTweening()
	{
		Reset();
	}
	
	public abstract	void Tweening(float factor);
	
	protected float Sample(float factor, float start, float end)
	{
		float diff = end - start;
		
		return start + diff * factor;
	}
	
	bool	IsEnd { get { return duration <= elapsed; } }
}
