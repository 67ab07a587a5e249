// Stand-in for the game's server, written for this project: the .aspx pages NetModuleMgr posts to
// (one form field `Data`: the request's JSON, DES-encrypted with the data key where the client
// encrypts it). No RES_ class is read for them, so each answers the state's plain values as JSON.
using System;
using System.Collections.Generic;
using System.Linq;
using LitJson;
using NetModule.Protocol;

namespace GameServer
{
	public sealed partial class Server
	{
		const ulong UserIdx = 1;
		readonly Dictionary<ulong, PlaneSaveRequest> modulePlanes = new Dictionary<ulong, PlaneSaveRequest>();
		readonly int[] moduleItems = new int[6];
		int moduleLevel, moduleExp;
		ulong nextPlane = 1;

		string Module(string page, Dictionary<string, string> form)
		{
			try
			{
				string raw;
				if (!form.TryGetValue("Data", out raw)) throw new Refusal(Malformed, "missing field Data");
				string json = raw.TrimStart().StartsWith("{") ? raw : DecryptText(raw);
				switch (page)
				{
					case "user_login":
					case "user_create":
						var login = Parse<UserLoginRequest>(json);
						if (string.IsNullOrEmpty(login.UUID)) throw new Refusal(Malformed, "missing field UUID");
						if (player == null || player.UserId != login.UUID) player = new PlayerState(login.UUID, null, data);
						return JsonMapper.ToJson(new { UserIdx, login.UUID });
					case "user_logout": User(Parse<UserLogoutRequest>(json).UserIdx); return JsonMapper.ToJson(new { UserIdx });
					case "user_load": User(Parse<UserLoadRequest>(json).UserIdx); return UserJson();
					case "user_save":
						var save = Parse<UserSaveRequest>(json);
						User(save.UserIdx);
						moduleLevel = save.Lv; moduleExp = save.Exp; player.Core = save.Gold; player.Crystal = save.Cristal;
						player.HighScore = Math.Max(player.HighScore, save.Score);
						return UserJson();
					case "user_item_buy":
						var buy = Parse<UserItemBuyRequest>(json);
						User(buy.UserIdx);
						if (buy.ItemSlot < 1 || buy.ItemSlot > 5 || buy.ItemCount <= 0 || buy.TotalGold < 0) throw new Refusal(Malformed, "bad item");
						player.Pay(BUY_TYPE.Core, buy.TotalGold);
						moduleItems[buy.ItemSlot] += buy.ItemCount;
						return JsonMapper.ToJson(new { UserIdx, Gold = player.Core, Items = moduleItems.Skip(1).ToArray() });
					case "game_start":
						User(Parse<GameStartRequest>(json).UserIdx);
						return JsonMapper.ToJson(new { UserIdx, Items = moduleItems.Skip(1).ToArray() });
					case "plane_create":
						var create = Parse<PlaneCreateRequest>(json);
						User(create.UserIdx);
						var plane = Parse<PlaneSaveRequest>(json);
						plane.PlaneIdx = nextPlane++;
						modulePlanes[plane.PlaneIdx] = plane;
						return JsonMapper.ToJson(new { UserIdx, plane.PlaneIdx, create.PlaneID, create.Class });
					case "plane_save":
						var saved = Parse<PlaneSaveRequest>(json);
						User(saved.UserIdx);
						if (!modulePlanes.ContainsKey(saved.PlaneIdx)) throw new Refusal(Malformed, "no such plane");
						modulePlanes[saved.PlaneIdx] = saved;
						return JsonMapper.ToJson(saved);
					case "plane_delete":
						var del = Parse<PlaneDeleteRequest>(json);
						User(del.UserIdx);
						if (!modulePlanes.Remove(del.PlaneIdx)) throw new Refusal(Malformed, "no such plane");
						return JsonMapper.ToJson(new { UserIdx, del.PlaneIdx });
					case "plane_list":
						User(Parse<PlaneListRequest>(json).UserIdx);
						return JsonMapper.ToJson(new { UserIdx, Planes = modulePlanes.Values.ToList() });
					default: return null;
				}
			}
			catch (Refusal r) { return Error(r.Code, r.Message); }
			catch (Exception e) { return Error(Malformed, e.Message); }
		}

		static T Parse<T>(string json)
		{
			try { return JsonMapper.ToObject<T>(json); }
			catch (JsonException) { throw new Refusal(Malformed, "bad Data"); }
		}

		void User(ulong idx)
		{
			if (player == null || idx != UserIdx) throw new Refusal(NoUser, "unknown user");
		}

		string UserJson()
		{
			return JsonMapper.ToJson(new { UserIdx, Lv = moduleLevel, Exp = moduleExp, Score = player.HighScore, Gold = player.Core, Cristal = player.Crystal });
		}
	}
}
