/*
 * Checks generated tunnels by turning every collider under a tunnel back into a row and lane. It
 * then counts tags, coin-run lengths and obstacle spacing, first at a low distance and again after
 * Player.distantion is jumped forward. The later tests build Tunnel objects straight from a
 * hand-made grid and compare the world positions of what was placed.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>What the tunnels are filled with, by distance, and where Tunnel places it.</summary>
public class ContentTests : GameTest
{
	static readonly string[] obstacles = { "Telejka", "Spider", "Iama", "Wall", "Wall2" };

	/// <summary>The rows (0..99) of a straight tunnel, each with the tags of lanes 0..2.</summary>
	static Dictionary<int, string[]> Rows(List<Transform> content)
	{
		var rows = new Dictionary<int, string[]>();
		foreach (Transform t in content)
		{
			// Local z from -50 to 49 maps to rows 0 to 99, and x of -1.3, 0 and 1.3 maps to lanes
			// 0, 1 and 2. For example, (1.3, 0, -40) is row 10, lane 2. A later object in the same
			// cell overwrites the earlier tag.
			int row = Mathf.RoundToInt(t.localPosition.z + 50), lane = Mathf.RoundToInt(t.localPosition.x / 1.3f) + 1;
			if (!rows.ContainsKey(row)) rows[row] = new string[3];
			rows[row][lane] = t.gameObject.tag;
		}
		return rows;
	}

	/// <summary>Lengths of the coin runs that start and end inside a straight tunnel.</summary>
	static IEnumerable<int> CoinRuns(Dictionary<int, string[]> rows)
	{
		// A run starts at a Coin or Coin2 cell whose previous row has none, and counts rows until
		// the first non-coin one. Runs that touch row 0 or reach row 98 are dropped. Coins in rows
		// 20 to 24 give 5.
		for (int lane = 0; lane < 3; lane++)
			for (int row = 1; row < 99; row++)
			{
				bool Coin(int r) { return rows.ContainsKey(r) && (rows[r][lane] == "Coin" || rows[r][lane] == "Coin2"); }
				if (!Coin(row) || Coin(row - 1)) continue;
				int end = row;
				while (Coin(end)) end++;
				if (end < 99) yield return end - row;
			}
	}

	[Fact]
	public void CoinRunsPowerUpsAndObstaclesGetHarderWithDistance()
	{
		StartRun(1, true);
		var early = RunTunnels(4).SelectMany(t => t.content).Select(c => c.gameObject.tag).ToList();
		Assert.Contains("Coin", early);
		Assert.Contains("Speed", early);
		Assert.Empty(early.Intersect(new[] { "Telejka", "Wall", "Wall2", "Coin2" }));
		Assert.Contains("Spider", early);
		// The two tunnels run right after the jump are not sampled, so the checks look only at
		// tunnels made later.
		Player.distantion = 3500;
		RunTunnels(2);
		var late = RunTunnels(8).SelectMany(t => t.content).Select(c => c.gameObject.tag).ToList();
		Assert.Contains("Telejka", late);
		Assert.Contains("Coin2", late);
		Assert.True(late.Contains("Wall") || late.Contains("Wall2"));
	}

	[Fact]
	public void CoinRunLengthsAndWallCountsFollowTheDistance()
	{
		StartRun(4, true);
		// Runs made in the first 250 m are 3 to 8 coins long.
		var early = RunTunnels(3).Where(t => t.tunnel.typeTunnel == 0).Select(t => Rows(t.content)).ToList();
		Assert.NotEmpty(early.SelectMany(CoinRuns));
		Assert.All(early.SelectMany(CoinRuns), n => Assert.InRange(n, 3, 8));
		Assert.All(early.SelectMany(r => r.Values), row => Assert.InRange(row.Count(obstacles.Contains), 0, 2));
		Player.distantion = 3500;
		RunTunnels(2);
		var late = RunTunnels(12).Where(t => t.tunnel.typeTunnel == 0).Select(t => Rows(t.content)).ToList();
		Assert.NotEmpty(late.SelectMany(CoinRuns));
		Assert.All(late.SelectMany(CoinRuns), n => Assert.InRange(n, 8, 14));
		// Past 3000 m each obstacle row has two or three walls, less the lanes already taken.
		Assert.All(late.SelectMany(r => r.Values).Where(row => row.Any(obstacles.Contains)), row => Assert.True(row.Count(t => t != null) >= 2));
		Assert.Contains(late.SelectMany(r => r.Values), row => row.Count(obstacles.Contains) == 3);
	}

	[Fact]
	public void ObstacleRowsComeTenOrMoreRowsApartWallRowsToo()
	{
		StartRun(5, true);
		Player.distantion = 2500;
		RunTunnels(2);
		foreach (var rows in RunTunnels(14).Where(t => t.tunnel.typeTunnel == 0).Select(t => Rows(t.content)))
		{
			var walls = rows.Keys.Where(r => rows[r].Any(obstacles.Contains)).OrderBy(r => r).ToList();
			// Zip pairs each obstacle row with the one before it, so rows 12, 25 and 40 give gaps
			// of 13 and 15.
			Assert.All(walls.Skip(1).Zip(walls, (next, row) => next - row), gap => Assert.InRange(gap, 10, 99));
		}
	}

	[Fact]
	public void PowerUpCountdownsStayWithinTheirRefills()
	{
		StartRun(3, true);
		for (int i = 0; i < 12; i++)
		{
			RunTunnels(1);
			var t = Tunnels;
			Assert.InRange(t.rastDoGenerSpeed, -200, 400);
			Assert.InRange(t.rastDoGenerHeart, -200, 800);
			Assert.InRange(t.rastDoGenerShield, -200, 500);
			Assert.InRange(t.rastDoGenerMagnit, -200, 700);
			Assert.InRange(t.rastDoGenerKristal, -200, 6000);
		}
	}

	/// <summary>
	/// A 200-row, 3-lane code grid where -1 marks an empty cell. Each given (row, lane, code) is
	/// written over it, and the turn test uses rows past 99.
	/// </summary>
	static int[,] Grid(params (int row, int lane, int code)[] cells)
	{
		var grid = new int[200, 3];
		for (int r = 0; r < 200; r++)
			for (int l = 0; l < 3; l++) grid[r, l] = -1;
		foreach (var c in cells) grid[c.row, c.lane] = c.code;
		return grid;
	}

	static List<Vector3> Placed(Tunnel tunnel, string tag)
	{
		return tunnel.tekTunnel.GetComponentsInChildren<Transform>().Where(t => t.gameObject.tag == tag).Select(t => t.position).ToList();
	}

	static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " != " + actual);
	}

	[Fact]
	public void TunnelPlacesLanesAndRowsAlongItsHeadingAndBothSidesOfTheTurn()
	{
		StartRun(1, true);
		var grid = Grid((10, 0, 0), (100, 2, 7));
		// A straight tunnel puts row r at r + 50 along its heading from the start. Start (0, 0,
		// 1000) with heading 90 therefore gives a centre of (100, 0, 1000), and row 10 lands at x
		// 60.
		var straight = new Tunnel(0, new Vector3(0, 0, 1000), 90, grid, 1);
		Assert.Equal(new Vector3(100, 0, 1000), straight.position);
		// Row 10 of the left lane, running along +x: 40 short of the centre, on the +z side.
		Near(new Vector3(60, 0, 1001.3f), Placed(straight, "Coin").Single());
		// After the build, the code given at row 100 is found in row 0 of the grid.
		Assert.Equal(7, grid[0, 2]);
		foreach (int type in new[] { 1, 2, 3 })
		{
			grid = Grid((10, 0, 0), (45, 0, 8), (38, 1, 0), (39, 1, 0), (40, 1, 0), (41, 1, 0), (110, 1, 2));
			var turn = new Tunnel(type, new Vector3(0, 0, 1000), 0, grid, 1);
			// Heading 0 runs along +z, so row 10 lies at z 1060 and lane 0 at x -1.3.
			Near(new Vector3(-1.3f, 0, 1060), Placed(turn, "Coin").First());
			// The coin line through the turn row stops at the turn.
			Assert.Equal(3, Placed(turn, "Coin").Count);
			var after = Placed(turn, "Coin2");
			// Type 1 places the row-110 Coin2 on both sides of the turn, type 2 only at x -25, and
			// type 3 only at x 25.
			if (type != 2) Near(new Vector3(25, 0, 1101.3f), after.First());
			if (type != 3) Near(new Vector3(-25, 0, 1098.7f), after.Last());
			Assert.Equal(type == 1 ? 2 : 1, after.Count);
			Assert.Equal(2, grid[40, 1]);
		}
	}

	[Fact]
	public void ArchesGoOverSpiderAndWallRowsOfTheArchedModels()
	{
		StartRun(1, true);
		var seen = new HashSet<string>();
		for (int seed = 0; seen.Count < 3; seed++)
		{
			// Reseeding before each build makes the model choice repeat for a given seed. The loop
			// ends once models from all three groups (below 4, 4 to 7, 8 and up) have been seen.
			UnityEngine.Random.seed = seed;
			var tunnel = new Tunnel(0, Vector3.zero, 0, Grid((20, 0, 5), (20, 1, 5), (60, 2, 9)), 1);
			string arch = tunnel.nomPrefabTunel < 4 ? "none" : tunnel.nomPrefabTunel < 8 ? "Arca" : "Arca2";
			seen.Add(arch);
			var arches = Placed(tunnel, "Arca").Concat(Placed(tunnel, "Arca2")).ToList();
			if (arch == "none") Assert.Empty(arches);
			else
			{
				// Rows 20 and 60 lie at z 70 and 110 from the zero start, and the arches sit 5 up
				// over them.
				Assert.Equal(new[] { new Vector3(0, 5, 70), new Vector3(0, 5, 110) }, Placed(tunnel, arch));
				Assert.Equal(arch == "Arca" ? "Wall" : "Wall2", tunnel.tekTunnel.GetComponentsInChildren<Collider>().Last().gameObject.tag);
			}
		}
	}
}
