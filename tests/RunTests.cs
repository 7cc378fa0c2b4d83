/*
 * Plays the run scene, level 2, with most spawning taken over by the test. Run resets the game,
 * sets the mode before loading the run, and turns the row spawner off unless rows is true. Put
 * then places one pooled obstacle or pickup at a known distance ahead in lane 0, 1 or 2, at x
 * -0.3, 0 or 0.3. Health is read from Blood, the health bar's width: -200 at full health, rising
 * toward 0 with each hit, and the run ends at 0.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests
{
	/// <summary>A run; without rows, only what a test puts in the lanes comes.</summary>
	public static Host Run(int mode = 0, bool rows = false)
	{
		Host host = Fresh.Start();
		host.Do("wait 0.1");
		// The mode must be set before the run scene loads.
		Config.GAME_MODEL = mode;
		host.Do("load 2");
		Fresh.Find("PoolProp").GetComponent<BoxControl>().enabled = rows;
		return host;
	}

	/// <summary>Takes a pooled obstacle (props) or pickup into a lane, so far ahead of the player.</summary>
	public static GameObject Put(bool prop, int index, int lane, float ahead)
	{
		BoxControl boxes = Fresh.Find("PoolProp").GetComponent<BoxControl>();
		// Each pool array holds one queue per kind, chosen by index. Taking from an empty queue
		// throws.
		GameObject o = (GameObject)(prop ? boxes.proppool : boxes.foodpool)[index].Dequeue();
		// Parented to Ground, the object travels with the scrolling ground like spawned rows do.
		o.transform.parent = Fresh.Find("Ground").transform;
		o.SetActiveRecursively(true);
		// SetPosition takes the lane counted from 1. The world position is then set directly
		// below.
		o.GetComponent<PropBase>().SetPosition(lane + 1);
		// Lane 0, 1 and 2 map to x -0.3, 0 and 0.3, and ahead is added to the player's z.
		o.transform.position = new Vector3(-0.3f + 0.3f * lane, 0.05f, Config.PLAYER_POSITION.z + ahead);
		return o;
	}

	/// <summary>
	/// -200 at full health. Each box hit adds 40, so one hit gives -160.
	/// </summary>
	public static float Blood() { return Fresh.Find("Blood").GetComponent<GUITexture>().pixelInset.width; }

	static Statistics Stats() { return Fresh.Find("Player").GetComponent<Statistics>(); }

	static string Text(string name) { return Fresh.Find(name).GetComponent<SpriteText>().Text; }

	[Fact]
	public void ASurvivalRunPlaysByItself()
	{
		// With rows on, ten seconds of play must carry boxes and food, pass 2,500 distance, and
		// show that distance as the score.
		Host host = Run(Config.NORMAL, true);
		host.Do("wait 10");
		Transform ground = Fresh.Find("Ground").transform;
		var carried = ground.Cast<Transform>().Where(c => c.gameObject.active).ToList();
		Assert.Contains(carried, c => c.GetComponent<BoxBase>() != null);
		Assert.Contains(carried, c => c.GetComponent<FoodBase>() != null);
		Assert.True(Stats().m_distance > 2500);
		Assert.Contains("text Score: " + Stats().m_distance, host.Do("show"));
		host.Do("wait 30");
		// After 40 s a scenery piece stands active far ahead, at z beyond 8.
		Assert.Contains(ground.Cast<Transform>(), c => c.GetComponent<Scape>() != null && c.gameObject.active && c.position.z > 8);
	}

	[Fact]
	public void BoxMoveRowsStartOnTheirFixedLanesAndLeaveNoPickups()
	{
		Run();
		GameObject pool = Fresh.Find("PoolProp");
		// Row 63 puts its BoxMove in lane 0 and row 64 in lane 2, and neither adds a pickup.
		pool.SendMessage("SpawnRow", new[] { "63" });
		pool.SendMessage("SpawnRow", new[] { "64" });
		var carried = Fresh.Find("Ground").transform.Cast<Transform>().Where(c => c.gameObject.active).ToList();
		Assert.DoesNotContain(carried, c => c.GetComponent<FoodBase>() != null);
		var moves = carried.Where(c => c.GetComponent<BoxMove>() != null).ToList();
		Assert.Equal(2, moves.Count);
		Assert.Equal(-0.3f, moves[0].position.x, 3);
		Assert.Equal(0.3f, moves[1].position.x, 3);
	}

	[Fact]
	public void AMinuteOfRowsNeverRunsAPoolDry()
	{
		Host host = Run(Config.NORMAL, true);
		// The collider is turned off so no hit can end the run during the loop.
		Fresh.Find("Player").GetComponent<BoxCollider>().enabled = false;
		BoxControl boxes = Fresh.Find("PoolProp").GetComponent<BoxControl>();
		// 30 × 60 frames make up the minute of the test's name. Every pool must keep at least one
		// object after every frame.
		for (int i = 0; i < 30 * 60; i++)
		{
			host.Frames(1);
			Assert.DoesNotContain(boxes.proppool.Concat(boxes.foodpool), q => q.Count == 0);
		}
	}

	[Fact]
	public void TouchesChangeLanesJumpAndPause()
	{
		Host host = Run();
		Transform player = Fresh.Find("Player").transform;
		// A touch on the left moves one lane left. A second touch at the left edge stays put.
		host.Do("touch 50 480");
		Assert.Equal(-0.3f, player.position.x, 3);
		host.Do("touch 50 480");
		Assert.Equal(-0.3f, player.position.x, 3);
		// Three right touches go from lane 0 to lane 2 and no further.
		host.Do("touch 600 480");
		host.Do("touch 600 480");
		host.Do("touch 600 480");
		Assert.Equal(0.3f, player.position.x, 3);
		// This touch brings the player back to the middle lane for the jump.
		host.Do("touch 50 480");

		Put(true, 0, 1, 1.2f);
		// A touch in the middle jumps over the box 1.2 ahead, so health stays full.
		host.Do("touch 320 480");
		host.Do("wait 0.2");
		Assert.True(player.position.y > 0.2f);
		host.Do("wait 1.5");
		Assert.Equal(-200, Blood());

		host.Do("touch 10 950");
		Assert.True(Config.Pause);
		Assert.True(Fresh.Find("gui_goon").active);
	}

	[Fact]
	public void BoxesAndBombsTakeHealthAndAnEmptyBarEndsTheRun()
	{
		Host host = Run();
		// Pickup kind 2 taken twice shows a combo of 1.
		Put(false, 2, 1, 0.5f);
		Put(false, 2, 1, 1.0f);
		host.Do("wait 0.5");
		Assert.Equal("1", Text("ComboCount"));
		Put(true, 0, 1, 0.4f);
		host.Do("wait 1.5");
		// A plain box (prop 0) costs 40, from -200 to -160.
		Assert.Equal(-160, Blood(), 1);
		Put(false, 2, 1, 0.4f);
		Put(false, 2, 1, 0.9f);
		host.Do("wait 0.5");
		Assert.Equal("1", Text("ComboCount"));
		// Prop 4 costs 80, from -160 to -80.
		Put(true, 4, 1, 0.4f);
		host.Do("wait 1.5");
		Assert.Equal(-80, Blood(), 1);
		// Two more plain boxes take the bar to -40, then to 0, which pauses the run, adds GameOver
		// and plays the fifth child animation of PlayerBody. The results group shows two seconds
		// later.
		Put(true, 0, 1, 0.4f);
		host.Do("wait 1.5");
		Put(true, 0, 1, 0.4f);
		host.Do("wait 0.5");
		Assert.True(Config.Pause);
		Assert.NotNull(Fresh.Find("HUD").GetComponent<GameOver>());
		Assert.True(Fresh.Find("PlayerBody").transform.GetChild(4).animation.isPlaying);
		host.Do("wait 2");
		Assert.True(Fresh.Find("OverGroup").active);
	}

	[Fact]
	public void IceSlowsTornadoThrowsAndDrumTakesTheControls()
	{
		Host host = Run();
		// Prop 6 drops the time scale to 0.2, and it is back at 1 within the 15 s wait.
		Put(true, 6, 1, 0.4f);
		host.Do("wait 0.3");
		Assert.Equal(0.2f, Time.timeScale);
		host.Do("wait 15");
		Assert.Equal(1, Time.timeScale);

		// Prop 8 takes touch away for about a second.
		Put(true, 8, 1, 0.4f);
		host.Do("wait 0.3");
		Assert.False(Config.bTouch);
		host.Do("wait 1");
		Assert.True(Config.bTouch);

		// A drum hit during a broom still ends the broom's speed and armor.
		GroundControl ground = Fresh.Find("Ground").GetComponent<GroundControl>();
		Put(false, 9, 1, 0.4f);
		host.Do("wait 0.3");
		Put(true, 8, 1, 0.5f);
		host.Do("wait 0.3");
		Assert.False(Config.bTouch);
		host.Do("wait 7");
		Assert.Equal(0, ground.addition_speed);
		float blood = Blood();
		Put(true, 0, 1, 0.4f);
		host.Do("wait 1.5");
		Assert.True(Blood() > blood);

		// Prop 7 throws the player above y 1 within 30 frames and keeps touch off. After 12 s the
		// player is back on the ground and touch returns.
		Put(true, 7, 1, 0.4f);
		host.Do("wait 0.3");
		Assert.False(Config.bTouch);
		Transform player = Fresh.Find("Player").transform;
		float top = 0;
		// The frame step is in the loop's iterator, so each pass reads y after one more frame.
		for (int i = 0; i < 30; i++, host.Frames(1)) top = System.Math.Max(top, player.position.y);
		Assert.True(top > 1);
		host.Do("wait 12");
		Assert.True(Config.bTouch);
		Assert.True(player.position.y < 0.1f);
		blood = Blood();
		Assert.True(blood > -200);
		// The flicker after the flight ends: a box hurts again.
		Put(true, 0, 1, 0.4f);
		host.Do("wait 1.5");
		Assert.True(Blood() > blood);
	}

	[Fact]
	public void PickupsAddCoinsFoodPowerAndHealth()
	{
		Host host = Run();
		// Coin pickup kind 0 adds 10 coins, and kind 3 adds one carrot.
		Put(false, 0, 1, 0.4f);
		host.Do("wait 0.3");
		Assert.Contains("text CoinCount: 10", host.Do("show"));
		Put(false, 3, 1, 0.4f);
		host.Do("wait 0.3");
		Assert.Contains("text FoodCount: 1", host.Do("show"));
		Assert.Equal("+CARROTS", Text("ComboTitle"));

		GroundControl ground = Fresh.Find("Ground").GetComponent<GroundControl>();
		// The broom (pickup 9) adds 4 to the ground speed for about 6 s. Its model stays shown for
		// up to 1.5 s longer.
		Put(false, 9, 1, 0.4f);
		host.Do("wait 0.3");
		Assert.Equal("BROOM", Text("ComboTitle"));
		Assert.Equal(4, ground.addition_speed);
		Assert.True(Fresh.Find("huaban:saoba").active);
		host.Do("wait 6");
		Assert.Equal(0, ground.addition_speed);
		host.Do("wait 1.5");
		Assert.False(Fresh.Find("huaban:saoba").active);

		Put(true, 0, 1, 0.4f);
		host.Do("wait 1.5");
		Assert.Equal(-160, Blood(), 1);
		// Pickup 13 restores the 40 that one box hit took, back to the full -200.
		Put(false, 13, 1, 0.4f);
		host.Do("wait 1.5");
		Assert.Equal(-200, Blood(), 1);
	}

	[Fact]
	public void EveryFiftiethCoinInARowGivesABigBonus()
	{
		Host host = Run();
		GameObject player = Fresh.Find("Player");
		// Fifty single coins build the combo up.
		for (int i = 0; i < 50; i++) player.SendMessage("addRMB", 1);
		int before = Stats().GetScore();
		// The 51st coin adds its own points plus a 10,000 bonus, 10,006 in all, shown as a 50
		// combo.
		player.SendMessage("addRMB", 1);
		Assert.Equal(10000 + 6, Stats().GetScore() - before);
		Assert.Equal("50", Text("BigComboCount"));
		Assert.Equal("+10000", Text("BigComboScore"));
		// After InterruptCombo, 10 coins add exactly 10 points.
		player.SendMessage("InterruptCombo");
		player.SendMessage("addRMB", 10);
		Assert.Equal(10000 + 6 + 10, Stats().GetScore() - before);
	}

	[Fact]
	public void TheClockCountsDownHitsTakeTimeAndZeroEndsTheRun()
	{
		Host host = Run(Config.TIMING);
		host.Do("wait 1");
		// The timing clock has run one second down from 60.
		Assert.Contains("text Clock: 58:9", host.Do("show"));
		// A box hit takes 3 s off the clock and shows -03:00.
		Put(true, 0, 1, 0.4f);
		host.Do("wait 0.3");
		Assert.StartsWith("55:", Fresh.Find("Clock").GetComponent<GUIText>().text);
		Assert.Equal("-03:00", Text("TimePenaltyText"));
		// Pickup 13 pushes the clock back above 60 s.
		Put(false, 13, 1, 0.4f);
		host.Do("wait 0.3");
		Assert.StartsWith("61:", Fresh.Find("Clock").GetComponent<GUIText>().text);
		// After pickup 4, the next box hit shows +00:10 as a time bonus.
		Put(false, 4, 1, 0.4f);
		host.Do("wait 0.3");
		Put(true, 0, 1, 0.4f);
		host.Do("wait 0.3");
		Assert.Equal("+00:10", Text("TimeBonusText"));
		// Frames are stepped until the run pauses, up to 30 × 75 frames, and the clock must then
		// read 00:00.
		for (int i = 0; i < 30 * 75 && !Config.Pause; i++) host.Frames(1);
		Assert.True(Config.Pause);
		Assert.Contains("text Clock: 00:00", host.Do("show"));
	}
}
