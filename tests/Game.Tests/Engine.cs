using System;
using System.IO;
using UnityEngine;
using UnityEngine.Internal;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>Each test starts from an empty engine, with its own data folder.</summary>
	public abstract class EngineTest : IDisposable
	{
		protected EngineTest()
		{
			Player.Reset();
			Host.Prefabs.Register();
			Host.Scenes.Register();
			Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		}

		public void Dispose() { Player.Reset(); }
	}
}
