/*
 * Checks what the in-run GUI draws and how its panels react, by placing pickups or spiders ahead
 * of the player, stepping time and reading GUI.drawn, labels and saved keys. DieAt gives a run
 * past the tutorial one life at a chosen distance and puts a spider ahead, so the game over,
 * revive and shop tests each start from a fresh death. Store purchases are paid or unpaid as each
 * test sets AppStore's answer.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>What GUIGame shows: the HUD, banners, game over, revive, the shop, pause, Skins Maker, and the skin.</summary>
public class ScreenTests : GameTest
{
	/// <summary>A run past the tutorial that has just ended on a spider, at the given distance.</summary>
	void DieAt(float distance, int seed = 1)
	{
		StartRun(seed, true);
		// Setting the distance directly skips the run-up, and with one life the spider 2 ahead
		// ends the run within a second.
		Player.distantion = distance;
		Bonuses.kollive = 1;
		Put("Spider", 2);
		Assert.True(RunUntil(() => Player.deadEnabled, 1));
	}

	[Fact]
	public void HudShowsDistanceCoinsHeartsPowerUpsWithSecondsLeftAndGems()
	{
		StartRun();
		Put("Coin", 2);
		Put("Kristal", 4);
		Put("Magnit", 6);
		Put("Shield", 8);
		Put("Spider", 14, 1.3f);
		Game.Wait(1);
		Put("Spider", 2);
		Game.Wait(0.5f);
		Assert.Equal("Distance:\n" + Mathf.RoundToInt(Player.distantion), Label("stDistantionLabel"));
		Assert.Equal("Coins:\n1", Label("stScoreLabel"));
		Assert.Equal("1", Label("stLbTekKolKristalov"));
		Assert.Equal(3, GUI.drawn.Count(d => d.style == "textHeart"));
		var icons = GUI.drawn.Where(d => d.style == "textShield" || d.style == "textMagnit").ToList();
		Assert.Equal(new[] { "textShield", "textMagnit" }, icons.Select(d => d.style));
		// Power-up icons are drawn shield first and 150 pixels apart, each with its own
		// seconds-left label, both reading 9 here.
		Assert.Equal(150, icons[1].rect.x - icons[0].rect.x);
		Assert.Equal(new[] { "9", "9" }, GUI.drawn.Where(d => d.style == "stTimerLabel").Select(d => d.text));
	}

	[Fact]
	public void MilestoneBannersAndNewRecordPast8000()
	{
		StartRun(1, true);
		Player.distantion = 990;
		Game.Wait(1);
		// The milestone text changes with distance: Nice! at 1000, Incredible! at 7000, and New
		// Record! at 9000, beyond 8000.
		Assert.Equal("Nice!\n1000m", Label("stLabelNadpisDistan"));
		Game.Wait(2);
		Assert.False(Drew("stLabelNadpisDistan"));
		Player.distantion = 6995;
		RunUntil(() => Player.distantion > 7002, 3);
		Assert.Equal("Incredible!\n7000m", Label("stLabelNadpisDistan"));
		Game.Wait(2);
		Player.distantion = 8995;
		RunUntil(() => Player.distantion > 9002, 3);
		Assert.Equal("New Record!\n9000m", Label("stLabelNadpisDistan"));
	}

	[Fact]
	public void GameOverSavesAndReportsBestsThenARevivePanelWithAFiveSecondCountdown()
	{
		var log = new StringWriter();
		Console.SetOut(log);
		DieAt(4500);
		// The saved best is the 4500 set by DieAt, plus at most one metre covered before the hit.
		Assert.InRange(Load.LoadInt(GUIMenu.keyMaxRast), 4500, 4501);
		Assert.Contains("Leaderboard 0: reported " + Load.LoadInt(GUIMenu.keyMaxRast), log.ToString());
		Game.Wait(0.6f);
		// The revive panel opens about 0.6 seconds after death; at 3.1 seconds the countdown
		// indicator is between 40 and 60, and at 5.7 seconds the panel has given way to game over.
		Assert.True(Gui.vostanovlenieEnabled);
		Assert.Equal("COST: 3 GEMS", Label("stLbCost"));
		Game.Wait(2.5f);
		Assert.InRange(Gui.animWidthIndicator, 40, 60);
		Game.Wait(2.6f);
		Assert.False(Gui.vostanovlenieEnabled);
		Assert.True(Gui.gameOverEnabled);
	}

	[Fact]
	public void ReviveWithEnoughGemsSpendsThemAndTheRunGoesOnShieldedWithThreeLives()
	{
		DieAt(100);
		float speed = Bonuses.lastSpeedDoDeath;
		Game.Wait(0.6f);
		// Gems bought in the shop, paid by this test's own answer of the store.
		Game.Tap("stButBuy");
		Game.Tap("stButBuyYes");
		AppStore.AnswerPaidForTest(true);
		Game.Tap("stButBuyGems");
		AppStore.AnswerPaidForTest(false);
		Game.Tap("stButCloseShop");
		Game.Tap("stButBuyNo");
		Assert.Equal(10, Gui.tekKolKristalov);
		Game.Tap("stButBuy");
		Assert.Equal(9, Load.LoadInt(GUIMenu.keyKolKristalov));
		// Reviving restores three lives and a shield; speed restarts between 5 and 6 and climbs
		// back to the speed saved at death within three seconds.
		Assert.Equal(3, Bonuses.kollive);
		Assert.True(Bonuses.besmertie && !Player.deadEnabled && !Gui.vostanovlenieEnabled);
		Assert.InRange(Player.speedPlayer, 5, 6);
		Game.Wait(3);
		Assert.Equal(speed, Player.speedPlayer, 1);
		Game.Wait(3);
		Assert.False(Gui.gameOverEnabled);
	}

	[Fact]
	public void TooFewGemsAsksToBuyNoResumesTheCountdownYesOpensTheShopWhereBuyingIsUnpaid()
	{
		DieAt(100);
		Game.Wait(1);
		Game.Tap("stButBuy");
		Assert.True(Gui.podtverBuyEnabled);
		// While the buy confirmation is open the indicator width stays frozen; choosing No lets it
		// move again.
		float width = Gui.animWidthIndicator;
		Game.Wait(1);
		Assert.Equal(width, Gui.animWidthIndicator);
		Game.Tap("stButBuyNo");
		Game.Wait(0.5f);
		Assert.True(Gui.animWidthIndicator > width);
		Game.Tap("stButBuy");
		Game.Tap("stButBuyYes");
		Game.Tap("stButBuyGems");
		// With the store answering unpaid, the shop shows a failure message and adds no gems, so
		// the player stays dead.
		Assert.Equal("The purchase was not made", GUI.drawn.Last(d => d.style == "stLbMagazin").text);
		Assert.Equal(0, Gui.tekKolKristalov);
		Assert.Equal(0, Load.LoadInt(GUIMenu.keyKolKristalov));
		Assert.True(Player.deadEnabled);
	}

	[Fact]
	public void GameOverScreenShowsTheBestDistanceAndRestartsOrExitsToTheMenu()
	{
		DieAt(300);
		Game.Wait(6);
		Assert.Equal("Best distance: " + Mathf.RoundToInt(Player.distantion), Label("stMaxDistanLabel"));
		Game.Tap("stButRestart");
		Assert.Equal("Minerun", Application.loadedLevelName);
		Assert.Equal(0f, Player.distantion, 0);
		Assert.False(Player.deadEnabled);
		DieAt(300);
		Game.Wait(6);
		Game.Tap("stButExit");
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void PauseFreezesTheGameSavesTheSoundToggleAndContinuesOrExits()
	{
		StartRun(1, true);
		Game.Tap("stButPause");
		float z = Player.transform.position.z;
		Game.Wait(1);
		Assert.Equal(z, Player.transform.position.z);
		// Pause sets the time scale to 0, so the player does not move; Back resumes, and one step
		// later the player has moved on.
		Assert.Equal(0f, Time.timeScale);
		Game.Tap("stButSound");
		Assert.False(GUIMenu.soundEnabled);
		Assert.False(Load.LoadBool(GUIMenu.keySoundEnabled));
		Assert.False(Get<AudioSource>("Controller").isPlaying);
		Game.Back();
		Game.Step();
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Player.transform.position.z > z);
		Game.Tap("stButPause");
		Game.Tap("stButProdoljit");
		Assert.Equal(1f, Time.timeScale);
		Game.Tap("stButPause");
		Game.Tap("stButExit");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(GUIMenu.soundEnabled);
	}

	[Fact]
	public void SkinsMakerUnlocksAtAThousandCoinsOnce()
	{
		StartRun();
		// Starting at 999 coins, one coin reaches 1000 and shows the unlock message. The message
		// clears within two seconds and does not return with later coins, and the saved flag makes
		// the menu show Skins Maker after a relaunch.
		Bonuses.scoreGame = 999;
		Put("Coin", 2);
		Game.Wait(0.5f);
		Assert.True(Drew("Skins Maker is now available!"));
		Assert.True(Load.LoadBool(GUIMenu.keySkinsMaker));
		Game.Wait(2);
		Assert.False(Drew("Skins Maker is now available!"));
		Put("Coin", 2);
		Game.Wait(0.5f);
		Assert.False(Drew("Skins Maker is now available!"));
		Launch();
		Assert.True(GUIMenu.activeSkinsMaker);
	}

	[Fact]
	public void TheRunnerWearsTheSkinFromTheSavedList()
	{
		StartRun();
		Texture skin = Get<Renderer>("BodyPlayer").material.mainTexture;
		// The body texture is the one named miner, with point filtering, and a spider hit does not
		// swap it.
		Assert.Equal("miner", skin.name);
		Assert.Equal(FilterMode.Point, ((Texture2D)skin).filterMode);
		Put("Spider", 2);
		Game.Wait(0.5f);
		Assert.Equal("miner", Get<Renderer>("BodyPlayer").material.mainTexture.name);
	}
}
