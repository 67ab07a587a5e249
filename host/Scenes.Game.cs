// The game scenes: the stage with its spawners, the player's plane and the in-game UI under
// "MainUICamera", and the tutorial game.
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		static void BuildMainGame()
		{
			var ui = Root("MainUICamera");
		}

		static void BuildTutorialGame()
		{
			var ui = Root("MainUICamera");
		}
	}
}
