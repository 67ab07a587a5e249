using Xunit;

namespace Game.Tests
{
	public class CoreTests : EngineTest
	{
		[Fact]
		public void SafeValueAnswersTheDefaultOnceItsCopyIsTampered()
		{
			var i = new SafeInt();
			i.Set(500);
			i.Cloned.Value = 999999;
			Assert.Equal(0, i.GetSafty());
			Assert.True(i.IsHacked);
		}
	}
}
