/*
 * Drives the runner in xUnit tests that tap, tilt, swipe and wait on the game, then check player,
 * tunnel, life and saved-setting state. RunTests covers the rules screen, speed, distance, tunnel
 * recycling and the tutorial. MoveTests calls FirstRun at growing times to reach given tutorial
 * obstacles before checking lanes, jump, slide and turns.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The run itself: rules screen, running, tutorial, lanes, jump and slide, turns, content.</summary>
public class RunTests : GameTest
{
	[Fact]
	public void RulesScreenOnFirstRunGoStartsAtMinimumSpeedNotShownAgain()
	{
		Launch();
		Game.Tap("stButPlay");
		Assert.True(Drew("stButGo") && Drew("textRules"));
		Game.Wait(1);
		// While the rules screen waits for Go, the player holds its start z of 52, which is also
		// the zero point of the distance.
		Assert.Equal(52f, Player.transform.position.z);
		Game.Tap("stButGo");
		Assert.InRange(Player.speedPlayer, Player.minSpeedPlayer, Player.minSpeedPlayer + 0.1f);
		Assert.False(Player.deadEnabled);
		// Pressing Go saves the show-instruction flag as false, so the second launch below goes
		// straight into the run.
		Assert.False(Load.LoadBool(GUIMenu.keyShowInstruction));
		Launch();
		Game.Tap("stButPlay");
		Assert.False(Drew("stButGo"));
		Assert.False(Player.deadEnabled);
	}

	[Fact]
	public void SpeedRisesDistanceIsShownTunnelsAreMadeAheadAndTheOldestRemoved()
	{
		StartRun();
		Tunnel first = Tunnels.firstTunnel;
		float speed = Player.speedPlayer;
		Game.Wait(3);
		// Three seconds raise the speed by 0.3, that is 0.1 per second.
		Assert.Equal(speed + 0.3f, Player.speedPlayer, 3);
		Assert.Equal(Player.transform.position.z - 52, Player.distantion, 2);
		Assert.Equal("Distance:\n" + Mathf.RoundToInt(Player.distantion), Label("stDistantionLabel"));
		// Once the newest tunnel sits at z 300, the oldest one kept is at 200 and the first
		// tunnel's object is gone, while the player is already past 200.
		Assert.True(RunUntil(() => Tunnels.lastTunnel.position.z == 300));
		Assert.Null(first.tekTunnel);
		Assert.Equal(200, Tunnels.firstTunnel.position.z);
		Assert.True(Player.transform.position.z > 200);
	}

	[Fact]
	public void TutorialHintsItsLayoutAndTurnTypesThenOffAndSavedOff()
	{
		Launch();
		var hints = new List<(float d, string text)>();
		var tunnels = new List<Tunnel>();
		FirstRun(38.1f, () =>
		{
			if (Application.loadedLevelName != "Minerun" || Player.deadEnabled) return;
			if (Tunnels.guiObuchenieEnabled && Drew("stPodskazka")) hints.Add((Player.distantion, Label("stPodskazka")));
			if (!tunnels.Contains(Tunnels.lastTunnel)) tunnels.Add(Tunnels.lastTunnel);
			// The first tunnel's coin line lies in the middle lane.
			if (tunnels.Count == 1 && Player.distantion > 20)
				Assert.All(Tunnels.firstTunnel.tekTunnel.GetComponentsInChildren<Collider>(), c => Assert.Equal(0f, c.transform.position.x));
		});
		// Each hint text maps to the distance range, in metres, where it may show; hints are
		// compared in the order they first appear.
		var windows = new Dictionary<string, (int, int)> { { "Keep device straight", (20, 70) }, { "tilt device to the right", (100, 150) },
			{ "tilt device to the left", (180, 230) }, { "Swipe UP to jump", (260, 290) }, { "Swipe RIGHT", (320, 350) },
			{ "Swipe DOWN to slide", (370, 400) }, { "Swipe LEFT", (420, 450) }, { "Now run!", (460, 490) } };
		Assert.Equal(windows.Keys, hints.Select(h => h.text).Distinct());
		Assert.All(hints, h => Assert.InRange(h.d, windows[h.text].Item1, windows[h.text].Item2));
		// The first five tunnels follow a fixed layout: three of type 0, then type 3, then type 2.
		Assert.Equal(new[] { 0, 0, 0, 3, 2 }, tunnels.Take(5).Select(t => t.typeTunnel));
		Assert.Equal(3, Bonuses.kollive);
		Assert.False(Tunnels.guiObuchenieEnabled);
		Assert.False(Load.LoadBool(GUIMenu.keyObuchenie));
	}
}

public class MoveTests : GameTest
{
	[Fact]
	public void TiltMovesBetweenThreeLanesAlongTheRunningAxis()
	{
		Launch();
		FirstRun(10.1f);
		// Lanes sit at x -1.3, 0 and +1.3 while running along z.
		Assert.Equal(1.3f, Player.transform.position.x, 3);
		FirstRun(16.6f);
		Assert.Equal(-1.3f, Player.transform.position.x, 3);
		FirstRun(21.1f);
		Assert.Equal(0f, Player.transform.position.x, 3);
		// After the right turn it runs along +x, and tilting right moves it to -z.
		FirstRun(29.1f);
		Assert.Equal(90, Player.napravDvig);
		// With napravDvig at 90 the lanes lie along z around 400, so the right lane is at 398.7.
		Assert.Equal(400 - 1.3f, Player.transform.position.z, 3);
		// A hard tilt past -1 is still the left lane.
		Game.Tilt(-1.5f);
		Game.Wait(1);
		Assert.Equal(400 + 1.3f, Player.transform.position.z, 3);
	}

	[Fact]
	public void SwipeUpJumpsOverThePitAndSwipeDownSlidesUnderTheWall()
	{
		Launch();
		FirstRun(22.3f);
		Assert.True(Player.jumpEnabled);
		FirstRun(23.1f);
		// Lives still at 3 and a distance past 290 show that the jump cleared the pit.
		Assert.Equal(3, Bonuses.kollive);
		Assert.True(Player.distantion > 290);
		FirstRun(30.1f);
		Assert.True(Player.prisedanieEnabled);
		FirstRun(31.1f);
		Game.Wait(0.3f);
		Assert.Equal(3, Bonuses.kollive);
		Assert.True(Player.distantion > 400);
		Assert.False(Player.prisedanieEnabled);
	}

	[Fact]
	public void WithoutTheJumpThePitTakesALife()
	{
		Launch();
		FirstRun(22.1f);
		Game.Wait(2);
		Assert.Equal(2, Bonuses.kollive);
	}

	[Fact]
	public void SwipesNearTurningTunnelsTurnAndAMissingOrWrongSwipeEndsTheRun()
	{
		Launch();
		FirstRun(36.1f);
		// By 36.1 seconds a left turn has brought the heading back to 0 without ending the run.
		Assert.Equal(0, Player.napravDvig);
		Assert.Equal(new Vector3(100, 0, 400), Tunnels.firstTunnel.position);
		Assert.False(Player.deadEnabled);
		// The same tunnel on a new first launch, with a left swipe, which it does not take.
		save += "-again";
		Launch();
		FirstRun(26.4f);
		Game.Swipe("left");
		Game.Wait(1);
		Assert.True(Player.deadEnabled && Tunnels.deadOtSten);
		Assert.Equal(0, Player.napravDvig);
	}
}
