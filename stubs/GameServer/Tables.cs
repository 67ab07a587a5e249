// Stand-in for the game's server, written for this project: the rows of the game's data tables
// (GaldeVioDataMgr, the shipped CSVs) that the server reads for prices and rewards, taken once when
// the server is made, so that requests never touch the engine from the listener's thread.
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	public sealed class Tables
	{
		public readonly Dictionary<int, QDataPlaneAbility> Planes;
		public readonly Dictionary<int, QDataSubAbility> Subs;
		public readonly Dictionary<int, QDataUpGradeWeapon> Weapons;
		public readonly Dictionary<int, QDataUpGradeAbility> Abilities;
		public readonly Dictionary<int, QDataUpGradeBomb> Bombs;
		public readonly Dictionary<int, QDataUpGradeSub> SubLevels;
		public readonly Dictionary<int, QDataStore> Store;
		public readonly Dictionary<int, QDataStoreItem> StoreItems;
		public readonly Dictionary<int, QDataCapsuleChance> Capsules;
		public readonly Dictionary<int, QDataGoldCapsule> GoldCapsules;
		public readonly Dictionary<int, QDataPartsAbility> Parts;
		public readonly Dictionary<int, QDataMission> Missions;
		public readonly Dictionary<int, QDataContinue> Continues;
		public readonly Dictionary<int, QDataGiftBox> GiftBoxes;
		public readonly Dictionary<int, QDataPlayerRank> Ranks;
		public readonly int[] BossStages;	// the stages of the boss table of each mode (easy, normal, hell)

		public Tables()
		{
			var g = GaldeVioDataMgr.Get;
			Planes = Rows<QDataPlaneAbility>(g, GAME_DATA_TYPE.ePlaneAbility);
			Subs = Rows<QDataSubAbility>(g, GAME_DATA_TYPE.eSubAbility);
			Weapons = Rows<QDataUpGradeWeapon>(g, GAME_DATA_TYPE.eUpgradeWeapon);
			Abilities = Rows<QDataUpGradeAbility>(g, GAME_DATA_TYPE.eUpgradeAbility);
			Bombs = Rows<QDataUpGradeBomb>(g, GAME_DATA_TYPE.eUpgradeBomb);
			SubLevels = Rows<QDataUpGradeSub>(g, GAME_DATA_TYPE.eUpgradeSub);
			Store = Rows<QDataStore>(g, GAME_DATA_TYPE.eStore);
			StoreItems = Rows<QDataStoreItem>(g, GAME_DATA_TYPE.eStoreItem);
			Capsules = Rows<QDataCapsuleChance>(g, GAME_DATA_TYPE.eGachaCapsuleChance);
			GoldCapsules = Rows<QDataGoldCapsule>(g, GAME_DATA_TYPE.eGachaGoldCapsule);
			Parts = Rows<QDataPartsAbility>(g, GAME_DATA_TYPE.ePartsAbility);
			Missions = Rows<QDataMission>(g, GAME_DATA_TYPE.eMission);
			Continues = Rows<QDataContinue>(g, GAME_DATA_TYPE.eContinue);
			GiftBoxes = Rows<QDataGiftBox>(g, GAME_DATA_TYPE.eGiftBox);
			Ranks = Rows<QDataPlayerRank>(g, GAME_DATA_TYPE.ePlayerRank);
			BossStages = new[] { GAME_DATA_TYPE.eBossAppearEasy, GAME_DATA_TYPE.eBossAppear, GAME_DATA_TYPE.eBossAppearHell }.Select(t => Rows<QDataBossApper>(g, t).Values.Max(b => b.Stage)).ToArray();
		}

		static Dictionary<int, T> Rows<T>(GaldeVioDataMgr g, GAME_DATA_TYPE type)
		{
			return g.GetDataTable(type).ToDictionary(kv => kv.Key, kv => (T)kv.Value);
		}

		// the first level of a plane's weapon, ability and bomb, and of a sub
		public int FirstWeapon(int planeId) { return Weapons.First(w => w.Value.PlaneID == planeId && w.Value.PartsLevel == 1).Key; }
		public int FirstAbility(int planeId) { return Abilities.First(w => w.Value.PlaneID == planeId && w.Value.PartsLevel == 1).Key; }
		public int FirstBomb(int planeId) { return Bombs.First(w => w.Value.PlaneID == planeId && w.Value.PartsLevel == 1).Key; }
		public int FirstSubLevel(int subId) { return SubLevels.First(w => w.Value.SubID == subId && w.Value.Level == 1).Key; }
	}
}
