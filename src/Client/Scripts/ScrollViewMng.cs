/*
 * Manages the items of a grid inside a clipped, draggable NGUI panel. It adds prefab instances
 * under the root, repositions them, and destroys or lists them. Each frame the panel has moved,
 * Update turns on only the rows near the visible clip window and turns the rest off.
 */
using UnityEngine;
using System.Collections;

public class ScrollViewMng : MonoBehaviour
{
    /// <summary>
    /// Falls back to this object when left unset in the inspector.
    /// </summary>
    public GameObject m_RootPrefabObject; // gameobject rootObject gameObject
    
    //Scroll bar
    public UIDraggablePanel m_UIDraggablePanel = null;
    private UIPanel m_ScrollView = null;    
    private Vector3 m_PrevPos;

    // Use this for initialization
    void Start()
    {
        if (null == m_RootPrefabObject)
        {
            m_RootPrefabObject = gameObject;
        }

        m_ScrollView = NGUITools.FindInParents<UIPanel>(gameObject);
    }

    public GameObject AddPrefab(GameObject prefab)
    {        
        // The new instance is parented under the root; call ResetPosition afterwards to lay the
        // grid out.
        GameObject newObj =  NGUITools.AddChild(m_RootPrefabObject, prefab);


        return newObj;
    }

    public void ResetPosition()
    {
        // Expects a UIGrid on the root and a UIDraggablePanel on the root's parent.
        m_RootPrefabObject.GetComponent<UIGrid>().Reposition();




        NGUITools.FindInParents<UIPanel>(gameObject).Refresh();
        m_RootPrefabObject.transform.parent.GetComponent<UIDraggablePanel>().ResetPosition();

        // Clearing the saved position makes the next Update recompute which rows are active.
        m_PrevPos = Vector3.zero;
    

    }

    // prefab within garbage collection
    public void ResetScrollView()
    {
        // An empty root leaves the panel untouched.
        int ChildCnt = m_RootPrefabObject.transform.GetChildCount();
        if (ChildCnt <= 0)
        {
            return;
        }

        //초기화
        if (null == m_ScrollView)
        {
            m_ScrollView = NGUITools.FindInParents<UIPanel>(gameObject); //scrollview 얻어옴.
        }

        // generateNormals is switched off while children are destroyed and then restored to its
        // previous value.
        bool bCheck = m_ScrollView.generateNormals;
        m_ScrollView.generateNormals = false;
        //Clear All Object
        for (int i = ChildCnt - 1; i >= 0; i--)
        {
            // Children are removed from the last index down, so the indexes still to visit stay
            // valid as earlier ones are destroyed.
            Transform pChild = m_RootPrefabObject.transform.GetChild(i);
            if(null != pChild)
            {
                // 초기화시 그려지는 것을 Destroy 처리함.
                NGUITools.DestroyImmediate(pChild.gameObject);
            }
        }


        // 객체 릴리즈가 완료 되면 Draggable Panel 정보를 Refresh 해줘야 함.
        bool bActiveBound =  m_UIDraggablePanel.RestrictWithinBounds(true);


        SpringPanel spring = m_ScrollView.GetComponent<SpringPanel>();

        if (null != spring)
        {
            // Zeroing the spring target stops the panel from springing back toward its old scroll
            // offset.
            Vector3 vn = spring.target;
            vn.Set(0, 0, 0);
            spring.target = vn;
        }

        m_ScrollView.generateNormals = bCheck;
        m_PrevPos = Vector3.zero;
    }

    // Prefab within Array List
    public System.Collections.ArrayList GetPrefabs()
    {
        System.Collections.ArrayList list
            = new System.Collections.ArrayList();
        int nCount = m_RootPrefabObject.transform.GetChildCount();

        for (int i = 0; i < nCount; ++i)
        {
            //rootObject Store ArrayList
            list.Add(m_RootPrefabObject.transform.GetChild(i).gameObject);
        }
        return list;
    }

    void Update()
    {
        if (null == m_ScrollView)
        {
            return;
        }
        
        // The row range is recomputed only when the panel's local position has changed.
        if (m_PrevPos != m_ScrollView.transform.localPosition)
        {
            m_PrevPos = m_ScrollView.transform.localPosition;


            float cellHeight = m_RootPrefabObject.GetComponent<UIGrid>().cellHeight;

            // Example: clip height 400 and cellHeight 100 give 4 rows and centor_grid 2; with
            // clipRange.y of -300, upper_view = (int)((2 + 300) / 100) = 3.
            float upper_lower_edge = m_ScrollView.clipRange.w / cellHeight;
            float centor_grid = upper_lower_edge / 2.0f;
            int upper_view = (int)((centor_grid - m_ScrollView.clipRange.y) / cellHeight);

            int view_grid_dist = 4;
            // With 4 extra rows of margin, that example gives index_min -1 and index_max 11, and
            // the call below passes -2 and 12, so children 0 to 12 are active.
            int index_min = upper_view - view_grid_dist;
            int index_max = upper_view + (int)upper_lower_edge + view_grid_dist;

            ChangeVisibleUpdate(m_RootPrefabObject, index_min - 1, index_max + 1);
        }
    }

    private void ChangeVisibleUpdate(GameObject rootGrid, int indexMin, int indexMax)
    {
        for (int i = 0; i < rootGrid.transform.GetChildCount(); ++i)
        {
            Transform child = rootGrid.transform.GetChild(i);
            // The range is inclusive on both ends; values below 0 or above the child count simply
            // match no child.
            if ((i >= indexMin) && (i <= indexMax))
            {
                NGUITools.SetActive(child.gameObject, true);
            }
            else
            {
                NGUITools.SetActive(child.gameObject, false);
            }
        }
    }
}
