using UnityEngine;

/// <summary>
/// 스트림 모드 배경 판 (BackGroundControlMgr 의 "StreamBackGround").
/// 스트림 모드가 시작되면 IntroTime 동안 나타나고, 끝나면 같은 시간 동안 사라진 뒤 꺼진다.
/// </summary>
public class StreamModePlane : MonoBehaviour
{
	// 나타나는 데 걸리는 시간 (이 시간 뒤에 배경이 바뀐다)
	public float IntroTime = 1.0f;

	private float m_Alpha = 0.0f;
	private float m_TargetAlpha = 0.0f;

	// fade : 천천히 나타날지, 바로 보일지
	public void FadeIn( bool fade, bool auto )
	{
		m_TargetAlpha = 1.0f;
		m_Alpha = fade ? 0.0f : 1.0f;
		SetAlpha( m_Alpha );
		Global.Player.GameInfo.IsStreamMode = true;	// 스트림 시작 : 스트림 적 스폰 (SpawnStreamEnemyMgr.ReadyStreamMode)
	}

	// 사라지는 동안 그 아래로 (바뀐) 스테이지 배경이 다시 보인다 (BackGroundControlMgr.ActiveBackground)
	public void FadeOut()
	{
		m_TargetAlpha = 0.0f;
		Global.Player.GameInfo.IsStreamMode = false;	// 스트림 끝
		gameObject.SendMessageUpwards( "ActiveBackground", SendMessageOptions.DontRequireReceiver );
	}

	void Update()
	{
		if( m_Alpha == m_TargetAlpha )
			return;

		m_Alpha = Mathf.MoveTowards( m_Alpha, m_TargetAlpha, Time.deltaTime / Mathf.Max( IntroTime, 0.01f ) );
		SetAlpha( m_Alpha );

		if( m_Alpha <= 0.0f )
		{
			gameObject.SetActiveRecursively( false );
		}
	}

	void SetAlpha( float alpha )
	{
		foreach( Renderer renderer in GetComponentsInChildren<Renderer>() )
		{
			Color color = renderer.material.color;
			color.a = alpha;
			renderer.material.color = color;
		}
	}

	/// <summary>
	/// xz 평면의 방향(x, z)이 +z 축에서 시계 방향으로 몇 도인지 (0 ~ 360).
	/// </summary>
	public static float GetAngle( Vector2 dir )
	{
		float angle = Mathf.Atan2( dir.x, dir.y ) * Mathf.Rad2Deg;
		if( angle < 0.0f )
		{
			angle += 360.0f;
		}
		return angle;
	}
}
