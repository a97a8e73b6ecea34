/*
 * Each test starts a run and either sets fields of the runner or tunnel builder by hand (heading,
 * lives, distance, tunnel type) or puts an obstacle ahead. It then steps the clock and reads the
 * outcome from those fields, the save, the console or the GUI labels drawn.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules the run rests on: turns, the tunnel roll, revive cost, best scores, pits and the shield.</summary>
public class RuleTests : GameTest
{
	/// <summary>
	/// Unit vector along a heading in degrees: 0 gives +z, 90 gives +x, 180 gives -z and 270 gives
	/// -x.
	/// </summary>
	static Vector3 Ahead(int heading)
	{
		return Quaternion.Euler(new Vector3(0, heading, 0)) * new Vector3(0, 0, 1);
	}

	[Theory]
	[InlineData(0, "left", 270)]
	[InlineData(0, "right", 90)]
	[InlineData(90, "left", 0)]
	[InlineData(90, "right", 180)]
	[InlineData(180, "left", 90)]
	[InlineData(180, "right", 270)]
	[InlineData(270, "left", 180)]
	[InlineData(270, "right", 0)]
	public void ATurnTakesTheHeadingLeftOrRightAndTheNextTunnelFollowsIt(int heading, string swipe, int turned)
	{
		StartRun(1, true);
		Vector3 centre = Tunnels.posLastTunnel;
		Tunnels.lastTunnel.typeTunnel = 1;
		Tunnels.napravlenieDvij = heading;
		Player.napravDvig = heading;
		// The runner is put 1.5 back from the last tunnel's centre, facing the heading. The tunnel
		// is marked type 1, which these cases show turns either way.
		Player.transform.position = centre - Ahead(heading) * 1.5f;
		Player.transform.rotation = Quaternion.Euler(new Vector3(0, heading, 0));
		Player.lastPosPlayer = Player.transform.position;
		if (swipe == "left") Player.swipeLeft = true;
		else Player.swipeRight = true;
		Assert.True(RunUntil(() => Player.napravDvig != heading, 1));
		// Left takes off 90 and right adds 90, modulo 360, so 0 left gives 270 and 270 right gives
		// 0.
		Assert.Equal(turned, Player.napravDvig);
		Assert.Equal(turned, Tunnels.napravlenieDvij);
		// The next tunnel's centre lies 100 along the new heading from the old centre.
		Assert.True(Vector3.Distance(centre + Ahead(turned) * 100, Tunnels.lastTunnel.position) < 0.01f);
		Game.Wait(0.5f);
		Assert.Equal(turned, Mathf.RoundToInt(Player.transform.eulerAngles.y) % 360);
		Assert.False(Player.deadEnabled);
	}

	[Fact]
	public void TheTunnelRollGivesMostlyStraightAndLeftOrRightTunnelsAndFewOneWayTurns()
	{
		StartRun(5, true);
		var types = RunTunnels(60).Select(t => t.tunnel.typeTunnel).ToList();
		Assert.InRange(types.Count(t => t == 0), 18, 42);
		Assert.InRange(types.Count(t => t == 1), 12, 36);
		Assert.InRange(types.Count(t => t == 2) + types.Count(t => t == 3), 1, 14);
	}

	[Theory]
	[InlineData(1900, 1)]
	[InlineData(2100, 2)]
	public void ReviveCostsAGemPer2000MetresPlusOne(float distance, int cost)
	{
		StartRun(1, true);
		Player.distantion = distance;
		Bonuses.kollive = 1;
		Put("Spider", 2);
		// With one life left, the Spider ends the run and the cost label is drawn.
		Game.Wait(1);
		Assert.Equal("COST: " + cost + " GEMS", Label("stLbCost"));
	}

	[Fact]
	public void BestCoinsAndDistanceAreSavedAndReportedOnlyWhenBeaten()
	{
		var log = new StringWriter();
		Console.SetOut(log);
		// The first run sets bests of 300 m and 3 coins. The second, lower run must neither change
		// the save nor print any Leaderboard line.
		foreach (int distance in new[] { 300, 100 })
		{
			StartRun(1, true);
			Player.distantion = distance;
			Bonuses.scoreGame = distance / 100;
			Bonuses.kollive = 1;
			Put("Spider", 2);
			Game.Wait(1);
		}
		Assert.InRange(Load.LoadInt(GUIMenu.keyMaxRast), 300, 302);
		Assert.Equal(3, Load.LoadInt(GUIMenu.keyMaxMonet));
		Assert.Equal(1, log.ToString().Split('\n').Count(l => l.StartsWith("Leaderboard 0")));
		Assert.Equal(1, log.ToString().Split('\n').Count(l => l.StartsWith("Leaderboard 1")));
	}

	[Fact]
	public void APitOnTheLastLifeEndsTheRunAndStaysUntilTheFallIsOver()
	{
		StartRun(1, true);
		Bonuses.kollive = 1;
		GameObject pit = Put("Iama", 2);
		Assert.True(RunUntil(() => Player.deadEnabled, 1));
		Game.Wait(0.56f);
		Assert.Equal(-3f, Bonuses.objPlayer.transform.position.y, 3);
		Assert.True(pit != null);
		Game.Wait(0.4f);
		Assert.True(pit == null);
		Assert.True(Gui.vostanovlenieEnabled);
	}

	[Fact]
	public void TheShieldStopsEveryObstacleButThePit()
	{
		StartRun();
		foreach (string obstacle in new[] { "Spider", "Wall", "Wall2", "Telejka", "Iama" })
		{
			// A fresh Shield goes before each obstacle. The pit comes last because it alone costs
			// a life and clears besmertie, and only a Wall2 that was hit is still standing.
			Put("Shield", 2);
			GameObject hit = Put(obstacle, 5);
			Game.Wait(1.2f);
			Assert.Equal(obstacle == "Iama" ? 2 : 3, Bonuses.kollive);
			Assert.Equal(obstacle == "Wall2", hit != null);
			Assert.Equal(obstacle != "Iama", Bonuses.besmertie);
		}
	}
}
