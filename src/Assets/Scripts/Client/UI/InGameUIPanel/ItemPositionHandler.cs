/*
 * Lays out the active item buttons as a vertical column. The first button's starting local
 * position becomes the base. Every button in the list is placed 100 units above the previous one,
 * using the base's y and z and a left or right x chosen by SetupDataInfo's BombButtonPos.
 * GameInfo's item-list events trigger a re-layout, and UseUptateActiveItemList first shows or
 * hides the buttons.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemPositionHandler : MonoBehaviour
{
    public GameObject[] AvailableActiveItems;
    private List<GameObject> listActiveItemObject = new List<GameObject>();
    /// <summary>
    /// Vertical spacing between stacked buttons; button i sits at the base y plus i times this
    /// value.
    /// </summary>
    private float POSITION_Y_POINT = 100f;
    private Vector3 itemInitPosition;
    private float xPosLeft;
    private float xPosRight;

    void Start ()
    {
        InitPositionActiveButton();
        Global.Player.GameInfo.OnUpdateActivityItemList += UpdateAvailableActiveItemList;
        Global.Player.GameInfo.OnActivityItemListChange += UseUptateActiveItemList;
	}
    void InitPositionActiveButton()
    {
        if (AvailableActiveItems.Length > 0)
        {
            if(null != AvailableActiveItems[0])
            {
                // With an empty array or a null first entry, the base stays at the origin.
                itemInitPosition = AvailableActiveItems[0].transform.localPosition;
            }
        }
        //받아온 배열을 리스트 타입으로 바꾸어 추가/제거를 용이하게 함.
        for (int i = 0; i < AvailableActiveItems.Length; i++)
        {
            listActiveItemObject.Add(AvailableActiveItems[i]);
        }
        
        // xPosLeft takes the absolute value of the base x, and xPosRight takes its negative. For
        // example, a base x of -300 gives 300 and -300.
        xPosLeft = Mathf.Max(itemInitPosition.x, itemInitPosition.x * -1f);
        xPosRight = Mathf.Min(itemInitPosition.x, itemInitPosition.x * -1f);

        UpdateAvailableActiveItemList();
    }

    /// <summary>
    /// true shows each of the first three buttons (0 BombOn, 1 SlowTime, 2 BossStunner) whose item
    /// is active, which needs at least three entries; buttons already shown are not hidden. false
    /// hides every button.
    /// </summary>
    public void UseUptateActiveItemList(bool useItem)
    {
        if (useItem)
        {
            if (Global.Player.GameInfo.IsActive(STOREITEM_VALUETYPE.BombOn))
            {
                AvailableActiveItems[0].gameObject.SetActiveRecursively(true);
            }
            if (Global.Player.GameInfo.IsActive(STOREITEM_VALUETYPE.SlowTime))
            {
                AvailableActiveItems[1].gameObject.SetActiveRecursively(true);
            }
            if (Global.Player.GameInfo.IsActive(STOREITEM_VALUETYPE.BossStunner))
            {
                AvailableActiveItems[2].gameObject.SetActiveRecursively(true);
            }
        }
        else
        {
            for (int i = 0; i < AvailableActiveItems.Length; i++)
            {
                AvailableActiveItems[i].gameObject.SetActiveRecursively(false);
            }
        }
        UpdateAvailableActiveItemList();
    }

    public Vector3 GetActiveItemBasePosition()
    {
        return itemInitPosition;
    }
    public void SetPositionActiveButton(Vector3 ButtonPosition)
    {
        float xpos;
        if(SetupDataInfo.Get.BombButtonPos)
        {
            xpos = xPosLeft;
        }
        else
        {
            xpos = xPosRight;
        }
        // Hidden buttons keep their slot; for example, the third entry always sits at the base y
        // plus 200.
        for (int i = 0; i < listActiveItemObject.Count; i++)
        {
            listActiveItemObject[i].transform.localPosition = new Vector3(xpos, ButtonPosition.y + (i * POSITION_Y_POINT) , ButtonPosition.z);
        }
    }

    void UpdateAvailableActiveItemList()
    {
        SetPositionActiveButton(itemInitPosition);
    }

    // Update is called once per frame
    void Update()
    {
	}
}
