/*
 * Keeps the label of a favourite register/cancel button in step with a two-state value. Setting
 * EventHanndlerState to a new state rewrites TextObj with the UI text for that state, and Start
 * sets Disable on the first frame.
 */
using UnityEngine;

public class EventHandler_SetFavor : MonoBehaviour {
    public enum eState { 
        Disable,
        Enable
    }


    private eState      current_eState = eState.Enable;     // 현재 상태
    public UILabel      TextObj;


    public eState EventHanndlerState
    {
        get { return current_eState; }
        set
        {
            // Assigning the current state again is a no-op, so the label is only rewritten on a
            // real change.
            if (current_eState == value)
            {
                return;
            }
            current_eState = value;

            // The new state is stored even when there is no UIButton or no TextObj; only the label
            // update is skipped.
            UIButton uiButton = gameObject.GetComponent<UIButton>();

            // null 체크
            if (null != uiButton)
            {
                if (null != TextObj)
                {
                    TextObj.text = findUIText(current_eState);
                }
            }
        }
    }

	// Use this for initialization
	void Start () {
        EventHanndlerState = eState.Disable;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    private string findUIText(eState state)
    { 
        QDataUIText target = null;
        switch (state)
        { 
            case eState.Disable:    // 등록해요
                target = GaldeVioDataMgr.Get.FindUIText(eUIText.TextAtID295);
                break;

            case eState.Enable:    // 취소해요
                target = GaldeVioDataMgr.Get.FindUIText(eUIText.TextAtID157);
                break;
        }

        if (target != null)
        {
            return target.Context;
        }

        // A missing UI text entry leaves the label empty.
        return string.Empty;
    }
}
