/*
 * A lazily created, stateless singleton that forwards score reports, leaderboard display and
 * achievement progress straight to GameCenterManager, passing categoryId and achname through
 * unchanged.
 */
using UnityEngine;

public class GenericGameCenterManager
{	
	// Constructor
	private GenericGameCenterManager ()
	{
	}
	
	// Singleton pattern
	private static GenericGameCenterManager gamecenter = null;
	
	public static GenericGameCenterManager Instance()
	{
		if (gamecenter == null)
		{
			gamecenter = new GenericGameCenterManager();
		}

		return gamecenter;
	}

	public void PostScore(string categoryId, int score)
	{
		GameCenterManager.ReportScore(categoryId, score);
	}
	
    public void ShowLeaderBoard(string categoryId)
    {
        GameCenterManager.ShowLeaderboard(categoryId);
    }

    /// <summary>
    /// percent is passed on as given; no range check is made here.
    /// </summary>
    public void ReportAchievement(string achname,float percent)
    {
        GameCenterManager.ReportAchievement(achname, percent);
    }
}
