// Stand-in for Game Center (leaderboards and achievements, a sign-in service): keeps the best score per
// leaderboard and each achievement's percentage, and logs each score, achievement and leaderboard shown.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameCenterLeaderboard
{
	public string categoryId;
	public string title;
}

public static class GameCenterManager
{
	public static event Action<List<GameCenterLeaderboard>> categoriesLoaded;
	public static Dictionary<string, int> scores = new Dictionary<string, int>();
	public static Dictionary<string, float> achievements = new Dictionary<string, float>();

	public static void ReportScore(string categoryId, int score)
	{
		Debug.Log("Score " + score + " posted to " + categoryId);
		int best;
		if (!scores.TryGetValue(categoryId, out best) || score > best) scores[categoryId] = score;
	}

	public static void ReportAchievement(string id, float percent)
	{
		Debug.Log("Achievement " + id + ": " + percent + "%");
		achievements[id] = percent;
	}

	public static void ShowLeaderboard(string categoryId)
	{
		int best;
		Debug.Log("Leaderboard " + categoryId + ": " + (scores.TryGetValue(categoryId, out best) ? best.ToString() : "no scores"));
	}
}
