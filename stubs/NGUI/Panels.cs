// Stand-in for the NGUI plug-in (Tasharen Entertainment, 2.x), written for this project: panels and
// their clipping, grids, draggable (scroll) panels, centering on a child and the spring that moves a
// panel. As in NGUI 2, a panel scrolls by moving its transform and shifting its clip range back by
// the same amount, so the clip range stays over the same area of the screen.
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

	// Center (x, y) and size (z, w) of the clipped area, in the panel's local space.
	public Vector4 clipRange { get { return mClipRange; } set { mClipRange = value; } }
	public Vector4 cachedClipRegion { get { return mClipRange; } set { mClipRange = value; } }
	public Vector4 finalClipRegion { get { return mClipRange; } }

	// Nothing is drawn here, so there is no geometry to rebuild.
	public void Refresh() { }

	// Offset that brings the rectangle (min, max) within the clip range, in local space.
	public Vector3 CalculateConstrainOffset(Vector2 min, Vector2 max)
	{
		float offsetX = mClipRange.z * 0.5f;
		float offsetY = mClipRange.w * 0.5f;
		Vector2 minArea = new Vector2(mClipRange.x - offsetX, mClipRange.y - offsetY);
		Vector2 maxArea = new Vector2(mClipRange.x + offsetX, mClipRange.y + offsetY);
		return NGUIMath.ConstrainRect(min, max, minArea, maxArea);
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
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	public static int SortByName(Transform a, Transform b) { return string.CompareOrdinal(a.name, b.name); }

	// Puts the (active) children in cells from the grid's origin: a row going right (Horizontal) or a
	// column going down (Vertical).
	public void Reposition()
	{
		if (!mStarted)
		{
			repositionNow = true;
			return;
		}
		var list = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (t != null && NGUITools.GetActive(t.gameObject)) list.Add(t);
		}
		if (sorted) list.Sort(SortByName);
		int x = 0;
		foreach (var t in list)
		{
			float depth = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * x, 0f, depth)
				: new Vector3(0f, -cellHeight * x, depth);
			++x;
		}
		repositionDone = true;
		var drag = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
		if (drag != null) drag.UpdateScrollbars(true);
	}
}

// It scrolls sideways only (NGUI's drag scale of 1, 0, 0).
public class UIDraggablePanel : MonoBehaviour
{
	public delegate void OnDragFinished();

	// The game's scripts add to it; drags are not sent here: it is raised when a centering's spring lands (UICenterOnChild).
	public OnDragFinished onDragFinished;
	// Called when the panel stops after being moved by a spring (centering on a child, springing back).
	public OnDragFinished OnFinished;

	UIPanel mPanel;

	public UIPanel panel { get { return mPanel != null ? mPanel : (mPanel = GetComponent<UIPanel>()); } }

	// Bounds of the panel's widgets, in the panel's local space.
	public Bounds bounds { get { return NGUIMath.CalculateRelativeWidgetBounds(transform, transform); } }

	public bool RestrictWithinBounds(bool instant)
	{
		var p = panel;
		if (p == null) return false;
		Bounds b = bounds;
		Vector3 constraint = p.CalculateConstrainOffset(b.min, b.max);
		constraint.y = 0f;
		if (constraint.magnitude <= 0.001f) return false;
		if (!instant) SpringPanel.Begin(gameObject, transform.localPosition + constraint, 13f);
		else MoveRelative(constraint);
		return true;
	}

	public void DisableSpring()
	{
		var sp = GetComponent<SpringPanel>();
		if (sp != null) sp.enabled = false;
	}

	// No scroll bars are kept here; the bounds are measured anew whenever they are read.
	public void UpdateScrollbars(bool recalculateBounds) { }

	// Scrolls so that the content's (x, y) fraction (0 = left / top, 1 = right / bottom) is in view.
	public void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		var p = panel;
		if (p == null) return;
		DisableSpring();
		Bounds b = bounds;
		if (b.min.x == b.max.x || b.min.y == b.max.y) return;
		Vector4 cr = p.clipRange;
		float hx = cr.z * 0.5f;
		float ox = Mathf.Lerp(b.min.x + hx, b.max.x - hx, x);
		Vector3 pos = transform.localPosition;
		pos.x += cr.x - ox;
		cr.x = ox;
		transform.localPosition = pos;
		p.clipRange = cr;
	}

	public void ResetPosition() { SetDragAmount(0f, 0f, true); }

	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition += relative;
		var p = panel;
		if (p != null)
		{
			Vector4 cr = p.clipRange;
			cr.x -= relative.x;
			cr.y -= relative.y;
			p.clipRange = cr;
		}
	}
}

// Its draggable panel is set by the game's scripts; drags are not sent here.
public class UIDragPanelContents : MonoBehaviour
{
	public UIDraggablePanel draggablePanel;
}

public class UICenterOnChild : MonoBehaviour
{
	UIDraggablePanel mDrag;
	GameObject mCenteredObject;

	public GameObject centeredObject { get { return mCenteredObject; } }
	public GameObject CenteredObject { get { return mCenteredObject; } }

	void OnEnable() { Recenter(); }

	// Springs the draggable panel above so that the (active) child nearest the clip center is centered.
	public void Recenter()
	{
		if (mDrag == null)
		{
			mDrag = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
			// NGUI also turns itself off here; this one stays on, as a scene built by code may add the
			// draggable panel after it, and tries again on the next Recenter.
			if (mDrag == null) return;
		}
		var panel = mDrag.panel;
		if (panel == null) return;

		Vector4 clip = panel.clipRange;
		Transform dt = panel.transform;
		Vector3 center = dt.localPosition;
		center.x += clip.x;
		center.y += clip.y;
		center = dt.parent != null ? dt.parent.TransformPoint(center) : center;

		float min = float.MaxValue;
		Transform closest = null;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (!t.gameObject.activeInHierarchy) continue;
			float sqrDist = Vector3.SqrMagnitude(t.position - center);
			if (sqrDist < min)
			{
				min = sqrDist;
				closest = t;
			}
		}

		if (closest == null)
		{
			mCenteredObject = null;
			return;
		}
		mCenteredObject = closest.gameObject;
		Vector3 offset = dt.InverseTransformPoint(closest.position) - dt.InverseTransformPoint(center);
		offset.y = 0f;
		offset.z = 0f;
		// the centering ends as a drag does: the panel's drag-finished listeners hear of it when the spring lands
		SpringPanel.Begin(mDrag.gameObject, dt.localPosition - offset, 8f).onFinished = () => { if (mDrag.onDragFinished != null) mDrag.onDragFinished(); };
	}
}

public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();

	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public OnFinished onFinished;

	float mThreshold;

	public Vector3 targetPos { get { return target; } set { target = value; } }

	// Moves the panel's transform toward the target (shifting its clip range back by as much) until it
	// is within 0.5% of the starting distance, then puts it on the target and ends.
	void Update()
	{
		float delta = Time.unscaledDeltaTime;
		Transform t = transform;
		if (mThreshold == 0f) mThreshold = (target - t.localPosition).magnitude * 0.005f;
		bool finished = false;
		Vector3 before = t.localPosition;
		Vector3 after = NGUIMath.SpringLerp(before, target, strength, delta);
		if (mThreshold >= Vector3.Magnitude(after - target))
		{
			after = target;
			enabled = false;
			finished = true;
		}
		t.localPosition = after;
		Vector3 offset = after - before;
		var panel = GetComponent<UIPanel>();
		if (panel != null)
		{
			Vector4 cr = panel.clipRange;
			cr.x -= offset.x;
			cr.y -= offset.y;
			panel.clipRange = cr;
		}
		if (finished)
		{
			if (onFinished != null) onFinished();
			var drag = GetComponent<UIDraggablePanel>();
			if (drag != null && drag.OnFinished != null) drag.OnFinished();
		}
	}

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		if (!sp.enabled)
		{
			sp.mThreshold = 0f;
			sp.enabled = true;
		}
		return sp;
	}
}
