using LitJson;
using UnityEngine;
using UnityEngine.Internal;
using Xunit;

namespace Game.Tests
{
	public class LoginTests : EngineTest
	{
		[Fact]
		public void GuestLoginReadsBackTheGameDataItSavedAsJson()
		{
			var button = new GameObject("GuestLogin").AddComponent<GuestLoginEventHandler>();
			button.SendMessage("OnClick");
			button.SendMessage("OnClick");
			var saved = JsonMapper.ToObject<GuestGameData>(PlayerPrefs.GetString("GuestGameData"));
			Assert.Equal(2, saved.PlayCount);
			Assert.Equal(System.DateTime.Today, saved.PlayDate.Date);
		}
	}
}
