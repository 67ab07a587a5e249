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
	}
}
