/*
 * Covers the pause menu, game over, the results screen, the saved score boards, Game Center posts
 * and the banner layout. Runs come from RunTests.Run, or from Fresh.Menu followed by "load 2" when
 * saves must exist first. Hud().Dead() ends a run at once, so results can be checked without
 * playing the run out.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class ResultsTests
{
	static HUD Hud() { return Fresh.Find("HUD").GetComponent<HUD>(); }

	[Fact]
	public void PauseStopsTheRunSwitchesSoundAndGoesOnOrBack()
	{
		Host host = RunTests.Run();
		// A touch in this corner pauses the run. The distance must then stay fixed through the
		// second's wait below.
		host.Do("touch 10 950");
		int distance = Fresh.Find("Player").GetComponent<Statistics>().m_distance;
		// A 1 in bMusic or bAudio means off, and the button's texture swaps between tx_x_* and the
		// plain texture.
		host.Do("tap gui_x_music");
		Assert.Equal(1, PlayerPrefs.GetInt("bMusic"));
		Assert.Contains("image gui_x_music tx_x_music", host.Do("show"));
		host.Do("tap gui_x_sound");
		Assert.Equal(1, PlayerPrefs.GetInt("bAudio"));
		Assert.Contains("image gui_x_sound tx_x_sound", host.Do("show"));
		host.Do("tap gui_x_music");
		Assert.Equal(0, PlayerPrefs.GetInt("bMusic"));
		Assert.Contains("image gui_x_music tx_music", host.Do("show"));
		host.Do("wait 1");
		Assert.Equal(distance, Fresh.Find("Player").GetComponent<Statistics>().m_distance);

		// Go on closes the pause group and disables GUIControl at once. The run itself unpauses
		// within 0.6 s and not on the tap.
		host.Do("tap gui_goon");
		Assert.False(Fresh.Find("PauseGroup", false));
		Assert.False(Fresh.Find("HUD").GetComponent<GUIControl>().enabled);
		host.Do("wait 0.6");
		Assert.False(Config.Pause);
		host.Do("wait 0.5");
		Assert.True(Fresh.Find("Player").GetComponent<Statistics>().m_distance > distance);
		host.Do("wait 1");
		// Music was switched back on above, so the camera's audio plays at full volume.
		Assert.Equal(1, Fresh.Find("MainCamera").audio.volume);

		host.Do("touch 10 950");
		// The zoom-out button in the pause menu returns to the menu scene.
		host.Do("tap 3zoom_out");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void GameOverCountsTheScoreAndSavesTheRun()
	{
		// The saves seed 100 coins, 5 carrots, a best of 50 and a best combo of 0.
		Host host = Fresh.Menu("RMB", 100, "Food0", 5, "NScore1", 50, "PMaxCombo", 0);
		Config.GAME_MODEL = Config.NORMAL;
		host.Do("load 2");
		// With the row spawner off, only the three pickups put below come.
		Fresh.Find("PoolProp").GetComponent<BoxControl>().enabled = false;
		host.Do("wait 3.5");
		RunTests.Put(false, 0, 1, 0.4f);
		RunTests.Put(false, 0, 1, 0.8f);
		RunTests.Put(false, 3, 1, 1.2f);
		host.Do("wait 0.5");
		Hud().Dead();
		int distance = Fresh.Find("Player").GetComponent<Statistics>().m_distance;
		Assert.Equal(distance, PlayerPrefs.GetInt("NScore1"));
		// The new distance becomes NScore1, and the old best of 50 moves down to NScore2.
		Assert.Equal(50, PlayerPrefs.GetInt("NScore2"));
		// The run's 21 coins and one carrot are added to the saved 100 and 5, and a combo of 1
		// beats the saved 0.
		Assert.Equal(121, PlayerPrefs.GetInt("RMB"));
		Assert.Equal(6, PlayerPrefs.GetInt("Food0"));
		Assert.Equal(1, PlayerPrefs.GetInt("PMaxCombo"));
		host.Do("wait 2.1");
		// At 2.1 s the score is still counting up. By 3.3 s it shows the final distance.
		Assert.NotEqual(distance.ToString(), Fresh.Find("OverScore").GetComponent<SpriteText>().Text);
		host.Do("wait 1.2");
		string screen = host.Do("show");
		Assert.Contains("text OverScore: " + distance, screen);
		Assert.Contains("text BestScore: " + distance, screen);
		Assert.Contains("text OverCoins: 21", screen);
		Assert.Contains("text OverFoods: 1", screen);
		Assert.Contains("image NewScore", screen);

		host.Do("tap gui_replay");
		Assert.Equal(2, Application.loadedLevel);
		// A replayed run starts paused and unpauses between 2.5 and 3.5 s.
		host.Do("wait 2.5");
		Assert.True(Config.Pause);
		host.Do("wait 1");
		Assert.False(Config.Pause);
		host.Do("load 1");
		Assert.Contains("text 1: 1.  " + distance, host.Do("show"));
	}

	[Fact]
	public void ABestThatIsNotBeatenShowsNoNewMark()
	{
		// An unbeaten best is shown unchanged, with no NewScore image.
		Host host = Fresh.Menu("NScore1", 99999);
		host.Do("load 2");
		host.Do("wait 1");
		Hud().Dead();
		host.Do("wait 4");
		string screen = host.Do("show");
		Assert.Contains("text BestScore: 99999", screen);
		Assert.Contains("text OverCoins: 0", screen);
		Assert.Contains("text OverFoods: 0", screen);
		Assert.DoesNotContain("NewScore", screen);
	}

	[Fact]
	public void TheTopNineBoardKeepsOrderTiesBelowAndDropsTheLast()
	{
		Host host = RunTests.Run(Config.TIMING);
		// The timing board starts as 900, 800 and so on down to 100.
		for (int i = 1; i <= 9; i++) PlayerPrefs.SetInt("TScore" + i, 1000 - 100 * i);
		Statistics stats = Fresh.Find("Player").GetComponent<Statistics>();
		stats.m_distance = 500;
		// 500 is inserted below the equal 500. Lower scores shift down one place, and 100 falls
		// off the ninth slot.
		stats.NewScore();
		int[] board = new int[9];
		for (int i = 1; i <= 9; i++) board[i - 1] = PlayerPrefs.GetInt("TScore" + i);
		Assert.Equal(new[] { 900, 800, 700, 600, 500, 500, 400, 300, 200 }, board);
		// 150 is below the ninth score of 200, so the board stays as it is. The survival board
		// NScore1 is never touched in timing mode.
		stats.m_distance = 150;
		stats.NewScore();
		Assert.Equal(200, PlayerPrefs.GetInt("TScore9"));
		Assert.Equal(0, PlayerPrefs.GetInt("NScore1"));
	}

	[Fact]
	public void GameOverPostsToGameCenterAndOnlineShowsIt()
	{
		Host host = RunTests.Run();
		GameObject player = Fresh.Find("Player");
		// Fifty-one single coins in a row post a combo of 50 and complete the 50-combo
		// achievement. The distance is far short of the 100,000 m achievement.
		for (int i = 0; i < 51; i++) player.SendMessage("addRMB", 1);
		host.Do("wait 0.5");
		Hud().Dead();
		int distance = player.GetComponent<Statistics>().m_distance;
		Assert.Equal(distance, GameCenterManager.scores["lb_distance_fr"]);
		Assert.Equal(50, GameCenterManager.scores["lb_combos_fr"]);
		Assert.Equal(100f, GameCenterManager.achievements["ach_50_combo_fr"]);
		Assert.False(GameCenterManager.achievements.ContainsKey("ach_100000_m_fr"));

		host.Do("load 1");
		StringWriter log = new StringWriter();
		TextWriter stderr = System.Console.Error;
		// The Online leaderboard output goes to standard error, which is captured here and
		// restored before the assertion.
		System.Console.SetError(log);
		host.Do("send Online OnTouchHit MainCamera");
		System.Console.SetError(stderr);
		Assert.Contains("Leaderboard lb_distance_fr: " + distance, log.ToString());
	}

	[Fact]
	public void TheBannerArrivesAndTheResultsUseTheAdLayout()
	{
		Host host = RunTests.Run();
		host.Do("wait 1");
		Assert.True(GlobalConfig.IsAdShowed);
		// With the banner showing, the HUD group sits lower, at y 0.4.
		Assert.Equal(0.4f, Fresh.Find("HudGroup").transform.position.y, 3);
		AllOnScreen();
		Hud().Dead();
		host.Do("wait 2.1");
		// The results icons take their ad-layout places.
		Assert.Equal(0.13731594f, Fresh.Find("FoodIcon").transform.localPosition.y, 4);
		Assert.Equal(0.05886294f, Fresh.Find("CoinIcon").transform.localPosition.y, 4);
		AllOnScreen();
	}

	/// <summary>Every active GUI image and text stands inside the screen.</summary>
	static void AllOnScreen()
	{
		// Positions are read as screen fractions, so every shown GUI image or text must fall
		// within 0 to 1.
		foreach (GameObject go in Engine.objects)
			if (go.active && (go.GetComponent<GUITexture>() != null || go.GetComponent<GUIText>() != null))
			{
				Assert.InRange(go.transform.position.x, 0, 1);
				Assert.InRange(go.transform.position.y, 0, 1);
			}
	}
}
