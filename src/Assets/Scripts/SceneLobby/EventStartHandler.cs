using UnityEngine;


public class EventStartHandler : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Opens a cancel-mode box whose callback only logs the answer. Nothing happens without an
    /// assigned box.
    /// </summary>
    void OnClick()
    {
        if (cmtMessageBox != null)
        {
            cmtMessageBox.SendMsg("dd?", CommonMessageBox.MessageType.CANCLE_MODE, Res);
        }
                
    }

    void Res(bool isOk)
    {
        Debug.Log("idOk" + isOk);
    }

    public CommonMessageBox cmtMessageBox;
}
