// Stand-in for the NGUI plug-in's helpers (NGUITools, NGUIMath, NGUIDebug), written for this project
// from the game's calls.
using UnityEngine;

public static class NGUITools
{
	public static AudioSource PlaySound(AudioClip clip) { return PlaySound(clip, 1f, 1f); }

	// Plays the clip once through the scene's listener (or else the main camera), on an AudioSource of
	// that object; gives the source, or null when there is no clip or no listener.
	public static AudioSource PlaySound(AudioClip clip, float volume, float pitch)
	{
		var listener = Object.FindObjectOfType(typeof(AudioListener)) as AudioListener;
		GameObject ear = listener != null ? listener.gameObject : Camera.main != null ? Camera.main.gameObject : null;
		if (clip == null || ear == null) return null;
		var source = ear.GetComponent<AudioSource>();
		if (source == null) source = ear.AddComponent<AudioSource>();
		source.pitch = pitch;
		source.PlayOneShot(clip, volume);
		return source;
	}

	// A copy of the prefab as a child of the parent, at its origin, unturned, unscaled, on its layer.
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		var copy = Object.Instantiate(prefab) as GameObject;
		if (copy == null || parent == null) return copy;
		Transform t = copy.transform;
		t.parent = parent.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		copy.layer = parent.layer;
		return copy;
	}

	// The first component of the type on the object or above it.
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		for (Transform t = go != null ? go.transform : null; t != null; t = t.parent)
		{
			T found = t.GetComponent<T>();
			if (found != null) return found;
		}
		return null;
	}

	// An object leaves its parent at once, and is destroyed at the end of the frame.
	public static void Destroy(Object obj)
	{
		var go = obj as GameObject;
		if (go != null) go.transform.parent = null;
		if (obj != null) Object.Destroy(obj);
	}

	public static void DestroyImmediate(Object obj)
	{
		if (obj != null) Object.DestroyImmediate(obj);
	}

	// The object and everything under it go to the layer.
	public static void SetLayer(GameObject go, int layer)
	{
		go.layer = layer;
		foreach (Transform child in go.transform) SetLayer(child.gameObject, layer);
	}

	// Off turns the object off alone. On turns it on, and its children too when none of them is on (as
	// after SetActiveRecursively(false)), and so on down.
	public static void SetActive(GameObject go, bool state)
	{
		if (go == null) return;
		go.SetActive(state);
		if (!state) return;
		foreach (Transform child in go.transform)
			if (child.gameObject.activeSelf) return;
		foreach (Transform child in go.transform) SetActive(child.gameObject, true);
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

	// The box, in root's space, around the active widgets at and under child; each widget covers its
	// relative size times its scale, about its place. Empty (at root's origin) when there are none.
	public static Bounds CalculateRelativeWidgetBounds(Transform root, Transform child)
	{
		var box = new Bounds(Vector3.zero, Vector3.zero);
		bool first = true;
		foreach (UIWidget w in child.GetComponentsInChildren<UIWidget>())
		{
			Vector2 half = w.relativeSize * 0.5f;
			foreach (Vector2 corner in new[] { new Vector2(-1f, -1f), new Vector2(1f, -1f), new Vector2(-1f, 1f), new Vector2(1f, 1f) })
			{
				Vector3 p = root.InverseTransformPoint(w.transform.TransformPoint(new Vector3(corner.x * half.x, corner.y * half.y, 0f)));
				if (first) box = new Bounds(p, Vector3.zero);
				else box.Encapsulate(p);
				first = false;
			}
		}
		return box;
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
