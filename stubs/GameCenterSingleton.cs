// Stand-in for the leaderboard service (the platform's game center): keeps the best score reported
// to each board and logs every report. Nothing leaves this machine.
using System.Collections.Generic;
using UnityEngine;

public class GameCenterSingleton
{
	public static readonly GameCenterSingleton Instance = new GameCenterSingleton();
	readonly Dictionary<int, int> best = new Dictionary<int, int>();

	public void ReportScore(int score, int board)
	{
		if (!best.TryGetValue(board, out int old) || score > old) best[board] = score;
		Debug.Log("Leaderboard " + board + ": reported " + score + ", best " + best[board]);
	}
}
