using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Game.Tests
{
	public class DataTests : EngineTest
	{
		[Fact]
		public void DataManagerLoadsTheShippedTablesThroughItsPrefab()
		{
			var text = GaldeVioDataMgr.Get.FindUIText(eUIText.UI_OK);
			Assert.Equal("OK", text.Context);
			Assert.Equal("Saver", GaldeVioDataMgr.Get.FindPlaneAbilityData(1001).PlaneName);
		}

		[Fact]
		public void EachTutorialHelpRowHasATextOfItsOwn()
		{
			// the help texts that the tutorials' steps show (MSG_TutorialHelp*, MSG_LobbyTutorialHelp*)
			var texts = Enum.GetValues(typeof(eMessage)).Cast<eMessage>().Where(m => m.ToString().Contains("TutorialHelp"))
				.Select(m => GaldeVioDataMgr.Get.FindMessage((int)m)).Where(row => row != null).Select(row => row.Context).ToList();
			Assert.Equal(33, texts.Count);
			Assert.Equal(texts.Count, texts.Distinct().Count());
		}

		[Fact]
		public void PlayerInfoTakesCoinsAndPlanesFromTheServersInitAnswer()
		{
			var player = Global.Player;
			player.OnInit(new RES_INIT
			{
				UserID = "pilot-1",
				Core = 1500,
				Crystal = 20,
				Star = 5,
				MainFlightIDX = 11,
				MainFlightInfoList = new List<MainFlightInfo> { new MainFlightInfo { IDX = 11, FlightID = 1001 } },
				SubFlightInfoList = new List<SubFlightInfo>(),
				MissionList = new List<MissionData>(),
				InProgressEvent = new List<EventPopupInfo>(),
				CompleteEvent = new List<EventPopupInfo>(),
			});
			Assert.Equal("pilot-1", player.UserID);
			Assert.Equal(1500, player.Core);
			Assert.Equal(20, player.Crystal);
			Assert.Single(player.Inventory.MainShipList);
			Assert.Equal(1001, player.Inventory.MainShipList[0].Id);
		}
	}
}
