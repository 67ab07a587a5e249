/*
 * Shows a panel of two checkboxes, Checkbox0 and Checkbox1, that closes itself once both are
 * ticked. Open builds the name-to-checkbox map on first use and then shows the panel. Each
 * checkbox event copies the box's state into the map and hides its FirstMark child. Close hides
 * the panel and saves the TermsAndConditions flag, and if no login has started it calls
 * KakaoManager.InitLogin and marks the login as started.
 */
using UnityEngine;
using System.Collections.Generic;

public class TermsAndConditionsPanel : MonoBehaviour
{
	private bool 			bInit 		= false;
	private const int		AGREEMENT_START	= 0; // 첫번째 체크
	private const int 		AGREEMENT_END 	= 1; // 2번째 체크
	private Dictionary<string, UICheckbox> checkDic = new Dictionary<string, UICheckbox>();
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	private void init()
	{
		if(true == bInit) return;		
		// Both bounds are inclusive, so the loop collects exactly Checkbox0 and Checkbox1.
		for(int i = AGREEMENT_START; i <= AGREEMENT_END; ++i)
		{
			string objName = string.Format("Checkbox{0}", i.ToString());
			UICheckbox checkbox = transform.FindChild(objName).GetComponent<UICheckbox>();
			checkDic.Add(objName, checkbox);
		}
		bInit = true;
	}
	
	public void Open()
	{
		init();
		NGUITools.SetActive(this.gameObject, true);
	}

	public void Close()
	{	
		NGUITools.SetActive(this.gameObject, false);
		
		DataSerializeMgr.SetBool("TermsAndConditions", true);
		if(false == KakaoManager.Instance.bIsStartLogin)
		{
			KakaoManager.Instance.InitLogin();	
			KakaoManager.Instance.bIsStartLogin = true;
		}
		
		checkDic.Clear();
	}
	
	private void OnEventCheck(GameObject target)
	{	
		// Events from objects not in the map skip the state copy but still run the all-checked
		// test.
		if(checkDic.ContainsKey(target.name))
		{
			checkDic[target.name].isChecked = target.GetComponent<UICheckbox>().isChecked;
			
			Transform mark = target.transform.FindChild("FirstMark");
			if( null != mark )
			{
				NGUITools.SetActive(mark.gameObject, false);
			}
		}
		
		if(IsAllChecked())
		{
			Close();
		}
	}
	
	private bool IsAllChecked()
	{
		int nTrueCount = 0;
		foreach(UICheckbox _check in checkDic.Values)
		{
			if(_check.isChecked) ++nTrueCount;
		}

		// An empty map gives zero of zero and counts as all checked.
		return checkDic.Count == nTrueCount;
	}
	
	private void OnEventClose()
	{
		GameObject obj = GameObject.FindWithTag("ApplicationQuit");
		if(null != obj)
		{
			ApplicationQuit app = obj.GetComponent<ApplicationQuit>();
			if(null != app)
			{
				app.loo = true;
				app.AllActive(true);
			}
		}
	}

	private void RecvMsg(bool isOk)
	{
		if(isOk)
		{
			Application.Quit();
		}
	}
}
