// The tutorial game scene.
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		static void BuildTutorialGame()
		{
			var ui = Root("MainUICamera");
		}
	}
}
