// Stand-in for the NGUI plug-in (Tasharen Entertainment, 2.x), written for this project: NGUITools,
// NGUIMath and NGUIDebug helpers.
using UnityEngine;

public static class NGUITools
{
	// Plays the clip once on an AudioSource of the scene's AudioListener (or main camera); returns that
	// source, or null when there is nothing to play it on.
	public static AudioSource PlaySound(AudioClip clip) { return PlaySound(clip, 1f, 1f); }

	public static AudioSource PlaySound(AudioClip clip, float volume, float pitch)
	{
		if (clip == null || volume <= 0.01f) return null;
		GameObject host = null;
		var listener = Object.FindObjectOfType(typeof(AudioListener)) as AudioListener;
		if (listener != null) host = listener.gameObject;
		else if (Camera.main != null) host = Camera.main.gameObject;
		if (host == null) return null;
		var source = host.GetComponent<AudioSource>();
		if (source == null) source = host.AddComponent<AudioSource>();
		source.pitch = pitch;
		source.PlayOneShot(clip, volume);
		return source;
	}

	// Instantiates the prefab under the parent, with an identity local transform and the parent's layer.
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		var go = Object.Instantiate(prefab) as GameObject;
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	public static T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null) return null;
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T comp = t.gameObject.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}

	// A GameObject is unparented before it is destroyed, so that it leaves its parent at once.
	public static void Destroy(Object obj)
	{
		if (obj == null) return;
		var go = obj as GameObject;
		if (go != null) go.transform.parent = null;
		Object.Destroy(obj);
	}

	public static void DestroyImmediate(Object obj)
	{
		if (obj != null) Object.DestroyImmediate(obj);
	}

	public static void SetLayer(GameObject go, int layer)
	{
		go.layer = layer;
		Transform t = go.transform;
		for (int i = 0; i < t.childCount; i++) SetLayer(t.GetChild(i).gameObject, layer);
	}

	// As NGUI for Unity 4: activating an object also activates its children when none of them is
	// active (the Unity 3.5 way of activating a hierarchy); deactivating only turns the object off.
	public static void SetActive(GameObject go, bool state)
	{
		if (go == null) return;
		if (state) Activate(go.transform);
		else SetActiveSelf(go, false);
	}

	static void Activate(Transform t)
	{
		SetActiveSelf(t.gameObject, true);
		for (int i = 0; i < t.childCount; i++)
			if (t.GetChild(i).gameObject.activeSelf) return;
		for (int i = 0; i < t.childCount; i++) Activate(t.GetChild(i));
	}

	public static void SetActiveSelf(GameObject go, bool state) { go.SetActive(state); }

	public static bool GetActive(GameObject go) { return go != null && go.activeInHierarchy; }

}

public static class NGUIMath
{
	// A size relative to the texture (a sprite's relativeSize) in pixels of a width x height texture: a rectangle at 0, 0.
	public static Rect ConvertToPixels(Vector2 relativeSize, int width, int height, bool round)
	{
		float w = relativeSize.x * width, h = relativeSize.y * height;
		return round ? new Rect(0f, 0f, Mathf.RoundToInt(w), Mathf.RoundToInt(h)) : new Rect(0f, 0f, w, h);
	}

	// Bounds, in root's local space, of the (active) widgets at and under child. A widget covers its
	// relative size times its transform's scale, centered on its position.
	public static Bounds CalculateRelativeWidgetBounds(Transform root, Transform child)
	{
		UIWidget[] widgets = child.GetComponentsInChildren<UIWidget>();
		if (widgets.Length == 0) return new Bounds(Vector3.zero, Vector3.zero);
		Vector3 vMin = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
		Vector3 vMax = new Vector3(float.MinValue, float.MinValue, float.MinValue);
		foreach (var w in widgets)
		{
			Vector2 size = w.relativeSize * 0.5f;
			Transform wt = w.transform;
			for (int i = 0; i < 4; i++)
			{
				var corner = new Vector3((i & 1) == 0 ? -size.x : size.x, (i & 2) == 0 ? -size.y : size.y, 0f);
				Vector3 v = root.InverseTransformPoint(wt.TransformPoint(corner));
				vMax = Vector3.Max(v, vMax);
				vMin = Vector3.Min(v, vMin);
			}
		}
		var b = new Bounds(vMin, Vector3.zero);
		b.Encapsulate(vMax);
		return b;
	}

	public static Vector2 ConstrainRect(Vector2 minRect, Vector2 maxRect, Vector2 minArea, Vector2 maxArea)
	{
		Vector2 offset = Vector2.zero;
		float contentX = maxRect.x - minRect.x, contentY = maxRect.y - minRect.y;
		float areaX = maxArea.x - minArea.x, areaY = maxArea.y - minArea.y;
		if (contentX > areaX)
		{
			float diff = contentX - areaX;
			minArea.x -= diff;
			maxArea.x += diff;
		}
		if (contentY > areaY)
		{
			float diff = contentY - areaY;
			minArea.y -= diff;
			maxArea.y += diff;
		}
		if (minRect.x < minArea.x) offset.x += minArea.x - minRect.x;
		if (maxRect.x > maxArea.x) offset.x -= maxRect.x - maxArea.x;
		if (minRect.y < minArea.y) offset.y += minArea.y - minRect.y;
		if (maxRect.y > maxArea.y) offset.y -= maxRect.y - maxArea.y;
		return offset;
	}

	// Fraction of the way a spring of this strength closes in deltaTime (simulated by milliseconds).
	public static float SpringLerp(float strength, float deltaTime)
	{
		if (deltaTime > 1f) deltaTime = 1f;
		int ms = Mathf.RoundToInt(deltaTime * 1000f);
		float step = 0.001f * strength;
		float cumulative = 0f;
		for (int i = 0; i < ms; i++) cumulative = Mathf.Lerp(cumulative, 1f, step);
		return cumulative;
	}

	public static Vector3 SpringLerp(Vector3 from, Vector3 to, float strength, float deltaTime)
	{
		return Vector3.Lerp(from, to, SpringLerp(strength, deltaTime));
	}
}

public class NGUIDebug : MonoBehaviour
{
	// NGUI shows the lines on screen; here each goes to the log.
	public static void Log(string text)
	{
		Debug.Log(text);
	}
}
