// Stand-in for the game's server, written for this project: an HTTP server on 127.0.0.1 that answers
// each `cmd` NetPlayManager posts (raiders/auth.aspx and raiders/game.aspx) with the JSON of the
// game's own RES_ classes, from one player's state kept in memory.
// Requests are checked as the client makes them: the form fields, `ahcd` (the [QCrypt] fields, DES
// with the game's data key) and `code` (MD5 of the [QHash] values).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using ICSharpCode.SharpZipLib.BZip2;
using LitJson;

namespace GameServer
{
	public sealed class Refusal : Exception
	{
		public readonly int Code;
		public Refusal(int code, string message) : base(message) { Code = code; }
	}

	public sealed partial class Server : IDisposable
	{
		// error codes the client knows: 1 unknown error, 103 result failed, 723/724 not enough core/crystal, 910 auth error
		public const int Malformed = 1, NoGame = 103, NoCore = 723, NoCrystal = 724, NoStar = 725, NoUser = 910;
		static readonly Type[] packed = { typeof(List<ScoreData>), typeof(List<MainFlightInfo>), typeof(List<SubFlightInfo>), typeof(List<MsgData>), typeof(List<MissionData>), typeof(List<ConditionData>) };

		readonly HttpListener listener = new HttpListener();
		readonly string key;
		readonly object gate = new object();
		readonly Dictionary<string, Func<Dictionary<string, string>, object>> cmds = new Dictionary<string, Func<Dictionary<string, string>, object>>();
		readonly Tables data;
		PlayerState player;

		public string Url { get; private set; }

		// dataKey: the DES key of the GameData/QCameraUtilData prefab. Reads the game's data tables on the calling thread.
		public Server(int port, string dataKey)
		{
			key = dataKey;
			data = new Tables();
			Url = "http://127.0.0.1:" + (port == 0 ? FreePort() : port) + "/";
			listener.Prefixes.Add(Url);
			RegisterCommands();
		}

		public void Start()
		{
			listener.Start();
			Task.Run(Loop);
		}

		public void Stop()
		{
			if (listener.IsListening) listener.Stop();
			listener.Close();
		}

		public void Dispose() { Stop(); }

		static int FreePort()
		{
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			return port;
		}

		async Task Loop()
		{
			while (listener.IsListening)
			{
				HttpListenerContext ctx;
				try { ctx = await listener.GetContextAsync(); }
				catch (Exception) { return; }
				try { Serve(ctx); }
				catch (Exception e) { Console.WriteLine("[server] " + e.Message); }
			}
		}

		void Serve(HttpListenerContext ctx)
		{
			string body;
			using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
			var form = ParseForm(body);
			string path = ctx.Request.Url.AbsolutePath, json = null;
			lock (gate)
			{
				if (path == "/raiders/auth.aspx" || path == "/raiders/game.aspx") json = Command(ctx.Request.QueryString["cmd"], form);
			}
			var bytes = Encoding.UTF8.GetBytes(json ?? "not found");
			ctx.Response.StatusCode = json == null ? 404 : 200;
			ctx.Response.ContentType = "application/json; charset=utf-8";
			ctx.Response.ContentLength64 = bytes.Length;
			ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
			ctx.Response.Close();
		}

		static Dictionary<string, string> ParseForm(string body)
		{
			var form = new Dictionary<string, string>();
			foreach (var pair in body.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
			{
				int eq = pair.IndexOf('=');
				string name = eq < 0 ? pair : pair.Substring(0, eq), value = eq < 0 ? "" : pair.Substring(eq + 1);
				form[Unescape(name)] = Unescape(value);
			}
			return form;
		}

		static string Unescape(string s) { return Uri.UnescapeDataString(s.Replace('+', ' ')); }

		string Command(string cmd, Dictionary<string, string> form)
		{
			try
			{
				Func<Dictionary<string, string>, object> handler;
				if (cmd == null || !cmds.TryGetValue(cmd, out handler)) throw new Refusal(Malformed, "unknown cmd " + cmd);
				return ToJson(handler(form));
			}
			catch (Refusal r) { return Error(r.Code, r.Message); }
			catch (Exception e) { return Error(Malformed, e.Message); }
		}

		static string Error(int code, string message)
		{
			return JsonMapper.ToJson(new Dictionary<string, object> { { "ERRCODE", code.ToString() }, { "ERRMSG", message } });
		}

		// registers a cmd: the request is read and checked as TReq, its userid must be the player's (but for AUTH)
		void On<TReq>(string cmd, Func<TReq, object> handler) where TReq : new()
		{
			cmds[cmd] = form =>
			{
				TReq req = Read<TReq>(form);
				if (cmd != "AUTH" && (player == null || player.UserId != (string)typeof(TReq).GetField("userid").GetValue(req)))
					throw new Refusal(NoUser, "unknown user");
				if (player != null) player.RefillStars();
				return handler(req);
			};
		}

		// Reads the fields toPostParams sent: plain fields by name, [QCrypt] fields from `ahcd`; `code` must be
		// the MD5 of the [QHash] values in field order. A value field the client always sends must be there.
		T Read<T>(Dictionary<string, string> form) where T : new()
		{
			string ahcd;
			var crypt = form.TryGetValue("ahcd", out ahcd) ? Decrypt(ahcd) : new Dictionary<string, string>();
			var req = new T();
			var hash = new StringBuilder();
			foreach (FieldInfo f in typeof(T).GetFields())
			{
				bool isHash = f.IsDefined(typeof(QHashAttribute), true);
				string value;
				if (!(f.IsDefined(typeof(QCryptAttribute), true) ? crypt : form).TryGetValue(f.Name, out value))
				{
					if (f.FieldType.IsValueType) throw new Refusal(Malformed, "missing field " + f.Name);
					continue;
				}
				if (isHash) hash.Append(value);
				try { f.SetValue(req, f.FieldType == typeof(string) ? value : Convert.ChangeType(value, f.FieldType, System.Globalization.CultureInfo.InvariantCulture)); }
				catch (FormatException) { throw new Refusal(Malformed, "bad field " + f.Name); }
			}
			string code;
			if (!form.TryGetValue("code", out code) || code != Md5(hash.ToString())) throw new Refusal(Malformed, "bad code");
			return req;
		}

		static string Md5(string s)
		{
			using (var md5 = MD5.Create())
				return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(s))).Replace("-", "").ToLowerInvariant();
		}

		// QCameraUtil's scheme: DES (CBC, PKCS7) with key = IV = the data key, UTF-16 text, base64
		string DecryptText(string base64)
		{
			try
			{
				using (var des = DES.Create())
				{
					des.Key = des.IV = Encoding.ASCII.GetBytes(key);
					byte[] input = Convert.FromBase64String(base64);
					return Encoding.Unicode.GetString(des.CreateDecryptor().TransformFinalBlock(input, 0, input.Length));
				}
			}
			catch (Exception) { throw new Refusal(Malformed, "bad crypt"); }
		}

		Dictionary<string, string> Decrypt(string ahcd)
		{
			try { return JsonMapper.ToObject<Dictionary<string, string>>(DecryptText(ahcd)); }
			catch (JsonException) { throw new Refusal(Malformed, "bad ahcd"); }
		}

		// A list as NetPlayManager.unzippedList reads it: base64 of a 4-byte little-endian length and BZip2 data of the JSON.
		static string Pack(string json)
		{
			byte[] raw = Encoding.UTF8.GetBytes(json);
			var ms = new MemoryStream();
			ms.Write(BitConverter.GetBytes(raw.Length), 0, 4);
			using (var bz = new BZip2OutputStream(ms) { IsStreamOwner = false }) bz.Write(raw, 0, raw.Length);
			return Convert.ToBase64String(ms.ToArray());
		}

		// The RES_ object as LitJson writes it, with null lists sent empty and the lists the client unpacks packed.
		static string ToJson(object res)
		{
			var obj = new Dictionary<string, object>();
			foreach (PropertyInfo p in res.GetType().GetProperties()) obj[p.Name] = p.GetValue(res, null);
			foreach (FieldInfo f in res.GetType().GetFields())
			{
				object v = f.GetValue(res);
				if (v == null && typeof(IList).IsAssignableFrom(f.FieldType)) v = Activator.CreateInstance(f.FieldType);
				if (v != null && packed.Contains(f.FieldType)) v = Pack(JsonMapper.ToJson(v));
				obj[f.Name] = v;
			}
			return JsonMapper.ToJson(obj);
		}
	}
}
