using UnityEngine;

// 베지어 곡선 위의 점을 구한다. t 는 0(시작점) ~ 1(끝점).
public class BezierCurve {

	// 2차 베지어 : 시작점 p0, 조절점 p1, 끝점 p2
	public Vector2 ComputeBezier3(Vector2 p0, Vector2 p1, Vector2 p2, float t)
	{
		float u = 1.0f - t;
		
		return u * u * p0 + 2.0f * u * t * p1 + t * t * p2;
	}
	
	// 3차 베지어 : 시작점 p0, 조절점 p1, p2, 끝점 p3
	public Vector2 ComputeBezier4(Vector2 p0, Vector2 p1, Vector2 p2, Vector2 p3, float t)
	{
		float u = 1.0f - t;
		
		return u * u * u * p0 + 3.0f * u * u * t * p1 + 3.0f * u * t * t * p2 + t * t * t * p3;
	}
}
