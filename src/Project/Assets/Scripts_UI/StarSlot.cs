/*
 * Keeps one star icon per ticket: Start adds count icons, and Update then adds or removes children
 * until their number equals Global.Player.GameTicket.TickCount.
 */
using UnityEngine;

public class StarSlot : MonoBehaviour
{
    public GameObject parentGrid = null;
    public GameObject childPrefab = null;
    public int count = 3;

    void Start ()
    {
        for (int i = 0; i < count; ++i)
        {
            AddItem();
        }
	}

    /// <summary>
    /// Both loops count this object's own children while AddItem adds to parentGrid, so parentGrid
    /// must be this GameObject or the adding loop never ends.
    /// </summary>
    void Update ()
    {
        while (transform.childCount < Global.Player.GameTicket.TickCount) AddItem();
        while (transform.childCount > Global.Player.GameTicket.TickCount) DelItem();
	}

    public void AddItem()
    {
        // Repositions the grid and refreshes the parent panel after each add, so the new icon is
        // laid out at once.
        GameObject go = NGUITools.AddChild(parentGrid, childPrefab);
        parentGrid.GetComponent<UIGrid>().Reposition();
        NGUITools.FindInParents<UIPanel>(gameObject).Refresh();
    }

    public void DelItem()
    {
        int totalChildCount = this.transform.GetChildCount();

        if (totalChildCount <= 0)
        {
            return;
        }

        Transform trans = this.transform.GetChild(totalChildCount - 1);

        GameObject go = trans.gameObject;

        // DestroyImmediate removes the child at once, so childCount drops before Update's loop
        // checks it again.
        NGUITools.DestroyImmediate(go);
    }

    public void DelAllItem()
    {
        int totalChildCount = this.transform.GetChildCount();

        if (totalChildCount <= 0)
        {
            return;
        }

        // Runs from the last index down, so destroying a child does not shift the indices still to
        // visit.
        for(int i = totalChildCount - 1; i >= 0; --i)
        {
            Transform trans = this.transform.GetChild(i);
            if (trans == null)
            {
                continue;
            }

            GameObject go = trans.gameObject;
            if (go == null)
            {
                continue;
            }

            NGUITools.DestroyImmediate(go);
        }
    }
}
