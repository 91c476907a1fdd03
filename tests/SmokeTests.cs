using UnityEngine;
using Xunit;

public class SmokeTests {
	[Fact]
	public void LogoReachesMainMenu () {
		TestWorld.Game("Logo");
		Host.Run(5);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}
}
