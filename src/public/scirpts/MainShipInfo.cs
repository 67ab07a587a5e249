/*
 * Holds one main ship's state: its index and id, lock and buy flags, favorite slot, bullet,
 * ability and bomb upgrade records, and the parts installed in its slots. Derived properties
 * combine the three upgrade records with the plane-ability table entry for id. The parts helpers
 * treat slot 0 as left and slot 1 as right, and search installed parts by effect while skipping
 * unsupported ones.
 */
using UnityEngine;
using System.Collections;

public class MainShipInfo
{
	public MainShipInfo()
	{	
		arSetParts		= new ArrayList();
	}

	/// <summary>
	/// Copies the three upgrade records through their own copy constructors, but the new parts list
	/// holds the same PartsAbilityInfo objects as the source. IsBuy and nIndex are not copied and
	/// keep false and -1.
	/// </summary>
	public MainShipInfo( MainShipInfo lMainShipInfo )
	{
		Idx				= lMainShipInfo.Idx;

		Id				= lMainShipInfo.Id;

		IsLocked		= lMainShipInfo.IsLocked;
	
		aeBullet		= new WeaponInfo(lMainShipInfo.aeBullet);
		
		aeAbility		= new AbilityInfo(lMainShipInfo.aeAbility);
		
		aeBomb			= new BombInfo( lMainShipInfo.aeBomb );
	
		arSetParts		= new ArrayList( lMainShipInfo.arSetParts );

		Favorite		= lMainShipInfo.Favorite;
	}
	
	public int Idx
	{
		get{return this.idx;}
		
		set{this.idx = value;}
	}
	
	public int Id
	{
		get{return this.id;}
		
		set{this.id = value;}
	}
	
	public bool IsLocked
	{
		get{return this.isLocked;}
		
		set{this.isLocked = value;}
	}
	
	public bool IsBuy
	{
		get{return this.isBuy;}
		
		set{this.isBuy = value;}
	}
	
	public QDataPlaneAbility FindPlaneAbilityData
	{
		// Queries the data manager on every read, so IsMainStepUp can perform up to two lookups.
		get {return GaldeVioDataMgr.Get.FindPlaneAbilityData( this.id );}
	}
	
	// 즐겨찾기 자리 (-1 : 없음)
	public int Favorite
	{
		get{return this.favorite;}
		
		set{this.favorite = value;}
	}
	
	public bool IsMaxLevel
	{
		get { return aeBullet.IsMaxUpgrade && aeAbility.IsMaxUpgrade && aeBomb.IsMaxUpgrade; }
	}
	
	public bool IsMainStepUp
	{
		// True only at max level with at least one of the first two step-up types set. For
		// example, a max-level ship with types None and any other value gives true.
		get { return IsMaxLevel && ( FindPlaneAbilityData.StepUPType[0] != STEPUP_TYPE.None || FindPlaneAbilityData.StepUPType[1] != STEPUP_TYPE.None ); }
	}
	
	public bool bEnabled
	{
		// Requires all three level-1 support flags, whereas bComplete below needs just one level-2
		// flag.
		get { return aeBullet.bSupportLv1 && aeAbility.bShieldSupportLv1 && aeBomb.bSupportLv1; }	
	}
	
	public bool bComplete
	{
		get { return aeBullet.bSupportLv2 || aeAbility.bShieldSupportLv2 || aeBomb.bSupportLv2; }
	}
	
	public PartsAbilityInfo[] arSetList
	{
		// Copies the slots into a new typed array; an element of any other type makes ToArray
		// throw.
		get { return (PartsAbilityInfo[])this.arSetParts.ToArray(typeof( PartsAbilityInfo)); }
	}
	
	PARTS_EFFECT_RESOURCE _GetPartsEffectResource( int index )
	{
		PartsAbilityInfo aPartsInfo = (PartsAbilityInfo)this.arSetParts[index];
		// A part marked Unsupported reports None even though it still occupies its slot.
		if( aPartsInfo.Unsupported == true )
		{
			return PARTS_EFFECT_RESOURCE.None;
		}
		
		PARTS_EFFECT_RESOURCE PartsEffectResource = aPartsInfo.partsData.EffectResource;
		
		return PartsEffectResource;
	}
	
	public PARTS_EFFECT_RESOURCE LeftPartsEffectResource()
	{
		if( this.arSetParts.Count == 0 )
		{
			return PARTS_EFFECT_RESOURCE.None;
		}
		
		return _GetPartsEffectResource( 0 );
	}
	
	public PARTS_EFFECT_RESOURCE RightPartsEffectResource()
	{
		// Needs at least two installed parts, since the right part lives in slot 1.
		if( this.arSetParts.Count < 2 )
		{
			return PARTS_EFFECT_RESOURCE.None;
		}
		
		return _GetPartsEffectResource( 1 );
	}
	
	public int InstalledPartsCount()
	{
		return this.arSetParts.Count;
	}
	
	PartsAbilityInfo _FindInstalledParts( PARTS_EFFECT partsEffect )
	{
		// Returns the first supported match in slot order, so if two parts share the effect the
		// lower slot wins.
		foreach( PartsAbilityInfo aPartsInfo in this.arSetParts )
		{
			if( aPartsInfo.Unsupported == false && aPartsInfo.partsData.PartsEffect == partsEffect )
			{
				return aPartsInfo;
			}
		}
		
		return null;
	}
	
	public bool HasInstalledDarkSoulMainShotParts()
	{
		return _FindInstalledParts( PARTS_EFFECT.MainShotChangeTo_DarkSoul ) != null;
	}
	
	// 다크소울 메인샷 파츠의 데미지 감소율
	public int DarkSoulMainShotPartsDebuffValue()
	{
		PartsAbilityInfo aPartsInfo = _FindInstalledParts( PARTS_EFFECT.MainShotChangeTo_DarkSoul );
		if( aPartsInfo == null )
		{
			return 0;
		}
		
		return aPartsInfo.partsData.PartsEffectValue1;
	}
	
	public bool HasInstalledSuperShotParts()
	{
		return _FindInstalledParts( PARTS_EFFECT.MainShotChangeTo_SuperShot ) != null;
	}
	
	// 추가 샷을 헌트리스로 바꾸는 파츠 : 바뀔 샷의 PlaneID (없으면 0)
	public int HasInstalledAddShotChangeTo_HuntressParts()
	{
		PartsAbilityInfo aPartsInfo = _FindInstalledParts( PARTS_EFFECT.AddShotChangeTo_Huntress );
		if( aPartsInfo == null )
		{
			return 0;
		}
		
		return aPartsInfo.partsData.PartsEffectValue1;
	}
	
	public void SetInstalledParts( int index, PartsAbilityInfo aParts )
	{
		// An index at or past Count appends instead. With one part installed, index 3 lands in
		// slot 1; a smaller index replaces that slot's part in place.
		if ( this.arSetParts.Count <= index )
		{
			int nResult = this.arSetParts.Add( aParts );
		}
		else
		{
			this.arSetParts.RemoveAt( index );
			this.arSetParts.Insert( index, aParts );
			
		}
	}
	
	private int idx;
	
	private int id;
	
	private bool isLocked;
	
	private bool isBuy;
	
	private int favorite = -1;
	
	public WeaponInfo aeBullet;
	
	public AbilityInfo aeAbility;
	
	public BombInfo aeBomb;
	
	/// <summary>
	/// Starts at -1 and is not set by either constructor.
	/// </summary>
	public int nIndex = -1;
	
	public ArrayList arSetParts;
}
