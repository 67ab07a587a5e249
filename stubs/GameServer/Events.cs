// Stand-in for the game's server, written for this project: the events the server runs, from the setting
// GAME_SERVER_EVENTS (a JSON list; each event has EventInfo's fields and the reward of its popup:
// EventContent2, RewardType 1 core, 2 crystal or 3 a plane whose PlaneID is RewardValue, RewardValue,
// RewardCount). EVENTCHECK lists those not yet taken, to be shown once a sign-in; INIT tells each one the player has not yet taken as in progress;
// EVENTCONFIRM takes part in one, gives its reward with a GM message (type 8) that says so, and the next
// INIT or FINISH tells it complete, once.
using System;
using System.Collections.Generic;
using System.Linq;
using LitJson;

namespace GameServer
{
	/// <summary>An event the server runs: the cross-marketing event the client lists, and its reward.</summary>
	public sealed class ServerEvent : EventInfo
	{
		public string EventContent2;
		public int RewardType, RewardValue, RewardCount;

		public EventPopupInfo Popup()
		{
			return new EventPopupInfo { EventTitle = EventTitle, EventContent1 = EventContent, EventContent2 = EventContent2 ?? "", RewardType = RewardType, RewardValue = RewardValue, RewardCount = RewardCount };
		}
	}

	public sealed partial class Server
	{
		/// <summary>The events the server runs; none unless the setting or its owner adds some.</summary>
		readonly List<ServerEvent> Events = new List<ServerEvent>();

		/// <summary>Adds the events of a JSON list (the setting GAME_SERVER_EVENTS); nothing for an empty setting.</summary>
		public void AddEvents(string json)
		{
			if (!string.IsNullOrEmpty(json)) Events.AddRange(JsonMapper.ToObject<List<ServerEvent>>(json));
		}

		List<EventPopupInfo> InProgressEvents()
		{
			return Events.Where(e => !player.EventsTaken.Contains(e.EventID)).Select(e => e.Popup()).ToList();
		}

		// the events taken since the player was last told, told once
		List<EventPopupInfo> CompletedEvents()
		{
			var done = player.EventsToTell.Select(id => Events.First(e => e.EventID == id).Popup()).ToList();
			player.EventsToTell.Clear();
			return done;
		}

		// the events listed since the player's sign-in (its access token): the client shows a panel for each event of a listing
		readonly HashSet<string> listed = new HashSet<string>();
		string listedFor;

		// the events not yet taken; IsEvent (show them) only when one of them is not yet listed since the sign-in
		object EventCheck()
		{
			if (listedFor != player.Token) { listed.Clear(); listedFor = player.Token; }
			var open = Events.Where(e => !player.EventsTaken.Contains(e.EventID)).ToList();
			bool fresh = open.Count(e => listed.Add(e.EventID)) > 0;
			return new RES_EVENTCHECK { IsEvent = fresh, EventList = open.Cast<EventInfo>().ToList(), LineMessage = "" };
		}

		object EventConfirm(REQ_EVENTCONFIRM r)
		{
			var e = Events.FirstOrDefault(x => x.EventID == r.eventid);
			if (e == null) throw new Refusal(Malformed, "no such event");
			if (!player.EventsTaken.Contains(e.EventID))
			{
				player.EventsTaken.Add(e.EventID);
				player.EventsToTell.Add(e.EventID);
				if (e.RewardType == 3) { var plane = player.Mains.FirstOrDefault(m => m.FlightID == e.RewardValue); if (plane != null) plane.IsLocked = false; }
				else player.Give(e.RewardType == 2 ? "Crystal" : "Core", 0, e.RewardValue, data);
				player.Messages.Add(new MsgData { MsgID = (player.NextMsgId++).ToString(), FromUserID = "GM", MsgType = (int)eMessageType.REQ_SEND_GIFT, Count = 1, Message = e.EventTitle + ": thank you for taking part. Your reward is given.", SendTime = DateTime.Now });
			}
			return new RES_EVENTCONFIRM { EventID = e.EventID };
		}
	}
}
