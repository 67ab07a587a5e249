/*
 * Writes Global.Player.GameInfo.CurrentCore, passed through AddComaString, into the tk2dTextMesh
 * on child "CoreLabel"; Update skips the write only when the value equals lastCore, which Start
 * sets to -1.
 */
using UnityEngine;

public class UICoreView : MonoBehaviour
{
	private int lastCore;
	private tk2dTextMesh coreText;

	private void Start()
	{
		this.lastCore = -1;
		this.coreText = base.transform.FindChild("CoreLabel").GetComponent<tk2dTextMesh>();
	}

	private void Update()
	{
		if (this.lastCore == Global.Player.GameInfo.CurrentCore)
		{
			return;
		}
		this.coreText.text = string.Format("{0}", Global.Util.AddComaString(Global.Player.GameInfo.CurrentCore));
		this.coreText.Commit();
	}
}
