/*
 * Turns rows of game data tables into plain data objects, one class per table: shop goods and
 * items, achievements, message and UI text, gift boxes, friends, billing products, missions, help
 * tips, stage scaling, player ranks, rewards, server links, event reward types, boss HP line
 * counts and equipment parts. Every class follows the same path: a caller holding a data table and
 * one row passes both to the static Create, which builds a new instance and copies each field from
 * the column whose name it passes to GetDataByInt, GetDataByString or GetDataByFloat. Text columns
 * that name enum members go through System.Enum.Parse, which is case-sensitive in this overload
 * and throws on text it cannot read as a member, so one bad cell makes Create throw instead of
 * returning a partly filled object. The objects share no state and need no call order beyond
 * Create, and only QDataPartsAbility adds methods that map its raw integer codes to enums.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// One shop product row: what is sold, how it is priced (m_PriceType, m_Price and the bulk prices
/// in m_SaleTotalCount) and how it is shown. Unlike the other row classes in this file it carries
/// no System.Serializable attribute, so Unity will not serialize it when it sits in a field of a
/// serialized object.
/// </summary>
public class QDataStore
{
	public int m_StoreID;
	public string m_GoodsName;
	public STORE_UITYPE m_UIType;
	public STOREITEM_ITEMGROUP m_ItemGroup;
	public int m_StoreItemID;
	public BUY_TYPE	m_PriceType;
	public int m_Price;

	public STORE_RETURN_TYPE m_ReturnType;
	public int m_BaseQuantity;
	public string m_Bonus;
	public int m_TotalCount;
	/// <summary>
	/// Holds true only when the cell text is exactly "YES"; see the comparison in Create.
	/// </summary>
	public bool m_OverlapBuyAvailable;
	public string m_Resource_Icon;
	/// <summary>
	/// Index order follows the column suffix: [0] TotalCount_5, [1] TotalCount_10, [2]
	/// TotalCount_20, [3] TotalCount_30, [4] TotalCount_50, so the value for 20 sits at index 2.
	/// The array is allocated with length 5 when the object is built, and Create writes into it in
	/// place.
	/// </summary>
	public int []m_SaleTotalCount = new int[5];	// 5, 10, 20, 30, 50 개 인 경우... 할인된 가격
	public int BuyType;		// 판매되는 곳 (Define.BuyMenu)
	public int BuyTerms;	// 기간제 아이템의 기간 (1 보다 크면 기간제)

	/// <summary>
	/// Builds one product from one row by reading each column by name. The four enum fields
	/// m_UIType, m_ItemGroup, m_PriceType and m_ReturnType are parsed with System.Enum.Parse, so a
	/// cell that is not a member name or number throws and aborts the whole row. Integer and string
	/// cells are stored exactly as the table accessors return them, with no range or empty check.
	/// </summary>
	public static QDataStore Create( GaldeVioDataTable dataTable, ArrayList arrayData )
	{
		QDataStore pData = new QDataStore();

		pData.m_StoreID	= dataTable.GetDataByInt( arrayData, "StoreID" );
		pData.m_GoodsName	= dataTable.GetDataByString( arrayData, "GoodsName" );
		pData.m_UIType	= ( STORE_UITYPE )System.Enum.Parse( typeof( STORE_UITYPE ), dataTable.GetDataByString( arrayData, "UIType" ) );
		pData.m_ItemGroup	= ( STOREITEM_ITEMGROUP )System.Enum.Parse( typeof( STOREITEM_ITEMGROUP ), dataTable.GetDataByString( arrayData, "ItemGroup" ) );
		pData.m_StoreItemID	= dataTable.GetDataByInt( arrayData, "StoreItemID" );
		pData.m_PriceType	= (BUY_TYPE)System.Enum.Parse( typeof( BUY_TYPE ), dataTable.GetDataByString( arrayData, "PriceType" ) );

		pData.m_Price	= dataTable.GetDataByInt( arrayData, "Price" );
		pData.m_ReturnType	= ( STORE_RETURN_TYPE )System.Enum.Parse( typeof( STORE_RETURN_TYPE ), dataTable.GetDataByString( arrayData, "ReturnType" ) );
		pData.m_BaseQuantity	= dataTable.GetDataByInt( arrayData, "BaseQuantity" );
		pData.m_Bonus	= dataTable.GetDataByString( arrayData, "Bonus" );
		pData.m_TotalCount	= dataTable.GetDataByInt( arrayData, "TotalCount" );
		// The comparison is exact and case-sensitive: "YES" gives true, while "yes", "Y", "TRUE"
		// or an empty cell all give false, so anything unexpected leaves the flag off.
		pData.m_OverlapBuyAvailable = ( dataTable.GetDataByString( arrayData, "OverlapBuyAvailable" ) == "YES" ) ? true : false;
		// The column is named Icon_Resource while the field is m_Resource_Icon, so a rename on
		// either side must keep this string in step with the table.
		pData.m_Resource_Icon	= dataTable.GetDataByString( arrayData, "Icon_Resource" );

		// The five bulk columns are written to indexes 0 through 4; adding a sixth tier needs both
		// a longer array in the field initializer and a new line here, or the write throws
		// IndexOutOfRangeException.
		pData.m_SaleTotalCount[0]	= dataTable.GetDataByInt( arrayData, "TotalCount_5" );
		pData.m_SaleTotalCount[1]	= dataTable.GetDataByInt( arrayData, "TotalCount_10" );
		pData.m_SaleTotalCount[2]	= dataTable.GetDataByInt( arrayData, "TotalCount_20" );
		pData.m_SaleTotalCount[3]	= dataTable.GetDataByInt( arrayData, "TotalCount_30" );
		pData.m_SaleTotalCount[4]	= dataTable.GetDataByInt( arrayData, "TotalCount_50" );

		// BuyType and BuyTerms stay raw integers rather than enums, so any number the table holds
		// is accepted without validation.
		pData.BuyType	= dataTable.GetDataByInt( arrayData, "BuyType" );
		pData.BuyTerms	= dataTable.GetDataByInt( arrayData, "BuyTerms" );

		return pData;
	}
}

/// <summary>
/// Item behaviour row: use type, damage, a value with its value type, a cooldown, a return type and
/// description texts. Create parses UseType, ValueType and ReturnType with System.Enum.Parse, and a
/// failure in any one of the three throws, so no item is returned; the other cells are copied
/// unchanged.
/// </summary>
[System.Serializable]
public class QDataStoreItem
{
	public int ItemID;
	public string ItemName;
	public STOREITEM_USETYPE UseType;
	public int Damage;
	public STOREITEM_VALUETYPE ValueType;
	public int Value;

	public int Cooltime;
	public STORE_RETURN_TYPE ReturnType;
	public string ScriptDetail;
	public string OutStoreScript;		// OutStore에서 아이템 구매 후 자동으로 사용되도록 하기 위해 사용. 

	public static QDataStoreItem Create( GaldeVioDataTable dataTable, ArrayList arrayData )
	{
		QDataStoreItem pData = new QDataStoreItem();

		pData.ItemID = dataTable.GetDataByInt( arrayData, "ItemID" );
		pData.ItemName = dataTable.GetDataByString( arrayData, "ItemName" );
		pData.UseType = ( STOREITEM_USETYPE )System.Enum.Parse( typeof( STOREITEM_USETYPE ), dataTable.GetDataByString( arrayData, "UseType" ) );
		pData.Damage	= dataTable.GetDataByInt( arrayData, "Damage" );
		pData.ValueType = ( STOREITEM_VALUETYPE )System.Enum.Parse( typeof( STOREITEM_VALUETYPE ), dataTable.GetDataByString( arrayData, "ValueType" ) );
		pData.Value 	= dataTable.GetDataByInt( arrayData, "Value" );

		pData.Cooltime 	= dataTable.GetDataByInt( arrayData, "Cooltime" );
		pData.ReturnType = ( STORE_RETURN_TYPE )System.Enum.Parse( typeof( STORE_RETURN_TYPE ), dataTable.GetDataByString( arrayData, "ReturnType" ) );
		pData.ScriptDetail =	dataTable.GetDataByString( arrayData, "ScriptDetail" );
		pData.OutStoreScript = dataTable.GetDataByString( arrayData, "OutStoreScript" );

		return pData;
	}
}

/// <summary>
/// Achievement row. Title_Type is the only field parsed into an enum, so its column is the one
/// whose text can make Create throw through Enum.Parse; Value and Script are copied unchanged.
/// </summary>
[System.Serializable]
public class QDataAchievement
{
	public int			AchievementID		;
	public string		Achievement_Name;
	public ACHIEVEMENT_TITLETYPE	Title_Type	;
	public int			Value	;
	public string		Script	;

	public static QDataAchievement Create( GaldeVioDataTable dataTable, ArrayList arrayData )
	{
		QDataAchievement pData = new QDataAchievement();
		
		pData.AchievementID = dataTable.GetDataByInt( arrayData, "AchievementID" );
		pData.Achievement_Name	= dataTable.GetDataByString( arrayData, "Achievement_Name" );
		pData.Title_Type	= ( ACHIEVEMENT_TITLETYPE )System.Enum.Parse( typeof( ACHIEVEMENT_TITLETYPE ), dataTable.GetDataByString( arrayData, "Title_Type" ) );
		pData.Value	= dataTable.GetDataByInt( arrayData, "Value" );
		pData.Script	= dataTable.GetDataByString( arrayData, "Script" );
		
		return pData;
	}
}

/// <summary>
/// Dialog message row with up to three choice labels. UIType is kept as a plain int rather than
/// parsed, so any number in the table is accepted.
/// </summary>
[System.Serializable]
public class QDataMessage
{
	public int		MID;
	public string	IDName;
	public int		UIType;				// MESSAGE-UI_TYPE
	public string 	Context;
	/// <summary>
	/// Fixed at three slots: Select[0] comes from Select01, Select[1] from Select02 and Select[2]
	/// from Select03, so column number n is stored at index n-1. The array exists as soon as the
	/// object does, so Create fills it without allocating.
	/// </summary>
	public string[] Select = new string[3];

	public static QDataMessage Create( GaldeVioDataTable dataTable, ArrayList arrayData )
	{
		QDataMessage pData = new QDataMessage();
		
		pData.MID	= dataTable.GetDataByInt( arrayData, "MID" );
		pData.IDName	= dataTable.GetDataByString( arrayData, "IDName" );
		pData.UIType	= dataTable.GetDataByInt( arrayData, "UIType" );
		pData.Context	= dataTable.GetDataByString( arrayData, "Context" );
		pData.Select[0]	= dataTable.GetDataByString( arrayData, "Select01" );
		pData.Select[1]	= dataTable.GetDataByString( arrayData, "Select02" );
		pData.Select[2]	= dataTable.GetDataByString( arrayData, "Select03" );
		
		return pData;
	}
}

/// <summary>
/// Same MID, IDName and Context layout as QDataMessage without the choice array; Create reads three
/// columns and parses no enums.
/// </summary>
[System.Serializable]
public class QDataSysMessage
{
	public int		MID;
	public string	IDName;
	public string	Context;	// 시스템 메시지는 다이얼로그 안에 내용만 들어가는 거라 Select 가 없음.

	public static QDataSysMessage Create( GaldeVioDataTable dataTable, ArrayList arrayData )
	{
		QDataSysMessage pData = new QDataSysMessage();
		
		pData.MID	= dataTable.GetDataByInt( arrayData, "MID" );
		pData.IDName	= dataTable.GetDataByString( arrayData, "IDName" );
		pData.Context	= dataTable.GetDataByString( arrayData, "Context" );
		
		return pData;
	}
}

/// <summary>
/// Same layout as QDataSysMessage plus a Description column; all four cells are copied unchanged.
/// </summary>
[System.Serializable]
public class QDataUIText
{
	public int		MID;
	public string	IDName;
	public string	Context;
	public string	Description;	// UIText는 주로 UI 타이틀로 사용하기때문에 Select 가 없음.

	public static QDataUIText Create( GaldeVioDataTable dataTable, ArrayList arrayData )
	{
		QDataUIText pData = new QDataUIText();
		
		pData.MID	= dataTable.GetDataByInt( arrayData, "MID" );
		pData.IDName	= dataTable.GetDataByString( arrayData, "IDName" );
		pData.Context	= dataTable.GetDataByString( arrayData, "Context" );
		pData.Description	= dataTable.GetDataByString( arrayData, "Description" );
		
		return pData;
	}
}

/// <summary>
/// Message row whose type and three value slots stay plain integers in separate fields rather than
/// an array; Create does no enum parsing.
/// </summary>
[System.Serializable]
public class QDataSNSMessage
{
	public int MessageID;
	public string MessageName;
	public int MessageType;	// 	SNSDlg_MsgType
	public string Context;
	public int ValueType0;
	public int ValueType1;
	public int ValueType2;

	public static QDataSNSMessage Create( GaldeVioDataTable dataTable, ArrayList arrayData )
	{
		QDataSNSMessage pData = new QDataSNSMessage();
		pData.MessageID = dataTable.GetDataByInt( arrayData, "MessageID" );
		pData.MessageName = dataTable.GetDataByString( arrayData, "MessageName" );
		pData.MessageType = dataTable.GetDataByInt( arrayData, "MessageType" );
		pData.Context = dataTable.GetDataByString( arrayData, "Context" );
		pData.ValueType0 = dataTable.GetDataByInt( arrayData, "ValueType0" );
		pData.ValueType1 = dataTable.GetDataByInt( arrayData, "ValueType1" );
		pData.ValueType2 = dataTable.GetDataByInt( arrayData, "ValueType2" );

		return pData;
	}
}

/// <summary>
/// Gift box row with a reward type and value and two rate and period pairs. RewardType is the only
/// enum parse here.
/// </summary>
[System.Serializable]
public class QDataGiftBox
{
	public int	GiftID;
	public string	GiftName;
	public int	Count;
	public GIFTBOX_REWARDTYPE	RewardType;
	public int	RewardValue;
	public float	NormalRate;
	public int	NormalPeriod;
	public float	SpecialRate;
	public int	SpecialPeriod;
	public string	Icon_Resource;
	public string	Script;

	public static QDataGiftBox Create( GaldeVioDataTable dataTable, ArrayList arrayData )
	{
		QDataGiftBox pData = new QDataGiftBox();
		
		pData.GiftID	= dataTable.GetDataByInt( arrayData, "GiftID" );
		pData.GiftName	= dataTable.GetDataByString( arrayData, "GiftName" );
		pData.Count	= dataTable.GetDataByInt( arrayData, "Count" );

		pData.RewardType	= ( GIFTBOX_REWARDTYPE )System.Enum.Parse( typeof( GIFTBOX_REWARDTYPE ), dataTable.GetDataByString( arrayData, "RewardType" ) );
		pData.RewardValue	= dataTable.GetDataByInt( arrayData, "RewardValue" );

		// NormalRate and SpecialRate are the only float fields in this class and are read with
		// GetDataByFloat, while the periods beside them are read as ints.
		pData.NormalRate	= dataTable.GetDataByFloat( arrayData, "NormalRate" );
		pData.NormalPeriod	= dataTable.GetDataByInt( arrayData, "NormalPeriod" );
		pData.SpecialRate	= dataTable.GetDataByFloat( arrayData, "SpecialRate" );
		pData.SpecialPeriod	= dataTable.GetDataByInt( arrayData, "SpecialPeriod" );

		pData.Icon_Resource	= dataTable.GetDataByString( arrayData, "Icon_Resource" );
		pData.Script	= dataTable.GetDataByString( arrayData, "Script" );

		return pData;
	}
}


/// <summary>
/// Friend entry row. IsFriend is stored as an int, not a bool, so readers compare it as a number;
/// Create does no parsing.
/// </summary>
[System.Serializable]
public class QDataFriendList
{
	public int	FriendID;
	public string	AccountID;
	public int	IsFriend;
	public string	FriendProfile;


	public static QDataFriendList Create( GaldeVioDataTable dataTable, ArrayList arrayData )
	{
		QDataFriendList pData = new QDataFriendList();
		
		pData.FriendID	= dataTable.GetDataByInt( arrayData, "FriendID" );
		pData.AccountID	= dataTable.GetDataByString( arrayData, "AccountID" );
		pData.IsFriend	= dataTable.GetDataByInt( arrayData, "IsFriend" );

		pData.FriendProfile	= dataTable.GetDataByString( arrayData, "FriendProfile" );

		return pData;
	}
}


/// <summary>
/// Purchasable product row per platform: OS and ProductID identify it and Price is a float read
/// with GetDataByFloat. CashType is parsed into BUY_TYPE, while priceType keeps the PriceType cell
/// as raw text; QDataStore reads a column of the same name but parses it into BUY_TYPE instead.
/// </summary>
[System.Serializable]
public class QDataBilling
{
	public int	ID;
	public string	OS;
	public string	ProductID;
	public float	Price;
	public string	priceType;
	public BUY_TYPE	CashType;
	public int	Cash;
	/// <summary>
	/// Laid out like QDataStore.m_SaleTotalCount: indexes 0 through 4 come from Cash_5, Cash_10,
	/// Cash_20, Cash_30 and Cash_50, so index 3 holds the Cash_30 cell. The length is fixed at 5 by
	/// this initializer.
	/// </summary>
	public int[] sale_count = new int[5];

	public static QDataBilling Create( GaldeVioDataTable dataTable, ArrayList arrayData )
	{
		QDataBilling pData = new QDataBilling();
		
		pData.ID	= dataTable.GetDataByInt( arrayData, "ID" );
		pData.OS	= dataTable.GetDataByString( arrayData, "OS" );
		pData.ProductID	= dataTable.GetDataByString( arrayData, "ProductID" );
		pData.Price	= dataTable.GetDataByFloat( arrayData, "Price" );
		pData.priceType	= dataTable.GetDataByString( arrayData, "PriceType" );
		pData.CashType	= ( BUY_TYPE )System.Enum.Parse( typeof( BUY_TYPE ), dataTable.GetDataByString( arrayData, "CashType" ) );
		pData.Cash	= dataTable.GetDataByInt( arrayData, "Cash" );
		pData.sale_count[0]	= dataTable.GetDataByInt( arrayData, "Cash_5" );
		pData.sale_count[1]	= dataTable.GetDataByInt( arrayData, "Cash_10" );
		pData.sale_count[2]	= dataTable.GetDataByInt( arrayData, "Cash_20" );
		pData.sale_count[3]	= dataTable.GetDataByInt( arrayData, "Cash_30" );
		pData.sale_count[4]	= dataTable.GetDataByInt( arrayData, "Cash_50" );
	
		return pData;
	}	
}


/// <summary>
/// Mission row of an ID, a subject text, an integer Value and a script string, all copied without
/// parsing.
/// </summary>
[System.Serializable]
public class QDataTodayMission
{
	public int	MissionID;
	public string	Subject;
	public int	Value;
	public string	Script;

	public static QDataTodayMission Create( GaldeVioDataTable dataTable, ArrayList arrayData )
	{
		QDataTodayMission pData = new QDataTodayMission();
		
		pData.MissionID	= dataTable.GetDataByInt( arrayData, "MissionID" );
		pData.Subject	= dataTable.GetDataByString( arrayData, "Subject" );
		pData.Value	= dataTable.GetDataByInt( arrayData, "Value" );
		pData.Script	= dataTable.GetDataByString( arrayData, "Script" );

		return pData;
	}
}

/// <summary>
/// Help tip row. IDName is parsed into eHelperTip, unlike the string IDName of the message classes,
/// so the table's IDName text must match an eHelperTip member or Create throws.
/// </summary>
[System.Serializable]
public class QDataHelpTip
{
	public int	MID;
	public eHelperTip	IDName;
	public string Context;


	public static QDataHelpTip Create( GaldeVioDataTable dataTable, ArrayList arrayData )
	{
		QDataHelpTip pData = new QDataHelpTip();
		
		pData.MID	= dataTable.GetDataByInt( arrayData, "MID" );
		pData.IDName	= (eHelperTip)System.Enum.Parse( typeof( eHelperTip ), dataTable.GetDataByString( arrayData, "IDName" ) );
		pData.Context	= dataTable.GetDataByString( arrayData, "Context" );

		return pData;
	}
}

/// <summary>
/// Per-level scaling row keyed by LevelID. Most fields come in _Add and _Rate pairs for enemy HP
/// and shots, player BP charge, score and core, and boss and boss parts HP; nothing in this class
/// combines a pair, it only stores both numbers.
/// </summary>
[System.Serializable]
public class QDataStageLeveling
{
	public int	LevelID;
	public int	LevelAddValue;
	public int	BossAddLevelValue;

	public int	EnemyHP_Add;
	public int	EnemyShotStart_Add;
	public int	EnemyShotCool_Add;
	public int	EnemyShotSpeed_Add;

	public int	EnemyHP_Rate;
	public int	EnemyShotStart_Rate;
	public int	EnemyShotCool_Rate;
	public int	EnemyShotSpeed_Rate;

	public int	PlayerBPCharge_Add;
	public int	PlayerScore_Add;
	public int	PlayerCore_Add;

	public int	PlayerBPCharge_Rate;
	public int	PlayerScore_Rate;
	public int	PlayerCore_Rate;


	public int	BossHP_Add;
	public int	BossPartsHP_Add;
	public int	BossHP_Rate;
	public int	BossPartsHP_Rate;


	/// <summary>
	/// Reads 21 integer columns, each named exactly like its field, and parses nothing, so adding a
	/// scaling value means adding both a field and a line here with the identical column string.
	/// </summary>
	public static QDataStageLeveling Create( GaldeVioDataTable dataTable, ArrayList arrayData )
	{
		QDataStageLeveling pData = new QDataStageLeveling();
		
		pData.LevelID	= dataTable.GetDataByInt( arrayData, "LevelID" );
		pData.LevelAddValue	= dataTable.GetDataByInt( arrayData, "LevelAddValue" );
		pData.BossAddLevelValue	= dataTable.GetDataByInt( arrayData, "BossAddLevelValue" );

		pData.EnemyHP_Add	= dataTable.GetDataByInt( arrayData, "EnemyHP_Add" );
		pData.EnemyShotStart_Add	= dataTable.GetDataByInt( arrayData, "EnemyShotStart_Add" );
		pData.EnemyShotCool_Add	= dataTable.GetDataByInt( arrayData, "EnemyShotCool_Add" );
		pData.EnemyShotSpeed_Add	= dataTable.GetDataByInt( arrayData, "EnemyShotSpeed_Add" );

		pData.EnemyHP_Rate	= dataTable.GetDataByInt( arrayData, "EnemyHP_Rate" );
		pData.EnemyShotStart_Rate	= dataTable.GetDataByInt( arrayData, "EnemyShotStart_Rate" );
		pData.EnemyShotCool_Rate	= dataTable.GetDataByInt( arrayData, "EnemyShotCool_Rate" );
		pData.EnemyShotSpeed_Rate	= dataTable.GetDataByInt( arrayData, "EnemyShotSpeed_Rate" );

		pData.PlayerBPCharge_Add	= dataTable.GetDataByInt( arrayData, "PlayerBPCharge_Add" );
		pData.PlayerScore_Add	= dataTable.GetDataByInt( arrayData, "PlayerScore_Add" );
		pData.PlayerCore_Add	= dataTable.GetDataByInt( arrayData, "PlayerCore_Add" );

		pData.PlayerBPCharge_Rate	= dataTable.GetDataByInt( arrayData, "PlayerBPCharge_Rate" );
		pData.PlayerScore_Rate	= dataTable.GetDataByInt( arrayData, "PlayerScore_Rate" );
		pData.PlayerCore_Rate	= dataTable.GetDataByInt( arrayData, "PlayerCore_Rate" );

		pData.BossHP_Add	= dataTable.GetDataByInt( arrayData, "BossHP_Add" );
		pData.BossPartsHP_Add	= dataTable.GetDataByInt( arrayData, "BossPartsHP_Add" );
		pData.BossHP_Rate	= dataTable.GetDataByInt( arrayData, "BossHP_Rate" );
		pData.BossPartsHP_Rate	= dataTable.GetDataByInt( arrayData, "BossPartsHP_Rate" );
	
		return pData;
	}
}


/// <summary>
/// Rank row with a MinScore to MaxScore band, display text, icon atlas and resource, and two reward
/// sets, Instant_* and Keep_*, each a type code plus core and crystal amounts. All values are
/// copied unchanged; nothing here checks that MinScore is not above MaxScore or that bands of
/// different ranks do not overlap.
/// </summary>
[System.Serializable]
public class QDataPlayerRank
{
	public int	RankID;
	public int	RankValue;
	public string	RankName;
	public int	MinScore;
	public int	MaxScore;
	public string UI_Text;
	public string	Icon_Atlas;
	public string	Icon_Resource;
	public string	Description;
	public int	InstantReward_Type;
	public int	Instant_Core;
	public int	Instant_Crystal;
	public int	KeepReward_Type;
	public int	Keep_Core;
	public int	Keep_Crystal;

	public static QDataPlayerRank Create( GaldeVioDataTable dataTable, ArrayList arrayData )
	{
		QDataPlayerRank pData = new QDataPlayerRank();
		pData.RankID = dataTable.GetDataByInt( arrayData, "RankID" );
		pData.RankValue = dataTable.GetDataByInt( arrayData, "RankValue" );
		pData.RankName = dataTable.GetDataByString( arrayData, "RankName" );
		pData.MinScore = dataTable.GetDataByInt( arrayData, "MinScore" );
		pData.MaxScore = dataTable.GetDataByInt( arrayData, "MaxScore" );
		pData.UI_Text = dataTable.GetDataByString( arrayData, "UI_Text" );
		pData.Icon_Atlas = dataTable.GetDataByString( arrayData, "Icon_Atlas" );
		pData.Icon_Resource = dataTable.GetDataByString( arrayData, "Icon_Resource" );
		pData.Description = dataTable.GetDataByString( arrayData, "Description" );
		pData.InstantReward_Type = dataTable.GetDataByInt( arrayData, "InstantReward_Type" );
		pData.Instant_Core = dataTable.GetDataByInt( arrayData, "Instant_Core" );
		pData.Instant_Crystal = dataTable.GetDataByInt( arrayData, "Instant_Crystal" );
		pData.KeepReward_Type = dataTable.GetDataByInt( arrayData, "KeepReward_Type" );
		pData.Keep_Core = dataTable.GetDataByInt( arrayData, "Keep_Core" );
		pData.Keep_Crystal = dataTable.GetDataByInt( arrayData, "Keep_Crystal" );

		return pData;
	}
}

/// <summary>
/// Reward row giving core and crystal amounts for a win count; four integer columns and no parsing.
/// </summary>
[System.Serializable]
public class QDataWinCountGift
{
	public int ID;
	public int WinCount;
	public int CoreReward;
	public int CrystalReward;

	public static QDataWinCountGift Create( GaldeVioDataTable dataTable, ArrayList arrayData )
	{
		QDataWinCountGift pData = new QDataWinCountGift();
		pData.ID = dataTable.GetDataByInt( arrayData, "ID" );
		pData.WinCount = dataTable.GetDataByInt( arrayData, "WinCount" );
		pData.CoreReward = dataTable.GetDataByInt( arrayData, "CoreReward" );
		pData.CrystalReward = dataTable.GetDataByInt( arrayData, "CrystalReward" );

		return pData;
	}
}

/// <summary>
/// Per-server set of URL strings, each read as text with no format check.
/// </summary>
[System.Serializable]
public class QDataLinkList
{
	public int ID;
	public string Server;
	public string	CouponBrowserURL;
	public string	ServiceCheckURL;
	public string	DirectBillingURL;
	public string	WebCyronexURL;
	public string	AuthURL_Mobile;
	public string	GameURL_Mobile;


	public static QDataLinkList Create( GaldeVioDataTable dataTable, ArrayList arrayData )
	{
		QDataLinkList pData = new QDataLinkList();

		pData.ID = dataTable.GetDataByInt( arrayData, "ID" );
		pData.Server = dataTable.GetDataByString( arrayData, "Server" );
		pData.CouponBrowserURL = dataTable.GetDataByString( arrayData, "CouponBrowserURL" );
		pData.ServiceCheckURL = dataTable.GetDataByString( arrayData, "ServiceCheckURL" );
		pData.DirectBillingURL = dataTable.GetDataByString( arrayData, "DirectBillingURL" );
		pData.WebCyronexURL = dataTable.GetDataByString( arrayData, "WebCyronexURL" );
		pData.AuthURL_Mobile = dataTable.GetDataByString( arrayData, "AuthURL_Mobile" );
		pData.GameURL_Mobile = dataTable.GetDataByString( arrayData, "GameURL_Mobile" );

		return pData;
	}
}


/// <summary>
/// Code-to-description row. CODE and CODE_NAME are kept as strings, so lookups on them match text,
/// not numbers.
/// </summary>
[System.Serializable]
public class QDataKaKaoSysMsg
{
	public int ID;
	public string	CODE;
	public string	CODE_NAME;
	public string	DESCRIPTION;

	public static QDataKaKaoSysMsg Create( GaldeVioDataTable dataTable, ArrayList arrayData )
	{
		QDataKaKaoSysMsg pData = new QDataKaKaoSysMsg();
		pData.ID = dataTable.GetDataByInt( arrayData, "ID" );
		pData.CODE = dataTable.GetDataByString( arrayData, "CODE" );
		pData.CODE_NAME = dataTable.GetDataByString( arrayData, "CODE_NAME" );
		pData.DESCRIPTION = dataTable.GetDataByString( arrayData, "DESCRIPTION" );

		return pData;
	}
}

/// <summary>
/// Event reward display row: an atlas and resource name for the icon plus context and script text.
/// Everything except MID is a string, and the class name is used with its spelling as it stands.
/// </summary>
[System.Serializable]
public class QDataEventRewardTYpe
{
	public int	MID;
	public string	IDName	;
	public string AtlasName;
	public string	ResourceName;
	public string	Context;
	public string	Script;


	public static QDataEventRewardTYpe Create( GaldeVioDataTable dataTable, ArrayList arrayData )
	{
		QDataEventRewardTYpe pData = new QDataEventRewardTYpe();
		
		pData.MID	= dataTable.GetDataByInt( arrayData, "MID" );
		pData.IDName	= dataTable.GetDataByString( arrayData, "IDName" );
		pData.AtlasName	= dataTable.GetDataByString( arrayData, "AtlasName" );
		pData.ResourceName	= dataTable.GetDataByString( arrayData, "ResourceName" );
		pData.Context	= dataTable.GetDataByString( arrayData, "Context" );
		pData.Script	= dataTable.GetDataByString( arrayData, "Script" );

		return pData;
	}
}


/// <summary>
/// One row per StageLV holding one integer for easy mode and one for normal mode, copied unchanged.
/// </summary>
[System.Serializable]
public class QDataBossHPLineCount
{
	public int	StageLV;
	public int	ModeEasy;
	public int	ModeNormal;


	public static QDataBossHPLineCount Create( GaldeVioDataTable dataTable, ArrayList arrayData )
	{
		QDataBossHPLineCount pData = new QDataBossHPLineCount();
		
		pData.StageLV	= dataTable.GetDataByInt( arrayData, "StageLV" );
		pData.ModeEasy	= dataTable.GetDataByInt( arrayData, "ModeEasy" );
		pData.ModeNormal	= dataTable.GetDataByInt( arrayData, "ModeNormal" );

		return pData;
	}
}

/**************************************************
*	장비 
***************************************************/
// 장비 Parts.txt 사용
[System.Serializable]
public class QDataPartsAbility
{
	public int PartsID;
	/// <summary>
	/// Raw group code; MainPlaneGroup turns it into MAIN_PLANE_GROUP through GetMainPlaneGroup.
	/// </summary>
	public int	BaseGroup;
	public int	PartsNumber;	// 파츠 번호(하나의 그룹에서 출현하는 순서 개념)
	/// <summary>
	/// Declared without an access modifier, so it is private; outside code reads the grade only
	/// through GetPartsGrade, which turns the stored code into PARTS_GRADE.
	/// </summary>
	int	PartsGrade	;	// 파츠 등급(PartsGradeValue 테이블에서 레퍼런스)
	public string PartsName	;	// 파츠 이름(꼼수 스킬)
	public PARTS_EFFECT		PartsEffect	;	// 꼼수 파츠 종류를 결정(파츠의 효과)
	public PARTS_TYPE		PartsType	;	// 꼼수 파츠가 효과 영역을 결정
	public PARTS_TRIGGER		PartsTrigger	;	// 꼼수 파츠의 발동 타입 적용 영역
	public int	CoolTime	;	// 파츠 효과 쿨 타임
	public int	MaintainTime	;	// 파츠 효과 유지 시간
	public int ActiveChance;	// 적중 시 발동
	public int	PartsEffectValue1	;	// 효과 수치 X 번째
		public int	PartsEffectValue2	;	// 효과 수치 X 번째
		public int	PartsEffectValue3	;	// 효과 수치 X 번째
	public int		OverlapCount	;	// 최대 중첩 수

	/// <summary>
	/// Uses the same code space as BaseGroup, and MainPlaneGroupForbidden maps it through the same
	/// switch.
	/// </summary>
	public int	BaseGroupForbidden	;	// 장착 불가 그룹

	public string ScriptUsablePlane	;// 사용 가능한 기종
	public string	ScriptName	;// 효과 한글 이름
	public string	ScriptGrade	;// 등급(한글)
	public string ScriptEffect	;// 파츠 설명 텍스트
	public string	IconResource	;// Icon 리소스
	public PARTS_EFFECT_RESOURCE EffectResource;


	/// <summary>
	/// Builds one parts row from 22 columns. PartsEffect, PartsType, PartsTrigger and
	/// EffectResource are parsed with Enum.Parse, and text that is not a member makes the whole
	/// call throw. BaseGroupForbidden is read last though declared earlier; each call names its own
	/// column, so the order of the assignments does not change which value a field gets.
	/// </summary>
	public static QDataPartsAbility Create( GaldeVioDataTable dataTable, ArrayList arrayData )
	{
		QDataPartsAbility pData = new QDataPartsAbility();
		
		pData.PartsID 		= dataTable.GetDataByInt( arrayData, "PartsID" );
		pData.BaseGroup 	= dataTable.GetDataByInt( arrayData, "BaseGroup" );
		pData.PartsNumber 	= dataTable.GetDataByInt( arrayData, "PartsNumber" );
		// Writing the private PartsGrade works here because Create is a member of the same class.
		pData.PartsGrade 	= dataTable.GetDataByInt( arrayData, "PartsGrade" );
		pData.PartsName 	= dataTable.GetDataByString( arrayData, "PartsName" );
		pData.PartsEffect 	= (PARTS_EFFECT) System.Enum.Parse( typeof( PARTS_EFFECT ), dataTable.GetDataByString( arrayData, "PartsEffect" ) );
		pData.PartsType 	= (PARTS_TYPE) System.Enum.Parse( typeof( PARTS_TYPE ), dataTable.GetDataByString( arrayData, "PartsType" ) );
		pData.PartsTrigger 	= (PARTS_TRIGGER) System.Enum.Parse( typeof( PARTS_TRIGGER ), dataTable.GetDataByString( arrayData, "PartsTrigger" ) );
		pData.CoolTime 		= dataTable.GetDataByInt( arrayData, "CoolTime" );
		pData.MaintainTime 	= dataTable.GetDataByInt( arrayData, "MaintainTime" );
		pData.ActiveChance	= dataTable.GetDataByInt( arrayData, "ActiveChance" );
		pData.PartsEffectValue1 	= dataTable.GetDataByInt( arrayData, "PartsEffectValue1" );
		pData.PartsEffectValue2 	= dataTable.GetDataByInt( arrayData, "PartsEffectValue2" );
		pData.PartsEffectValue3 	= dataTable.GetDataByInt( arrayData, "PartsEffectValue3" );
		pData.OverlapCount 			= dataTable.GetDataByInt( arrayData, "OverlapCount" );
		pData.ScriptUsablePlane 		= dataTable.GetDataByString( arrayData, "ScriptUsablePlane" );
		pData.ScriptName 			= dataTable.GetDataByString( arrayData, "ScriptName" );
		pData.ScriptGrade 			= dataTable.GetDataByString( arrayData, "ScriptGrade" );
		pData.ScriptEffect 			= dataTable.GetDataByString( arrayData, "ScriptEffect" );
		pData.IconResource 			= dataTable.GetDataByString( arrayData, "IconResource" );
		pData.EffectResource 	= (PARTS_EFFECT_RESOURCE) System.Enum.Parse( typeof( PARTS_EFFECT_RESOURCE ), dataTable.GetDataByString( arrayData, "EffectResource" ) );
		pData.BaseGroupForbidden = dataTable.GetDataByInt( arrayData, "BaseGroupForbidden" );

		return pData;
	}

	/// <summary>
	/// Maps BaseGroup to its plane group, for example 12 gives GROUP_3.
	/// </summary>
	public MAIN_PLANE_GROUP	MainPlaneGroup()
	{
		return GetMainPlaneGroup( BaseGroup );
	}

	/// <summary>
	/// Maps BaseGroupForbidden the same way; 0 or any code not listed in the switch gives NONE.
	/// </summary>
	public MAIN_PLANE_GROUP	MainPlaneGroupForbidden()
	{
		return GetMainPlaneGroup( BaseGroupForbidden );
	}

	/// <summary>
	/// Codes 10 through 16 map in order to GROUP_1 through GROUP_7 (the code minus 9 is the group
	/// number, so 13 gives GROUP_4), 99 maps to NORMAL, and every other integer, including 0,
	/// negatives and 17 through 98, falls through to NONE. A new group needs a new case here, or
	/// its rows report NONE.
	/// </summary>
	private MAIN_PLANE_GROUP	GetMainPlaneGroup( int groupIndex )
	{
		switch( groupIndex )
		{
		case 10:	return MAIN_PLANE_GROUP.GROUP_1;
		case 11:	return MAIN_PLANE_GROUP.GROUP_2;
		case 12:	return MAIN_PLANE_GROUP.GROUP_3;
		case 13:	return MAIN_PLANE_GROUP.GROUP_4;
		case 14:	return MAIN_PLANE_GROUP.GROUP_5;
		case 15:	return MAIN_PLANE_GROUP.GROUP_6;
		case 16:	return MAIN_PLANE_GROUP.GROUP_7;
		case 99:	return MAIN_PLANE_GROUP.NORMAL;
		}

		return MAIN_PLANE_GROUP.NONE;
	}

	/// <summary>
	/// Turns the private grade code into PARTS_GRADE: 1 COMMON, 2 NORMAL, 3 RARE, 4 SUPERB. Any
	/// other value, such as 0 or 5, gives NONE rather than throwing.
	/// </summary>
	public PARTS_GRADE	GetPartsGrade()
	{
		switch( PartsGrade )
		{
		case 1:	return PARTS_GRADE.COMMON;
		case 2:	return PARTS_GRADE.NORMAL;
		case 3:	return PARTS_GRADE.RARE;
		case 4:	return PARTS_GRADE.SUPERB;
		}

		return PARTS_GRADE.NONE;
	}
}

/// <summary>
/// Row of two integers read from columns Parts_B and gold; each field name matches its column
/// string exactly, lowercase gold included.
/// </summary>
[System.Serializable]
// 전투 중 샾 파츠 셋팅을 위한 Random 결정
public class QDataLootParts
{
	public int Parts_B;
	public int gold;

	public static QDataLootParts	Create( GaldeVioDataTable dataTable, ArrayList arrayData )
	{
		QDataLootParts pData = new QDataLootParts();

		pData.Parts_B		= dataTable.GetDataByInt( arrayData, "Parts_B" );
		pData.gold			= dataTable.GetDataByInt( arrayData, "gold" );

		return pData;
	}
}

/// <summary>
/// Per-grade row with a mix chance, two maximum values and a mix cost. PartsGrade here is a plain
/// public int, with none of the enum conversion that QDataPartsAbility.GetPartsGrade applies.
/// </summary>
[System.Serializable]
// 파츠등급별 적용할 개수 Value --> InGameShop.txt 활용
public class QDataPartsGradeValue
{
	public int PartsGrade;
	public int MixChance;
	public int RootMaxValue;
	public int MixMaxValue;
	public int MixCost;

	public static QDataPartsGradeValue Create( GaldeVioDataTable dataTable, ArrayList arrayData )
	{
		QDataPartsGradeValue pData = new QDataPartsGradeValue();

		pData.PartsGrade			= dataTable.GetDataByInt( arrayData, "PartsGrade" );
		pData.MixChance				= dataTable.GetDataByInt( arrayData, "MixChance" );
		pData.RootMaxValue			= dataTable.GetDataByInt( arrayData, "RootMaxValue" );
		pData.MixMaxValue			= dataTable.GetDataByInt( arrayData, "MixMaxValue" );
		pData.MixCost				= dataTable.GetDataByInt( arrayData, "MixCost" );

		return pData;
	}
}

/// <summary>
/// Per part ID and grade, a min and max range and a maximum value for the Root, Mix and Hell root
/// cases. Create copies them as read and does not check that each Min is at most its Max.
/// </summary>
[System.Serializable]
// 파츠등급,ID별 Random Value 정의
public class QDataPartsChance
{
	public int PartsID;
	public int	PartsGrade;
	public int RootRangeMin;
	public int RootRangeMax;
	public int	RootMaxValue;
	public int MixRangeMin;
	public int MixRangeMax;
	public int	MixMaxValue;

	public int HellRootRangeMin;
	public int HellRootRangeMax;
	public int	HellRootMaxValue;

	public static QDataPartsChance	Create( GaldeVioDataTable dataTable, ArrayList arrayData )
	{
		QDataPartsChance pData = new QDataPartsChance();
	
		pData.PartsID				= dataTable.GetDataByInt( arrayData, "PartsID" );
		pData.PartsGrade			= dataTable.GetDataByInt( arrayData, "PartsGrade" );
		pData.RootRangeMin			= dataTable.GetDataByInt( arrayData, "RootRangeMin" );
		pData.RootRangeMax			= dataTable.GetDataByInt( arrayData, "RootRangeMax" );
		pData.RootMaxValue			= dataTable.GetDataByInt( arrayData, "RootMaxValue" );
		pData.MixRangeMin			= dataTable.GetDataByInt( arrayData, "MixRangeMin" );
		pData.MixRangeMax			= dataTable.GetDataByInt( arrayData, "MixRangeMax" );
		pData.MixMaxValue			= dataTable.GetDataByInt( arrayData, "MixMaxValue" );

		// The three Hell fields read columns with an underscore after Hell, such as
		// Hell_RootRangeMin, while the field names have none, so a search for the field name will
		// not find its column string.
		pData.HellRootRangeMin			= dataTable.GetDataByInt( arrayData, "Hell_RootRangeMin" );
		pData.HellRootRangeMax			= dataTable.GetDataByInt( arrayData, "Hell_RootRangeMax" );
		pData.HellRootMaxValue			= dataTable.GetDataByInt( arrayData, "Hell_RootMaxValue" );

		return pData;
	}
}
