/*
 * Shows one plane icon per used comeback, up to two, and on each successful continue switches the
 * last pushed icon to the INGAME_PLANE_BG sprite.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ContinueMarkerHandler : MonoBehaviour {
	Stack<UISprite> mStackMarkers = new Stack<UISprite>();
	
	// Use this for initialization
	void Start () {
		int useCont = Global.Player.GameInfo.UsedComebackCount;
		
		for( int i = 0; i < 2 ; ++i )
		{
			UISprite sp = transform.FindChild(string.Format("ICO_PLANE{0}", i + 1)).GetComponent<UISprite>();
			
			if( i >= useCont ){
				sp.enabled = false;
			}else{
				// Pushed in index order, so the highest-numbered shown icon changes first.
				mStackMarkers.Push(sp);
			}
		}
	
		Global.Player.GameInfo.ContinueSuccessAction += OnContinueGame;
	}
	
	
	void OnContinueGame()
	{
		if( mStackMarkers.Count > 0 )
		{
			mStackMarkers.Pop().spriteName = "INGAME_PLANE_BG";
		}
	}
}
