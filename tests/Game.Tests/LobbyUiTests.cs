using UnityEngine;
using UnityEngine.Internal;
using Xunit;

namespace Game.Tests
{
	public class LobbyUiTests : EngineTest
	{
		[Fact]
		public void CoinTextShowsItsNumberOnItsLabel()
		{
			var go = new GameObject("Coin");
			var label = go.AddComponent<UILabel>();
			var coins = go.AddComponent<CoinText>();
			coins.number = 1250;
			Player.Step(0.1f);
			Assert.Equal("1250", label.text);
		}
	}
}
