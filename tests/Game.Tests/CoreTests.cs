using UnityEngine;
using UnityEngine.Internal;
using Xunit;

namespace Game.Tests
{
	public class CoreTests : EngineTest
	{
		[Fact]
		public void SafeValuesKeepTheirValueThroughHeapValuesAndEncryption()
		{
			var i = new SafeInt();
			i.Set(1234567);
			var f = new SafeFloat();
			f.Set(3.25f);
			Assert.Equal(1234567, i.Get());
			Assert.Equal(1234567, i.GetSafty());
			Assert.Equal(3.25f, f.GetSafty());
			Assert.False(i.IsHacked);
		}

		[Fact]
		public void SafeValueAnswersTheDefaultOnceItsCopyIsTampered()
		{
			var i = new SafeInt();
			i.Set(500);
			i.Cloned.Value = 999999;
			Assert.Equal(0, i.GetSafty());
			Assert.True(i.IsHacked);
		}

		[Fact]
		public void BGMoverMovesItsObjectBySpeedEachFrameAfterStart()
		{
			var go = new GameObject("bg");
			var mover = go.AddComponent<BGMover>();
			mover.speed = 2f;
			Player.Step(0.5f);
			Player.Step(0.5f);
			Assert.Equal(-2f, go.transform.position.z, 3);
		}
	}
}
