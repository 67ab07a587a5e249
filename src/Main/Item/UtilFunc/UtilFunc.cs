/*
 * Gathers stateless helpers that the game calls directly: flat-plane angle math, depth-first child
 * lookup under named UI roots, camera-visibility tests, hex and number formatting, message
 * filtering, plane and parts group mapping, and boss hit and HP-bar handling. The class holds no
 * fields. Methods that need game state read it from Global.Player, Global.GameData,
 * Global.PrefabMgr and SetupDataInfo at call time. The GetChild_At helpers build on GetChild's
 * recursion, ContainsCamera builds on CameraBounds and CameraOffset_Z, and AddPartsEffect sends
 * both wing sides through SpawnPartsEffect.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;


//---------------------------------------------------------------------------------------- 
public class	UtilFunc {
	//	지금 워프해도 되는가
	public	bool	IsWarpRestTime() { return false; }
	
	//-------------------------------------------------------------------------------------------------
	//	앵글 관련
	public	float	ConstAngle( Vector3 from , Vector3 to  )
	{
		// The direction is flattened to the XZ plane before normalizing, so height differences
		// never affect the angle; if the two points coincide in XZ, Normalize leaves a zero vector
		// and the method returns -90.
		Vector3 fdir = to - from;
		fdir.y = 0.0f;
		fdir.Normalize();
		
		// run is the cosine between -fdir and +Z, so Acos gives 0 when the target lies straight
		// toward -Z and 180 when it lies toward +Z.
		float run = Vector3.Dot( new Vector3(0.0f, 0.0f, 1.0f), -fdir);
		// The y of this cross product equals -fdir.x, which serves as the left/right side test
		// below.
		Vector3 cros = Vector3.Cross( fdir, new Vector3 (0.0f, 0.0f, 1.0f));
	
		float radangle = Mathf.Acos(run);
		// Radians to degrees. Example: if to lies at +X from from, fdir = (1,0,0), run = 0, the
		// angle is 90 and cros.y = -1, so the result is -90; a target toward -X gives +90.
		float oredangle = radangle *  57.2957814f;		
		// The <= also catches cros.y = 0, so a target straight toward +Z returns -180 rather than
		// 180.
		if(cros.y <= 0)
			oredangle = -oredangle;
			
		return oredangle;
	}		

	//	첨 게임오브젝트를 기준으로 원하는 프리팹을 얻어오는 함수.
	public GameObject GetChild ( GameObject dstObject , string childName )
	{
		if(dstObject == null)
		{
			return null;			
		}
		
		// The search is depth-first and pre-order: the object itself is tested before its
		// children, and children are visited in index order, so the first match in that order wins
		// when names repeat.
		if(dstObject.name == childName)
		{
			return dstObject;
		}
		
		// A null from one subtree only means that branch had no match; the loop then tries the
		// next sibling, and null is returned only after every descendant has been checked.
		for(int i = 0 ; i < dstObject.transform.GetChildCount() ; i ++)
		{
			Transform t = dstObject.transform.GetChild(i);
			GameObject returnobject = GetChild( t.gameObject , childName );
			if( null != returnobject )
				return returnobject;
		}
		
		return null ;
	}
	
	public GameObject GetChild_AtLobby (string childName)
	{
		// GameObject.Find only sees active objects, so these lookups return null while the named
		// root is inactive; the root itself can also match childName.
		GameObject parent = GameObject.Find("LobbyPanel");
		if(null == parent)		return null;
		
		return GetChild( parent , childName );
	}
	
	public GameObject GetChild_AtLogin (string childName)
	{
		GameObject parent = GameObject.Find("Panel");
		if(null == parent)		return null;
		return GetChild( parent , childName );
	}
	
	public GameObject GetChild_AtMainGame (string childName)
	{
		GameObject parent = GameObject.Find("MainUICamera");
		if(null == parent)		return null;
		return GetChild( parent , childName );
	}	
	
	public bool OutOfBound(Bounds bounds, Vector3 checkPos)
	{

		// Only X and Z are tested, so a point above or below the box still counts as inside; a
		// coordinate lying exactly on min or max is inside.
		if ( checkPos.x > bounds.max.x || checkPos.x < bounds.min.x ) 
			return true;
		if ( checkPos.z > bounds.max.z || checkPos.z < bounds.min.z ) 
			return true;
		return false;
	}

	/// <summary>
	/// Subtracting 540 puts the bottom edge of CameraBounds 540 units below the main camera's Z, so
	/// with a height of 1080 the rectangle is centered on the camera along Z.
	/// </summary>
	public	float	CameraOffset_Z { get { return Camera.mainCamera.transform.position.z - 540.0f ; } }
	/// <summary>
	/// The Rect's y axis stands for world Z. Its x always spans -360 to 360, whatever the camera's
	/// X.
	/// </summary>
	public	Rect	CameraBounds   { get { return new Rect(-360, CameraOffset_Z, 720, 1080);        } }
	
	public	bool	ContainsCamera(Vector3 pos, float radius)
	{
		Rect	Bounds	= CameraBounds;
		
		// Each test rejects only when the radius-padded edge clears the rectangle, so a position
		// passes while any part of its padded box overlaps. Example: camera Z 1000 gives yMax
		// 1540; pos.z 1560 with radius 30 gives 1530, which is not above 1540, so it passes.
		if ( pos.z - radius > Bounds.yMax  		) 	return false;
		if ( pos.z + radius < Bounds.yMin  		) 	return false;
		if ( pos.x - radius > Bounds.xMax  		) 	return false;
		if ( pos.x + radius < Bounds.xMin  		) 	return false;
		return true;
	}
	
	//---------------------------------------------------------------------------------------- 
	//	문자열 인코딩.
	public string StringToHex(string asciiString)
	{
		string hex = string.Empty;
		foreach (char c in asciiString)
		{
			// Each char goes through its decimal string and back to an unsigned value, then {0:x2}
			// writes at least two lowercase hex digits, e.g. 'A' (65) becomes "41". HexToString
			// reads fixed pairs, so it restores only strings whose chars are all below 0x100.
			int tmp =(int) c;
			hex += string.Format ( "{0:x2}", System.Convert.ToUInt32 ( tmp.ToString() ) );
		}
		return hex;
	}

	public string HexToString(string HexValue)
	{
		string StrValue = string.Empty;
		// Two hex digits are consumed per loop, so "4142" yields "AB". An empty string returns
		// empty, and a single leftover digit makes Substring throw.
		while (HexValue.Length > 0)
		{
			StrValue += System.Convert.ToChar(System.Convert.ToUInt32(HexValue.Substring(0, 2), 16)).ToString();
			HexValue = HexValue.Substring(2, HexValue.Length - 2);     
		}
		return StrValue;
	}
	//---------------------------------------------------------------------------------------- 
	//	숫자에 콤마 붙이기

	public	string	AddComaString(int value)
	{
		// The #,##0 pattern groups thousands with the current culture's separator and always
		// prints at least one digit, e.g. 1234567 becomes 1,234,567 and 0 becomes 0.
		return string.Format("{0:#,##0}", value);
	}
	public	string	AddComaString(long value)
	{
		return string.Format("{0:#,##0}", value);
	}
	public	string	AddComaString(float value)
	{
		// Up to two decimals are kept and trailing zeros are dropped, e.g. 1234.5 gives 1,234.5
		// and 3.0 gives 3.
		return string.Format("{0:#,##0.##}", value);
	}
	//---------------------------------------------------------------------------------------- 
	//	문자열 제한자
	public	string	GetShortString( string dst , int num )
	{
		// Strings no longer than num come back unchanged. Longer ones keep their first num chars
		// plus an ellipsis, e.g. ("Hello", 3) gives "Hel...", so the result can be three chars
		// longer than num.
		if(dst.Length <= num)
			return dst;
		string	ret = string.Empty;
		for( int i = 0 ; i < num ; i ++)
		{
			ret += dst[i];
		}
		ret += "...";
		return ret;
	}	
	
	//-------------------------------
	public	string	GetSNSString(string ori, string friendname)
	{
		// Replace swaps every occurrence and is case-sensitive, so only the exact [MyName] and
		// [FriendName] tokens change.
		string  buf  = ori.Replace("[MyName]",  Global.Player.UserName);
		        buf  = buf.Replace("[FriendName]", friendname);

		return	buf;
	}
	
	//---------------------------------------------------------------------------------------- 
	//	친구 감별관련
	public	bool	IsMsgBlock(string friend_id)
	{
		// Either source can block. The manager's block list is checked first; otherwise the
		// friend's ScoreData decides through its SendMgs flag.
		if(KakaoManager.Instance.IsMsgBlock(friend_id))
		{
			return true;
		}
		ScoreData	scoreInfo	= Global.Player.GetScoreData(friend_id);
		if(scoreInfo.SendMgs == false)
		{
			return true;
		}
		return	false;
	}
	
	public	bool	IsUndefinedMsgType(eMessageType type)
	{
		// Returns false only for the message types listed below; any other value falls to default
		// and counts as undefined.
		switch(type)
		{
		case	eMessageType.REQ_ASK:
		case	eMessageType.REP_ASK:
		case	eMessageType.REQ_INVITE:
		case	eMessageType.REP_INVITE:
		case	eMessageType.REQ_REQUEST:
		case	eMessageType.REP_REQUEST_YES:
		case	eMessageType.REP_REQUEST_NO:
		case	eMessageType.REQ_SEND_GIFT:
		case	eMessageType.REP_SEND_GIFT_ASK:
		case	eMessageType.REP_SEND_GIFT_NO:
		case	eMessageType.REQ_BUY_BACK:
		case	eMessageType.REP_BUY_BACK_ASK:
		case	eMessageType.REP_BUY_BACK_NO:
		case	eMessageType.REP_PUSH_DEFAULT:
		case	eMessageType.REP_PUSH_MGS:
		case	eMessageType.INF_VERSION:
			return	false;
		default:
			return	true;
		}
	}
	
	//------------------------------------------------------------------------------------------------------
	// 각종 데이터 테이블 자료를 활용하는 함수들이 여기있을것.
	
	//	플레이어 그룹 체크
	//	- Qf_Type.xml 에서 얻어옴.
	public	MAIN_PLANE_GROUP		GetPlayerGroup(MAIN_PLANE_TYPE _type)
	{
		// Each numbered variant maps to its family. DarkSoul1 and HolyAvenger1 share Special, and
		// any type not listed returns None.
		switch(_type)
		{
		case MAIN_PLANE_TYPE.Angel1:
		case MAIN_PLANE_TYPE.Angel2:
		case MAIN_PLANE_TYPE.Angel3:
		case MAIN_PLANE_TYPE.Angel4:
		case MAIN_PLANE_TYPE.Angel5:
			return MAIN_PLANE_GROUP.Angel;
		case MAIN_PLANE_TYPE.Claymore1:
		case MAIN_PLANE_TYPE.Claymore2:
		case MAIN_PLANE_TYPE.Claymore3:
		case MAIN_PLANE_TYPE.Claymore4:
		case MAIN_PLANE_TYPE.Claymore5:
			return	MAIN_PLANE_GROUP.Claymore;
		case MAIN_PLANE_TYPE.Ghost1:
		case MAIN_PLANE_TYPE.Ghost2:
		case MAIN_PLANE_TYPE.Ghost3:
		case MAIN_PLANE_TYPE.Ghost4:
			return MAIN_PLANE_GROUP.Ghost;
		case MAIN_PLANE_TYPE.Huntress1:
		case MAIN_PLANE_TYPE.Huntress2:
		case MAIN_PLANE_TYPE.Huntress3:
		case MAIN_PLANE_TYPE.Huntress4:
			return MAIN_PLANE_GROUP.Huntress;
		case MAIN_PLANE_TYPE.Saver1:
		case MAIN_PLANE_TYPE.Saver2:
		case MAIN_PLANE_TYPE.Saver3:
		case MAIN_PLANE_TYPE.Saver4:
		case MAIN_PLANE_TYPE.Saver5:
			return MAIN_PLANE_GROUP.Saver;
		case MAIN_PLANE_TYPE.Shooter1:
		case MAIN_PLANE_TYPE.Shooter2:
		case MAIN_PLANE_TYPE.Shooter3:
		case MAIN_PLANE_TYPE.Shooter4:
			return MAIN_PLANE_GROUP.Shooter;
		case MAIN_PLANE_TYPE.SilverHawk1:
		case MAIN_PLANE_TYPE.SilverHawk2:
		case MAIN_PLANE_TYPE.SilverHawk3:
		case MAIN_PLANE_TYPE.SilverHawk4:
		case MAIN_PLANE_TYPE.SilverHawk5:
			return MAIN_PLANE_GROUP.SilverHawk;
		case MAIN_PLANE_TYPE.SkyWing1:
		case MAIN_PLANE_TYPE.SkyWing2:
		case MAIN_PLANE_TYPE.SkyWing3:
		case MAIN_PLANE_TYPE.SkyWing4:
		case MAIN_PLANE_TYPE.SkyWing5:
			return MAIN_PLANE_GROUP.SkyWing;
		case MAIN_PLANE_TYPE.TopGun1:
		case MAIN_PLANE_TYPE.TopGun2:
		case MAIN_PLANE_TYPE.TopGun3:
		case MAIN_PLANE_TYPE.TopGun4:
			return MAIN_PLANE_GROUP.Topgun;
		case MAIN_PLANE_TYPE.Volcano1:
		case MAIN_PLANE_TYPE.Volcano2:
		case MAIN_PLANE_TYPE.Volcano3:
		case MAIN_PLANE_TYPE.Volcano4:
			return MAIN_PLANE_GROUP.Volcano;
		case MAIN_PLANE_TYPE.DarkSoul1:
		case MAIN_PLANE_TYPE.HolyAvenger1:
			return MAIN_PLANE_GROUP.Special;
		default:
			return MAIN_PLANE_GROUP.None;
		}
	}
	
	//	파츠 그룹 체크
	//	- Qf_Type.xml 에서 얻어옴.
	public	MAIN_PLANE_GROUP		GetPartsBaseGroup(int planeBaseGroup)
	{
		// Integer division drops the last two digits. For example, 1203 gives 12 and maps to
		// Claymore, while 999 gives 9; anything outside 10 to 16 returns None.
		switch(planeBaseGroup / 100)
		{//100단위가 그룹
		case 10:
			return MAIN_PLANE_GROUP.Saver;
		case 11:
			return MAIN_PLANE_GROUP.SkyWing;
		case 12:
			return MAIN_PLANE_GROUP.Claymore;
		case 13:
			return MAIN_PLANE_GROUP.SilverHawk;
		case 14:
			return MAIN_PLANE_GROUP.Angel;
		case 15:
			return MAIN_PLANE_GROUP.Ghost;
		case 16:
			return MAIN_PLANE_GROUP.Special;
		}
		
		return MAIN_PLANE_GROUP.None;
	}
	
	//------------------------------------------------------------------------------------------------------
	// 레이져계열 무기의 Hit위치를 다르게 출력해야 될때.
	public Vector3 GetHitPositionCheckLaserTypeBullet(DamageInfo.DamageResult damageResult, GameObject myObject, bool isBoss = false)
	{
		// Either laser component on the attacker switches to a position built from the target's
		// own transform instead of the reported hit point.
		PlayerLaserMainBullet	p = damageResult.attacker.GetComponent<PlayerLaserMainBullet>();
		LaserPlayerSubBullet	s = damageResult.attacker.GetComponent<LaserPlayerSubBullet>();
		if(p != null || s != null)
		{
			float	gapX = 0.0f;
			float	gapY = 0.0f;
			if(isBoss == true)
			{
				// Against a boss, the marker keeps the reported hit X and moves a further 30 down
				// Z. The main laser then resets gapX, so it always centers on the target's X.
				gapX = damageResult.hitPosition.x - myObject.transform.position.x;
				gapY = -30.0f;
			}
			if(p != null)
			{
				gapX = 0.0f;
			}
			// Example: a boss at x 100, z 500 is hit at x 130. A sub bullet gives (130, 10, 420)
			// and a main bullet gives (100, 10, 420); non-boss targets give (x, 10, z - 50).
			return new Vector3(myObject.transform.position.x + gapX , 10 , myObject.transform.position.z - 50 + gapY);
		}
		else
		{
			// Non-laser hits keep the reported X and Z, placed at height 5.
			return new Vector3(damageResult.hitPosition.x , 5 , damageResult.hitPosition.z);
		}
	}
	//	보스와 보스파츠가 데미지를 받을때 HPBar을 갱신해주는 처리를 넣어달라한다.
	public	void	ReceiveDamageBossHPBar(int damage, GameObject obj)
	{
		// Objects without DamageInfo are ignored entirely, and Unkillable suppresses both HP-bar
		// updates below.
		DamageInfo	dinfo	= obj.GetComponent<DamageInfo>();
		if(dinfo == null)		return;
		
		BossAttackBehavior	bossAtk	= obj.GetComponent<BossAttackBehavior>();
		if(bossAtk != null)
		{
			if(bossAtk.bossHpBar != null)
			{//	BossAttackBehavior이 있으면 DefaultBoss()의 ReceiveDamage()을 호출.
				if(dinfo.Unkillable == false)
				{
					bossAtk.bossHpBar.ReceiveDamage(damage, true);
				}
			}
		}
		// This is checked independently of the boss branch, so an object carrying both components
		// updates both bars for one hit.
		BossPartBehavior	bossPart	= obj.GetComponent<BossPartBehavior>();
		if(bossPart != null)
		{//	BossPartBehavior가 있으면 ReceiveDamageHPBar()을 호출.
			if(dinfo.Unkillable == false)
			{
				bossPart.ReceiveDamageHPBar(damage);
			}
		}
	}
//	워프존에서 더이상 등장하지 않는 보스 '자한'과 '루인'을 위해 Behavior을 뒤져야 보스를 체크할 수 있게 됬다.
	public	bool	IsHellModeBoss(GameObject bossObject)
	{
		// Only the presence of BossHeavyGunnerBehavior counts; every other boss returns false.
		if(bossObject.GetComponent<BossHeavyGunnerBehavior>() != null)
		{
			return	true;
		}
		return	false;
	}
	
	public	int		GetBestWarpStage()
	{
		int	best_Stage	= 0;
		// The boss is looked up by the best warp's useCoupon value; when nothing matches, the
		// result stays 0.
		QDataBossApper	bossData	= Global.GameData.FindBossAppearData(Global.Player.m_BestWarpInfo.useCoupon.GetSafty());
		if(bossData != null)
		{
			int		stagePlus	= 0;
			if(SetupDataInfo.Get.i_ModeLevel == 1)
			{
				// On mode level 1, each remaining coupon past the first adds 20 stages. Example:
				// Stage 5 with remainCoupon 3 gives (3 - 1) * 20 + 5 = 45; other mode levels
				// return Stage alone.
				stagePlus	= (Global.Player.m_BestWarpInfo.remainCoupon.GetSafty() - 1) * 20;
			}
			
			return	best_Stage	= stagePlus + bossData.Stage;
		}
		return best_Stage;
	}
	
	public void AddPartsEffect(GameObject PlayerShip)
	{
		if(PlayerShip == null)	return;
		
		MainShipInfo	info;
		// In the main game scene the ship currently in play is used; any other scene uses the
		// player's main ship info.
		if(Application.loadedLevelName	==	"MainGameScene")
		{
			info	= Global.Player.GameInfo.CurrentMainShip;
		}
		else
		{
			info	= Global.Player.mainShipInfo;
		}
		// Both sides go through SpawnPartsEffect, which skips a side whose resource is Null.
		SpawnPartsEffect(PlayerShip, info.LeftPartsEffectResource(),		true);
		SpawnPartsEffect(PlayerShip, info.RightPartsEffectResource(),	false);
	}
	
	private	void	SpawnPartsEffect(GameObject target, PARTS_EFFECT_RESOURCE resourceName, bool isLeft)
	{
		if(null == target || resourceName == PARTS_EFFECT_RESOURCE.Null)
		{
			return;
		}
		
		GameObject	returnObject;
		GameObject loadEffect = null;		
		// Only the two rare effects have prefabs. Any other non-Null resource leaves loadEffect
		// null and logs an error without spawning anything.
		switch(resourceName)
		{
		case PARTS_EFFECT_RESOURCE.Parts_Rare_effect_Blue:
			loadEffect	= Global.PrefabMgr.preloader.particle_Resource_HighRare_Blue;
			break;
		case PARTS_EFFECT_RESOURCE.Parts_Rare_effect_Orange:
			loadEffect	= Global.PrefabMgr.preloader.particle_Resource_HighRare_Orange;
			break;
		}
		
		if(null == loadEffect)
		{
			Debug.LogError("PARTS_EFFECT_RESOURCE Dosen't Exist Effect");
			return;
		}
		
		// Effects sit 80 units to each side of the ship at height 0: left gets -80, right gets
		// +80.
		int	dist = 80;
		if(isLeft)
			dist *= -1;			
				
		returnObject = Global.PrefabMgr.EnemySpawn(loadEffect.transform);
		Vector3	pos		= target.transform.position;
		returnObject.transform.position	= new Vector3(pos.x + dist, 0, pos.z);
		// Parenting after positioning keeps the world position just set, and the effect then
		// follows the ship.
		returnObject.transform.parent		= target.transform;
	}
	
	public void SetPartsNameEffectStyle(UILabel uiLabel, QDataPartsAbility parts)
	{
		uiLabel.text	= parts.ScriptName;
		// The else branch clears the outline, so a label reused after showing a unique part does
		// not keep the old style.
		if(parts.GetPartsGrade() == PARTS_GRADE.Unique)
		{
			uiLabel.effectStyle	= UILabel.Effect.Outline;
			uiLabel.effectColor	= Global.EffectColor_PartsUnique;
		}
		else
		{
			uiLabel.effectStyle	= UILabel.Effect.None;
		}
	}
}
