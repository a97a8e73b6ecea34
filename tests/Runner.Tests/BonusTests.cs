/*
 * Puts single Bonuse assets a few units ahead of the runner with Put, lets the clock run with
 * Game.Wait, and then reads the player's bonus script statics, the runner's speed, the
 * Controller's audio pitch and the save. Each test starts its own run with StartRun and the
 * tutorial not marked done.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Pickups, power-ups and hits, placed ahead of the runner on the tutorial's empty first stretch.</summary>
public class BonusTests : GameTest
{
	[Fact]
	public void PickupsCoinsGemsLivesSpeedShieldAndMagnet()
	{
		StartRun();
		Put("Coin", 2);
		Put("Coin2", 4);
		Put("Kristal", 6);
		Put("Heart", 8);
		Game.Wait(1);
		Assert.Equal(1 + 5 + 25, Bonuses.scoreGame);
		Assert.Equal(1, Gui.tekKolKristalov);
		Assert.Equal(1, Load.LoadInt(GUIMenu.keyKolKristalov));
		// A Spider hit followed by a Heart pickup takes lives from 3 to 2 and back to 3.
		Put("Spider", 2);
		Put("Heart", 6);
		Game.Wait(1);
		Assert.Equal(3, Bonuses.kollive);
		float speed = Player.speedPlayer;
		Put("Speed", 2);
		Put("Shield", 4);
		Put("Magnit", 6);
		Game.Wait(0.8f);
		Assert.InRange(Player.speedPlayer, speed + 8, speed + 8.2f);
		Assert.Equal(1.4f, Get<AudioSource>("Controller").pitch);
		Assert.True(Bonuses.besmertie && Bonuses.magnitEnabled && Bonuses.shieldPrefab.active);
		float spin = Bonuses.shieldPrefab.transform.eulerAngles.y;
		// Put 1.3 to the side, one lane over, so only the magnet can collect it. Once taken and
		// destroyed, it compares equal to null.
		GameObject otherLane = Put("Coin", 8, -1.3f);
		Put("Wall", 12);
		Game.Wait(1);
		Assert.NotEqual(spin, Bonuses.shieldPrefab.transform.eulerAngles.y);
		Assert.True(otherLane == null);
		Assert.Equal(3, Bonuses.kollive);
		// By now about 10.8 s have passed since the three pickups, so every timed effect should be
		// over.
		Game.Wait(9);
		Assert.InRange(Player.speedPlayer, speed - 2, speed - 1.7f);
		Assert.Equal(1f, Get<AudioSource>("Controller").pitch);
		Assert.False(Bonuses.besmertie || Bonuses.magnitEnabled || Bonuses.shieldPrefab.active || Bonuses.speedUvelichena);
	}

	[Fact]
	public void AShieldPickupHiddenAndShownAgainSpinsAgain()
	{
		StartRun();
		// Put 40 ahead so the runner cannot reach it within the 0.3 s. Showing it again sends
		// OnEnable in this engine, and the spin must carry on after that.
		GameObject shield = Put("Shield", 40);
		Game.Wait(0.1f);
		shield.SetActive(false);
		Game.Wait(0.1f);
		shield.SetActive(true);
		float spin = shield.transform.eulerAngles.y;
		Game.Wait(0.1f);
		Assert.NotEqual(spin, shield.transform.eulerAngles.y);
	}

	[Fact]
	public void HitsTakeALifeAndShakeTheCameraThePitDropsTheRunnerTheLastLifeEndsTheRun()
	{
		StartRun();
		Transform camera = GameObject.FindGameObjectWithTag("MainCamera").transform;
		GameObject wall = Put("Wall", 2);
		RunUntil(() => Bonuses.kollive < 3, 1);
		Game.Wait(0.06f);
		Assert.NotEqual(0f, camera.localRotation.eulerAngles.y);
		Game.Wait(1);
		Assert.Equal(2, Bonuses.kollive);
		Assert.Equal(0f, camera.localRotation.eulerAngles.y);
		Assert.True(wall == null);
		GameObject pit = Put("Iama", 2);
		RunUntil(() => Bonuses.kollive < 2, 1);
		Game.Wait(0.4f);
		Assert.True(Bonuses.objPlayer.transform.position.y < -1);
		Assert.Equal(0f, Player.speedPlayer);
		Game.Wait(0.5f);
		Assert.Equal(1, Bonuses.kollive);
		Assert.Equal(0f, Bonuses.objPlayer.transform.position.y);
		Assert.True(Player.speedPlayer > 12 && pit == null);
		Put("Telejka", 2);
		Game.Wait(1);
		Assert.Equal(0, Bonuses.kollive);
		Assert.True(Player.deadEnabled);
	}
}
