/*
 * Defines a common tab interface and a rank-list tab that hands its panel, grid and row prefab to
 * a RankGridHelper. Each frame the tab updates the helper, and if the panel's local position has
 * moved since it was last seen, it asks the helper to reposition the grid.
 */
using System;
using UnityEngine;

public class RankTabBase
{
	public virtual void Show() {}
	public virtual void Hide() {}
	public virtual void Update() {}
	public virtual void ChangeItemPos(int nIndex, int nCount) {}
}

[Serializable]
public class RankTabInfo : RankTabBase
{
	public GameObject	m_objItem;
	public GameObject	m_objPanel;
	public GameObject	m_objGrid;
	
	private Vector3		m_oldPos;
	private RankGridHelper m_helperGrid = new RankGridHelper();
		
	public void Init(RankGridHelper.UpdateItemFunc funcUpdateItem)
	{
		m_helperGrid.Init(m_objPanel, m_objGrid, m_objItem, funcUpdateItem);
		m_oldPos = m_objPanel.transform.localPosition;
	}
	
	// 탭 가시성 활성화
	public override void Show()
	{
		NGUITools.SetActive(m_objGrid, true);
		m_helperGrid.Clear();
		
		// The panel position is recorded after clearing, so the next Update does not treat it as
		// moved.
		m_oldPos = m_objPanel.transform.localPosition;
	}
	
	// 탭 가시성 비활성화
	public override void Hide()
	{
		NGUITools.SetActive(m_objGrid, false);
	}
	
	public override void Update()
	{
		if(null == m_objPanel) return;
		
		m_helperGrid.Update();
		if(m_oldPos != m_objPanel.transform.localPosition)
		{
			m_oldPos = m_objPanel.transform.localPosition;
			m_helperGrid.UpdateGridPos();
		}
	}
	
	// 그리드 헬퍼 반환.
	public RankGridHelper GetGridHelper()
	{
		return m_helperGrid;
	}
	
	public override void ChangeItemPos(int nIndex, int nCount)
	{
		m_helperGrid.ChangePos(nIndex, nCount);
		m_oldPos = m_objPanel.transform.localPosition;
	}
}
