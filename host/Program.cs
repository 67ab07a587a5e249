// The start: does the engine's part for the game's scripts. It registers the scenes and prefabs,
// loads the logo scene (or the scene named on the command line) and runs frames at a fixed step,
// reading commands from standard input, one a line:
//   wait SECONDS | click NAME | touch X Y | key K | scene NAME | show | quit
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
			if (args.Length > 0) Application.LoadLevel(args[0]);
			else Application.LoadLevel(0);
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				if (!Run(line.Trim())) break;
			}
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
					Player.Run(float.Parse(arg, CultureInfo.InvariantCulture), FrameStep);
					break;
				case "click":
					var target = GameObject.Find(arg);
					if (target == null) Console.WriteLine("[host] no active object named " + arg);
					else target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
					Player.Step(FrameStep);
					break;
				case "touch":
					var xy = arg.Split(' ').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
					Input.FeedTouch(new Vector2(xy[0], xy[1]), TouchPhase.Began);
					Player.Step(FrameStep);
					Input.FeedTouch(new Vector2(xy[0], xy[1]), TouchPhase.Ended);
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
			Console.WriteLine("[show] " + new string(' ', depth * 2) + t.name + (label != null && !string.IsNullOrEmpty(label.text) ? ": " + label.text : ""));
			for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), depth + 1);
		}
	}
}
