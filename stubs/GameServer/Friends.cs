// Stand-in for the game's server, written for this project: the friends' stars and wake-up, and the
// weekly ranking. A star goes to a friend once an hour (SENDSTAR; the friend's score row tells the wait).
// A resting friend (WAKE_UP_STATUS SleepLv*) can be cheered once (WAKEUP): the friend is then waiting
// (WakeUpByMe) for a day, the player's next WAKEUPCHECK reports the sender's reward once, and a wake-up
// reward message (MESSAGETYPE_WAKEUP_REWARD, opened in the message box) holds the cheer's rewards. The
// cheered friend, signing in next, is welcomed back (WAKEUPCHECK's WakeUpInvited and WakeUpReciver, once)
// with a reward message of its own; the gold cube ticket of a reward pays for the gold cube run that the
// client asks for when the reward is opened. The week turns on
// Monday: a player's first INIT of a week moves this week's score to last week's (for the player and the
// friends) and, when the player scored last week, holds the week's rank reward (GRADEREWARD, once).
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	public sealed partial class Server
	{
		public const int WakeUpWaitSeconds = 86400, StarWaitSeconds = 3600;

		/// <summary>Weeks the stand-in's calendar runs ahead of the clock (a test turns the week with it).</summary>
		public int WeeksPassed;

		DateTime ThisWeek
		{
			get { var today = DateTime.Today; return today.AddDays(-(((int)today.DayOfWeek + 6) % 7) + 7 * WeeksPassed); }
		}

		// the friends' scores, each with the seconds left before the next star to them
		List<ScoreData> FriendScores()
		{
			foreach (var f in player.Friends) f.NextSendSecond = StarWait(f.Id);
			return player.Friends;
		}

		int StarWait(string id)
		{
			DateTime next;
			return player.StarSentUntil.TryGetValue(id, out next) && next > DateTime.Now ? (int)Math.Ceiling((next - DateTime.Now).TotalSeconds) : 0;
		}

		object SendStar(REQ_SEND_STAR r)
		{
			var f = Friend(r.friendid);
			if (StarWait(f.Id) > 0) throw new Refusal(Malformed, "star already sent");
			player.StarSentUntil[f.Id] = DateTime.Now.AddSeconds(StarWaitSeconds);
			return new RES_SEND_STAR { FriendID = f.Id, NextStarSec = StarWaitSeconds, MessageCount = player.Messages.Count, FriendlyPoint = player.FriendlyPoint, ProudKing = player.ProudKing, HashCode = "", KakaoMsg = "" };
		}

		// the cheer's reward: what the resting friend's row shows, and what the reward message holds
		static ItemData CheerReward() { return new ItemData { ItemType = WAKE_UP_SENDER.GoldCubeTicket.ToString(), ItemCount = 1 }; }

		static bool Resting(WAKE_UP_STATUS s) { return s == WAKE_UP_STATUS.SleepLv1 || s == WAKE_UP_STATUS.SleepLv2 || s == WAKE_UP_STATUS.SleepLv3; }

		WAKE_UP_STATUS WakeUpStatus(string id)
		{
			WAKE_UP_STATUS s;
			if (!player.WakeUp.TryGetValue(id, out s)) return WAKE_UP_STATUS.Activity;
			if (s == WAKE_UP_STATUS.WakeUpByMe && DateTime.Now >= player.WakeUpUntil[id]) player.WakeUp[id] = s = WAKE_UP_STATUS.Activity;
			return s;
		}

		object FriendStatus()
		{
			return new RES_FRIENDSTATUSCHECK
			{
				FriendStatusList = player.Friends.Select(f =>
				{
					var s = WakeUpStatus(f.Id);
					return new ActiveStatusData
					{
						Id = f.Id, WakeUpStatus = s.ToString(), RewardItem = s == WAKE_UP_STATUS.Activity ? new ItemData() : CheerReward(),
						WakeUpSecond = s == WAKE_UP_STATUS.WakeUpByMe ? (int)(player.WakeUpUntil[f.Id] - DateTime.Now).TotalSeconds : 0,
					};
				}).ToList(),
			};
		}

		object WakeUp(REQ_WAKEUP r)
		{
			var f = Friend(r.friendid);
			if (!Resting(WakeUpStatus(f.Id))) return new RES_WAKEUP { WakeUpResult = false, FriendID = f.Id, KakaoMsg = "" };
			player.WakeUp[f.Id] = WAKE_UP_STATUS.WakeUpByMe;
			player.WakeUpUntil[f.Id] = DateTime.Now.AddSeconds(WakeUpWaitSeconds);
			player.SenderReward = WAKE_UP_SENDER.GoldCubeTicket;
			cheered[f.Id] = player.UserId;
			player.Messages.Add(new MsgData
			{
				MsgID = (player.NextMsgId++).ToString(), FromUserID = f.Id, MsgType = (int)eMessageType.MESSAGETYPE_WAKEUP_REWARD, Count = 1, Message = "Your cheer woke a friend.", SendTime = DateTime.Now,
				RewardItem = new List<ItemData> { new ItemData { ItemType = "Core", ItemCount = 500 }, CheerReward() },
			});
			return new RES_WAKEUP { WakeUpResult = true, NextWakeUpSec = WakeUpWaitSeconds, FriendID = f.Id, KakaoMsg = "" };
		}

		object WakeUpCheck()
		{
			var sender = player.SenderReward;
			player.SenderReward = WAKE_UP_SENDER.None;
			var res = new RES_WAKEUPCHECK { WakeUpSender = sender.ToString(), WakeUpInvited = player.WakeUpInvited, WakeUpReciver = player.WakeUpReceiver };
			player.WakeUpInvited = player.WakeUpReceiver = false;
			return res;
		}

		// the friends cheered in this run of the server, each with the one who cheered
		readonly Dictionary<string, string> cheered = new Dictionary<string, string>();

		// a cheered friend's first sign-in: welcomed back, with the receiver's reward box from the one who cheered
		void WelcomeBack(PlayerState p)
		{
			string by;
			if (!cheered.TryGetValue(p.UserId, out by)) return;
			cheered.Remove(p.UserId);
			p.WakeUpInvited = p.WakeUpReceiver = true;
			p.Messages.Add(new MsgData
			{
				MsgID = (p.NextMsgId++).ToString(), FromUserID = by, MsgType = (int)eMessageType.MESSAGETYPE_WAKEUP_REWARD, Count = 1, Message = "Your friends cheered for you.", SendTime = DateTime.Now,
				RewardItem = new List<ItemData> { new ItemData { ItemType = "Core", ItemCount = 500 }, CheerReward() },
			});
		}

		// the first INIT of a week: this week's scores become last week's
		bool TurnWeek(PlayerState p)
		{
			if (p.WeekSeen >= ThisWeek) return false;
			if (p.WeekSeen != default(DateTime))
			{
				p.LastRecentScore = p.RecentScore;
				p.RecentScore = p.WeekHighScore = 0;
				p.GradeReward = p.LastRecentScore > 0;
				foreach (var f in p.Friends) f.LastRecentScore = f.RecentScore;
			}
			p.WeekSeen = ThisWeek;
			return true;
		}

		// the rank (ePlayerRank) a score reaches
		QDataPlayerRank Grade(long score) { return data.Ranks.Values.Where(x => score >= x.MinScore).OrderBy(x => x.MinScore).Last(); }

		// the keep reward of last week's rank (ePlayerRank), once
		object GradeReward()
		{
			if (!player.GradeReward) return new RES_GRADEREWARD { result = false };
			player.GradeReward = false;
			var rank = Grade(player.LastRecentScore);
			if (rank.KeepReward_Type == (int)GIFTBOX_REWARDTYPE.Crystal) player.Crystal += rank.Keep_Crystal;
			else player.Core += rank.Keep_Core;
			return new RES_GRADEREWARD { result = true };
		}
	}
}
