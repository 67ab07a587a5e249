/*
 * Keeps a flat XZ rectangle centered under a camera and sized from Global.Util.CameraBounds, used
 * for overlap tests and for converting relative coordinates to world ones. CheckEnd waits until
 * every tracked object has been collected, then raises event_end 5 s later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WorldBound
{
	public System.Action event_end;

	public Vector3 m_cameraCenter;

	private Camera m_camera;
	private Bounds m_bound;

	public List<System.WeakReference> m_boundObjects = new List<System.WeakReference>();

	public WorldBound()
	{
		camera = Camera.mainCamera;
	}
	public WorldBound(Camera targetCamera)
	{
		camera = targetCamera;
	}
	
	public Bounds worldBound
	{ 
		get
		{
			return m_bound;
		}
		set
		{
			m_bound = value;
		}
	}

	/// <summary>
	/// Setting the camera records its position once and rebuilds the bound; later camera movement
	/// is not tracked.
	/// </summary>
	public Camera camera
	{
		set
		{
			m_camera = value;
			m_cameraCenter = m_camera.transform.position;
			worldBound = GetBound();
		}
		
		get
		{
			return m_camera;
		}
	}

	public Bounds GetBound()
	{
		if (m_camera == null)
		{
			Debug.LogError("camera is null");
			return new Bounds( Vector3.zero, Vector3.zero );
		}
		Vector3 center = m_cameraCenter;
		center.y = 0.0f;
		return new Bounds
			(
				center, new Vector3( Global.Util.CameraBounds.width, 0, Global.Util.CameraBounds.height)	
			);
	}

	public bool Overlapped(Bounds bound)
	{
		return worldBound.Intersects( bound );
	}

	/// <summary>
	/// Maps -1..1 across the rectangle around the camera: width 20 and center x 5 turn x = 1 into
	/// 15 and x = -1 into -5. The result holds world x and world z.
	/// </summary>
	public Vector2 RelativeToAbsolute(float x , float y)
	{
		x = this.worldBound.size.x * x * 0.5f + m_cameraCenter.x;
		y = this.worldBound.size.z * y * 0.5f + m_cameraCenter.z;

		return new Vector2(x, y);
	}

	/// <summary>
	/// Each frame this drops references whose Target is null; once none remain it waits 5 s and
	/// invokes event_end.
	/// </summary>
	public IEnumerator CheckEnd()
	{
		while (true)
		{
			m_boundObjects = m_boundObjects.FindAll( x => x.Target != null );

			if(m_boundObjects.Count == 0)
				break;

			yield return null;
		}

		yield return new WaitForSeconds(5f);

		Debug.Log("Stage End");

		if (event_end != null)
			event_end();
	}
}
