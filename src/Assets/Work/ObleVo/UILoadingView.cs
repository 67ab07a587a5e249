/*
 * Shows a loading overlay with a randomly chosen image and help tip, then changes scene either
 * after a 0.2 second delay or after a short frame count. Start hides all children but keeps the
 * root active, so Update keeps counting frames for ChangeLoadScene.
 */
using UnityEngine;
using System.Collections;

public class UILoadingView : MonoBehaviour
{
	private readonly int m_Version1Index = 1;
	private readonly int m_Version2Index = 2;
	private readonly int m_StreamMainVerIndex = 0;
	
	public UISprite[] m_LoadingPopSpriteArray;
	private int m_RandChoose;

	public UILabel m_NotifyMsgLabel;
	public UISprite m_Version1Ico;
	
	private bool m_Check = false;
	private int m_Frame = 0;
	
	private string m_SceneName;
	
	// Use this for initialization
	void Start ()
	{
		gameObject.SetActiveRecursively(false);
		gameObject.GetComponent<BoxCollider>().enabled = false;
		gameObject.active = true;
	}
	
	// Update is called once per frame
	void Update ()
	{
		SceneLoadCount();
	}
	
	void SetLabelData()
	{		
		SetLoadingSprite();
		SetToolTip();
	}
	
	void SetLoadingSprite()
	{
		m_LoadingPopSpriteArray[m_StreamMainVerIndex].gameObject.active = true;
		m_LoadingPopSpriteArray[m_Version2Index].gameObject.active = true;
		
		// Integer Random.Range excludes the upper bound, giving 0 to 9. Values 0 to 2 (three in
		// ten) show image 2, and the rest show image 0; image 1 starts hidden in both cases.
		m_RandChoose = Random.Range(0, 10);
		
		if (m_RandChoose < 3)
		{
			m_LoadingPopSpriteArray[m_StreamMainVerIndex].gameObject.active = false;
			m_LoadingPopSpriteArray[m_Version1Index].gameObject.active = false;
			m_LoadingPopSpriteArray[m_Version2Index].gameObject.active = true;
		}
		else
		{
			m_LoadingPopSpriteArray[m_StreamMainVerIndex].gameObject.active = true;
			m_LoadingPopSpriteArray[m_Version1Index].gameObject.active = false;
			m_LoadingPopSpriteArray[m_Version2Index].gameObject.active = false;
		}
	}
	
	void SetToolTip()
	{
		// The cast truncates to 0 through 16, and gives 17 only if the float draw lands exactly on
		// 17f.
		int TipIndex= (int)Random.Range(0f, 17f);
		
		// Tip 14 has a variant. With image 2 showing it moves on to the next tip; otherwise it
		// also turns image 1 back on.
		if(TipIndex == 14)
		{
			if (m_RandChoose < 3)
			{
				// 동영상 안내이지만 Ver2일때는 다음 텍스트를 보여줘야한다.
				SetHelpTipMessage(TipIndex+1);
			}
			else
			{
				m_LoadingPopSpriteArray[m_Version1Index].gameObject.active = true;
				SetHelpTipMessage(14);
			}
		}
		else
		{
			SetHelpTipMessage(TipIndex);
		}
	}
	
	void SetHelpTipMessage(int index)
	{

		// Tip ids are one-based, so index 14 looks up tip 15.
		QDataHelpTip helptip = GaldeVioDataMgr.Get.FindHelpTip(index + 1); 

		if (helptip == null)
		{
			Debug.Log("UILoadingView HelpTip Data null");
			m_NotifyMsgLabel.text = string.Format("[8ccdf5]보조 기체를 구입하면 전투가 훨씬 쾌적해집니다.[-]");
		}
		else
		{
			m_NotifyMsgLabel.text = string.Format(helptip.Context);
		}
		
		m_NotifyMsgLabel.gameObject.active = true;
	}
	
	// Public Method /////////////////////////////////////////
	public void LoadingPop(string SceneName)
	{
		gameObject.GetComponent<BoxCollider>().enabled = true;
		gameObject.SetActiveRecursively(true);
		SetLabelData();
		
		// An empty name only shows the overlay. Any other name loads that scene 0.2 seconds later
		// through Invoke.
		if (SceneName != string.Empty)
		{
			m_SceneName = SceneName;
			Invoke("ChangeScene" , 0.2f);
		}
	}
	
	void ChangeScene()
	{
		Application.LoadLevel(m_SceneName);
	}
	
	public void ChangeLoadScene(string SceneName)
	{
		m_Check = true;
		m_SceneName = SceneName;
		m_Frame = 0;
	}
	
	void SceneLoadCount()
	{
		if (m_Check)
		{
			++m_Frame;
			// The scene loads on the third Update after ChangeLoadScene, when m_Frame reaches 3.
			// This path does not show the overlay.
			if (m_Frame > 2)
			{
				m_Check = false;
				m_Frame = 0;
				ChangeScene();
			}
		}
	}
	
	IEnumerator LoadScene(string SceneName)
	{
		AsyncOperation async = Application.LoadLevelAsync(SceneName);
		while(!async.isDone)
		{
			yield return new WaitForSeconds(0.5f);
		}
		
		m_Check = false;
	}
}
