/*
 * Drives the boss stunner button and gauge. Start hides both child frames and listens for boss
 * appearances only if the stunner item is active; an appearance shows the gauge and raises
 * OnBossStunnerTimeUp. Each frame both frames are hidden when the stored item is missing, and the
 * handler is also removed once its quantity does not exceed the bomb count.
 */
using UnityEngine;

public class BossStunnerPanel : MonoBehaviour {
	
	bool mbUseStunner;
	GameObject mBtnFrame;
	GameObject mGaugeFrame;
	
	// Use this for initialization
	void Start () {
		mBtnFrame = transform.FindChild("BossStunnerButton").gameObject;
		mGaugeFrame = transform.FindChild("BossStunnerGauge").gameObject;
		
		mBtnFrame.SetActiveRecursively(false);
		mGaugeFrame.SetActiveRecursively(false);
		
		mbUseStunner = Global.Player.GameInfo.IsActive(STOREITEM_VALUETYPE.BossStunner);
		
		if(mbUseStunner)
		{
			Global.Player.GameInfo.OnBossAppear += OnBossAppeared;
		}
	}
	
	// Update is called once per frame
	void Update () {
		ItemInfo item = Global.Player.Inventory.FindStoreItem(
				GaldeVioDataMgr.Get.FindStoreItemData(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.BossStunner).ItemID);
		
		if(null == item){
			mBtnFrame.SetActiveRecursively(false);
			mGaugeFrame.SetActiveRecursively(false);
			return;
		}
		
		if(item.Quantity <= Global.Player.GameInfo.BombCount){
			mBtnFrame.SetActiveRecursively(false);
			mGaugeFrame.SetActiveRecursively(false);
			
			// Removing a delegate not in the invocation list leaves the event unchanged, so this
			// may repeat every frame.
			Global.Player.GameInfo.OnBossAppear -= OnBossAppeared;
		}
	}
	
	void OnBossAppeared(int bossID)
	{
		mGaugeFrame.SetActiveRecursively(true);
		
		if (Global.Player.GameInfo != null) {
            if (Global.Player.GameInfo.OnBossStunnerTimeUp != null) {
				// BossStunnerTimeUp 기간을 체크한다.
                Global.Player.GameInfo.OnBossStunnerTimeUp();                
            }
        }
	}
}
