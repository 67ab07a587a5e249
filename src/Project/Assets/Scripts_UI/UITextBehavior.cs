/*
 * On start, looks up the UI text at textIndex in Global.GameData and puts it on this object's
 * UILabel; a missing entry or label leaves the text as it is.
 */
using UnityEngine;

public class UITextBehavior : MonoBehaviour
{
    public int textIndex;

	void Start ()
    {
        QDataUIText text = Global.GameData.FindUIText((eUIText)textIndex);

        if(text != null)
        {
            UILabel label = GetComponent<UILabel>();
            if(label != null)
            {
                label.text = text.Context;
            }
        }
	}
}
