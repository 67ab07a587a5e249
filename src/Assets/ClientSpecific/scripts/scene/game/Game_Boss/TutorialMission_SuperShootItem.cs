/*
 * Teaches the super shot item. After a help message the item is spawned at a random z between 400
 * and 700 and the player can move. Picking it up during SpawnTestItem enables shooting. While in
 * WaitForDelay, Update calls the enemy spawner every frame and runs a timer. The phase ends on
 * whichever comes first, m_maxTime seconds or m_targetEnemyDestroy destroys, after which the super
 * shot buff is removed and a closing message leads to END.
 */
using UnityEngine;

public class TutorialMission_SuperShootItem: TutorialMissionBase {
	
	public enum eState {
		Init = 0,
		PlayerChangeIdle,
		SpawnTestItem,
		WaitForDelay,
		DestroyItem,
		END,
		NUMBER
	}
	
	private int m_getItemCount = 0;
	/// <summary>
	/// Default 0, so the first pickup is enough.
	/// </summary>
	public int m_targetItemCount = 0;
	private eState m_eState;

	public int m_targetEnemyDestroy = 6;
	private int m_countEnemyDestroy = 0;

	private float m_currTime;
	private float m_maxTime = 7f;
	
	public TutorialMission_SuperShootItem() : base() {
		
	}
	
	public override void Action() {
		base.Action();
		
		ChangeState( eState.PlayerChangeIdle );
	}
	
	public override void Update() {
		switch ( m_eState ) {
		case eState.WaitForDelay:
			Global.SpawnTutorialEnemy.SpawnTutorialAppear2();
			m_currTime += Time.deltaTime;
			// Strictly greater, so the phase lasts just over 7 seconds unless the destroy count
			// ends it first.
			if ( m_currTime > m_maxTime ) {
				m_currTime = 0f;
				ChangeState( eState.DestroyItem );
			}
			break;
		case eState.END:
			MissionEnd();
			break;
		}
	}
	
	public void ChangeState( eState state ) {
		m_eState = state;
		
		switch ( m_eState ) {
		case eState.PlayerChangeIdle:
			TutorialCmdHelper.Get.PlayerPosReset();
			TutorialCmdHelper.Get.PlayerControl(false);
			TutorialCmdHelper.Get.PlayerBullet(false);
			TutorialCmdHelper.Get.PlayerBoomReset();
			TutorialCmdHelper.Get.PlayerIsBoom(false);
			CommonMessageBox.Instance.SendMsg( eMessage.MSG_TutorialHelp16, CommonMessageBox.MessageType.OK_MODE, OnResultMsgBoxBegin);
			break;			
			
		case eState.SpawnTestItem:
			TutorialCmdHelper.Get.PlayerControl(true);
			ShowTooptip( eUIText.TUTORIAL_NOTICE_GETITEM_SUPERSHOT, 5f);
			Global.SpawnTutorialEnemy.SpawnTutorialItem( new Vector3( 0, 0, Random.Range( 400f, 700f )), INGAME_ITEM_ID.BULLET_INVINCIBLE );
			break;

		case eState.WaitForDelay:
			m_getItemCount = 0;
			TutorialCmdHelper.Get.PlayerBullet(true);
			ShowTooptip( eUIText.TUTORIAL_NOTICE_GET_SUPERSHOT, 5f);
			break;

		case eState.DestroyItem:
			TutorialCmdHelper.Get.PlayerPosReset();
			TutorialCmdHelper.Get.PlayerControl(false);
			TutorialCmdHelper.Get.PlayerBullet(false);
			// Clears the super shot buff gained from the pickup before the closing message.
			TutorialCmdHelper.Get.PlayerRemoveBuff(BuffInfo.Buff_Type.SuperShot);
			CommonMessageBox.Instance.SendMsg( eMessage.MSG_TutorialHelp17, CommonMessageBox.MessageType.OK_MODE, OnResultMsgBoxComplete);
			break;
		}
	}
	
	public override void OnGetItem() {
		if ( m_eState == eState.SpawnTestItem ) {
			m_getItemCount++;
			if ( m_getItemCount >= m_targetItemCount ) {
				ChangeState( eState.WaitForDelay );
			}
		}
	}

	public override void OnEnemyDestroy() {
		// Only destroys during WaitForDelay count; with the default of 6 the sixth one ends the
		// phase early.
		if( m_eState == eState.WaitForDelay ) {
			m_countEnemyDestroy++;
			if ( m_countEnemyDestroy >= m_targetEnemyDestroy ) {
				ChangeState( eState.DestroyItem );
			}
		}
	}
	
	private void OnResultMsgBoxBegin(bool isYes) {
		ChangeState( eState.SpawnTestItem );
	}
	
	private void OnResultMsgBoxComplete(bool isYes) {
		ChangeState( eState.END );
	}
}
