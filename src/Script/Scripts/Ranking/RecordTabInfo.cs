/*
 * A record tab that fills its grid through a callback given to Init, which receives the grid and
 * the row prefab. Init caches the grid, panel and drag-panel components, so it must run before
 * Show.
 */
using System;
using UnityEngine;

[Serializable]
public class RecordTabInfo : RankTabBase
{
	public delegate void funcItemRefresh(GameObject rootGrid, GameObject itemPrefeb);

	public GameObject		m_objItem;
	public GameObject		m_objGrid;
	public GameObject		m_objPanel;
	
	private funcItemRefresh m_funcItemRefresh;
	private UIGrid			m_uiGrid;
	private UIPanel			m_uiPanel;
	private UIDraggablePanel m_uiDragPanel;
	
	public void Init(funcItemRefresh funcItemRefresh)
	{
		m_funcItemRefresh = funcItemRefresh;
		m_uiGrid = m_objGrid.GetComponent<UIGrid>();
		m_uiPanel = m_objPanel.GetComponent<UIPanel>();
		m_uiDragPanel = m_objPanel.GetComponent<UIDraggablePanel>();
	}
	
	public override void Show()
	{
		NGUITools.SetActive(m_objGrid, true);
		
		if(null != m_funcItemRefresh)
		{
			// After the callback adds rows, the panel is refreshed, scrolled back to its start and
			// the grid laid out again.
			m_funcItemRefresh(m_objGrid, m_objItem);
			
			m_uiPanel.Refresh();
			m_uiDragPanel.ResetPosition();
			m_uiGrid.Reposition();
		}
	}
	
	public override void Hide()
	{
		NGUITools.SetActive(m_objGrid, false);
	}
	
	public override void Update()
	{
		
	}
}
