// Stand-in for the game's server, written for this project: the one player's state it keeps in
// memory (coins, stars and their refill, planes, parts, items, scores, messages, missions, friends,
// party, options, check-in, warp records), made on the player's first AUTH.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	public sealed class WarpRecord
	{
		public int BossID, EnemyID, GetCombo, DestroyBossCount, StageLevel;
		public long GetScore;
	}

	public sealed class PlayerState
	{
		public const int StarCap = 5, StarSeconds = 300;

		public string UserId, Token, StartHash, GroupId = "", GroupName = "", GroupComment = "", GameOption = "", GroupCaptain; // the captain, in a party joined by invitation
		public int Core = 5000, Crystal = 10, Star = StarCap, MainIdx, SubIdx, FriendlyPoint, CheckInCount, NextIdx = 1;
		public int NextMsgId = 2;
		public bool GradeReward;
		public DateTime WeekSeen;
		public WAKE_UP_SENDER SenderReward;
		public bool WakeUpInvited, WakeUpReceiver; // cheered while away: the welcome and the receiver's reward, told once
		public int GoldCubeTickets; // each pays for the gold cube run of a wake-up reward
		public readonly Dictionary<string, WAKE_UP_STATUS> WakeUp = new Dictionary<string, WAKE_UP_STATUS>();
		public readonly Dictionary<string, DateTime> WakeUpUntil = new Dictionary<string, DateTime>();
		public readonly Dictionary<string, DateTime> StarSentUntil = new Dictionary<string, DateTime>();
		public int TotalPlayTime, TotalPlayCount, TotalCore, TotalBossKill, TotalKill, HighScoreFlight, WeekHighScoreFlight, HighBossKill, HighKill, ProudKing;
		public long HighScore, WeekHighScore, RecentScore, LastRecentScore;
		public bool AcceptMsg = true, AcceptGroup = true, Review, EasyModeClear, NormalModeClear, LobbyTutorial, GroupApplied;
		public bool GiveFlight, EasyModeReward; // the plane gifts taken: the pre-registration gift, the easy-mode clear gift
		public DateTime JoinDate = DateTime.Now, LastLogin = DateTime.Now, HighScoreDate, RecentDate, CheckInDate, GroupCreated, NextStarAt;
		public readonly List<MainFlightInfo> Mains = new List<MainFlightInfo>();
		public readonly List<SubFlightInfo> Subs = new List<SubFlightInfo>();
		public readonly Dictionary<STOREITEM_VALUETYPE, int> Items = new Dictionary<STOREITEM_VALUETYPE, int>();
		public readonly Dictionary<STOREITEM_VALUETYPE, DateTime> Expires = new Dictionary<STOREITEM_VALUETYPE, DateTime>();
		public readonly Dictionary<int, int> Parts = new Dictionary<int, int>();
		public readonly Dictionary<int, int> Drops = new Dictionary<int, int>();	// the parts the bosses of the game under way drop
		public readonly List<MsgData> Messages = new List<MsgData>();
		public readonly List<MissionData> Missions = new List<MissionData>();
		public readonly List<ScoreData> Friends = new List<ScoreData>();
		public readonly List<string> Invited = new List<string>();
		public readonly List<string> EventsTaken = new List<string>(), EventsToTell = new List<string>();
		public readonly WarpRecord[] Warps = { new WarpRecord(), new WarpRecord(), new WarpRecord() };

		// a new player: every plane of the data, unlocked where the data marks it so; subs but those reached by a class-up
		public PlayerState(string userId, string friends, Tables data)
		{
			UserId = userId;
			foreach (var p in data.Planes.Values)
				Mains.Add(new MainFlightInfo { IDX = NextIdx++, FlightID = p.PlaneID, WeaponLevelID = data.FirstWeapon(p.PlaneID), AbilityLevelID = data.FirstAbility(p.PlaneID), BombLevelID = data.FirstBomb(p.PlaneID), IsLocked = p.IsLock, CreateTime = DateTime.Now });
			foreach (var s in data.Subs.Values.Where(s => !data.Subs.Values.Any(o => o.StepUpSub == s.SubID)))
				Subs.Add(new SubFlightInfo { IDX = NextIdx++, FlightID = s.SubID, LevelID = data.FirstSubLevel(s.SubID), IsLocked = s.IsLock, CreateTime = DateTime.Now });
			MainIdx = Mains.First(m => !m.IsLocked).IDX;
			SubIdx = Subs.First(s => !s.IsLocked).IDX;
			foreach (var m in data.Missions.Values) Missions.Add(new MissionData { MissionID = m.MissionID });
			var ids = (friends ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();
			if (ids.Count == 0) ids = new List<string> { "friend1", "friend2", "friend3" };
			for (int i = 0; i < ids.Count; i++)
				Friends.Add(new ScoreData { Id = ids[i], HighScore = 50000 * (i + 1), RecentScore = 30000 * (i + 1), HighScoreFlightID = 1001, WeekHighScoreFlightID = 1001, SendMgs = true, SendGroup = true });
			if (ids.Count > 1) WakeUp[ids[1]] = WAKE_UP_STATUS.SleepLv1; // the second friend has been away
			Messages.Add(new MsgData { MsgID = "1", FromUserID = ids[0], MsgType = (int)eMessageType.SendHeart, MsgValue = 1, Count = 1, Message = "A star for you.", SendTime = DateTime.Now,
				RewardItem = new List<ItemData> { new ItemData { ItemType = "Star", ItemCount = 1 } } });
		}

		public MainFlightInfo Main(int idx) { return Mains.FirstOrDefault(m => m.IDX == idx); }
		public SubFlightInfo Sub(int idx) { return Subs.FirstOrDefault(s => s.IDX == idx); }
		public int Item(STOREITEM_VALUETYPE type) { int n; return Items.TryGetValue(type, out n) ? n : 0; }
		public int ExpireSeconds(STOREITEM_VALUETYPE type) { DateTime t; return Expires.TryGetValue(type, out t) && t > DateTime.Now ? (int)(t - DateTime.Now).TotalSeconds : 0; }

		// one star each StarSeconds while under the cap
		public void RefillStars()
		{
			while (Star < StarCap && DateTime.Now >= NextStarAt) { Star++; NextStarAt = NextStarAt.AddSeconds(StarSeconds); }
		}

		public int NextStarSeconds { get { return Star < StarCap ? Math.Max(0, (int)(NextStarAt - DateTime.Now).TotalSeconds) : StarSeconds; } }

		public void Pay(BUY_TYPE type, int price)
		{
			if (type == BUY_TYPE.Core) { if (Core < price) throw new Refusal(Server.NoCore, "not enough core"); Core -= price; }
			else if (type == BUY_TYPE.Crystal) { if (Crystal < price) throw new Refusal(Server.NoCrystal, "not enough crystal"); Crystal -= price; }
		}

		public void SpendStars(int count)
		{
			if (Star < count) throw new Refusal(Server.NoStar, "not enough star");
			if (Star >= StarCap && Star - count < StarCap) NextStarAt = DateTime.Now.AddSeconds(StarSeconds);
			Star -= count;
		}

		// a reward by its kind: Core, Crystal, Star, a gold cube ticket, or a store item by its item id
		public void Give(string kind, int itemId, int count, Tables data)
		{
			if (kind == "Core") Core += count;
			else if (kind == "Crystal") Crystal += count;
			else if (kind == "Star") Star += count;
			else if (kind == WAKE_UP_SENDER.GoldCubeTicket.ToString()) GoldCubeTickets += count;
			else if (data.StoreItems.ContainsKey(itemId)) AddItem(data.StoreItems[itemId].ValueType, count);
		}

		public void AddItem(STOREITEM_VALUETYPE type, int count) { Items[type] = Math.Max(0, Item(type) + count); }

		// Sets the coin, star and item fields that the RES_ type has to the state's values.
		public T Fill<T>(T res)
		{
			var values = new Dictionary<string, object>
			{
				{ "Core", Core }, { "Crystal", Crystal }, { "Star", Star }, { "NextStarSec", NextStarSeconds }, { "StarNextSecond", NextStarSeconds }, { "NextStarSecond", NextStarSeconds },
				{ "ItemScoreBonus", Item(STOREITEM_VALUETYPE.ScoreBonus) }, { "ItemMagneticShield", Item(STOREITEM_VALUETYPE.MagneticRange) },
				{ "ItemRiskControl", Item(STOREITEM_VALUETYPE.SaveShield) }, { "ItemBossBomb", Item(STOREITEM_VALUETYPE.BossStunner) },
				{ "ItemHyperBooster", Item(STOREITEM_VALUETYPE.HyperBooster) }, { "ItemBomb", Item(STOREITEM_VALUETYPE.BombOn) },
				{ "ItemGigaBooster", Item(STOREITEM_VALUETYPE.GigaBooster) }, { "ItemSlowTime", Item(STOREITEM_VALUETYPE.SlowTime) },
			};
			foreach (var f in typeof(T).GetFields())
			{
				object v;
				if (values.TryGetValue(f.Name, out v) && f.FieldType == typeof(int)) f.SetValue(res, v);
			}
			return res;
		}
	}
}
