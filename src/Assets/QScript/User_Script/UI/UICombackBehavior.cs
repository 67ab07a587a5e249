/*
 * Slides a UI object back into place. Awake hides the object. Once StartAnimation, which
 * BroadcastMessage can reach, resets the timers, Update moves the object to its first recorded
 * position plus offset, slides it linearly back over moveTime, and hides it after lifeTime. The
 * origin is captured only once, so later runs return to the same spot.
 */
using UnityEngine;

public class UICombackBehavior : MonoBehaviour
{
	public Vector3 offset;
	public float moveTime;
	public float lifeTime;
	private bool hasOrigin;
	private Vector3 origin;
	private float moveRemain;
	private float lifeRemain;
	private bool isPlaying;

	private UnityEngine.Vector3 OriginPosition
	{
		get
		{
			return this.origin;
		}
		set
		{
			if (!this.hasOrigin)
			{
				this.origin = value;
				this.hasOrigin = true;
			}
		}
	}

	private void Awake()
	{
		NGUITools.SetActive(base.gameObject, false);
	}

	private void StartAnimation()
	{
		this.moveRemain = this.moveTime;
		this.lifeRemain = this.lifeTime;
		this.isPlaying = true;
	}

	private void Update()
	{
		if (Time.timeScale <= 0f)
		{
			return;
		}
		if (this.moveTime == this.moveRemain)
		{
			this.OriginPosition = base.transform.localPosition;
			base.transform.localPosition = this.OriginPosition + this.offset;
		}
		if (!this.hasOrigin || !this.isPlaying)
		{
			return;
		}
		this.moveRemain -= Time.deltaTime;
		if (this.moveRemain < 0f)
		{
			this.moveRemain = 0f;
			base.transform.localPosition = this.OriginPosition;
		}
		else
		{
			// With offset (0,100,0) and moveTime 1, a moveRemain of 0.25 gives origin + offset -
			// offset * 0.75, which is 25 units above the origin.
			base.transform.localPosition = this.OriginPosition + this.offset - this.offset * (1f - this.moveRemain / this.moveTime);
		}
		this.lifeRemain -= Time.deltaTime;
		if (this.lifeRemain < 0f)
		{
			NGUITools.SetActive(base.gameObject, false);
			this.isPlaying = false;
		}
	}
}
