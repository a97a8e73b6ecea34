/*
 * Launching on an empty save folder opens the Menu level and saves the default flags and skin
 * list. A tap on Play then loads the Minerun level with a runner.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void FirstLaunchSavesDefaultsAndPlayOpensTheRun()
	{
		Launch();
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.True(Load.LoadBool(GUIMenu.keySoundEnabled) && Load.LoadBool(GUIMenu.keyObuchenie) && Load.LoadBool(GUIMenu.keyShowInstruction));
		Assert.Equal(new[] { "miner" }, Load.LoadStringArray(GUIMenu.keyArrNameSkin));
		Assert.True(GUIMenu.soundEnabled);
		Game.Tap("stButPlay");
		Game.Step();
		Assert.Equal("Minerun", Application.loadedLevelName);
		Assert.NotNull(Player);
	}
}
