/*
 * Scrolls a list of images along -z as an endless strip. Start staggers the images by FigHeight
 * each. Update moves every image, and any image that passes below AddPos is lifted to one
 * FigHeight above the current highest image.
 */
using System.Collections.Generic;

using U = UnityEngine;

public class BackGroundFogController : U.MonoBehaviour
{
	public List<U.GameObject> FigList;	// 화면 도는 이미지들
	public float Speed;	// 화면 이동 속도
	public float FigHeight = 1024;	// 화면 높이
	public float AddPos = -500;		// 다 도는 기준점

	// Use this for initialization
	void Start ()
	{
		if ( FigList.Count == 0 )
			return;
		
		for ( int i = 0; i < FigList.Count; i++ )
		{
			if ( FigList[i] == null )
				continue;
			
			var _fog = FigList[i];
			FigList[i].transform.position = new U.Vector3( _fog.transform.position.x, _fog.transform.position.y, _fog.transform.position.z + FigHeight * i );
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if ( FigList.Count == 0 )
			return;
		
		// The distance scales with the span FigHeight - AddPos: with the defaults, 1024 + 500 =
		// 1524 units per second per unit of Speed.
		var _movePos = U.Time.deltaTime * (FigHeight - AddPos) * Speed;
		for ( int i = 0; i < FigList.Count; i++ )
		{
			if ( FigList[i] == null )
				continue;

			var _fog = FigList[i];
			FigList[i].transform.position = new U.Vector3( _fog.transform.position.x, _fog.transform.position.y, _fog.transform.position.z + -_movePos );
			
			if ( _fog.transform.position.z < AddPos )
			{
				// The top is found after earlier images already moved this frame, so a wrapped
				// image stacks right above the current top.
				var _topIndex = GetTopFigIndex();
				var _top = FigList[_topIndex].transform.position;
				_top.z = _top.z + FigHeight;
				_fog.transform.position = _top;
			}
		}
	}
	
	int GetTopFigIndex()
	{
		int _topIndex = -1;
		for ( int i = 0; i < FigList.Count; i++ )
		{
			if ( FigList[i] == null )
				continue;
			
			var _pos = FigList[i].transform.position;
			if ( _topIndex < 0 || _pos.z > FigList[_topIndex].transform.position.z )
				_topIndex = i;
		}
		
		return _topIndex;
	}
}
