// The lobby scene: the root "LobbyPanel" that the lobby's scripts look their panels up under; each
// part of the lobby adds its panels in its own file.
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		static void BuildLobby()
		{
			var lobby = Root("LobbyPanel");
		}
	}
}
