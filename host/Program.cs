// The start: does the engine's part for the game's scripts. It registers the scenes and prefabs,
// starts the game-server stand-in (port from GAME_SERVER_PORT, 0 = a free one; GAME_SERVER_URL is set
// to its address unless already set; GAME_MAINTENANCE, when set, is the reason of a maintenance the sign-in
// service announces from an hour ago to an hour on), loads the logo scene (or the scene named on the command line)
// and runs frames at a fixed step, reading commands from standard input, one a line:
// The game server's events come from the setting GAME_SERVER_EVENTS (a JSON list, see stubs/GameServer/Events.cs).
//   wait SECONDS | click NAME | type NAME TEXT (selects the input of that name and types the text into it)
//   | touch X Y [X2 Y2 ...] (a tap, or a drag on through the further points) | key K | scene NAME | show (with the texts of labels and text meshes) | quit
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Internal;

namespace Host
{
	public static class Program
	{
		public const float FrameStep = 1f / 30f;

		public static int Main(string[] args)
		{
			Prefabs.Register();
			Scenes.Register();
			int port;
			int.TryParse(Environment.GetEnvironmentVariable("GAME_SERVER_PORT"), out port);
			var server = new GameServer.Server(port, Prefabs.DataKey);
			server.AddEvents(Environment.GetEnvironmentVariable("GAME_SERVER_EVENTS"));
			server.Start();
			if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_SERVER_URL"))) Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.Url);
			Console.WriteLine("[host] game server at " + server.Url);
			string maintenance = Environment.GetEnvironmentVariable("GAME_MAINTENANCE");
			if (!string.IsNullOrEmpty(maintenance)) WemeManager.ScheduleMaintenance(DateTime.Now.AddHours(-1), DateTime.Now.AddHours(1), maintenance);
			if (args.Length > 0) Application.LoadLevel(args[0]);
			else Application.LoadLevel(0);
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				if (!Run(line.Trim()) || Application.isQuitting) break;	// the game's own quit ends the run too
			}
			server.Stop();
			return 0;
		}

		/// <summary>Runs one command; false when the run should end.</summary>
		public static bool Run(string command)
		{
			var parts = command.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length == 0 || parts[0].StartsWith("#")) return true;
			string arg = parts.Length > 1 ? parts[1].Trim() : "";
			switch (parts[0])
			{
				case "wait":
					Wait(float.Parse(arg, CultureInfo.InvariantCulture));
					break;
				case "click":
					var target = GameObject.Find(arg);
					if (target == null) Console.WriteLine("[host] no active object named " + arg);
					else target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
					Player.Step(FrameStep);
					break;
				case "type":
					var typed = arg.Split(new[] { ' ' }, 2);
					var input = GameObject.Find(typed[0]);
					if (input == null) Console.WriteLine("[host] no active object named " + typed[0]);
					else
					{
						input.SendMessage("OnSelect", true, SendMessageOptions.DontRequireReceiver);
						Input.FeedText(typed.Length > 1 ? typed[1] : "");
					}
					Player.Step(FrameStep);
					break;
				case "touch":
					var xy = arg.Split(' ').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
					Input.FeedTouch(new Vector2(xy[0], xy[1]), TouchPhase.Began);
					Player.Step(FrameStep);
					for (int i = 2; i + 1 < xy.Length; i += 2)	// a drag: the finger moved on to each further point
					{
						Input.FeedTouch(new Vector2(xy[i], xy[i + 1]), TouchPhase.Moved);
						Player.Step(FrameStep);
					}
					Input.FeedTouch(new Vector2(xy[xy.Length - 2], xy[xy.Length - 1]), TouchPhase.Ended);
					Player.Step(FrameStep);
					break;
				case "key":
					var key = (KeyCode)Enum.Parse(typeof(KeyCode), arg, true);
					Input.FeedKey(key, true);
					Player.Step(FrameStep);
					Input.FeedKey(key, false);
					Player.Step(FrameStep);
					break;
				case "scene":
					Application.LoadLevel(arg);
					Player.Step(FrameStep);
					break;
				case "show":
					Show();
					break;
				case "quit":
					Application.Quit();
					return false;
				default:
					Console.WriteLine("[host] unknown command: " + command);
					break;
			}
			return true;
		}

		/// <summary>Runs frames for the given game seconds, at the pace of the clock, so that the
		/// game server's answers arrive in the frames that wait for them.</summary>
		public static void Wait(float seconds)
		{
			var clock = System.Diagnostics.Stopwatch.StartNew();
			int frames = (int)Math.Round(seconds / FrameStep);
			for (int i = 1; i <= frames; i++)
			{
				Player.Step(FrameStep);
				int ahead = (int)(i * FrameStep * 1000 - clock.ElapsedMilliseconds);
				if (ahead > 0) System.Threading.Thread.Sleep(ahead);
			}
		}

		static void Show()
		{
			Console.WriteLine("[show] scene " + Application.loadedLevelName);
			foreach (var root in UnityEngine.Object.FindObjectsOfType(typeof(GameObject)).Cast<GameObject>().Where(g => g.transform.parent == null))
				Show(root.transform, 1);
		}

		static void Show(Transform t, int depth)
		{
			if (!t.gameObject.activeSelf) return;
			var label = t.GetComponent<UILabel>();
			var mesh = t.GetComponent<tk2dTextMesh>();	// the HUD's texts (score, distance, stage)
			string text = label != null ? label.text : mesh != null ? mesh.text : null;
			Console.WriteLine("[show] " + new string(' ', depth * 2) + t.name + (!string.IsNullOrEmpty(text) ? ": " + text : ""));
			for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), depth + 1);
		}
	}
}
