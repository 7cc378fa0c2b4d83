/*
 * Drives two-player play through the host: tapping P2P connects a peer, and the tests check the
 * ready handshake at the door, disconnecting, score marks in level 2 and that death ends the link.
 * Each test starts from a fresh menu through Connected.
 */
using UnityEngine;
using Xunit;

public class TwoPlayerTests
{
	static Host Connected()
	{
		Host host = Fresh.Menu();
		host.Do("tap P2P");
		return host;
	}

	[Fact]
	public void TappingP2PConnectsThePeer()
	{
		Host host = Connected();
		Assert.True(Config.bBluetooth);
		string screen = host.Do("show");
		Assert.Contains("button: Ready", screen);
		Assert.Contains("button: Disconnect", screen);
		Assert.Contains("text OtherStatus: Other:Ready", screen);
	}

	[Fact]
	public void BothSidesReadyOpenTheDoorTogether()
	{
		Host host = Connected();
		host.Do("tap Door");
		host.Do("wait 1");
		// Before both sides are ready, tapping the door only turns the view to about 270 degrees
		// and moves the camera to FrontView, without loading a level.
		Assert.InRange(Fresh.Yaw(), 268, 272);
		Assert.Equal(Fresh.Find("FrontView").transform.position, Camera.main.transform.position);

		host.Do("click Ready");
		Assert.Contains("text OtherStatus: Other:Wait", host.Do("show"));
		host.Do("click Wait");
		host.Do("wait 0.1");
		Assert.Contains("text OtherStatus: Other:Ready", host.Do("show"));
		host.Do("tap Door");
		host.Do("wait 1");
		Assert.Equal(Fresh.Find("FrontView").transform.position, Camera.main.transform.position);

		// Only with Ready clicked does the door lead, after about 12 seconds, to level 2.
		host.Do("click Ready");
		host.Do("tap Door");
		host.Do("wait 12");
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void DisconnectEndsTwoPlayerPlay()
	{
		Host host = Connected();
		host.Do("click Disconnect");
		Assert.False(Config.bBluetooth);
		string screen = host.Do("show");
		Assert.DoesNotContain("button", screen);
		Assert.DoesNotContain("OtherStatus", screen);
	}

	[Fact]
	public void InTheRunScoresTravelToThePeerAndDeathEndsTwoPlayerPlay()
	{
		Host host = Connected();
		host.Do("load 2");
		Fresh.Find("PoolProp").GetComponent<BoxControl>().enabled = false;
		Assert.True(Fresh.Find("BattleMode").active);
		host.Do("wait 1");
		Transform mine = Fresh.Find("PlayerMark").transform, theirs = Fresh.Find("OpponentMark").transform;
		Assert.Equal(0.7f, mine.localPosition.y, 3);
		Assert.True(theirs.localPosition.y < mine.localPosition.y);
		// A far higher opponent score swaps the marks: the leader sits at 0.7 and the other at
		// 0.3.
		Fresh.Find("BattleMode").SendMessage("SetOpponentScore", "99999");
		Assert.Equal(0.7f, theirs.localPosition.y, 3);
		Assert.Equal(0.3f, mine.localPosition.y, 3);

		// While connected, this touch leaves the game running; after the replay, with BattleMode
		// inactive, the same touch pauses it.
		host.Do("touch 10 950");
		Assert.False(Config.Pause);
		HUD hud = Fresh.Find("HUD").GetComponent<HUD>();
		hud.Dead();
		host.Do("wait 0.1");
		Assert.True(Config.Pause);
		Assert.False(Config.bBluetooth);

		host.Do("wait 3.5");
		host.Do("tap gui_replay");
		host.Do("wait 4");
		Assert.False(Fresh.Find("BattleMode").active);
		host.Do("touch 10 950");
		Assert.True(Config.Pause);
	}
}
