/*
 * Recycles pooled row objects for a long vertical UIGrid list so only rows near the clipped view
 * exist. Init measures the panel and grid and sizes the pool; UpdateGridPos works out the visible
 * index window from the panel clip offset, frees rows that left it and binds new ones through the
 * caller's UpdateItemFunc; ChangePos scrolls toward a given index, then rebinds. Init must run
 * before the other calls.
 */
using UnityEngine;
using System.Collections.Generic;

public class RankGridHelper
{
	public delegate bool UpdateItemFunc (int index, GameObject itemObj);
	
	UpdateItemFunc m_onItemUpdate;
	
	//=====================================================
	// 그리드 페이징에 대한 데이터 
	//=====================================================
	
	GameObject m_objListObj;
	GameObject m_objRootGrid;
	GameObject m_objGridItemPrefab;
	UIGrid m_pcGrid;
	UIPanel m_pcGridPanel;
	UIDraggablePanel m_pcGridDragPanel;
	
	int m_nItemXCount = 0;
	bool m_bFilesInit = true;
	int m_nPrevFristIndex = -1;
	int m_nPrevLastIndex = -1;
	float m_fGridLimitTop = 0.0f;
	float m_fGridItemSize = 0;
	float m_fListMinPosY = 0;
	
	ItemObjectPool m_clsItemObjPool = new ItemObjectPool();
	Dictionary<int, GameObject> m_itemObjContainer = new Dictionary<int, GameObject>();	
	
	//=======================
	// 초기화 함수	
	
	public void Init(GameObject objPanel, GameObject objRootGrid, GameObject objItem
					,UpdateItemFunc funcUpdateItem)
	{
		m_onItemUpdate = funcUpdateItem;
		
		m_objListObj = objPanel;
		m_objRootGrid = objRootGrid;
		m_objGridItemPrefab = objItem;
		
		m_pcGrid = m_objRootGrid.GetComponent<UIGrid>();
		m_pcGridPanel = m_objListObj.GetComponent<UIPanel>();
		m_pcGridDragPanel = m_objListObj.GetComponent<UIDraggablePanel>();

		m_fGridItemSize = m_pcGrid.cellHeight;
		// Rows that fit the clip height, e.g. clip height 500 and cell height 100 give 5 rows,
		// margin 0 and a top limit of 2 * 100 + 0 = 200.
		m_nItemXCount = (int)(m_pcGridPanel.clipRange.w / m_fGridItemSize);
		float fMargin = ( m_pcGridPanel.clipRange.w - (m_fGridItemSize * m_nItemXCount) ) / 2;
		m_fGridLimitTop = ( (int)(m_nItemXCount/2) * m_fGridItemSize ) + fMargin;
		m_pcGrid.repositionNow = true;
		m_fListMinPosY = m_objListObj.transform.localPosition.y;
		
		//=======================
		// 스크롤 표시 카운트 * 3
		m_clsItemObjPool.Init( m_objRootGrid, m_objGridItemPrefab , m_nItemXCount * 3 );		
	}
	
	public void Clear ()
	{
		// 윈도우 안나가게 그대로 디액티브해서 나간다.
		m_clsItemObjPool.DeactiveAll();
	}
		
	//=======================
	// 갱신 함수
	
	// 반복 갱신
	public void Update()
	{
		if( true == m_pcGrid.repositionDone )
		{
			// 해야할 일은 UIDraggablePanel의 UpdateScrollbars 함수를 호출해야함.
			// 하지만 UIGrid에서 유일하게 접근할 수 있는 public함수는 repositionNow 프로퍼티 밖에 없음(setter set)
			m_pcGrid.repositionDone = false;
		}
	}
	
	// 그리드 포지션이 변경되었을 당시에만 갱신
	public void UpdateGridPos()
	{
		// 스크롤 뷰를 갱신해서 아이템을 바인딩 한다.
		float fGridPosY = m_pcGridPanel.clipRange.y + m_fGridLimitTop;
		// Index of the top visible row, e.g. clip y -700 with top limit 200 gives 500 / 100 = row
		// 5, and the window below becomes rows 1 to 14.
		int nTopItemIndex = (int)(-fGridPosY / m_fGridItemSize);
		
		//=======================
		// 미리 불러놓는다.
		int nPreItemCount = 4;
		
		int nNewFirstItemIndex = nTopItemIndex - nPreItemCount;
		int nNewLastItemIndex = nTopItemIndex + m_nItemXCount + nPreItemCount;	
		// Only the low end is clamped; indexes past the data are left to the callback, which can
		// reject them.
		if( 0 > nNewFirstItemIndex ) {
			nNewFirstItemIndex = 0;
		}
		
		//=======================
		// 1.삭제 대상
		//=======================
		List<int> listDelIndex = new List<int>();
		
		List<int> listNewIndex = new List<int>();
		
		// 최초 루프
		if( true == m_bFilesInit ) {
			// On the first call there is no previous window, so nothing is freed.
			m_bFilesInit = false;
			for( int i = nNewFirstItemIndex; i <= nNewLastItemIndex; i++ ) {
				listNewIndex.Add(i);
			}
		}
		else {
			for( int i = nNewFirstItemIndex; i <= nNewLastItemIndex; i++ ) {
				listNewIndex.Add(i);
			}	
			
			// Indexes in the old window but not in the new one are queued for return to the pool.
			for( int i = m_nPrevFristIndex; i <= m_nPrevLastIndex; i++ ) {
				if( false == (i >= nNewFirstItemIndex && i <= nNewLastItemIndex) ) {
					listDelIndex.Add(i);
				}
			}
		}
		
		//=========================
		// 1.삭제 데이터 처리
		//=========================
		foreach( int i in listDelIndex ) {
			if( false == m_itemObjContainer.ContainsKey(i) ) {
				continue;
			}
			
			GameObject objNewPrefab = m_itemObjContainer[i];
			
			{
				//=======================
				// 실제 플레이 개체 -> 캐싱시스템에 도킹
				m_clsItemObjPool.FreeItem( objNewPrefab );
				m_itemObjContainer.Remove( i );
			}
		}
		
		//==============================
		// 2.신규 등록 데이터 처리.
		//==============================
		foreach( int i in listNewIndex ) {
			GameObject objNewPrefab;
			
			if( true == m_itemObjContainer.ContainsKey(i) ) {
				objNewPrefab = m_itemObjContainer[i];
			}
			else {
				objNewPrefab = m_clsItemObjPool.AllocItem();
			}
			
			if( null == objNewPrefab ){
				continue;
			}
				
			if( m_onItemUpdate != null ) {
				bool bInvokeResult = m_onItemUpdate(i, objNewPrefab);
				// A rejected row goes back to the pool and out of the index map.
				if( false == bInvokeResult ) {
					m_clsItemObjPool.FreeItem( objNewPrefab );
					m_itemObjContainer.Remove( i );
					continue;
				}
			}
			
			// Rows stack downward one cell height apart, e.g. index 3 sits at y = -300.
			objNewPrefab.transform.localPosition = new Vector3(0,-m_fGridItemSize * i ,0);
			
			// 오브젝트 풀 할당.
			if( false == m_itemObjContainer.ContainsKey(i) ) {
				m_itemObjContainer.Add(i,objNewPrefab);
			}
		}
		
		m_nPrevFristIndex = nNewFirstItemIndex;
		m_nPrevLastIndex = nNewLastItemIndex;
	}
	
	public Dictionary<int, GameObject> GetDrawContainer()
	{
		return m_itemObjContainer;
	}
	
	//======================================================
	// 그리드 포지션 처리
	//======================================================
	public void ChangePos( int index, int maxItemCount )
	{
		if( null == m_objListObj )
		{
			return;
		}	
		
		// Clamps the target so the list neither scrolls above its first rows nor past its last
		// ones. With 5 rows shown, 20 items and index 10: nTemp 2, bounds 3 and 18, offset 7, so
		// clip y becomes -(200 + 700) = -900 and the list moves to 900 plus its starting y.
		int nTemp =  m_nItemXCount/2;
		int nSideBaseRest = (nTemp+1);
		int nMaxItemCount = maxItemCount - nTemp;
		if( nSideBaseRest > nMaxItemCount )
		{
			nMaxItemCount = nSideBaseRest;
		}
		int nClampedCount = Mathf.Clamp( index, nSideBaseRest, nMaxItemCount ) - nSideBaseRest;
		float fPosModifier = m_fGridItemSize * nClampedCount;
		
		Vector4 vClipRange = m_pcGridPanel.clipRange;
		vClipRange.y = -( m_fGridLimitTop + fPosModifier);
		// The stored clip y is half a unit higher, so the following UpdateGridPos computes 699.5 /
		// 100 and truncates to top row 6 in the example above.
		m_pcGridPanel.clipRange = vClipRange + new Vector4(0, 0.5f, 0, 0);
		
		Vector3 pos = m_objListObj.transform.localPosition;
		pos.y = -vClipRange.y + m_fListMinPosY;
		m_objListObj.transform.localPosition = pos;
		
		m_pcGridDragPanel.UpdateScrollbars(true);
		UpdateGridPos();
	}
}
