using UnityEngine;

public class CommonEventInfoResultButtonEvent : MonoBehaviour
{
	// 확인 버튼을 누르면 처리.
	void OnClick()
	{
        // Clicks work only with the hierarchy root / ContextPanel / button, and any other layout
        // sends nothing. The root object itself must hold the OnConfirmation handler.
        Transform trRoot = GetRoot();
        if (null == trRoot)
            return;

        trRoot.gameObject.SendMessage("OnConfirmation");
    }

    // 확인 버튼의 루트 Trans 리턴
    Transform GetRoot()
    {
        // 버튼 누름 이벤트 검사를 위해 루트 타겟을 가져온다.
        Transform trParent = transform.parent;
        if (trParent != null)
        {
            // 버튼의 상위 이름을 보고 버튼 자식으로 설정된 것인지가능
            if (string.Compare(trParent.name, "ContextPanel") == 0)
            {
                Transform trRoot = trParent.parent;
                if (trRoot != null)
                {
                    return trRoot;
                }
            }
        }
        return null;
    }
}
