/*
 * One row of the party invite list. SetData resets the row, looks up the sender among the player's
 * friends and fills in the invite text. It shows the sender's picture at once if it is downloaded,
 * or starts the download and lets Update apply it later. Until then the texture stays hidden with
 * primeTex as its placeholder. If the sender is not found as a friend, no picture or invite text
 * is set and Update does nothing.
 */
using UnityEngine;

using Defines;


public class PartyInviteItem : MonoBehaviour {

    public MsgData msgInfo;
    private FriendData friendData;
    private UILabel label_Nickname;
    private UILabel label_accept;
    private UILabel label_cancel;

    private UITexture profileTex;   // 프로필 텍스쳐
    private bool    downloadComplete;
    public  Texture primeTex;

	// Use this for initialization
	void Start () {

	}

    /// <summary>
    /// Runs on every SetData, so a reused row drops the previous sender's picture and state and
    /// reloads the localized accept and reject text.
    /// </summary>
    private void Init()
    {
        GameObject obj = Global.Util.GetChild(gameObject, "Label_String");
        if (obj != null) { label_Nickname = obj.GetComponent<UILabel>(); }

        obj = Global.Util.GetChild(gameObject, "Label_Accept");
        if (obj != null) { label_accept = obj.GetComponent<UILabel>(); }
        if (label_accept != null) { label_accept.text = Global.GameData.FindUIText((eUIText.TX_ACCEPT)).Context; }

        obj = Global.Util.GetChild(gameObject, "Label_Cancle");
        if (obj != null) { label_cancel = obj.GetComponent<UILabel>(); }
        if (label_cancel != null) { label_cancel.text = Global.GameData.FindUIText((eUIText.TX_REJECT)).Context; }


        profileTex = GetComponentInChildren<UITexture>();
        if (profileTex != null)
        {
            NGUITools.SetActive(profileTex.gameObject, false);
            profileTex.material = null;
            profileTex.mainTexture = primeTex;
        }
        // Cleared so that Update waits on the new sender's picture.
        downloadComplete = false;
    }

    /// <summary>
    /// 내용 세팅
    /// </summary>
    /// <param name="data"></param>
    public void SetData(MsgData data)
    {
        Init();
        msgInfo = data;
        friendData = Global.Player.GetFriendData(data.FromUserID);

        if (friendData != null)
        {                       
            // 이미지
            if (profileTex != null)
            {
                downloadComplete = friendData.isImageDownloadComplete();
                if (downloadComplete)
                {
                    NGUITools.SetActive(profileTex.gameObject, true);
                    profileTex.material = null;
                    profileTex.mainTexture = friendData.Image;
                }
                else
                {
                    // Only starts the download. Update puts the picture in once
                    // isImageDownloadComplete turns true.
                    QUseNetworkHelper.Get.LoadFriendPhoto(friendData);
                }
            }
        }

        // 초대 문구
        QDataUIText findText = Global.GameData.FindUIText((eUIText.TX_INVITE));
        if (findText != null)
        {
            if (null != label_Nickname && friendData != null)
            {
                // The invite format's {0} takes the sender's name, shortened by shotName_220 for
                // this label.
                label_Nickname.text = string.Format(findText.Context, friendData.shotName_220(label_Nickname));
            }
        }
    }

	// Update is called once per frame
	void Update () {

        if (friendData == null)
        {
            return;
        }

        // Once the picture has been applied, downloadComplete stops the per-frame check.
        if (!downloadComplete)
        {
            if (friendData.isImageDownloadComplete())
            {
                NGUITools.SetActive(profileTex.gameObject, true);
                profileTex.material = null;
                profileTex.mainTexture = friendData.Image;
                downloadComplete = true;
            }
        }
	}
}
