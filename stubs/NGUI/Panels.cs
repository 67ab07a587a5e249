// Stand-in for the NGUI plug-in's panels, written for this project from the game's calls: panels and
// their clipped area, grids, scroll (draggable) panels, centering on a child and the spring that carries a
// panel there. A panel scrolls by moving its transform and moving its clipped area back as far, so that
// the area stays over the same part of the screen.
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public bool generateNormals;
	// Flags that the game's scripts save, clear and restore around rebuilding a panel's contents.
	public bool releaseAnchors;
	public bool panelEnabled = true;
	public bool allowClipping = true;
	public bool SourceClipRender = true;

	[SerializeField] Vector4 mClipRange = Vector4.zero;

	// The clipped area in the panel's own space: its middle (x, y) and its width and height (z, w).
	public Vector4 clipRange { get { return mClipRange; } set { mClipRange = value; } }
	public Vector4 cachedClipRegion { get { return mClipRange; } set { mClipRange = value; } }
	public Vector4 finalClipRegion { get { return mClipRange; } }

	// Nothing is drawn here, so there is no geometry to rebuild.
	public void Refresh() { }

	// Moves the panel by the offset, its clipped area staying where it was on the screen.
	internal void Scroll(Vector3 offset)
	{
		transform.localPosition += offset;
		mClipRange.x -= offset.x;
		mClipRange.y -= offset.y;
	}
}

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool repositionNow;
	public bool sorted;
	// Set each time the grid lays out its children (the game's scripts read and clear it).
	public bool repositionDone;

	bool mStarted;

	void Start()
	{
		mStarted = true;
		Reposition();
	}

	void Update()
	{
		if (!repositionNow) return;
		repositionNow = false;
		Reposition();
	}

	// Puts the active children one a cell from the grid's origin: a row to the right (Horizontal) or a
	// column downward (Vertical), in their order or, when sorted, by name. Before Start it waits for it.
	public void Reposition()
	{
		if (!mStarted) { repositionNow = true; return; }
		var cells = new List<Transform>();
		foreach (Transform t in transform)
			if (NGUITools.GetActive(t.gameObject)) cells.Add(t);
		if (sorted) cells.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		for (int i = 0; i < cells.Count; i++)
		{
			float z = cells[i].localPosition.z;
			cells[i].localPosition = arrangement == Arrangement.Vertical ? new Vector3(0f, -cellHeight * i, z) : new Vector3(cellWidth * i, 0f, z);
		}
		repositionDone = true;
	}
}

// A scroll panel. Drags are not sent here; it moves sideways only, when the game or a spring moves it.
public class UIDraggablePanel : MonoBehaviour
{
	public delegate void OnDragFinished();

	// The game's scripts add to it; drags are not sent here: it is raised when a centering's spring lands (SpringPanel).
	public OnDragFinished onDragFinished;
	// Told when a spring (centering on a child) has brought the panel to rest.
	public OnDragFinished OnFinished;

	public UIPanel panel { get { return GetComponent<UIPanel>(); } }

	// Left and right edges of the content and of the clipped area, in the panel's space; false when it has no content.
	bool Edges(out float left, out float right, out float areaLeft, out float areaRight)
	{
		Bounds content = NGUIMath.CalculateRelativeWidgetBounds(transform, transform);
		Vector4 clip = panel != null ? panel.clipRange : Vector4.zero;
		left = content.min.x;
		right = content.max.x;
		areaLeft = clip.x - clip.z * 0.5f;
		areaRight = clip.x + clip.z * 0.5f;
		return panel != null && right > left;
	}

	// Moves the content at once, as far as it has strayed: content narrower than the clipped area comes
	// within it, wider content comes to cover it. True when it had to move.
	public bool RestrictWithinBounds(bool instant)
	{
		float left, right, areaLeft, areaRight;
		if (!Edges(out left, out right, out areaLeft, out areaRight)) return false;
		bool wide = right - left > areaRight - areaLeft;
		float move = 0f;
		if (wide ? left > areaLeft : left < areaLeft) move = areaLeft - left;
		else if (wide ? right < areaRight : right > areaRight) move = areaRight - right;
		if (Mathf.Abs(move) < 0.001f) return false;
		MoveRelative(new Vector3(move, 0f, 0f));
		return true;
	}

	// No scroll bars are kept here; the content is measured anew whenever it is needed.
	public void UpdateScrollbars(bool recalculateBounds) { }

	// Stops any spring and puts the content's left edge at the clipped area's left edge.
	public void ResetPosition()
	{
		var spring = GetComponent<SpringPanel>();
		if (spring != null) spring.enabled = false;
		float left, right, areaLeft, areaRight;
		if (Edges(out left, out right, out areaLeft, out areaRight)) MoveRelative(new Vector3(areaLeft - left, 0f, 0f));
	}

	public void MoveRelative(Vector3 relative)
	{
		if (panel != null) panel.Scroll(relative);
		else transform.localPosition += relative;
	}
}

// Its draggable panel is set by the game's scripts; drags are not sent here.
public class UIDragPanelContents : MonoBehaviour
{
	public UIDraggablePanel draggablePanel;
}

// Centers its scroll panel (the draggable panel above it) on the active child nearest the middle of the
// clipped area, sideways, through a spring.
public class UICenterOnChild : MonoBehaviour
{
	GameObject mCentered;

	public GameObject centeredObject { get { return mCentered; } }
	public GameObject CenteredObject { get { return mCentered; } }

	void OnEnable() { Recenter(); }

	// A scene built by code may add the draggable panel after this, so it is looked for at each call.
	public void Recenter()
	{
		var drag = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
		UIPanel panel = drag != null ? drag.panel : null;
		if (panel == null) return;
		Transform pt = panel.transform;
		Vector4 clip = panel.clipRange;
		Vector3 middle = pt.TransformPoint(new Vector3(clip.x, clip.y, 0f));

		mCentered = null;
		float nearest = float.MaxValue;
		foreach (Transform child in transform)
		{
			if (!child.gameObject.activeInHierarchy) continue;
			float d = (child.position - middle).sqrMagnitude;
			if (d < nearest) { nearest = d; mCentered = child.gameObject; }
		}
		if (mCentered == null) return;
		float off = pt.InverseTransformPoint(mCentered.transform.position).x - clip.x;
		SpringPanel.Toward(drag.gameObject, pt.localPosition - new Vector3(off * pt.localScale.x, 0f, 0f));
	}
}

// Carries a panel to its target place, closing most of the way quickly and the rest ever more slowly;
// once within a unit it settles on the target, stops and tells the draggable panel's OnFinished, and its
// onDragFinished, as a drag's end (only a centering starts a spring here).
public class SpringPanel : MonoBehaviour
{
	// The share of the remaining way closed in each second is 1 - e^(-Pull).
	const float Pull = 12f;

	public Vector3 target = Vector3.zero;

	public Vector3 targetPos { get { return target; } set { target = value; } }

	void Update()
	{
		Vector3 at = transform.localPosition;
		Vector3 next = Vector3.Lerp(at, target, 1f - (float)System.Math.Exp(-Pull * Time.unscaledDeltaTime));
		bool done = (next - target).magnitude < 1f;
		if (done) next = target;
		var panel = GetComponent<UIPanel>();
		if (panel != null) panel.Scroll(next - at);
		else transform.localPosition = next;
		if (!done) return;
		enabled = false;
		var drag = GetComponent<UIDraggablePanel>();
		if (drag != null && drag.OnFinished != null) drag.OnFinished();
		if (drag != null && drag.onDragFinished != null) drag.onDragFinished();
	}

	// Sets the object's spring (added when it has none) on its way to the place.
	internal static void Toward(GameObject go, Vector3 place)
	{
		var spring = go.GetComponent<SpringPanel>();
		if (spring == null) spring = go.AddComponent<SpringPanel>();
		spring.target = place;
		spring.enabled = true;
	}
}
