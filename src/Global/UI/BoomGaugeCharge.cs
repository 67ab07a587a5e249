/*
 * Mirrors the player's bomb charge on a gauge. Each frame it looks for the object tagged Player
 * until one is found, then copies its bomb ratio to the slider and one minus it to the right
 * shadow fill, raising OnBoomGaugeCharged every frame the bomb is full while the level-2 panel is
 * inactive.
 */
using UnityEngine;

public class BoomGaugeCharge : MonoBehaviour {
	private GameObject mPlayerShip;
	private PlayerBombInfo mPlayerBombInfo;
	
	public UISlider ChargeTimer;
	public GameObject ChargeTimerSpark;
	
	public UISlicedSprite BoomGaugePanelEditor;
	public UISlicedSprite BoomGaugePanelLevel2;
	
	public UISlicedSprite BoomGaugePanelLevel2Editor;
	public UIFilledSprite BoomGaugeLeftRevisionShadow;
	public UIFilledSprite BoomGaugeRightRevisionShadow;
	
	// Use this for initialization
	void Start () {
		
	}
	
	
	/// <summary>
	/// Points the gauge at another ship's bomb info; once a Player object has been found, Update no
	/// longer replaces it.
	/// </summary>
	public void ChangeBoomTimer(GameObject playership)
	{
		mPlayerBombInfo = playership.GetComponent<PlayerBombInfo>();
	}
	
	// Update is called once per frame
	void Update () {
		
		if(null == mPlayerShip)
		{
			mPlayerShip = GameObject.FindWithTag("Player");
			
			if(null != mPlayerShip)
			{
				mPlayerBombInfo = mPlayerShip.GetComponent<PlayerBombInfo>();
			}
		}
		
		
		if(null != mPlayerBombInfo)
		{
			ChargeTimer.Value = mPlayerBombInfo.Ratio;
			
			if(null != BoomGaugeRightRevisionShadow)
			{
				BoomGaugeRightRevisionShadow.fillAmount = 1.0f - mPlayerBombInfo.Ratio;
			}
				
			if(true == mPlayerBombInfo.IsFull)
			{
				if(false == BoomGaugePanelLevel2.gameObject.active)
				{
					if (Global.Player.GameInfo.OnBoomGaugeCharged != null) 
			        {
			            Global.Player.GameInfo.OnBoomGaugeCharged();
			        }
				}
			}
		}
	}
}
