// The prefabs of the tutorials and the stage's look: the cloud that flows past the background.
using UnityEngine;
using UnityEngine.Internal;

namespace Host
{
	public static partial class Prefabs
	{
		static partial void RegisterTutorial()
		{
			Player.RegisterPrefab("Background/Cloud", () =>
			{
				var go = new GameObject("Cloud");
				go.AddComponent<MeshFilter>();
				go.AddComponent<MeshRenderer>();
				return go;
			});
		}
	}
}
