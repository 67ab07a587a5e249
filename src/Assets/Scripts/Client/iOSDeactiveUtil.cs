using UnityEngine;

// iOS의 경우, SDK에서 모션매니저를 사용하기 때문에
// 기울이기 조종기 기능을 제거 한다.
public class iOSDeactiveUtil : MonoBehaviour
{
    void OnEnable()
    {
        // Checked on every enable, so the object never stays active on iPhone.
        if(Application.platform == RuntimePlatform.IPhonePlayer)
            NGUITools.SetActive(this.gameObject, false);
    }
}
