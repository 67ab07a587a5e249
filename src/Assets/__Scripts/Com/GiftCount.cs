/*
 * Shows the player's gift count as a badge, redrawn whenever the count changes and whenever the
 * community panel broadcasts UpdateString.
 */
using UnityEngine;

public class GiftCount : MonoBehaviour 
{
    UILabel CountLabel = null;
    GameObject BackGround = null;
    int Count = 0;

	void Start ()
    {
	    
	}

    void Init()
    {
        BackGround = Global.Util.GetChild(gameObject, "BackGround");
        CountLabel = (UILabel)GetComponentInChildren(typeof(UILabel));
    }

    public void UpdateString()
    {
        if (CountLabel == null)
        {
            Init();
        }

        if (null != CountLabel)
        {
            NGUITools.SetActive(gameObject, true);
            // A count of zero hides the badge background and empties the text.
            if (Global.Player.GetGiftCount() == 0)
            {
                if (BackGround != null)
                {
                    NGUITools.SetActive(BackGround, false);
                }
                CountLabel.text = string.Empty;
            }
            else
            {
                if (BackGround != null)
                {
                    NGUITools.SetActive(BackGround, true);
                }
				// D2 pads to two digits: 5 shows as 05, and 123 shows as 123.
				CountLabel.text = string.Format("{0:D2}", Global.Player.GetGiftCount());
            }
        }
    }
	
	// Update is called once per frame
	void Update () 
    {
        // Count starts at 0, so a player with no gifts gets no redraw here until the count
        // changes.
        if (Count != Global.Player.GetGiftCount())
        {
            UpdateString();
            Count = Global.Player.GetGiftCount();
        }
	}
}
