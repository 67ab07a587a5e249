// Stand-in for the game's server, written for this project: one short handler for each cmd that
// NetPlayManager sends. Each reads the REQ_ fields, updates the player's state and answers the RES_
// fields the client reads; prices come from the game's data tables, as the client shows them.
using System;
using System.Collections.Generic;
using System.Linq;
using LitJson;

namespace GameServer
{
	public sealed partial class Server
	{
		static readonly Random random = new Random();
		static readonly int[] combineCost = { 1000, 2000, 4000, 8000 };

		/// <summary>The player's key on the sign-in platform, as the last request that carries it gave it (LISTMSG_V31, FINISH_V31).</summary>
		public string PlayerKey { get; private set; }

		void RegisterCommands()
		{
			On<REQ_AUTH>("AUTH", Auth);
			On<REQ_INIT_V31>("INIT_V31", r => Init());
			On<REQ_START_V31>("START_V31", StartGame);
			On<REQ_FINISH_V31>("FINISH_V31", Finish);
			On<REQ_SEND_STAR>("SENDSTAR", SendStar);
			On<REQ_INVITE>("INVITE", Invite);
			On<REQ_LIST_MSG_V31>("LISTMSG_V31", r => { PlayerKey = r.playerkey; return new RES_LIST_MSG { MsgList = player.Messages }; });
			On<REQ_ACCEPT_MSG>("ACCEPTMSG", AcceptMsg);
			On<REQ_BUY_ITEM>("BUY_CORE", r => { var s = Buy(r, STORE_RETURN_TYPE.Core); player.Core += s.m_TotalCount; return player.Fill(new RES_BUY_CORE_ITEM { StoreItem = s.m_StoreID }); });
			On<REQ_BUY_ITEM>("BUY_STAR", r => { var s = Buy(r, STORE_RETURN_TYPE.Star); player.Star += s.m_TotalCount; return player.Fill(new RES_BUY_STAR_ITEM { StoreItem = s.m_StoreID }); });
			On<REQ_BUY_ITEM>("BUY_STOREITEM", BuyStoreItem);
			On<REQ_BUY_ITEM>("BUY_EXPIRE", BuyPeriodItem);
			On<REQ_PAYMENT>("PAYMENT", Payment);
			On<REQ_LEAVE>("LEAVE", r => { player = null; return new RES_LEAVE { Success = true }; });
			On<REQ_GIFTBOX>("GIFTBOX", r => player.Fill(new RES_GIFTBOX { GiftID = GiveGiftBox(b => b.SpecialRate) }));
			On<REQ_INVITED_LIST>("INVITEDLIST", r => new RES_INVITED_LIST { InvitedList = player.Invited });
			On<REQ_LIST_FRIEND_SCORE_V31>("LIST_FRIEND_SCORE_V31", r => new RES_LIST_FRIEND_SCORE { FriendScore = FriendScores() });
			On<REQ_OPTION>("OPTION", r => { player.AcceptMsg = r.acceptmsg; player.AcceptGroup = r.acceptgroup; return new RES_OPTION { AcceptableMsg = r.acceptmsg, AcceptableGroup = r.acceptgroup }; });
			On<REQ_UNLOCK_MAIN>("UNLOCK_MAIN", UnlockMain);
			On<REQ_UNLOCK_SUB>("UNLOCK_SUB", UnlockSub);
			On<REQ_UPGRADE_MAIN>("UPGRADE_MAIN", UpgradeMain);
			On<REQ_UPGRADE_SUB>("UPGRADE_SUB", UpgradeSub);
			On<REQ_CHANGE_MAIN>("CHANGE_MAIN", ChangeMain);
			On<REQ_CHANGE_SUB>("CHANGE_SUB", ChangeSub);
			On<REQ_GROUP_CREATE>("GROUP_CREATE", GroupCreate);
			On<REQ_GROUP_INVITE>("GROUP_INVITE", GroupInvite);
			On<REQ_GROUP_INFO>("GROUP_INFO", r => GroupInfo());
			On<REQ_GROUP_REQUEST>("GROUP_REQUEST", r => new RES_GROUP_REQUEST { Applied = player.GroupApplied = true });
			On<REQ_GROUP_LEAVE>("GROUP_LEAVE", r => new RES_GROUP_LEAVE { GroupPenalty = LeaveGroup() });
			On<REQ_GROUP_DESTROY>("GROUP_DESTROY", r => new RES_GROUP_DESTROY { GroupPenalty = LeaveGroup() });
			On<REQ_GROUP_COMMENT>("GROUP_COMMENT", r => { RequireGroup(); player.GroupComment = r.comment ?? ""; return new RES_GROUP_COMMENT { Result = true }; });
			On<REQ_GROUP_RESULT>("GROUP_RESULT", r => { RequireGroup(); return new RES_GROUP_RESULT { Name = "", EnemyName = "" }; }); // no party battle has ended: no result
			On<REQ_CHECKIN>("CHECKIN", CheckIn);
			On<REQ_STARTICK>("STARTICK", r => player.Fill(new RES_STARTICK()));
			On<REQ_REVIEW>("REVIEW", r => { player.Review = true; return player.Fill(new RES_REVIEW()); });
			On<REQ_PROUD>("PROUD", r => new RES_PROUD { FriendID = Friend(r.friendid).Id, ProudKing = ++player.ProudKing, HashCode = "", KakaoMsg = "" });	// a boast to a passed friend, counted
			On<REQ_CONFIG_INFO>("CONFIG_INFO", r => new RES_CONFIG_INFO { Control = new List<ControlInfo> { new ControlInfo { Type = 2, Value = true }, new ControlInfo { Type = 4, Value = true } }, Shop = new List<ShopInfo>() }); // coupons and direct purchase on
			On<REQ_EVENTCHECK>("EVENTCHECK", r => EventCheck());
			On<REQ_EVENTCONFIRM>("EVENTCONFIRM", EventConfirm);
			On<REQ_GIVEFLIGHT>("GIVEFLIGHT", GiveFlight);
			On<REQ_GRADEREWARD>("GRADEREWARD", r => GradeReward());
			On<REQ_LOBBYTUTORIAL>("LOBBYTUTORIAL", r => new RES_LOBBYTUTORIAL { result = player.LobbyTutorial = true });
			On<REQ_PACKAGEITEM_V31>("PACKAGEITEM_V31", r => new RES_PACKAGEITEM());
			On<REQ_PARTSLIST>("PARTSLIST", r => new RES_PARTSLIST { CombineCostB = combineCost[0], CombineCostA = combineCost[1], CombineCostS = combineCost[2], CombineCostR = combineCost[3], PartsList = PartsList() });
			On<REQ_MISSIONCHECK_V31>("MISSIONCHECK_V31", r => new RES_MISSIONCHECK { MissionList = player.Missions });
			On<REQ_MISSIONCONFIRM_V31>("MISSIONCONFIRM_V31", MissionConfirm);
			On<REQ_GACHA>("RANDOMCAPSULE_V31", Gacha);
			On<REQ_RELAYGAME>("RELAYGAME_V32", Relay);
			On<REQ_WAKEUP>("WAKEUP", WakeUp);
			On<REQ_WAKEUPCHECK>("WAKEUPCHECK", r => WakeUpCheck());
			On<REQ_FRIENDSTATUSCHECK>("FRIENDSTATUSCHECK", r => FriendStatus());
		}

		object Auth(REQ_AUTH r)
		{
			if (string.IsNullOrEmpty(r.userid)) throw new Refusal(Malformed, "missing field userid");
			if (player == null || player.UserId != r.userid) Deliver(player = new PlayerState(r.userid, r.friends, data));
			player.Token = Guid.NewGuid().ToString("N");
			player.LastLogin = DateTime.Now;
			return new RES_AUTH { AccessToken = player.Token, GameServer = Url, Version = r.clientversion ?? "", WMGuid = "", WMAuth = "", Notice = Notices() };
		}

		// the day's notice of the setting GAME_SERVER_NOTICE (its text), shown in the lobby after the sign-in; none when unset
		static List<NoticeInfo> Notices()
		{
			var text = Environment.GetEnvironmentVariable("GAME_SERVER_NOTICE");
			if (string.IsNullOrEmpty(text)) return new List<NoticeInfo>();
			return new List<NoticeInfo> { new NoticeInfo { ID = "1", StartTime = DateTime.Today, EndTime = DateTime.Today.AddDays(1), Type = NoticeType.DEFAULT, Show = NoticeShowType.EVERY_TIME, Target = NoticeTarget.ALL, Message = text } };
		}

		RES_INIT Init()
		{
			var p = player;
			bool firstInWeek = TurnWeek(p);
			var res = p.Fill(new RES_INIT
			{
				UserID = p.UserId, JoinDate = p.JoinDate, LastLogin = p.LastLogin, HighScoreDate = p.HighScoreDate, RecentDate = p.RecentDate, ResetDate = ThisWeek.AddDays(7),
				FirstLoginInWeek = firstInWeek, GradeReward = p.GradeReward,
				MainFlightIDX = p.MainIdx, SubFlightIDX = p.SubIdx, FriendlyPoint = p.FriendlyPoint, GroupID = p.GroupId, GameOption = p.GameOption,
				ItemScoreBonusExpire = p.ExpireSeconds(STOREITEM_VALUETYPE.ScoreBonus), ItemMagneticShieldExpire = p.ExpireSeconds(STOREITEM_VALUETYPE.MagneticRange),
				ItemRiskControlExpire = p.ExpireSeconds(STOREITEM_VALUETYPE.SaveShield), ItemHyperBoosterExpire = p.ExpireSeconds(STOREITEM_VALUETYPE.HyperBooster),
				TotalPlayTime = p.TotalPlayTime, TotalPlayCount = p.TotalPlayCount, TotalCore = p.TotalCore, TotalBossKill = p.TotalBossKill, TotalKill = p.TotalKill,
				TotalInviteCount = p.Invited.Count, HighScore = p.HighScore, HighScoreFlight = p.HighScoreFlight, HighBossKill = p.HighBossKill, HighKill = p.HighKill,
				ProudKing = p.ProudKing, RecentScore = p.RecentScore, LastRecentScore = p.LastRecentScore, WeekHighScoreFlight = p.WeekHighScoreFlight,
				MainFlightInfoList = p.Mains, SubFlightInfoList = p.Subs, MsgCount = p.Messages.Count, MissionList = p.Missions, Mission = p.Missions.Count > 0,
				CheckInCount = p.CheckInCount, CheckInReward = p.CheckInDate.Date != DateTime.Today, AcceptableMsg = p.AcceptMsg, AcceptableGroup = p.AcceptGroup, Review = p.Review,
				EasyModeClear = p.EasyModeClear, NormalModeClear = p.NormalModeClear, IsTutorialReward = p.LobbyTutorial, TodayBoss = "", SeasonBoss = "", Code = p.Token,
				InProgressEvent = InProgressEvents(), CompleteEvent = CompletedEvents(),
			});
			if (res.CheckInReward) res.CheckInCount++; // while the day's check-in is open, the count is that day's
			res.GiveFlightReward = p.GiveFlight ? 1 : 0;
			res.IsEasyModeReward = p.EasyModeReward;
			WarpRecord easy = p.Warps[0], normal = p.Warps[1];
			res.Easy_BossID = easy.BossID; res.Easy_EnemyID = easy.EnemyID; res.Easy_GetScore = easy.GetScore; res.Easy_GetCombo = easy.GetCombo; res.Easy_DestroyBossCount = easy.DestroyBossCount; res.Easy_StageLevel = easy.StageLevel;
			res.BossID = normal.BossID; res.EnemyID = normal.EnemyID; res.GetScore = normal.GetScore; res.GetCombo = normal.GetCombo; res.DestroyBossCount = normal.DestroyBossCount; res.StageLevel = normal.StageLevel;
			return res;
		}

		WarpRecord Warp(int mode)
		{
			if (mode < 0 || mode > 2) throw new Refusal(Malformed, "bad mode");
			return player.Warps[mode];
		}

		MainFlightInfo OwnedMain(int idx)
		{
			var m = player.Main(idx);
			if (m == null || m.IsLocked) throw new Refusal(Malformed, "no such plane");
			return m;
		}

		SubFlightInfo OwnedSub(int idx)
		{
			var s = player.Sub(idx);
			if (s == null || s.IsLocked) throw new Refusal(Malformed, "no such sub");
			return s;
		}

		ScoreData Friend(string id)
		{
			var f = player.Friends.FirstOrDefault(x => x.Id == id);
			if (f == null) throw new Refusal(Malformed, "no such friend");
			return f;
		}

		object StartGame(REQ_START_V31 r)
		{
			var main = OwnedMain(r.main);
			var sub = r.sub == 0 ? new SubFlightInfo() : OwnedSub(r.sub);	// sub 0: a flight without a wingman
			var w = Warp(r.mode);
			player.SpendStars(r.warp == 1 ? 2 : 1);
			player.MainIdx = main.IDX;
			player.SubIdx = sub.IDX;
			player.StartHash = Guid.NewGuid().ToString("N");
			var drops = Drops(data.Planes[main.FlightID], r.mode);
			foreach (var item in new[] { STOREITEM_VALUETYPE.ScoreBonus, STOREITEM_VALUETYPE.MagneticRange, STOREITEM_VALUETYPE.SaveShield })
				player.AddItem(item, -1);	// one of each held goes with the flight (the client turns it on where START's count is lower)
			return player.Fill(new RES_START
			{
				Main = main.IDX, Sub = sub.IDX, Warp = r.warp, RandNum = random.Next(1000), HashCode = player.StartHash, TodayBoss = "", SeasonBoss = "",
				BossID = w.BossID, EnemyID = w.EnemyID, GetScore = w.GetScore, GetCombo = w.GetCombo, DestroyBossCount = w.DestroyBossCount, StageLevel = w.StageLevel,
				ActiveScoreBonus = player.ExpireSeconds(STOREITEM_VALUETYPE.ScoreBonus) > 0, ActiveMagneticShield = player.ExpireSeconds(STOREITEM_VALUETYPE.MagneticRange) > 0,
				ActiveRiskControl = player.ExpireSeconds(STOREITEM_VALUETYPE.SaveShield) > 0, ActiveHyperBooster = player.ExpireSeconds(STOREITEM_VALUETYPE.HyperBooster) > 0,
				PartsDropList = drops, GunnerDropList = new List<int>(),
			});
		}

		// a part for each boss of the mode's stages (the main boss of stage n is step 2n-1, its sub boss 2n), of those the plane
		// can fit (its own line's or every plane's); kept as the game's drops until its finish
		List<PartsDropList> Drops(QDataPlaneAbility plane, int mode)
		{
			player.Drops.Clear();
			var drops = new List<PartsDropList>();
			for (int step = 1; step <= 2 * data.BossStages[mode]; step++)
			{
				int part = DrawPart(x => (x.BaseGroup == 99 || x.BaseGroup == plane.BaseGroup) && x.BaseGroupForbidden != plane.BaseGroup);
				player.Drops[part] = (player.Drops.ContainsKey(part) ? player.Drops[part] : 0) + 1;
				drops.Add(new PartsDropList { StageID = step, PartsIDs = new List<int> { part } });
			}
			return drops;
		}

		// the game's result: score, kills and core, the items used, the highs, the warp record and mission counts
		object Finish(REQ_FINISH_V31 r)
		{
			var p = player;
			if (p.StartHash == null || r.starthash != p.StartHash) throw new Refusal(NoGame, "no game started");
			p.StartHash = null;
			PlayerKey = r.playerkey;
			var w = Warp(r.mode);
			// the parts taken in the game, as many of each as its bosses dropped
			foreach (var taken in JsonMapper.ToObject<Dictionary<string, int>>(string.IsNullOrEmpty(r.get_parts_list) ? "{}" : r.get_parts_list))
			{
				int id = int.Parse(taken.Key);
				if (p.Drops.ContainsKey(id)) p.Parts[id] = PartsCount(id) + Math.Min(taken.Value, p.Drops[id]);
			}
			int flight = p.Main(p.MainIdx).FlightID;
			p.LastRecentScore = p.RecentScore;
			p.RecentScore = r.score;
			p.RecentDate = DateTime.Now;
			p.Core += r.core; p.TotalCore += r.core;
			p.TotalKill += r.kill; p.TotalBossKill += r.boss_kill; p.TotalPlayTime += r.playtime; p.TotalPlayCount++;
			p.HighKill = Math.Max(p.HighKill, r.kill); p.HighBossKill = Math.Max(p.HighBossKill, r.boss_kill);
			var grade = Grade(p.HighScore);
			if (r.score > p.HighScore) { p.HighScore = r.score; p.HighScoreFlight = flight; p.HighScoreDate = DateTime.Now; }
			if (r.score > p.WeekHighScore) { p.WeekHighScore = r.score; p.WeekHighScoreFlight = flight; }
			p.AddItem(STOREITEM_VALUETYPE.BossStunner, -r.bomb);
			p.AddItem(STOREITEM_VALUETYPE.BombOn, -r.playerbomb);
			p.AddItem(STOREITEM_VALUETYPE.HyperBooster, -r.booster);
			p.AddItem(STOREITEM_VALUETYPE.GigaBooster, -r.gigabooster);
			p.AddItem(STOREITEM_VALUETYPE.SlowTime, -r.slowtime);
			if (r.get_score > w.GetScore) w = p.Warps[r.mode] = new WarpRecord { BossID = r.boss_id, EnemyID = r.enemy_id, GetScore = r.get_score, GetCombo = r.get_combo, DestroyBossCount = r.boss_count, StageLevel = r.stage_level };
			if (r.mode_clear && r.mode == (int)MODE_LEVEL_TYPE.Easy) p.EasyModeClear = p.NormalModeClear = true;	// the easy clear opens normal mode, as the client's clear does
			if (r.mode_clear && r.mode == (int)MODE_LEVEL_TYPE.Normal) p.NormalModeClear = true;
			foreach (var m in p.Missions.Where(m => m.Status == 0))
			{
				var d = data.Missions[m.MissionID];
				if (d.Mode != "All" && d.Mode != new[] { "Easy", "Normal", "Hell" }[r.mode]) continue;	// a mission counts only the games of its mode (the table's Mode)
				m.Count += d.Condition == "PlayCount" ? 1 : d.Condition == "KillCount" ? r.kill : d.Condition.EndsWith("BossKill") ? r.boss_kill : d.Condition == "StageClear" && r.end_stage >= d.Stage1 ? 1 : 0;
				if (m.Count >= d.CompleteCount) m.Status = 1;
			}
			return p.Fill(new RES_FINISHWARP
			{
				HighScore = p.HighScore, HighScoreFlightID = p.HighScoreFlight, WeekHighScoreFlightID = p.WeekHighScoreFlight, RecentScore = p.RecentScore, LastRecentScore = p.LastRecentScore,
				MessageCount = p.Messages.Count, Score = r.score, FriendScore = FriendScores(), HashCode = "", IsGradeChange = Grade(p.HighScore) != grade,
				BossID = w.BossID, EnemyID = w.EnemyID, GetScore = w.GetScore, GetCombo = w.GetCombo, DestroyBossCount = w.DestroyBossCount, StageLevel = w.StageLevel,
				CompleteEvent = CompletedEvents(), ConditionList = new List<ConditionData>(),
			});
		}

		object Invite(REQ_INVITE r)
		{
			var f = Friend(r.friendid);
			if (!player.Invited.Contains(f.Id)) player.Invited.Add(f.Id);
			return player.Fill(new RES_INVITE { InvitedCount = player.Invited.Count, FriendID = f.Id, FriendlyPoint = player.FriendlyPoint, MainFlight = new MainFlightInfo(), InviteMsg = "", HashCode = "", KakaoMsg = "" });
		}

		// the kinds of gift that "ALL" takes at once (as the client's "receive all" clears them)
		static readonly int[] giftKinds = { (int)eMessageType.Gift, (int)eMessageType.SendHeart, (int)eMessageType.RequestHeart, (int)eMessageType.Event };

		object AcceptMsg(REQ_ACCEPT_MSG r)
		{
			var taken = player.Messages.Where(m => r.msgid == "ALL" ? giftKinds.Contains(m.MsgType) : m.MsgID == r.msgid).ToList();
			if (taken.Count == 0 && r.msgid != "ALL") throw new Refusal(Malformed, "no such message");
			foreach (var msg in taken)
			{
				if (msg.MsgType == (int)eMessageType.PartyInvite && r.accept) JoinGroup(msg);
				if (msg.RewardItem != null) // a gift gives its items; `accept` answers a party invitation
					foreach (var item in msg.RewardItem) player.Give(item.ItemType, item.ItemNumber, item.ItemCount, data);
				player.Messages.Remove(msg);
			}
			return player.Fill(new RES_ACCEPT_MSG { MsgID = r.msgid, GroupID = player.GroupId, Message = "", FlightData = new MainFlightInfo() });
		}

		// a store row of the given kind, paid at the price the store shows
		QDataStore Buy(REQ_BUY_ITEM r, STORE_RETURN_TYPE kind)
		{
			int id;
			QDataStore s;
			if (!int.TryParse(r.store_item, out id) || !data.Store.TryGetValue(id, out s) || s.m_ReturnType != kind) throw new Refusal(Malformed, "no such store item");
			player.Pay(s.m_PriceType, s.m_Price);
			return s;
		}

		object BuyStoreItem(REQ_BUY_ITEM r)
		{
			var s = Buy(r, STORE_RETURN_TYPE.StorageItem);
			var type = data.StoreItems[s.m_StoreItemID].ValueType;
			player.AddItem(type, s.m_TotalCount);
			return player.Fill(new RES_BUY_STORE_ITEM { StoreItem = s.m_StoreID, Count = player.Item(type) });
		}

		object BuyPeriodItem(REQ_BUY_ITEM r)
		{
			int id;
			QDataStore s;
			if (!int.TryParse(r.store_item, out id) || !data.Store.TryGetValue(id, out s) || s.BuyTerms <= 1) throw new Refusal(Malformed, "no such period item");
			player.Pay(s.m_PriceType, s.m_Price);
			var type = data.StoreItems[s.m_StoreItemID].ValueType;
			DateTime from = player.ExpireSeconds(type) > 0 ? player.Expires[type] : DateTime.Now;
			player.Expires[type] = from.AddDays(s.BuyTerms);
			return player.Fill(new RES_BUY_PERIOD_ITEM { StoreItem = s.m_StoreItemID, ExpireTime = player.ExpireSeconds(type) });
		}

		// A payment cannot be verified here (there is no store to ask whether it was paid), so each one is refused.
		object Payment(REQ_PAYMENT r)
		{
			throw new Refusal(Malformed, "payment not verified");
		}

		object UnlockMain(REQ_UNLOCK_MAIN r)
		{
			var m = player.Main(r.flight_idx);
			if (m == null || !m.IsLocked) throw new Refusal(Malformed, "no locked plane");
			var plane = data.Planes[m.FlightID];
			if (plane.UnLockPrice <= 0 || plane.BuyType == BUY_TYPE.None) throw new Refusal(Malformed, "not for sale");
			player.Pay(plane.BuyType, plane.UnLockPrice);
			m.IsLocked = false;
			return player.Fill(new RES_UNLOCK_MAIN { FlightIDX = m.IDX });
		}

		object UnlockSub(REQ_UNLOCK_SUB r)
		{
			var s = player.Sub(r.flight_idx);
			if (s == null || !s.IsLocked) throw new Refusal(Malformed, "no locked sub");
			var sub = data.Subs[s.FlightID];
			if (sub.Price <= 0 || sub.BuyType == BUY_TYPE.None) throw new Refusal(Malformed, "not for sale");
			player.Pay(sub.BuyType, sub.Price);
			s.IsLocked = false;
			return player.Fill(new RES_UNLOCK_SUB { FlightID = s.FlightID, FlightIDX = s.IDX });
		}

		// the next level of the weapon, ability or bomb, at the RequireCore of that level
		object UpgradeMain(REQ_UPGRADE_MAIN r)
		{
			var m = OwnedMain(r.flight_idx);
			var plane = data.Planes[m.FlightID];
			QPartsData cur, next;
			int max, nextId;
			switch ((ListItem_Upgrade.UI_UPGRADE_PARTS)r.upgrade_type)
			{
				case ListItem_Upgrade.UI_UPGRADE_PARTS.UPGRADE_WEAPON: cur = data.Weapons[m.WeaponLevelID]; nextId = data.Weapons[m.WeaponLevelID].NextUpgrade; max = plane.MaxUpgradeWeapon; break;
				case ListItem_Upgrade.UI_UPGRADE_PARTS.UPGRADE_ABILITY: cur = data.Abilities[m.AbilityLevelID]; nextId = data.Abilities[m.AbilityLevelID].NextUpgrade; max = plane.MaxUpgradeAbility; break;
				case ListItem_Upgrade.UI_UPGRADE_PARTS.UPGRADE_BOMB: cur = data.Bombs[m.BombLevelID]; nextId = data.Bombs[m.BombLevelID].NextUpgrade; max = plane.MaxUpgradeBomb; break;
				default: throw new Refusal(Malformed, "bad upgrade type");
			}
			if (nextId == 0 || nextId != r.upgrade_id || cur.PartsLevel >= max) throw new Refusal(Malformed, "cannot upgrade");
			next = r.upgrade_type == (int)ListItem_Upgrade.UI_UPGRADE_PARTS.UPGRADE_WEAPON ? (QPartsData)data.Weapons[nextId] : r.upgrade_type == (int)ListItem_Upgrade.UI_UPGRADE_PARTS.UPGRADE_ABILITY ? (QPartsData)data.Abilities[nextId] : data.Bombs[nextId];
			player.Pay(BUY_TYPE.Core, next.RequireCore);
			if (r.upgrade_type == (int)ListItem_Upgrade.UI_UPGRADE_PARTS.UPGRADE_WEAPON) m.WeaponLevelID = nextId; else if (r.upgrade_type == (int)ListItem_Upgrade.UI_UPGRADE_PARTS.UPGRADE_ABILITY) m.AbilityLevelID = nextId; else m.BombLevelID = nextId;
			return player.Fill(new RES_UPGRADE_MAIN { FlightIDX = m.IDX, UpgradeType = r.upgrade_type, UpgradeID = nextId });
		}

		object UpgradeSub(REQ_UPGRADE_SUB r)
		{
			var s = OwnedSub(r.flight_idx);
			var cur = data.SubLevels[s.LevelID];
			if (cur.NextUpgrade == 0 || cur.NextUpgrade != r.upgrade_id || cur.Level >= data.Subs[s.FlightID].MaxUpgradeSub) throw new Refusal(Malformed, "cannot upgrade");
			player.Pay(BUY_TYPE.Core, data.SubLevels[cur.NextUpgrade].RequireCore);
			s.LevelID = cur.NextUpgrade;
			return player.Fill(new RES_UPGRADE_SUB { FlightIDX = s.IDX, UpgradeID = s.LevelID });
		}

		bool MaxLevel(MainFlightInfo m)
		{
			var plane = data.Planes[m.FlightID];
			return data.Weapons[m.WeaponLevelID].PartsLevel >= plane.MaxUpgradeWeapon && data.Abilities[m.AbilityLevelID].PartsLevel >= plane.MaxUpgradeAbility && data.Bombs[m.BombLevelID].PartsLevel >= plane.MaxUpgradeBomb;
		}

		void ResetLevels(MainFlightInfo m)
		{
			m.WeaponLevelID = data.FirstWeapon(m.FlightID); m.AbilityLevelID = data.FirstAbility(m.FlightID); m.BombLevelID = data.FirstBomb(m.FlightID);
			m.leftparts = m.rightparts = 0;
		}

		// class-up of a plane at full level into its StepUpPlane, at the StepUpPrice the hangar shows; the old plane as its StepUpResult says
		RES_CHANGE_MAIN ChangeMain(REQ_CHANGE_MAIN r)
		{
			var m = OwnedMain(r.flight_idx);
			var plane = data.Planes[m.FlightID];
			int i = Array.IndexOf(plane.StepUpPlane, r.change_id);
			var target = player.Mains.FirstOrDefault(x => x.FlightID == r.change_id);
			if (i < 0 || r.change_id == 0 || plane.StepUPType[i] == STEPUP_TYPE.None || target == null || !target.IsLocked || !MaxLevel(m)) throw new Refusal(Malformed, "cannot change");
			player.Pay(BUY_TYPE.Core, plane.StepUpPrice[i]);
			var res = new RES_CHANGE_MAIN();
			if (plane.StepUpResult == STEPUP_RESULT_TYPE.Lock) { m.IsLocked = true; ResetLevels(m); res.LockIDX = m.IDX; }
			else if (plane.StepUpResult == STEPUP_RESULT_TYPE.Remove) { m.leftparts = m.rightparts = 0; res.DelFIDX = m.IDX; }
			else if (plane.StepUpResult == STEPUP_RESULT_TYPE.Reset) { ResetLevels(m); res.ResetIDX = m.IDX; }
			target.IsLocked = false;
			player.MainIdx = target.IDX;
			res.NewFlight = target;
			return player.Fill(res);
		}

		RES_CHANGE_SUB ChangeSub(REQ_CHANGE_SUB r)
		{
			var s = OwnedSub(r.flight_idx);
			var sub = data.Subs[s.FlightID];
			var cur = data.SubLevels[s.LevelID];
			if (sub.StepUpSub == 0 || sub.StepUpSub != r.change_id || sub.StepUPType == STEPUP_TYPE.None || player.Subs.Any(x => x.FlightID == r.change_id) || cur.Level < sub.MaxUpgradeSub)
				throw new Refusal(Malformed, "cannot change");
			player.Pay(BUY_TYPE.Core, sub.StepUpPrice);
			var res = new RES_CHANGE_SUB();
			if (sub.StepUpResult == STEPUP_RESULT_TYPE.Lock) { s.IsLocked = true; s.LevelID = data.FirstSubLevel(s.FlightID); res.LockIDX = s.IDX; }
			else if (sub.StepUpResult == STEPUP_RESULT_TYPE.Remove) { player.Subs.Remove(s); res.DelFIDX = s.IDX; }
			else if (sub.StepUpResult == STEPUP_RESULT_TYPE.Reset) { s.LevelID = data.FirstSubLevel(s.FlightID); res.ResetIDX = s.IDX; }
			var made = new SubFlightInfo { IDX = player.NextIdx++, FlightID = r.change_id, LevelID = data.FirstSubLevel(r.change_id), CreateTime = DateTime.Now };
			player.Subs.Add(made);
			player.SubIdx = made.IDX;
			res.NewFlight = made;
			return player.Fill(res);
		}

		object GroupCreate(REQ_GROUP_CREATE r)
		{
			if (player.GroupId != "") throw new Refusal(Malformed, "already in a party");
			if (string.IsNullOrEmpty(r.groupname)) throw new Refusal(Malformed, "missing field groupname");
			player.GroupId = "G" + player.UserId;
			player.GroupName = r.groupname;
			player.GroupComment = r.comment ?? "";
			player.GroupCreated = DateTime.Now;
			parties[player.GroupId] = player;
			return new RES_GROUP_CREATE { GroupID = player.GroupId };
		}

		// the parties made in this run of the server, by their id: the captain's state, which holds the party's comment
		readonly Dictionary<string, PlayerState> parties = new Dictionary<string, PlayerState>();

		// mail for the players who sign in later in this run of the server: party invitations by their id
		readonly Dictionary<string, List<MsgData>> mail = new Dictionary<string, List<MsgData>>();

		// an invitation to the player's party, held for the friend's next sign-in
		object GroupInvite(REQ_GROUP_INVITE r)
		{
			RequireGroup();
			var f = Friend(r.friendid);
			if (!mail.ContainsKey(f.Id)) mail[f.Id] = new List<MsgData>();
			mail[f.Id].Add(new MsgData { FromUserID = player.UserId, MsgType = (int)eMessageType.PartyInvite, Count = 1, Message = player.GroupName, SendTime = DateTime.Now, EndDate = DateTime.Now.AddDays(1) });
			return new RES_GROUP_INVITE { FriendID = f.Id };
		}

		// a new player's sign-in: the mail held for it, and its welcome back if it was cheered
		void Deliver(PlayerState p)
		{
			List<MsgData> held;
			if (mail.TryGetValue(p.UserId, out held))
				foreach (var m in held) { m.MsgID = (p.NextMsgId++).ToString(); p.Messages.Add(m); }
			mail.Remove(p.UserId);
			WelcomeBack(p);
		}

		// an accepted invitation: the player leaves any party and joins the inviter's (named in the invitation, with its comment)
		void JoinGroup(MsgData invitation)
		{
			player.GroupId = "G" + invitation.FromUserID;
			player.GroupName = invitation.Message;
			player.GroupCaptain = invitation.FromUserID;
			PlayerState captain;
			player.GroupComment = parties.TryGetValue(player.GroupId, out captain) ? captain.GroupComment : "";
			player.GroupCreated = DateTime.Now;
		}

		void RequireGroup()
		{
			if (player.GroupId == "") throw new Refusal(Malformed, "no party");
		}

		// the player's party: the player, or the captain who invited the player and the player
		object GroupInfo()
		{
			RequireGroup();
			var p = player;
			return new RES_GROUP_INFO
			{
				GroupID = p.GroupId, Name = p.GroupName, Comment = p.GroupComment, CreateDate = p.GroupCreated, HighScore = p.HighScore, WeekHighScore = p.WeekHighScore,
				BossKillCount = p.TotalBossKill, KillCount = p.TotalKill, PlayCount = p.TotalPlayCount, Score = p.WeekHighScore, MemberPlayCount = p.TotalPlayCount, MemberScore = p.WeekHighScore,
				Member01 = p.GroupCaptain ?? p.UserId, MemberScore01 = p.WeekHighScore, Flight01 = p.Main(p.MainIdx).FlightID, Member02 = p.GroupCaptain == null ? "" : p.UserId, Member03 = "", EnemyName = "", Applied = p.GroupApplied,
			};
		}

		DateTime LeaveGroup()
		{
			RequireGroup();
			player.GroupId = "";
			player.GroupCaptain = null;
			player.GroupApplied = false;
			return DateTime.Now;
		}

		// once a day: a gift box drawn by its NormalRate
		object CheckIn(REQ_CHECKIN r)
		{
			if (player.CheckInDate.Date == DateTime.Today) throw new Refusal(Malformed, "already checked in today");
			player.CheckInDate = DateTime.Now;
			player.CheckInCount++;
			return player.Fill(new RES_CHECKIN { GiftID = GiveGiftBox(b => b.NormalRate) });
		}

		// a gift box drawn by the given rate, its reward given; its id
		int GiveGiftBox(Func<QDataGiftBox, float> rate)
		{
			var boxes = data.GiftBoxes.Values.ToList();
			double pick = random.NextDouble() * boxes.Sum(rate);
			var box = boxes.First(b => (pick -= rate(b)) < 0 || b == boxes.Last());
			player.Give(box.RewardType.ToString(), box.RewardValue, box.RewardType == GIFTBOX_REWARDTYPE.StoreItem ? box.Count : box.RewardValue, data);
			return box.GiftID;
		}

		// the planes of the plane gift (ePLANE_GIFT_TYPE), as the client's PlaneGift offers them
		static readonly Dictionary<int, int> giftPlanes = new Dictionary<int, int> { { (int)ePLANE_GIFT_TYPE.ET_SAVER, 1002 }, { (int)ePLANE_GIFT_TYPE.ET_SHOOTER, 1011 }, { (int)ePLANE_GIFT_TYPE.ET_HUNTRESS, 1111 }, { (int)ePLANE_GIFT_TYPE.ET_SKYWING, 1102 } };

		// a plane gift, once: the pre-registration gift (event 0), or the gift for the first easy-mode clear (event 1); a gift plane is
		// unlocked, the gold gives the core a plane for sale costs
		object GiveFlight(REQ_GIVEFLIGHT r)
		{
			if (r.event_type == 0 ? player.GiveFlight : r.event_type != 1 || !player.EasyModeClear || player.EasyModeReward) throw new Refusal(Malformed, "no plane gift");
			if (r.event_type == 0) player.GiveFlight = true; else player.EasyModeReward = true;
			int planeId;
			var plane = giftPlanes.TryGetValue(r.reward_type, out planeId) ? player.Mains.FirstOrDefault(m => m.FlightID == planeId) : null;
			if (plane != null) plane.IsLocked = false;
			int gold = r.reward_type == (int)ePLANE_GIFT_TYPE.ET_GOLD ? data.Planes.Values.Where(x => x.BuyType == BUY_TYPE.Core).Max(x => x.UnLockPrice) : 0; // gold worth a plane for sale
			player.Core += gold;
			return new RES_GIVEFLIGHT { event_type = r.event_type, IsEasyModeReward = player.EasyModeReward, RewardType = plane != null ? 1 : 0, RewardCore = gold, MainFlight = plane };
		}

		string PartsList()
		{
			return JsonMapper.ToJson(player.Parts.Where(kv => kv.Value > 0).ToDictionary(kv => kv.Key.ToString(), kv => kv.Value));
		}

		int PartsCount(int id) { int n; return player.Parts.TryGetValue(id, out n) ? n : 0; }

		// a part of the table (of those the filter lets through), each grade half as likely as the grade below it, as two of a
		// grade combine into one of the next
		int DrawPart(Func<QDataPartsAbility, bool> filter)
		{
			var parts = data.Parts.Values.Where(filter).ToList();
			Func<QDataPartsAbility, double> weight = x => Math.Pow(0.5, (int)x.GetPartsGrade());
			double pick = random.NextDouble() * parts.Sum(weight);
			return parts.First(x => (pick -= weight(x)) < 0 || x == parts.Last()).PartsID;
		}

		object MissionConfirm(REQ_MISSIONCONFIRM_V31 r)
		{
			var done = player.Missions.Where(m => m.Status == 1 && (r.missionid == 0 ? data.Missions[m.MissionID].MissionType == r.type : m.MissionID == r.missionid)).ToList();
			if (r.missionid != 0 && done.Count == 0) throw new Refusal(Malformed, "mission not complete");
			var items = new List<MissionItemData>();
			foreach (var m in done)
			{
				var d = data.Missions[m.MissionID];
				m.Status = 2;
				player.Give(d.PlanType, d.PlanTypeNumber, d.PlanTypeQuantity, data);
				if (data.StoreItems.ContainsKey(d.PlanTypeNumber)) items.Add(new MissionItemData { ItemNumber = d.PlanTypeNumber, Count = player.Item(data.StoreItems[d.PlanTypeNumber].ValueType) });
			}
			return player.Fill(new RES_MISSIONCONFIRM { MissionItemList = items, RewardedMissionList = done });
		}

		// a capsule at the price the gacha shows (Price_Sale, Price10_Sale), in core (the gold cube) or crystals (CapsuleType 2,
		// the crystal cube of CubeSelect); each draw a part or a gold-capsule item
		object Gacha(REQ_GACHA r)
		{
			QDataCapsuleChance cap;
			if (r.capsuletype >= (int)eMessageType.MESSAGETYPE_WAKEUPME_REWARD && r.consecutive == 1 && player.GoldCubeTickets > 0)
			{	// the run a wake-up reward's gold cube ticket pays for (asked with the reward message's type)
				player.GoldCubeTickets--;
				cap = data.Capsules.Values.First(c => c.CapsuleType == 1);
			}
			else if (!data.Capsules.TryGetValue(r.capsuletype, out cap) || (r.consecutive != 1 && r.consecutive != 10)) throw new Refusal(Malformed, "no such capsule");
			else player.Pay(cap.CapsuleType == 2 ? BUY_TYPE.Crystal : BUY_TYPE.Core, r.consecutive == 10 ? cap.Price10_Sale : cap.Price_Sale);
			var res = new RES_GACHA();
			for (int i = 0; i < r.consecutive; i++)
			{
				if (random.Next(100) < cap.PartsChance)
				{
					int part = DrawPart(x => true);
					player.Parts[part] = PartsCount(part) + 1;
					res.CapsuleRewardList.Add(new CapsuleRewardInfo { RewardType = (int)Gacharesult.CapsuleReward.PARTS, RewardID = part, TotalCount = PartsCount(part) });
					continue;
				}
				int roll = random.Next(1000);
				var gc = data.GoldCapsules.Values.FirstOrDefault(g => roll >= g.CapsuleRangeMin && roll <= g.CapsuleRangeMax) ?? data.GoldCapsules.Values.First();
				player.Give(gc.ReturnID == 1 ? "Star" : "Item", gc.ReturnID, gc.ReturnValue, data);
				int total = gc.ReturnID == 1 ? player.Star : data.StoreItems.ContainsKey(gc.ReturnID) ? player.Item(data.StoreItems[gc.ReturnID].ValueType) : 0;
				res.CapsuleRewardList.Add(new CapsuleRewardInfo { RewardType = (int)Gacharesult.CapsuleReward.GOLD_CAPSULE, RewardID = gc.GoldCapsuleID, TotalCount = total });
			}
			return player.Fill(res);
		}

		// a continue in game at the core the client shows: a final-continue price of the mode in the continue table
		object Relay(REQ_RELAYGAME r)
		{
			var prices = data.Continues.Values.Select(c => r.mode == (int)MODE_LEVEL_TYPE.Easy ? c.Easy_Final_Core : r.mode == (int)MODE_LEVEL_TYPE.Normal ? c.Normal_Final_Core : c.Hell_Final_Core);
			if (r.Core <= 0 || !prices.Contains(r.Core)) throw new Refusal(Malformed, "bad price");
			player.Pay(BUY_TYPE.Core, r.Core);
			return player.Fill(new RES_RELAYGAME());
		}
	}
}
