/*
 * Slides a hangar panel between three horizontal offsets with a 0.3 s TweenPosition whenever State
 * changes, scaling each offset by the object's local scale.
 */
using UnityEngine;
using System.Collections.Generic;

public class TweenHangarPanel : MonoBehaviour {
	public enum TweenState
	{
		DEFAULT = 0,
		LEFT = 1,
		RIGHT
	}
	/// <summary>
	/// Starts as LEFT, so Start's switch to DEFAULT counts as a change and triggers the tween.
	/// </summary>
	public TweenState tweenState = TweenState.LEFT;
	private Dictionary<TweenState, Vector3> intervalPos 
		= new Dictionary<TweenState, Vector3>();
	
	public TweenState State {
		get {
			return this.tweenState;
		}
		set {
			if(this.tweenState == value) {
				return;
			}
			this.tweenState = value;
			SetState();
		}
	}
	
	// Use this for initialization
	void Start () {
		init();
		State = TweenState.DEFAULT;
	}
	
	/// <summary>
	/// Must run before any State change; a second call would throw on the duplicate Dictionary
	/// keys.
	/// </summary>
	private void init() {
		intervalPos.Add(TweenState.DEFAULT, new Vector3(0,0,0));
		intervalPos.Add(TweenState.LEFT, new Vector3(743,0,0));
		intervalPos.Add(TweenState.RIGHT, new Vector3(-724,0,0));
	}
	
	// Update is called once per frame
	void Update () {	
    }
	
	private void SetState()
	{
		TweenPosition tween = TweenPosition.Begin(this.gameObject, 0.3f, GetPosition(tweenState));
	}
	
	public Vector3 GetPosition(TweenState state)
	{
		// 포지션 보정좌표 밑값.
		Vector3 pos = Vector3.zero;
		// 스케일 값
		Vector3 scale = this.gameObject.transform.localScale;
		
		if(intervalPos.ContainsKey(state)) {
			pos = intervalPos[state];
			// Example: LEFT's 743 with scale.x 0.5 gives 371.5.
			pos.x = pos.x * scale.x;
			pos.y = pos.y * scale.y;
			pos.z = pos.z * scale.z;
		} else {
			Debug.LogError("Not find position");
		}
		return pos;
	}
}
