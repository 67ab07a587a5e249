/*
 * Runs the hangar 3D preview of the player's main ship and its two side sub-ships. Models are
 * built from prefab lists indexed by the current plane and sub types; the previous types are
 * remembered so a sound plays only on a change. Setting viewState runs PlayAnimation, which plays
 * the rotation and camera clips: UP schedules PlaneShot after the rotation clip, attaching weapon
 * components on demand and setting them to continuous fire, while DOWN returns them to touch-wait
 * at once. shotDic, filled once in Start, maps each plane type to its extra-shot bullet prefab.
 */
using UnityEngine;
using System.Collections.Generic;

public class Plane3D : MonoBehaviour {
	

	// UI Setting
	public List<GameObject> objMainPlanePrefabList;
	public List<GameObject> objSubPlanePrefabList;
	
	public GameObject playerShip;
	public GameObject subLeftShip;
	public GameObject subRightShip;
	
	public GameObject upStandParticle;
	public GameObject particleTemp1;
	public GameObject particleTemp2;
	
	/// <summary>
	/// Last shown main and sub types; the Update methods compare against them to decide whether to
	/// play the touch sound.
	/// </summary>
	private MAIN_PLANE_TYPE oldPlaneType;
	private SUB_TYPE       oldSubType;

	public GameObject enemyDisplayLeft;
	public GameObject enemyDisplayRight;
	public GameObject rotateTemp1;
	public GameObject rotateTemp2;
	public GameObject rotateTemp3;
	
	public AnimationClip mainPlaneIdleClip;
	public AnimationClip subLeftIdleClip;
	public AnimationClip subRightIdleClip;

	public Camera shipViewCamera;
	private bool bShot = false;				// 슈팅을 쏘는 논리값.
	private bool isWin = false;
	/// <summary>
	/// Starts at DOWN so that Start's assignment of UP gets past the setter's equality check and
	/// plays the opening animation.
	/// </summary>
	private CameraViewState m_ViewState = CameraViewState.DOWN;

	public enum CameraViewState
	{
		UP,
		DOWN,
	}	

	public CameraViewState viewState
	{ 
		get { return m_ViewState; }
		set
		{
			// Assigning the current state again returns here, so no clip restarts and no second
			// PlaneShot is scheduled.
			if( m_ViewState == value ) return;

			m_ViewState = value;
			
			PlayAnimation();
		}
	}

	/// <summary>
	/// Filled by InitAddShot; Dictionary.Add throws on a duplicate key, so that method must run
	/// only once per component.
	/// </summary>
	Dictionary<MAIN_PLANE_TYPE,GameObject> shotDic = new Dictionary<MAIN_PLANE_TYPE, GameObject>();
	// Use this for initialization
	void Start () {
		
		// get plane type
		MainShipInfo mainShipInfo = Global.Player.mainShipInfo;
		// With no main ship the field keeps its enum default, and the first UpdateMainPlane
		// compares against that.
		if( mainShipInfo != null )
			oldPlaneType = mainShipInfo.FindPlaneAbilityData.PlaneType;
		
		// get sub plane type
		SubShipInfo subShipInfo = Global.Player.subShipInfo;
		if( subShipInfo != null )
			oldSubType = subShipInfo.SubData.SubType;			

		// Must be filled before any AddMainPlaneScript call, because that method indexes shotDic
		// and a missing key throws KeyNotFoundException.
		InitAddShot();	// 추가 shot 초기화



		viewState = CameraViewState.UP;		// 초기값.(시작시 보이는 뷰)
	}

	/// <summary>
	/// Any plane type not added here makes shotDic lookups for it throw, both for the ship's own
	/// add-shot and for a support shot of that type.
	/// </summary>
	void InitAddShot() // 전체 기체의 추가 탄환 shot.
	{
		shotDic.Add(MAIN_PLANE_TYPE.Saver1, Global.PrefabMgr.preloader.addShotSaver1);
		shotDic.Add(MAIN_PLANE_TYPE.Saver2, Global.PrefabMgr.preloader.addShotSaver2);
		shotDic.Add(MAIN_PLANE_TYPE.Saver3, Global.PrefabMgr.preloader.addShotSaver3);
		shotDic.Add(MAIN_PLANE_TYPE.Saver4, Global.PrefabMgr.preloader.addShotSaver4);
		shotDic.Add(MAIN_PLANE_TYPE.Saver5, Global.PrefabMgr.preloader.addShotSaver5);
		
		shotDic.Add(MAIN_PLANE_TYPE.Shooter1, Global.PrefabMgr.preloader.addShotShooter1);
		shotDic.Add(MAIN_PLANE_TYPE.Shooter2, Global.PrefabMgr.preloader.addShotShooter2);
		shotDic.Add(MAIN_PLANE_TYPE.Shooter3, Global.PrefabMgr.preloader.addShotShooter3);
		shotDic.Add(MAIN_PLANE_TYPE.Shooter4, Global.PrefabMgr.preloader.addShotShooter4);
		
		shotDic.Add(MAIN_PLANE_TYPE.SkyWing1, Global.PrefabMgr.preloader.addShotSkyWing1);
		shotDic.Add(MAIN_PLANE_TYPE.SkyWing2, Global.PrefabMgr.preloader.addShotSkyWing2);
		shotDic.Add(MAIN_PLANE_TYPE.SkyWing3, Global.PrefabMgr.preloader.addShotSkyWing3);
		shotDic.Add(MAIN_PLANE_TYPE.SkyWing4, Global.PrefabMgr.preloader.addShotSkyWing4);
		shotDic.Add(MAIN_PLANE_TYPE.SkyWing5, Global.PrefabMgr.preloader.addShotSkyWing5);
		
		shotDic.Add(MAIN_PLANE_TYPE.Huntress1, Global.PrefabMgr.preloader.addShotHuntress1);
		shotDic.Add(MAIN_PLANE_TYPE.Huntress2, Global.PrefabMgr.preloader.addShotHuntress2);
		shotDic.Add(MAIN_PLANE_TYPE.Huntress3, Global.PrefabMgr.preloader.addShotHuntress3);
		shotDic.Add(MAIN_PLANE_TYPE.Huntress4, Global.PrefabMgr.preloader.addShotHuntress4);
		
		shotDic.Add(MAIN_PLANE_TYPE.Claymore1, Global.PrefabMgr.preloader.addShotClaymore1);
		shotDic.Add(MAIN_PLANE_TYPE.Claymore2, Global.PrefabMgr.preloader.addShotClaymore2);
		shotDic.Add(MAIN_PLANE_TYPE.Claymore3, Global.PrefabMgr.preloader.addShotClaymore3);
		shotDic.Add(MAIN_PLANE_TYPE.Claymore4, Global.PrefabMgr.preloader.addShotClaymore4);
		shotDic.Add(MAIN_PLANE_TYPE.Claymore5, Global.PrefabMgr.preloader.addShotClaymore5);

		shotDic.Add(MAIN_PLANE_TYPE.Volcano1, Global.PrefabMgr.preloader.addShotVolcano1);
		shotDic.Add(MAIN_PLANE_TYPE.Volcano2, Global.PrefabMgr.preloader.addShotVolcano2);
		shotDic.Add(MAIN_PLANE_TYPE.Volcano3, Global.PrefabMgr.preloader.addShotVolcano3);
		shotDic.Add(MAIN_PLANE_TYPE.Volcano4, Global.PrefabMgr.preloader.addShotVolcano4);

		shotDic.Add(MAIN_PLANE_TYPE.SilverHawk1, Global.PrefabMgr.preloader.addShotSilverHawk1);
		shotDic.Add(MAIN_PLANE_TYPE.SilverHawk2, Global.PrefabMgr.preloader.addShotSilverHawk2);
		shotDic.Add(MAIN_PLANE_TYPE.SilverHawk3, Global.PrefabMgr.preloader.addShotSilverHawk3);
		shotDic.Add(MAIN_PLANE_TYPE.SilverHawk4, Global.PrefabMgr.preloader.addShotSilverHawk4);
		shotDic.Add(MAIN_PLANE_TYPE.SilverHawk5, Global.PrefabMgr.preloader.addShotSilverHawk5);

		shotDic.Add(MAIN_PLANE_TYPE.TopGun1, Global.PrefabMgr.preloader.addShotTopGun1);
		shotDic.Add(MAIN_PLANE_TYPE.TopGun2, Global.PrefabMgr.preloader.addShotTopGun2);
		shotDic.Add(MAIN_PLANE_TYPE.TopGun3, Global.PrefabMgr.preloader.addShotTopGun3);
		shotDic.Add(MAIN_PLANE_TYPE.TopGun4, Global.PrefabMgr.preloader.addShotTopGun4);

		shotDic.Add(MAIN_PLANE_TYPE.Angel1, Global.PrefabMgr.preloader.addShotAngel1);
		shotDic.Add(MAIN_PLANE_TYPE.Angel2, Global.PrefabMgr.preloader.addShotAngel2);
		shotDic.Add(MAIN_PLANE_TYPE.Angel3, Global.PrefabMgr.preloader.addShotAngel3);
		shotDic.Add(MAIN_PLANE_TYPE.Angel4, Global.PrefabMgr.preloader.addShotAngel4);
		shotDic.Add(MAIN_PLANE_TYPE.Angel5, Global.PrefabMgr.preloader.addShotAngel5);

		shotDic.Add(MAIN_PLANE_TYPE.Ghost1, Global.PrefabMgr.preloader.addShotGhost1);
		shotDic.Add(MAIN_PLANE_TYPE.Ghost2, Global.PrefabMgr.preloader.addShotGhost2);
		shotDic.Add(MAIN_PLANE_TYPE.Ghost3, Global.PrefabMgr.preloader.addShotGhost3);
		shotDic.Add(MAIN_PLANE_TYPE.Ghost4, Global.PrefabMgr.preloader.addShotGhost4);

		shotDic.Add(MAIN_PLANE_TYPE.DarkSoul1, Global.PrefabMgr.preloader.addShotDarkSoul1);

		shotDic.Add(MAIN_PLANE_TYPE.HolyAvenger1, Global.PrefabMgr.preloader.addShotHolyAvenger1);



	}

	void SetPlaneShot( bool isShot )
	{
		bShot = isShot;
	}
	
	// 내려갔다가 올라는 경우.
	void OnActivate( bool isSelect )
	{
		// A true flag turns the view UP and a false one DOWN; the setter ignores a repeat of the
		// current state.
		if (isSelect)
		{
			viewState = CameraViewState.UP;
		}
		else
		{
			viewState = CameraViewState.DOWN;
		}
	}

	void PlayAnimation()
	{
		string clip = string.Empty;
		string camclip = string.Empty;

		switch ( viewState )
		{
			case CameraViewState.UP:
				clip = "Preview_Rotation0to180";
				camclip = "Preview_Camera_Up";
				// Firing starts only after the ship's 0-to-180 rotation clip has run; a 1.5 s clip
				// delays PlaneShot by 1.5 s.
				Invoke( "PlaneShot", playerShip.GetComponent<Animation>()[clip].length );			// 기체가 돌아가는 시간이 있으므로
				break;
			case CameraViewState.DOWN:
				clip = "Preview_Rotation180to0";
				camclip = "Preview_Camera_Down";
				// Firing stops at once and a pending PlaneShot is cancelled, so going UP and then
				// DOWN before the rotation ends never starts firing.
				PlaneShotState( Weapon.WEAPON_STATE.TOUCH_WAIT );		// 슈팅 멈추기
				CancelInvoke( "PlaneShot" );
				break;
		}

		// Both enum cases set a clip, so for UP and DOWN these guards always pass.
		if( string.Equals( clip, string.Empty ) == false )
		{
			// The same rotation clip is played on the ship, both side ships and the three extra
			// rotating objects so they turn together.
			ObjectAnimPlay( playerShip, clip );			// 기체
			ObjectAnimPlay( subLeftShip, clip );		// 추가탄환 왼쪽
			ObjectAnimPlay( subRightShip, clip );		// 추가탄환 오른쪽.
			ObjectAnimPlay( rotateTemp1, clip );
			ObjectAnimPlay( rotateTemp2, clip );
			ObjectAnimPlay( rotateTemp3, clip );
		}

		if( string.Equals( camclip, string.Empty ) == false)		// 카메라
		{
			ObjectAnimPlay( shipViewCamera.gameObject, camclip );
		}
	}

	void PlaneShot()
	{
		PlaneShotState(Weapon.WEAPON_STATE.TOUCH_CONTINUE);
	}

	/// <summary>
	/// Sub ships get the state first; the main ship is found by the child name "MainPlane" that
	/// UpdateMainPlane gives it. If no main model was built, only the sub ships change.
	/// </summary>
	void PlaneShotState(Weapon.WEAPON_STATE state)
	{
		AddSubPlaneScript( state);
		Transform mainPlaneChild = playerShip.transform.FindChild("MainPlane");
		if (null != mainPlaneChild)
		{
			AddMainPlaneScript(mainPlaneChild.gameObject, state);
		}
	}


	/// <summary>
	/// Targets without an Animation component are skipped without error.
	/// </summary>
	void ObjectAnimPlay(GameObject target, string animName)		// 한번 재생.
	{
		Animation anim = target.GetComponent<Animation>();

		if ( anim )
		{
			anim.Play( animName );
		}
	}

	// 상점, 함대보기 창이동시 연출
	public void PlaneAnim(HangarUIManager.UI_PLANETYPE viewType)
	{
		StandEffectPlay( viewType );
	}

	// 상점, 함대보기 창이동시 연출
	private void StandEffectPlay(HangarUIManager.UI_PLANETYPE viewType)
	{
		// PLANE_NONE plays upStandParticle and stops the two other particles; every other view
		// type does the reverse.
		bool isPlayUpStand = (viewType == HangarUIManager.UI_PLANETYPE.PLANE_NONE) ? true : false;

		ParticlePlay( particleTemp1, !isPlayUpStand );
		ParticlePlay( particleTemp2, !isPlayUpStand );
		ParticlePlay( upStandParticle, isPlayUpStand );
	}


	private void ParticlePlay(GameObject obj, bool isPlay = true)
	{
		ParticleSystem particle = obj.GetComponent<ParticleSystem>();
		
		if ( particle )
		{
			if (isPlay)
			{
				particle.Play();
			}
			else
			{
				particle.Stop();
			}
		}
	}
	
	// Place Function
	public void UpdatePlane()
	{	
		// Each holder is cleared before it is rebuilt, so models never pile up; subs are rebuilt
		// before the main ship.
		RemoveShipChild(subLeftShip);
		RemoveShipChild(subRightShip);
		UpdateSubPlane();
		
		RemoveShipChild(playerShip);
		UpdateMainPlane();
	}
	
	
	
	private void RefreshMainPlane()
	{
		RemoveShipChild(playerShip);
		UpdateMainPlane();
	}

	private void UpdateMainPlane()
	{
		MainShipInfo mainShipInfo = Global.Player.mainShipInfo;
		if( mainShipInfo == null ) return;
		
		// The first call after Start compares against the type read in Start, so building the same
		// ship makes no sound.
		if( mainShipInfo.FindPlaneAbilityData.PlaneType != oldPlaneType)
		{
			QSoundMgr.instance.Play( @"Sound/Sound/ViewTouch_Obj", false );
		}
		
		oldPlaneType = mainShipInfo.FindPlaneAbilityData.PlaneType;
		GameObject mainPlanePrefab = GetMainShipPrefab(mainShipInfo.FindPlaneAbilityData.PlaneType);
		
		// A null list entry leaves playerShip empty, because its old child was already destroyed.
		if (null == mainPlanePrefab)
		{
			return;
		}


		
		GameObject newMainPlane = Instantiate(mainPlanePrefab) as GameObject;
		newMainPlane.transform.parent = playerShip.transform;
		newMainPlane.transform.localPosition = Vector3.zero;
		newMainPlane.transform.localRotation = Quaternion.identity;
		// PlaneShotState finds the main model by this exact name.
		newMainPlane.name = "MainPlane";
		
		// The idle clip is registered as "MainIdle" on a newly added Animation component and
		// played at once.
		newMainPlane.AddComponent<Animation>().AddClip(mainPlaneIdleClip, "MainIdle");
		bool isPlay = newMainPlane.GetComponent<Animation>().Play("MainIdle");
		
		// Enemy displays are hidden first; AddMainPlaneScript shows them again if the plane or its
		// support shot belongs to the ENEMY group.
		DisplayEnemy(false);
		// In the DOWN view no weapons are attached yet; PlaneShotState attaches them when the view
		// later goes UP.
		if ( m_ViewState == CameraViewState.UP )
		{
			AddMainPlaneScript( newMainPlane, Weapon.WEAPON_STATE.TOUCH_CONTINUE );
		}
		
		if( newMainPlane)
			Global.Util.AddPartsEffect(newMainPlane);
	}
	
	/// <summary>
	/// Can run many times on one model: the WeaponEquip and the first SubWeaponEquip are created
	/// only when absent, and the weapon state is applied on every call.
	/// </summary>
	private void AddMainPlaneScript( GameObject PlayerShip, Weapon.WEAPON_STATE state )
	{
		
		
		MainShipInfo mainShipInfo = Global.Player.mainShipInfo;
		if( mainShipInfo == null ) return;


		WeaponEquip weaponEquip = PlayerShip.GetComponent<WeaponEquip>();
		Weapon weapon = null;
		if( null == weaponEquip )
		{
			// The ship gets a kinematic Rigidbody without gravity and a trigger BoxCollider.
			Rigidbody rigidbody = PlayerShip.AddComponent<Rigidbody>();
			rigidbody.isKinematic = true;
			rigidbody.useGravity = false;
			PlayerShip.AddComponent<BoxCollider>().isTrigger = true;
			weaponEquip = PlayerShip.AddComponent<WeaponEquip>();
			weaponEquip.shotSound = Global.PrefabMgr.preloader.MainShotSound;
			weaponEquip.Root = PlayerShip.transform.FindChild("Gun");
			weaponEquip.UpGradeWeaponInfo = 
				GaldeVioDataMgr.Get.FindUpgradeWeaponData( mainShipInfo.FindPlaneAbilityData.PlaneID, mainShipInfo.FindPlaneAbilityData.MaxUpgradeWeapon);
			// CreateWeapon is sent by message with the JACKPOT attack type; the Weapon it is
			// expected to create is then fetched from the children and given the upgrade info.
			weaponEquip.SendMessage("CreateWeapon", Weapon.WEAPON_ATTACK_TYPE.JACKPOT);
			weapon = PlayerShip.GetComponentInChildren<Weapon>();
			weapon.CurrentWeaponInfo = weaponEquip.UpGradeWeaponInfo;
			weapon.SetWeaponState( state );
		}

		string addShot = mainShipInfo.FindPlaneAbilityData.AddShotResource;
		SubWeaponEquip subWeaponEquip = PlayerShip.GetComponent<SubWeaponEquip>();
		if( null == subWeaponEquip )
		{
			int installPartsID = Global.Player.mainShipInfo.HasInstalledAddShotChangeTo_HuntressParts();
			// A sub weapon is added when the plane's add-shot resource is not "None" or when an
			// installed part reports a non-zero ID.
			if( string.Equals( addShot, "None" ) == false || installPartsID != 0 )
			{
				subWeaponEquip = PlayerShip.AddComponent<SubWeaponEquip>();
				subWeaponEquip.m_MuzzlePoint = PlayerShip.transform.FindChild("Gun");
				subWeaponEquip.m_MuzzlePoints = new Transform[]{
					PlayerShip.transform.FindChild("SubPosLeft"),
					PlayerShip.transform.FindChild("SubPosRight"),
					PlayerShip.transform.FindChild("SubPosLeft2"),
					PlayerShip.transform.FindChild("SubPosRight2"),
				};
				subWeaponEquip.m_CurPartsLevel = mainShipInfo.FindPlaneAbilityData.MaxUpgradeWeapon;

				// 추가 슈팅 궁수로 변경 
				if(installPartsID != 0)
				{
					QDataUpGradeWeapon qdataWeapon = GaldeVioDataMgr.Get.FindUpgradeWeaponData( installPartsID, mainShipInfo.FindPlaneAbilityData.MaxUpgradeWeapon );
					if( qdataWeapon != null )
					{


						subWeaponEquip.m_Bullet = shotDic[qdataWeapon.PlaneType];
						subWeaponEquip.addShotData = GaldeVioDataMgr.Get.FindWeaponAddShotData( installPartsID, mainShipInfo.FindPlaneAbilityData.MaxUpgradeWeapon );
					}

						
				}
				else
				{
					// Without the part, the plane's own type and ID choose the bullet and the
					// add-shot data.
					subWeaponEquip.m_Bullet = shotDic[mainShipInfo.FindPlaneAbilityData.PlaneType];

					subWeaponEquip.addShotData = GaldeVioDataMgr.Get.FindWeaponAddShotData( mainShipInfo.FindPlaneAbilityData.PlaneID, mainShipInfo.FindPlaneAbilityData.MaxUpgradeWeapon);
				}
			}
		}


		// 추가 슈팅 
		SubWeaponEquip[] subEquips = PlayerShip.GetComponents<SubWeaponEquip>();

		if( subEquips.Length > 1 )
			Debug.Log("subEquips.Length : " + subEquips.Length + ", SubWeaponEquip Add end");


		// Requiring exactly one SubWeaponEquip means the support equip is added once: on later
		// calls there are two and this block is skipped.
		if( string.Equals( addShot, "None" ) == false && subEquips.Length == 1 )
		{
			QDataWeaponAddShot weaponAddshot = GaldeVioDataMgr.Get.FindWeaponAddShotData( mainShipInfo.FindPlaneAbilityData.PlaneID, mainShipInfo.FindPlaneAbilityData.MaxUpgradeWeapon);
			
			if( weaponAddshot.SupportShotID != 0 )
			{
				// A second equip is added only when both the plane's add-shot data and the first
				// equip's data have a non-zero SupportShotID; that ID is then used to look up the
				// support shot data.
				if( subWeaponEquip != null && subWeaponEquip.addShotData.SupportShotID != 0 )
				{// 추가슈팅 2번 들어가는 방식.
					SubWeaponEquip subWeaponEquip2 = PlayerShip.AddComponent<SubWeaponEquip>();
					subWeaponEquip2.newSound = true;
						subWeaponEquip2.addShotData = GaldeVioDataMgr.Get.FindWeaponAddShotData( weaponAddshot.SupportShotID, mainShipInfo.FindPlaneAbilityData.MaxUpgradeWeapon);
						subWeaponEquip2.m_Bullet = shotDic[subWeaponEquip2.addShotData.PlaneType];
						subWeaponEquip2.m_CurPartsLevel = mainShipInfo.FindPlaneAbilityData.MaxUpgradeWeapon;
						subWeaponEquip2.m_MuzzlePoint = PlayerShip.transform.FindChild("Gun");
						subWeaponEquip2.m_MuzzlePoints = new Transform[]{
							PlayerShip.transform.FindChild("SubPosLeft"),
							PlayerShip.transform.FindChild("SubPosRight"),
							PlayerShip.transform.FindChild("SubPosLeft2"),
							PlayerShip.transform.FindChild("SubPosRight2"),
						};

						// A support shot whose plane type is in the ENEMY group turns the enemy
						// displays on.
						if (Global.Util.GetPlayerGroup(subWeaponEquip2.addShotData.PlaneType) == MAIN_PLANE_GROUP.ENEMY)
						{
							DisplayEnemy(true);
						}
				}
			}
		}
		
		
		
		// Weapon Control
		weapon = PlayerShip.GetComponentInChildren<Weapon>();
		// This is what switches firing on later calls, when every component already exists.
		if (null != weapon)
		{
			weapon.SetWeaponState( state );
		}

		if(null != subWeaponEquip)
		{
			subWeaponEquip.SendMessage("SetWeaponState", state);
		}
		
		
		// The main plane's own group also decides whether the enemy displays are shown.
		if( Global.Util.GetPlayerGroup(mainShipInfo.FindPlaneAbilityData.PlaneType) == MAIN_PLANE_GROUP.ENEMY )
		{
			DisplayEnemy(true);
		}
	}
	
	
	/// <summary>
	/// A WeaponChild prefab is created under each side ship only when none is there yet, carrying
	/// the sub's data at its max upgrade level; the state is then set on both.
	/// </summary>
	private void AddSubPlaneScript(Weapon.WEAPON_STATE state)
	{
		
		SubShipInfo subShipInfo = Global.Player.subShipInfo;
		if( subShipInfo == null ) return;
		
		WeaponChild childLeft = subLeftShip.GetComponentInChildren<WeaponChild>();

		if (null == childLeft)
		{
			GameObject weaponChild = Instantiate(Global.PrefabMgr.preloader.weaponChildPrefabLeft) as GameObject;
			weaponChild.transform.parent = subLeftShip.transform;
			weaponChild.transform.localPosition = Vector3.zero;
			weaponChild.transform.localRotation = Quaternion.identity;
			
			childLeft = weaponChild.GetComponent<WeaponChild>();
			childLeft.m_SubData = GaldeVioDataMgr.Get.FindUpgradeSubData(subShipInfo.SubData.SubID, subShipInfo.SubData.MaxUpgradeSub);
		}
		
		WeaponChild childRight = subRightShip.GetComponentInChildren<WeaponChild>();
		if (null == childRight)
		{
			GameObject weaponChild = Instantiate(Global.PrefabMgr.preloader.weaponChildPrefabRight) as GameObject;
			weaponChild.transform.parent = subRightShip.transform;
			weaponChild.transform.localPosition = Vector3.zero;
			weaponChild.transform.localRotation = Quaternion.identity;
			
			childRight = weaponChild.GetComponent<WeaponChild>();
			childRight.m_SubData = GaldeVioDataMgr.Get.FindUpgradeSubData(subShipInfo.SubData.SubID, subShipInfo.SubData.MaxUpgradeSub);					
		}
		
		childRight.SetWeaponState( state );
		childLeft.SetWeaponState( state );
	}
	
	public GameObject GetMainShipPrefab(MAIN_PLANE_TYPE type)
	{
		// The enum value is the list index, so list order must follow MAIN_PLANE_TYPE: value 3
		// takes element 3.
		int nIndex = (int)type;
		return objMainPlanePrefabList[nIndex];
	}

	private void DisplayEnemy ( bool isDisplay )
	{
		if(null != enemyDisplayLeft)
		{
			enemyDisplayLeft.GetComponent<HangarDisplayEnemy>().SetEnemyDisplay( isDisplay );
		}
		
		if(null != enemyDisplayRight)
		{
			enemyDisplayRight.GetComponent<HangarDisplayEnemy>().SetEnemyDisplay( isDisplay );
		}
	}
	
	
	private void UpdateSubPlane()
	{
		SubShipInfo subShipInfo = Global.Player.subShipInfo;
		if( subShipInfo == null ) return;
		
		// No sound when the previous type was None, so a first sub equip is silent.
		if ( subShipInfo.SubData.SubType != oldSubType && oldSubType != SUB_TYPE.None ) 
		{
			QSoundMgr.instance.Play( @"Sound/Sound/ViewTouch_Obj", false );
		}
		
		oldSubType = subShipInfo.SubData.SubType;
		GameObject subPlanePrefab = GetSubShipPrefab(subShipInfo.SubData.SubType);
		
		if (null == subPlanePrefab)
		{
			return;
		}

		// The prefab is instanced twice, one per side, and each copy gets its own idle clip; the
		// prefab must already carry an Animation component, since it is fetched, not added.
		GameObject newSubPlane = Instantiate(subPlanePrefab) as GameObject;

		newSubPlane.transform.parent = subLeftShip.transform;
		newSubPlane.transform.localPosition = Vector3.zero;
		newSubPlane.transform.localRotation = Quaternion.identity;
		newSubPlane.GetComponent<Animation>().AddClip(subLeftIdleClip, "SubLIdle");
		bool isPlay = newSubPlane.GetComponent<Animation>().Play("SubLIdle");
		
		GameObject newSubPlane2 = Instantiate(subPlanePrefab) as GameObject;
		
		newSubPlane2.transform.parent = subRightShip.transform;
		newSubPlane2.transform.localPosition = Vector3.zero;
		newSubPlane2.transform.localRotation = Quaternion.identity;
		newSubPlane2.GetComponent<Animation>().AddClip(subRightIdleClip, "SubRIdle");
		bool isPlay2 = newSubPlane2.GetComponent<Animation>().Play("SubRIdle");
		DisplayEnemy(false);
		
		// As with the main ship, weapons are attached now only in the UP view.
		if ( m_ViewState == CameraViewState.UP )
		{
			AddSubPlaneScript( Weapon.WEAPON_STATE.TOUCH_CONTINUE );
		}
	}
	
	public GameObject GetSubShipPrefab(SUB_TYPE type)
	{
		// Offset by one: SUB_TYPE value 1 takes element 0 and value 2 takes element 1, so the list
		// holds nothing for value 0.
		int nIndex = (int)type - 1;
		return objSubPlanePrefabList[nIndex];
	}
	
	// Utility Function
	private void RemoveShipChild(GameObject obj)
	{
		// Destroy is deferred to the end of the frame, so the child is unparented first to make
		// childCount drop; without that the loop would never end.
		while (obj.transform.childCount > 0)
		{	
			Transform child = obj.transform.GetChild(0);
			if (null != child)
			{
				child.parent = null;
				GameObject.Destroy(child.gameObject);
			}
		}
	}
}
