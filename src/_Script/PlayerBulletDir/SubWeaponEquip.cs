/*
 * Fires the player's add-shot sub weapon. Start, SetAddShotData and ChangeSubBulletLevel load a
 * QDataWeaponAddShot row for the ship, or for a Huntress replacement, at the current parts level.
 * From that row they derive the cooldown, bullet count, damage, collider size and FX. Update fires
 * only while the weapon state is TOUCH_CONTINUE and the main-scene gates pass, and it calls
 * ShotSubBullet once per cooldown to pick a pattern by shot type. Every pattern spawns copies of
 * m_oldInstaBullet and fills in their PlayerSubBullet fields. Two-phase patterns share bl_call and
 * use Invoke to fire an outer volley a short delay after the inner one.
 */
using UnityEngine;
using System.Collections.Generic;

public class SubWeaponEquip : MonoBehaviour {

    /// <summary>
    /// How many bullets a volley spawns. SideShot, BombShot and ReturnShot overwrite it, while
    /// m_shotCount keeps the table value that bullets receive as m_Count.
    /// </summary>
    public int m_ShotCount;
    /// <summary>
    /// Seconds since the last volley. Update compares it with m_ShotCoolTime and zeroes it after
    /// firing.
    /// </summary>
    float m_ShotLapse;
    public float m_ShotCoolTime = (float)1.0;
    public GameObject m_Bullet = null;
    /// <summary>
    /// The object every shot spawns from. It is copied from m_Bullet in Start and SetAddShotData,
    /// and Update does nothing while it is null.
    /// </summary>
    public GameObject m_oldInstaBullet = null;
    /// <summary>
    /// The bullet spawned most recently. VisualChange works on whichever bullet was spawned just
    /// before it is called.
    /// </summary>
    public GameObject m_InstanceBullet = null;
    public int m_DefaultPartsLevel = 0;
    /// <summary>
    /// The parts level the current stats were built from. Update rebuilds the stats whenever the
    /// ship's level differs from it.
    /// </summary>
    public int m_CurPartsLevel = 0;
    public int m_CachePartsLevel = 0;
    public Transform m_MuzzlePoint = null;

    /// <summary>
    /// [0] : Center
    /// [1] : Left Up
    /// [2] : Right Up
    /// [3] : Left Up 2
    /// [4] : Right Up 2
    /// </summary>
    public Transform[] m_MuzzlePoints;

    /// <summary>
    /// Unnormalized fire directions, filled in Start. Index 0 points straight ahead on +z, 1 and 2
    /// tilt 0.2 left and right, and 3 and 4 tilt 0.4. LookRotation normalizes them, so 0.2 against
    /// z 1 is about 11 degrees and 0.4 about 22.
    /// </summary>
    public Vector3[] m_ShotvecDir = new Vector3[5];
    /// <summary>
    /// Narrow pair at x ±0.1, about 6 degrees off forward, used only by the Grenade outer volley.
    /// </summary>
    private Vector3[] m_ShotDouble = new Vector3[2];

    /// <summary>
    /// Pattern selector read by ShotSubBullet. It is set only through MatchingShotType, from the
    /// row's ShotType.
    /// </summary>
    PLAYER_SUBWEAPON_TYPE mCurSubWeaponType;

    private Weapon.WEAPON_STATE m_CurWeaponState;
    public Weapon.WEAPON_FIRE_TYPE m_FireType;

    /// <summary>
    /// Phase flag for two-phase patterns. True means the next call fires the first, inner volley.
    /// False means a delayed second call is pending, and that call fires from the outer muzzles.
    /// </summary>
    private bool bl_call = true;

    /// <summary>
    /// Only TOUCH_CONTINUE, stored through SetWeaponState, lets Update go on to fire.
    /// </summary>
    private bool lbIsWeaponStateShot
    {
        get
        {
            return m_CurWeaponState == Weapon.WEAPON_STATE.TOUCH_CONTINUE;
        }
    }

    /// <summary>
    /// When true, the row loaded for the ship is replaced by the row its SupportShotID names.
    /// </summary>
    public bool IsAddChanged_Huntress = false;
    public bool newSound = false;

    //AllClear 시에 가도 되는건지를 판단하는 부분..
    private AllClearHandler m_AllClear;

    /// <summary>
    /// The row every derived stat comes from. Start, SetAddShotData and ChangeSubBulletLevel reload
    /// it, and the stat setters dereference it, so it must be non-null before they run.
    /// </summary>
    public QDataWeaponAddShot addShotData;
    private PLAYER_SUBWEAPON_TYPE m_shotType;

    // 샷 개수
    private int m_shotCount;

    // 판정 사이즈
    private float m_colliderSize;

    // 타격 데미지
    private int m_shotDamage;

    // AddShot 이펙트
    private string m_shotFX;

    /// <summary>
    /// 애드샷 차징을 위한 원형 범위 체크
    /// </summary>
    public float m_ChargingRange = 0.5f;
	// Use this for initialization
	void Start ()
    {
		// 게임씬일 경우에만 실행 : 맨처음 부파트 정보를 Parts에게서 가져옴 
		if(Application.loadedLevelName == "MainGameScene")
		{
            // Cached for the firing gate in Update, which looks it up again whenever it is null.
            m_AllClear = Global.Util.GetChild_AtMainGame("IngameAllClearPanel").GetComponent<AllClearHandler>();

            m_CurPartsLevel = Global.Player.GameInfo.CurrentMainShip.aeBullet.WeaponData.PartsLevel;

            // Keyed by ship Id and parts level. ChangeSubBulletLevel below repeats this lookup and
            // adds the Huntress parts check.
            addShotData = GaldeVioDataMgr.Get.FindWeaponAddShotData(Global.Player.GameInfo.CurrentMainShip.Id, m_CurPartsLevel);

            if (IsAddChanged_Huntress == true)
            {
                QDataWeaponAddShot dummyData = GaldeVioDataMgr.Get.FindWeaponAddShotData(Global.Player.GameInfo.CurrentMainShip.Id, m_CurPartsLevel);
                // dummyData is the same ship row, so this loads the row named by its SupportShotID
                // at that row's SupportShotLevel.
                addShotData = GaldeVioDataMgr.Get.FindWeaponAddShotData(dummyData.SupportShotID, addShotData.SupportShotLevel);
            }
		} // end if

        m_DefaultPartsLevel = m_CurPartsLevel;
        // Outside MainGameScene, addShotData is whatever was assigned beforehand, and these reads
        // need it to be non-null.
        MatchingShotType(addShotData.ShotType);
        m_shotCount = addShotData.ShotCount;
        m_ShotCount = m_shotCount;
        // Shots spawn from m_oldInstaBullet, so it must match m_Bullet before any volley.
        m_oldInstaBullet = m_Bullet;
        // Reloads the row in MainGameScene and derives cooldown, damage, collider size and FX. The
        // direction tables are filled after this call because nothing in it reads them.
        ChangeSubBulletLevel();

        {
            // 부탄
            m_ShotvecDir[0] = new Vector3(0, 0, 1);
            m_ShotvecDir[1] = new Vector3(-0.2f, 0, 1);
            m_ShotvecDir[2] = new Vector3(+0.2f, 0, 1);
            m_ShotvecDir[3] = new Vector3(-0.4f, 0, 1);
            m_ShotvecDir[4] = new Vector3(+0.4f, 0, 1);
            m_ShotDouble[0] = new Vector3(-0.1f, 0, 1);
            m_ShotDouble[1] = new Vector3(+0.1f, 0, 1);
        }
	}

    /// <summary>
    /// Loads the row for PlaneID at the ship's parts level and rebuilds the stats around the prefab
    /// mBullet. It skips the Huntress handling and the 2D sprite swap that ChangeSubBulletLevel
    /// performs. If the parts level later changes in MainGameScene, Update's ChangeSubBulletLevel
    /// replaces this row with the ship's own.
    /// </summary>
    public void SetAddShotData(int PlaneID, GameObject mBullet)
    {
        m_CurPartsLevel = Global.Player.GameInfo.CurrentMainShip.aeBullet.WeaponData.PartsLevel;

        addShotData = GaldeVioDataMgr.Get.FindWeaponAddShotData(PlaneID, m_CurPartsLevel);

        // On a missing row it logs and returns, leaving every earlier stat and the old m_Bullet as
        // they were.
        if (addShotData == null)
        {
            Debug.LogError("SubWeaponEquip : AddShot PartsAbility Id is not find : " + PlaneID);
            return;
        }
        m_DefaultPartsLevel = m_CurPartsLevel;

        MatchingShotType(addShotData.ShotType);

        Debug.Log(">>>>>>>>>>>>>>>>SetParts AddShot ShotType : " + mCurSubWeaponType);

        m_shotCount = addShotData.ShotCount;
        m_ShotCount = m_shotCount;

        m_Bullet = mBullet;
        m_oldInstaBullet = m_Bullet;
        SetAddShotCoolTime();

        m_shotType = addShotData.ShotType;
        m_shotCount = addShotData.ShotCount;
        m_ShotCount = m_shotCount;
        SetAddShotDamage();
        m_colliderSize = addShotData.ColliderSize;
        m_shotFX = addShotData.ShotFX;
    }

    // 쿨타임 증감 적용
    public void SetAddShotCoolTime()
    {
        float result = 0f;

        // 기본 데이터 설정
        m_ShotCoolTime = addShotData.ShotCooltime / 100f;

        // 추가 데이터 설정
        if (Global.Player.GameInfo != null)
        {
            if (Global.Player.GameInfo.InGamePartsInfo != null)
            {
                // 쿨타임 증감
                float dummy = (Global.Player.GameInfo.InGamePartsInfo.AddShotCoolTimeIncrease * 0.01f);
                // AddShotCoolTimeIncrease is a percentage of the base. ShotCooltime 150 gives 1.5
                // s, and an increase of -20 turns that into 1.5 + 1.5 × -0.2 = 1.2 s. Without
                // GameInfo or InGamePartsInfo the base value stays.
                result = (m_ShotCoolTime * dummy);
                m_ShotCoolTime = m_ShotCoolTime + result;
            }
        }
    }

    // 공격력 증감 적용
    public void SetAddShotDamage()
    {
        // 기본 데이터 설정
        m_shotDamage = addShotData.ShotDamage;

        // 추가 데이터 설정
        if (Global.Player.GameInfo != null)
        {
            if (Global.Player.GameInfo.InGamePartsInfo != null)
            {
                // 공격력 증감
                float dummy = (Global.Player.GameInfo.InGamePartsInfo.AddShotDamage * 0.01f);
                // The bonus is truncated toward zero. 55 damage with +10 gives 55 + (int)5.5 = 60,
                // and with -10 gives 55 + (int)-5.5 = 50.
                m_shotDamage = m_shotDamage + (int)(m_shotDamage * dummy);
            }
        }
    }

	/// <summary>
	/// Rebuilds every derived stat from the row for the current parts level. It is called from
	/// Start and from Update whenever the ship's parts level moves. Outside MainGameScene it only
	/// recomputes from the existing addShotData.
	/// </summary>
	void ChangeSubBulletLevel()
	{
		if(Application.loadedLevelName == "MainGameScene")
		{
            m_CurPartsLevel = Global.Player.GameInfo.CurrentMainShip.aeBullet.WeaponData.PartsLevel;

            int huntressShotId = Global.Player.GameInfo.CurrentMainShip.HasInstalledAddShotChangeTo_HuntressParts();
            // A nonzero id from the Huntress parts becomes the lookup key. A value of 0 falls back
            // to the ship Id.
            if (huntressShotId != 0)
            {
                addShotData = GaldeVioDataMgr.Get.FindWeaponAddShotData(huntressShotId, m_CurPartsLevel);
            }
            else
            {
                addShotData = GaldeVioDataMgr.Get.FindWeaponAddShotData(Global.Player.GameInfo.CurrentMainShip.Id, m_CurPartsLevel);
            }

            // This runs after the choice above, so it overrides it. Its SupportShotLevel comes
            // from whichever row was just chosen.
            if (IsAddChanged_Huntress == true)
            {
                QDataWeaponAddShot dummyData = GaldeVioDataMgr.Get.FindWeaponAddShotData(Global.Player.GameInfo.CurrentMainShip.Id, m_CurPartsLevel);
                addShotData = GaldeVioDataMgr.Get.FindWeaponAddShotData(dummyData.SupportShotID, addShotData.SupportShotLevel);
            }
		}

        SetAddShotCoolTime();

        m_shotType = addShotData.ShotType;
        m_shotCount = addShotData.ShotCount;
        m_ShotCount = m_shotCount;
        SetAddShotDamage();
        m_colliderSize = addShotData.ColliderSize;
        m_shotFX = addShotData.ShotFX;

        // Only these two patterns get the sprite named by m_shotFX.
        if (mCurSubWeaponType == PLAYER_SUBWEAPON_TYPE.SideShot || mCurSubWeaponType == PLAYER_SUBWEAPON_TYPE.HomingShot)
			VisualChange2DTexture();
	}

	void VisualChange()
	{
		int i = 0;
        // Destroy is deferred until the end of the frame, so childCount stays fixed during this
        // loop and every child is visited.
        while (i < m_InstanceBullet.transform.childCount)
		{
            // 단계 정보만큼의 리프트 라인 충돌체의 비주얼 변경..
            Transform dummyChildObj = m_InstanceBullet.transform.GetChild(i);
			if(null != dummyChildObj)
                GameObject.Destroy(dummyChildObj.gameObject);

            i++;
		}

        int lvValue = 0;
        // WiperLaser maps levels 0–4 to 1, 5–8 to 2 and 9+ to 3. The other types map 0–4 to 1, 5–7
        // to 2, 8–10 to 3 and 11+ to 4. Level 8 therefore gives 2 for WiperLaser and 3 otherwise,
        // and any level below 5, negatives included, gives 1.
        if (mCurSubWeaponType == PLAYER_SUBWEAPON_TYPE.WiperLaser)
        {
            if (m_CurPartsLevel < 5)
            {
                lvValue = 1;
            }
            else if (m_CurPartsLevel < 9)
            {
                lvValue = 2;
            }
            else
            {
                lvValue = 3;
            }
        }
        else
        {
            if (m_CurPartsLevel < 5)
            {
                lvValue = 1;
            }
            else if (m_CurPartsLevel < 8)
            {
                lvValue = 2;
            }
            else if (m_CurPartsLevel < 11)
            {
                lvValue = 3;
            }
            else if (m_CurPartsLevel >= 11)
            {
                lvValue = 4;
            }
        }

        // lvValue is 1-based, so effectParticles needs as many entries as the highest band
        // reached, which is up to four.
        GameObject go = Global.PrefabMgr.EnemySpawn(m_Bullet.GetComponent<PlayerSubBullet>().effectParticles[lvValue - 1].transform);
		go.transform.position = new Vector3(0, 0, 0);
        // The effect is parented before localPosition is set, so it sits one unit below the
        // bullet's origin in the bullet's own space.
        go.transform.parent = m_InstanceBullet.transform;
        go.transform.localPosition = new Vector3(0, -1f, 0);
	}

    void VisualChange2DTexture()
    {
        // Edits the Sprite child of m_oldInstaBullet, the object every shot spawns from, not any
        // bullet already in flight. m_shotFX serves as the sprite name.
        tk2dSprite dummySprite = m_oldInstaBullet.transform.FindChild("Sprite").GetComponent<tk2dSprite>();

        if ((bool)dummySprite)
        {
            string spriteName = m_shotFX;
            dummySprite.spriteId = dummySprite.GetSpriteIdByName(spriteName);
            // This sets a world position, not a local offset.
            dummySprite.gameObject.transform.position = new Vector3(0f, -1f, 0f);
        }
    }

    void Update()
    {
        // Without a template, or with an FX of "None", nothing is ever fired.
        if (m_oldInstaBullet == null)
            return;

        if (m_shotFX == "None")
            return;

        if (false == lbIsWeaponStateShot)
        {
            return;
        }

		// 게임씬 일경우에만 파츠의 변경시 서브전투기의 정보를 변경한다.. 이전에 만들어진 총알도 추후에 바뀌게 하지는 않을 예정..
		if(Application.loadedLevelName == "MainGameScene")
		{	
            // A parts change mid-game rebuilds the stats for later shots only. Bullets already
            // spawned keep the values they were given.
            if (m_CurPartsLevel != Global.Player.GameInfo.CurrentMainShip.aeBullet.WeaponData.PartsLevel)
			{
                ChangeSubBulletLevel();
			}
		}

		if(Application.loadedLevelName == "MainGameScene")
		{				
			if(Global.Player.GameInfo != null)
			{				
    			// Demo data never fires.
    			if(Global.Player.GameInfo.IsDemoData)
				    return;
			}

			// Firing continues only while the all-clear handler reports playingDialogEffct as
			// true. If the handler is still null after the lookup below, this gate is skipped.
			if(m_AllClear != null)
			{
				if(m_AllClear.playingDialogEffct == false)
				    return;
			}
			else
			{
                if (Application.loadedLevelName == "MainGameScene")
                {
                    m_AllClear = Global.Util.GetChild_AtMainGame("IngameAllClearPanel").GetComponent<AllClearHandler>();
                }

				if(m_AllClear != null)
				{
					if(m_AllClear.playingDialogEffct == false)
					    return;
				}
			}			
		}

        // Time builds up only while every gate above passes, and the remainder is kept across
        // pauses. The strict > and the reset to 0 drop the excess: with a 1.0 s cooldown and 16 ms
        // frames, the lapse reaches 1.008 before firing and the 0.008 is lost.
        m_ShotLapse += Time.deltaTime;
        if (m_ShotLapse > m_ShotCoolTime)
        {
            ShotSubBullet();
            m_ShotLapse = 0;
        }
    }

	public void ShotSubBullet()
    {
        // Types without a case fire nothing. The Laser and WiperLaser cases also set m_FireType to
        // a beam before firing.
        switch (mCurSubWeaponType)
        {
			case PLAYER_SUBWEAPON_TYPE.SideShot: SideShot(); break;
			case PLAYER_SUBWEAPON_TYPE.HomingShot: TargetShot(false); break;
			case PLAYER_SUBWEAPON_TYPE.Grenade: GrenadeShot(); break;
			case PLAYER_SUBWEAPON_TYPE.LineGrenade: LineGrenadeShot(); break;
			case PLAYER_SUBWEAPON_TYPE.Missile: LineShot(); break;
			case PLAYER_SUBWEAPON_TYPE.HomingMissile: GuideShot(); break;
			case PLAYER_SUBWEAPON_TYPE.BomeShot: BombShot(); break;
			case PLAYER_SUBWEAPON_TYPE.Laser: { m_FireType = Weapon.WEAPON_FIRE_TYPE.DEFAULT_BEAM; LaserShot(); } break;
			case PLAYER_SUBWEAPON_TYPE.Frisbee: ReturnShot(); break;
			case PLAYER_SUBWEAPON_TYPE.Reflection: ReflectShot(); break;
			case PLAYER_SUBWEAPON_TYPE.BeamTrail: SinCurveShot(); break;
			case PLAYER_SUBWEAPON_TYPE.SideShot_R: SaverRShot(); break;
			case PLAYER_SUBWEAPON_TYPE.HomingShot_R: TargetShot(true); break;
            case PLAYER_SUBWEAPON_TYPE.WiperLaser: { m_FireType = Weapon.WEAPON_FIRE_TYPE.DEFAULT_BEAM; WiperLaserShot(); } break;
			case PLAYER_SUBWEAPON_TYPE.Janus: JanusShot(); break;
            case PLAYER_SUBWEAPON_TYPE.ShieldLauncher: ShieldLauncher(); break;
        }
    }

    private void MatchingShotType(PLAYER_SUBWEAPON_TYPE ShotType)
    {
        mCurSubWeaponType = ShotType;
    }

	/// <summary>
	/// 연사 첫번째 총알(한순간 발사되면서 맞는 애들만)
    /// 정제미사일은 단순샷... 다만 슛파장이 다른 무기와 연동되어 있으므로.. 걍 이쪽에. 두자.(lineShot, fireFunc...)
	/// </summary>
	void ShotByBullet(bool isSide)
    {
        // Fires m_ShotCount bullets in one go. Odd shots use muzzle 0 and even shots muzzle 1, but
        // from the third shot on they move to muzzles 2 and 3. For 4 shots the muzzles are 0, 1,
        // 2, 3 and m_iTargetIndex is 0, 1, 2, 3.
        for (int index = 1; index <= m_ShotCount; index++)
        {
            int targetvecnum = index - 1;
			// With isSide, the direction index equals the shot number, so shots 1–4 tilt -0.2,
			// +0.2, -0.4 and +0.4, and the five slots of m_ShotvecDir allow at most 4 shots.
			// Without isSide every shot flies straight.
			Quaternion rotation = Quaternion.LookRotation(m_ShotvecDir[(isSide == true) ? index : 0]);

			int toggle = 0;
			if(index % 2 == 1)
                toggle = 0;
			else
                toggle = 1;

            Vector3 initpos = m_MuzzlePoints[toggle].position;

			/// [일출 호밍미사일] 4WayShot일 경우 Y축 절대 발사 되도록 설정
			if(index >= 3)
			{
				if(index % 2 == 1)
				{
					targetvecnum = 2;
                    initpos = m_MuzzlePoints[2].position;
				}
				else
				{
					targetvecnum = 3;
                    initpos = m_MuzzlePoints[3].position;
				}
			}
			
            // Every spawn height is flattened to y = 0.
            initpos.y = 0;
            // This path passes position and rotation to Spawn directly. The other patterns use
            // EnemySpawn and set the transform afterwards.
            m_InstanceBullet = Global.PrefabMgr.Spawn(m_oldInstaBullet.gameObject, initpos, rotation);
            PlayerSubBullet script = m_InstanceBullet.GetComponent<PlayerSubBullet>();
			script.forwardVec = m_ShotvecDir[(isSide == true) ? index : 0];
			script.m_Count = m_shotCount;
			script.attackDamage = m_shotDamage;
			script.attackRange = m_colliderSize;
			script.effectType = m_shotType;

			script.m_iTargetIndex = targetvecnum;
		}
	}

	/// <summary>
	/// 연사 두번째부터(주기적으로 쏘는 총알..) - 여러마리 쏠때는 짝을 맞춰줌...
	/// </summary>
	/// <param name="isSide"> true = lr, false = center. </param>
	/// <param name="FuncName"> Function Name. </param>
	/// <param name="is3dVisual"> VisualChange. </param>
    void ShotByBulletDelay(bool isSide, string FuncName, bool is3dVisual)
    {
        // Always spawns exactly two bullets per call, whatever m_ShotCount is. The count only
        // decides whether a second, delayed pair follows.
        for (int index = 1; index <= 2; index++)
        {
			Quaternion rotation = Quaternion.LookRotation(m_ShotvecDir[(isSide == true) ? index : 0]);
			// instantiate를 시켜주기 전에 이쪽을 바꿔줌.
			m_InstanceBullet = Global.PrefabMgr.EnemySpawn(m_oldInstaBullet.transform);

			// 공통사항 부분.
			VisualChange();
			// The first phase fires from inner muzzles 0 and 1 and the delayed phase from outer
			// muzzles 2 and 3, so a two-phase pattern needs four entries in m_MuzzlePoints.
			if(bl_call)
			{
                m_InstanceBullet.transform.position = new Vector3(m_MuzzlePoints[index - 1].position.x, 0, m_MuzzlePoints[index - 1].position.z);
                m_InstanceBullet.transform.rotation = rotation;
			}
			else
			{
                m_InstanceBullet.transform.position = new Vector3(m_MuzzlePoints[index + 1].position.x, 0, m_MuzzlePoints[index + 1].position.z);
                m_InstanceBullet.transform.rotation = rotation;
			}

            PlayerSubBullet script = m_InstanceBullet.GetComponent<PlayerSubBullet>();
			// 그레네이드는 4웨이라서 그럼..
			if(mCurSubWeaponType == PLAYER_SUBWEAPON_TYPE.Grenade)
			{
				// Grenade's inner pair both fly straight. Its outer pair spreads ±0.1 from
				// m_ShotDouble, and the rotation is redone to match.
				if(!bl_call)
				{
                    script.transform.rotation = Quaternion.LookRotation(m_ShotDouble[(index - 1)]);
                    script.forwardVec = m_ShotDouble[(index - 1)];
				}
				else
				{
                    script.transform.rotation = Quaternion.LookRotation(m_ShotvecDir[0]);
                    script.forwardVec = m_ShotvecDir[0];
				}
			}
			else
			{
                // For the other patterns, isSide tilts the pair to ±0.2; otherwise both bullets
                // fly straight.
                script.forwardVec = m_ShotvecDir[(isSide == true) ? index : 0];
			}

			script.m_Count = m_shotCount;
			script.attackDamage = m_shotDamage;
			script.attackRange = m_colliderSize;
			script.effectType = m_shotType;
		}

		// 잠시 함수 콜을 건너 뛰는 구간.
        if (m_ShotCount == 4 && bl_call)
		{
			Invoke(FuncName, 0.5f);
			bl_call = false;
		}
		else
		{
			bl_call = true;
		}
	}
	
	/// <summary>
	/// 부탄.
	/// </summary>
	void SideShot()
	{
		// Forces two bullets and overwrites the table count until ChangeSubBulletLevel runs again.
		// The bullets leave muzzles 0 and 1 tilted -0.2 and +0.2.
		m_ShotCount = 2;
		ShotByBullet(true);
	}

	/// <summary>
	/// 미사일2, 레이저 미사일.
	/// </summary>
	/// <param name="is3dVisual"> 3D 이펙트를 적용할 것인가.. </param>
	void TargetShot(bool is3dVisual)
    {
        // Aims each shot at an object tagged Enemy. With no enemies nothing is fired, but Update
        // still restarts the cooldown.
        GameObject[] list = GameObject.FindGameObjectsWithTag("Enemy");
        List<GameObject> EnemyList = new List<GameObject>();
        // 유도라 해도 쏴야되는거면, 조준샷으로 날림~~
        Vector3[] TargetList = new Vector3[4];
        foreach (GameObject listdata in list)
        {
            if (null == listdata)
                break;

            EnemyList.Add(listdata);
        }

        if (EnemyList.Count == 0)
            return;

        // Shot i targets enemy i and wraps to the first enemy when shots outnumber enemies, so 3
        // shots and 2 enemies aim at enemies 0, 1, 0. TargetList holds 4 entries, so m_ShotCount
        // must stay within 4.
        for (int i = 0; i < m_ShotCount; i++)
        {
            Vector3 EnemyPos;
            EnemyPos = new Vector3();
            if (i >= EnemyList.Count)
            {
                if (EnemyList.Count >= 1)
                    EnemyPos = list[0].transform.position;
            }
            else
            {
                EnemyPos = list[i].transform.position;
            }
            // Directions run from this object's position, not from the muzzle, and keep any y
            // difference.
            Vector3 dir = EnemyPos - this.transform.position;
            dir.Normalize();
            TargetList[i] = dir;
        }
        for (int i = 1; i <= m_ShotCount; i++)
        {
            if (EnemyList.Count == 0)
            {
                break;
            }

            Quaternion rotation = Quaternion.LookRotation(TargetList[(i - 1)]);

            // instantiate를 시켜주기 전에 이쪽을 바꿔줌.
            m_InstanceBullet = Global.PrefabMgr.EnemySpawn(m_oldInstaBullet.transform);

            // Only the HomingShot_R path asks for the 3D effect.
            if (is3dVisual)
                VisualChange();

            // Shots alternate between muzzles 0 and 1, and there is no delayed phase here.
            int toggle = 0;
            if (i % 2 == 1)
                toggle = 0;
            else
                toggle = 1;

            m_InstanceBullet.transform.position = new Vector3(m_MuzzlePoints[toggle].position.x, 0, m_MuzzlePoints[toggle].position.z);
            m_InstanceBullet.transform.rotation = rotation;

            PlayerSubBullet script = m_InstanceBullet.GetComponent<PlayerSubBullet>();
            script.forwardVec = TargetList[(i - 1)];
            script.m_Count = m_shotCount;
            script.attackDamage = m_shotDamage;
            script.attackRange = m_colliderSize;
            script.effectType = m_shotType;
        }
    }

    /// <summary>
    /// 사인 곡선 총알(비머즈 라이플).
    /// </summary>
    void SinCurveShot()
    {
        // Tilts each pair ±0.2. A table count of 4 adds the outer pair 0.5 s later.
        ShotByBulletDelay(true, "SinCurveShot", true);
    }

    /// <summary>
    /// 환상의 R(3WayShot).
    /// </summary>
    void SaverRShot()
    {
        ShotByBulletDelay(true, "SaverRShot", true);
    }

    /// <summary>
    /// 정제 미사일 여러마리 쏠때 사용..
    /// </summary>
    void LineShot()
    {
        // Both bullets fly straight, and the delayed outer pair follows only if the table count is
        // 4.
        ShotByBulletDelay(false, "LineShot", false);
    }

    /// <summary>
    /// 환상의 Homing Missile.
    /// </summary>
    void GuideShot()
    {
        // Fires the whole table count at once along the side tilts, with no delayed phase.
        ShotByBullet(true);
    }

    /// <summary>
    /// 빔즈 소총.
    /// </summary>
    void LineGrenadeShot()
    {
        ShotByBulletDelay(false, "LineGrenadeShot", true);
    }

    /// <summary>
    /// 스크류 미사일.
    /// </summary>
    void GrenadeShot()
    {
        ShotByBulletDelay(true, "GrenadeShot", true);
    }

    /// <summary>
    /// 분열 미사일.
    /// </summary>
    void BombShot()
    {
        // Forcing the count to 4 means every call pairs an inner volley with an outer one 0.5 s
        // later.
        m_ShotCount = 4;
        ShotByBulletDelay(false, "BombShot", false);
    }

    /// <summary>
    /// 진공포.
    /// </summary>
    void LaserShot()
    {
        ShotByBulletDelay(false, "LaserShot", true);
    }

    /// <summary>
    /// 프리비즈.
    /// </summary>
    void ReturnShot()
    {
        // Like BombShot, the count is forced to 4 to get the delayed outer pair, and isSide tilts
        // each pair ±0.2.
        m_ShotCount = 4;
        ShotByBulletDelay(true, "ReturnShot", false);
    }

    /// <summary>
    /// 팰리블(Reflection).
    /// </summary>
    void ReflectShot()
    {
        // Two wide bullets at x ±0.9 per unit of z, about 42 degrees off forward. Unlike
        // ShotByBulletDelay, both phases fire from muzzles 0 and 1.
        Vector3[] Shotvecdir = new Vector3[2];
        Shotvecdir[0] = new Vector3(-0.9f, 0, 1);
        Shotvecdir[1] = new Vector3(+0.9f, 0, 1);

        for (int index = 1; index <= 2; index++)
        {
            Quaternion rotation = Quaternion.LookRotation(Shotvecdir[(index - 1)]);
			// instantiate를 시켜주기 전에 이쪽을 바꿔줌.
			m_InstanceBullet = Global.PrefabMgr.EnemySpawn(m_oldInstaBullet.transform);
			// 공통사항 부분.
			VisualChange();
            
			int toggle = 0;
            if (index % 2 == 1)
                toggle = 0;
            else
                toggle = 1;

            m_InstanceBullet.transform.position = new Vector3(m_MuzzlePoints[toggle].position.x, 0, m_MuzzlePoints[toggle].position.z);
            m_InstanceBullet.transform.rotation = rotation;

            PlayerSubBullet script = m_InstanceBullet.GetComponent<PlayerSubBullet>();
            script.forwardVec = Shotvecdir[(index - 1)];
            script.m_Count = m_shotCount;
            script.attackDamage = m_shotDamage;
            script.attackRange =m_colliderSize;
            script.effectType = m_shotType;
		}

		// Follows the same two-phase rule as ShotByBulletDelay: a count of 4 repeats this volley
		// 0.5 s later.
		if(m_ShotCount == 4 && bl_call)
		{
			Invoke("ReflectShot", 0.5f);
			bl_call = false;
		}
		else
		{
			bl_call = true;
		}
	}

	void WiperLaserShot()
    { 
		Vector3[] Shotvecdir = new Vector3[2];
        // These are ±0.3 tilts, about 17 degrees. A WiperLaserPlayerSubBullet picks its side from
        // the sign of x alone.
        Shotvecdir[0] = new Vector3(-0.3f, 0, 1);
        Shotvecdir[1] = new Vector3(+0.3f, 0, 1);

		for(int i = 1; i <= 2; i++)
		{
            Quaternion rotation = Quaternion.LookRotation(Shotvecdir[(i - 1)]);
			// instantiate를 시켜주기 전에 이쪽을 바꿔줌.
			m_InstanceBullet = Global.PrefabMgr.EnemySpawn(m_oldInstaBullet.transform);
			// 공통사항 부분.
			VisualChange();

			int toggle = 0;
			if(i % 2 == 1)
                toggle = 0;
			else
                toggle = 1;

            // Inner muzzles fire in the first phase, and outer muzzles 2 and 3 in the delayed one.
            if (bl_call)
            {
                m_InstanceBullet.transform.position = new Vector3(m_MuzzlePoints[(i - 1)].position.x, 0, m_MuzzlePoints[(i - 1)].position.z);
            }
            else
            {
                m_InstanceBullet.transform.position = new Vector3(m_MuzzlePoints[(i + 1)].position.x, 0, m_MuzzlePoints[(i + 1)].position.z);
            }

			PlayerSubBullet script = m_InstanceBullet.GetComponent<PlayerSubBullet>();
			script.forwardVec = Shotvecdir[(i - 1)];
			script.m_Count = m_shotCount;
			script.attackDamage = m_shotDamage;
			script.attackRange = m_colliderSize;
			script.effectType = m_shotType;
			// 여기는 자식으로 : WiperLaser는 Weapon에 종속적이여함...
			script.transform.parent = this.gameObject.transform;
		}

		if(m_ShotCount == 4 && bl_call)
		{
			Invoke("WiperLaserShot", 0.5f);
			bl_call = false;
		}
		else
		{
			bl_call = true;
		}
	}

	void JanusShot()
	{
		m_InstanceBullet = Global.PrefabMgr.EnemySpawn(m_oldInstaBullet.transform);
		VisualChange();

		Quaternion rotation = Quaternion.LookRotation(new Vector3(0, 0, 1));
		// A single forward bullet fired from this object's own position rather than from a muzzle.
		m_InstanceBullet.transform.position = new Vector3(gameObject.transform.position.x, 0, gameObject.transform.position.z);
		m_InstanceBullet.transform.rotation = rotation;

		PlayerSubBullet script = m_InstanceBullet.GetComponent<PlayerSubBullet>();
		script.forwardVec = new Vector3(0, 0, 1);
		script.m_Count = m_shotCount;
		script.attackDamage = m_shotDamage;
		// The scale follows the collider size, so 1.5 gives (3, 1.5, 3).
		script.transform.localScale = new Vector3(m_colliderSize * 2, m_colliderSize * 1, m_colliderSize * 2);
		script.attackRange = m_colliderSize;
		script.effectType = m_shotType;
	}

    /// <summary>연방 팩.</summary>
    void ShieldLauncher()
    {
        // Plays the launch sound on every call, including the delayed second phase.
        GameObject dummy = QSoundMgr.instance.Play("Sound/Sound/WhiteSoul_AddShot_1_Obj", false);

		Vector3[] Shotvecdir;
		// A count of 1, or any unlisted count, fires one straight shot from m_MuzzlePoint. A count
		// of 2 fires an inner ±0.15 pair. A count of 3 fires one straight shot, then a ±0.4 outer
		// pair. A count of 4 fires the inner pair, then the outer pair.
		switch(m_ShotCount)
		{
			default:
                Shotvecdir = new Vector3[1];
                Shotvecdir[0] = new Vector3(0, 0, 1);
				break;

			case 1:
                Shotvecdir = new Vector3[1];
                Shotvecdir[0] = new Vector3(0, 0, 1);
				break;

			case 2:
                Shotvecdir = new Vector3[2];
				if(bl_call)
				{
                    Shotvecdir[0] = new Vector3(-0.15f, 0, 0.9f);
                    Shotvecdir[1] = new Vector3(+0.15f, 0, 0.9f);
				}
				break;

			case 3:
				if(bl_call)
				{
                    Shotvecdir = new Vector3[1];
                    Shotvecdir[0] = new Vector3(0, 0, 1);
				}
				else
				{
                    Shotvecdir = new Vector3[2];
                    // (±0.4, 0, 0.6) is about 34 degrees off forward, wider than the roughly 9.5
                    // degrees of the ±0.15 pair.
                    Shotvecdir[0] = new Vector3(-0.4f, 0, 0.6f);
                    Shotvecdir[1] = new Vector3(+0.4f, 0, 0.6f);
				}
				break;

			case 4:
                Shotvecdir = new Vector3[2];
				if(bl_call)
				{
                    Shotvecdir[0] = new Vector3(-0.15f, 0, 0.9f);
                    Shotvecdir[1] = new Vector3(+0.15f, 0, 0.9f);
				}
				else
				{
                    Shotvecdir[0] = new Vector3(-0.4f, 0, 0.6f);
                    Shotvecdir[1] = new Vector3(+0.4f, 0, 0.6f);
				}
				break;
		}

		for(int i = 1; i <= Shotvecdir.Length; i++)
		{
            Quaternion rotation = Quaternion.LookRotation(Shotvecdir[(i - 1)]);
			// instantiate를 시켜주기 전에 이쪽을 바꿔줌.
			m_InstanceBullet = Global.PrefabMgr.EnemySpawn(m_oldInstaBullet.transform);
			// 공통사항 부분.
			VisualChange();
			// Single shots always leave from m_MuzzlePoint. Pairs use the inner muzzles in the
			// first phase and outer muzzles 2 and 3 in the second.
			if(Shotvecdir.Length == 1)
			{
                m_InstanceBullet.transform.position = new Vector3(m_MuzzlePoint.position.x, 0, m_MuzzlePoint.position.z);
                m_InstanceBullet.transform.rotation = rotation;
			}
			else
			{
				if(bl_call)
				{
                    m_InstanceBullet.transform.position = new Vector3(m_MuzzlePoints[(i - 1)].position.x, 0, m_MuzzlePoints[(i - 1)].position.z);
                    m_InstanceBullet.transform.rotation = rotation;
				}
				else
				{
                    m_InstanceBullet.transform.position = new Vector3(m_MuzzlePoints[(i + 1)].position.x, 0, m_MuzzlePoints[(i + 1)].position.z);
                    m_InstanceBullet.transform.rotation = rotation;
				}
			}

            PlayerSubBullet script = m_InstanceBullet.GetComponent<PlayerSubBullet>();
            script.forwardVec = Shotvecdir[(i - 1)];
            script.m_Count = m_shotCount;
            script.attackDamage = m_shotDamage;
            script.attackRange = m_colliderSize;
            script.effectType = m_shotType;
		}

		// Counts 3 and 4 get a second phase m_ChargingRange seconds later, 0.5 by default, with
		// the field used here as a delay. Any other count keeps bl_call true.
		if(m_ShotCount == 3 || m_ShotCount == 4)
		{
			if(bl_call)
			{
				Invoke("ShieldLauncher", m_ChargingRange);
				bl_call = false;
			}
			else
			{
				bl_call=true;
			}
		}
		else
			bl_call=true;

	}

    void SetWeaponState(Weapon.WEAPON_STATE state)
    {
        m_CurWeaponState = state;
    }
}
