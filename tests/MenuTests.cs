/*
 * Drives the menu scene through Host commands and checks camera yaw, saved PlayerPrefs and the
 * lines that "show" lists. Each test starts from Fresh.Menu, so coins (RMB), food, owned items and
 * the role come only from the pairs passed there. The camera glides between views, so assertions
 * follow a "wait 2" and use yaw ranges. The exceptions are checks made straight after a swipe,
 * which read the yaw at once.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void TapsAndSwipesMoveTheCameraBetweenViews()
	{
		Host host = Fresh.Menu();
		// The view yaws these tests pin are about 300 for SmallMap, 270 for Front and 210 for
		// Wardrobe.
		host.Do("tap SmallMap");
		host.Do("wait 2");
		Assert.InRange(Fresh.Yaw(), 298, 302);
		host.Do("tap Front");
		host.Do("wait 2");
		Assert.InRange(Fresh.Yaw(), 268, 272);
		host.Do("tap Wardrobe");
		host.Do("wait 2");
		Assert.InRange(Fresh.Yaw(), 208, 212);
		// In the Wardrobe view the avatar stands on the fourth waypoint, child index 3.
		Assert.Equal(Fresh.Find("WayPoint").transform.GetChild(3).position, Fresh.Find("rabbitAvatar").transform.position);
		// Wardrobe has no view past it in the negative direction, so this swipe only nudges the
		// yaw from about 210 to 198 with no wait.
		host.Do("swipe -300");
		Assert.Equal(198, Fresh.Yaw(), 1);
		// Positive swipes step back through the views, Wardrobe to Front to SmallMap.
		host.Do("swipe 300");
		host.Do("wait 2");
		Assert.InRange(Fresh.Yaw(), 268, 272);
		host.Do("swipe 300");
		host.Do("wait 2");
		Assert.InRange(Fresh.Yaw(), 298, 302);
		// Past SmallMap the swipe only nudges the yaw from about 300 to 310.
		host.Do("swipe 300");
		Assert.Equal(310, Fresh.Yaw(), 1);
		// Two negative swipes bring the camera back to Wardrobe, which shows that the nudge left
		// the view on SmallMap.
		host.Do("swipe -300");
		host.Do("wait 2");
		host.Do("swipe -300");
		host.Do("wait 2");
		Assert.InRange(Fresh.Yaw(), 208, 212);
		// The first HitBigMap opens the big map. The second closes it and the camera ends at
		// Front, though it started at Wardrobe.
		host.Do("send MainCamera HitBigMap");
		host.Do("wait 3");
		Assert.Contains("object BigMap", host.Do("show"));
		host.Do("send MainCamera HitBigMap");
		host.Do("wait 3");
		Assert.InRange(Fresh.Yaw(), 268, 272);
		Assert.DoesNotContain("object BigMap", host.Do("show"));
	}

	[Fact]
	public void UnlockingAMapTakesItsPriceAndChoosesIt()
	{
		// 70,000 coins less the 60,000 price leaves 10,000. The unlock saves map3 as 1 and makes
		// scene 3 the chosen SceneID.
		Host host = Fresh.Menu("RMB", 70000);
		host.Do("tap SmallMap");
		host.Do("wait 2");
		host.Do("tap Map3");
		Assert.Contains("label: Scene #3 costs 60,000 Coins", host.Do("show"));
		host.Do("click Unlock");
		Assert.Equal(10000, PlayerPrefs.GetInt("RMB"));
		Assert.Equal(1, PlayerPrefs.GetInt("map3"));
		Assert.Equal(3, PlayerPrefs.GetInt("SceneID"));
		// The wait lets the flag's move end on Lock3.
		host.Do("wait 1.2");
		Assert.Equal(Fresh.Find("Lock3").transform.position, Fresh.Find("Flag").transform.position);
		// Map1 needs no purchase, and a tap alone chooses it.
		host.Do("tap Map1");
		Assert.Equal(1, PlayerPrefs.GetInt("SceneID"));
	}

	[Fact]
	public void WithoutCoinsUnlockIsDisabledAndBackGivesTheCameraBack()
	{
		// With no RMB saved the balance is 0, so Unlock is disabled and clicking it changes
		// nothing.
		Host host = Fresh.Menu();
		host.Do("tap SmallMap");
		host.Do("wait 2");
		host.Do("tap Map3");
		Assert.Contains("button: Unlock (disabled)", host.Do("show"));
		host.Do("click Unlock");
		Assert.Equal(0, PlayerPrefs.GetInt("map3"));
		// While the map dialog is open, tapping Front leaves the camera at SmallMap. After Back
		// closes the dialog, the same tap moves it.
		host.Do("tap Front");
		host.Do("wait 2");
		Assert.InRange(Fresh.Yaw(), 298, 302);
		host.Do("click Back");
		Assert.DoesNotContain("button: Back", host.Do("show"));
		host.Do("tap Front");
		host.Do("wait 2");
		Assert.InRange(Fresh.Yaw(), 268, 272);
	}

	[Fact]
	public void BuyingACharacterTakesCoinsAndSwitchesToIt()
	{
		// 40,000 coins less the 30,000 gift leaves 10,000.
		Host host = Fresh.Menu("RMB", 40000);
		host.Do("tap Wardrobe");
		host.Do("wait 2");
		host.Do("tap monkeyBox");
		string screen = host.Do("show");
		Assert.Contains("label: Name: Secret Gift", screen);
		Assert.Contains("label: Price: 30,000 Coins", screen);
		host.Do("click Open Gift!");
		Assert.Equal(10000, PlayerPrefs.GetInt("RMB"));
		Assert.Equal(1, PlayerPrefs.GetInt("RoleID"));
		Assert.Equal("monkey", PlayerPrefs.GetString("RoleName"));
		// bodyBox values read 2 for the chosen role, 1 for an owned one and 0 for one not owned.
		Assert.Equal(2, PlayerPrefs.GetInt("bodyBox1"));
		Assert.Equal(1, PlayerPrefs.GetInt("bodyBox0"));
		Assert.Equal("$ 10000", Fresh.Find("MoneyLabel").GetComponent<SpriteText>().Text);
		Assert.True(Fresh.Find("monkeyAvatar").active);
		Assert.False(Fresh.Find("rabbitAvatar").active);

		// Switching to an owned role costs nothing and moves the 2 back to bodyBox0 in effect,
		// leaving monkey's box at 1.
		host.Do("tap rabbitBox");
		Assert.Equal(0, PlayerPrefs.GetInt("RoleID"));
		Assert.Equal("rabbit", PlayerPrefs.GetString("RoleName"));
		Assert.Equal(1, PlayerPrefs.GetInt("bodyBox1"));
	}

	[Fact]
	public void WithTooFewCoinsTheGiftCannotBeOpened()
	{
		// 29,999 is one coin short of the 30,000 gift.
		Host host = Fresh.Menu("RMB", 29999);
		host.Do("tap Wardrobe");
		host.Do("wait 2");
		host.Do("tap pandaBox");
		Assert.Contains("button: Open Gift! (disabled)", host.Do("show"));
		host.Do("click Open Gift!");
		Assert.Equal(29999, PlayerPrefs.GetInt("RMB"));
		Assert.Equal(0, PlayerPrefs.GetInt("bodyBox2"));
	}

	[Fact]
	public void BuyingClothesTakesFoodAndUnlocksThem()
	{
		// 400 carrots less the 299 price leaves 101. rabbitC4 becomes 1, which means owned.
		Host host = Fresh.Menu("Food0", 400);
		host.Do("tap Wardrobe");
		host.Do("wait 2");
		host.Do("tap rabbitGift4");
		string screen = host.Do("show");
		Assert.Contains("label: Name: rabbit outfit 4", screen);
		Assert.Contains("label: Price: 299 Carrots", screen);
		host.Do("click Buy");
		Assert.Equal(101, PlayerPrefs.GetInt("Food0"));
		Assert.Equal(1, PlayerPrefs.GetInt("rabbitC4"));
		// The purchase hides the gift box's first child and shows the matching clothes object.
		Assert.False(Fresh.Find("rabbitGift4").transform.GetChild(0).gameObject.active);
		Assert.True(Fresh.Find("rabbitClothes4").active);

		host.Do("wait 1");
		// The 101 carrots left are too few for outfit 5, so Buy is disabled.
		host.Do("tap rabbitGift5");
		Assert.Contains("button: Buy (disabled)", host.Do("show"));
		host.Do("click Buy");
		Assert.Equal(0, PlayerPrefs.GetInt("rabbitC5"));
	}

	[Fact]
	public void AnotherRolesGiftBoxesAreInNoViewNorTapped()
	{
		// A panda player (role 2) owns the rabbit too (bodyBox0 is 1), yet no rabbit gift appears
		// in any view or answers a tap.
		Host host = Fresh.Menu("RoleName", "panda", "RoleID", 2, "bodyBox0", 1, "bodyBox2", 2, "Food2", 400);
		Assert.DoesNotContain("rabbitGift", host.Do("show"));
		Assert.StartsWith("error", host.Do("tap rabbitGift7"));
		// A touch at this point opens no dialog.
		host.Do("touch 60 484");
		Assert.DoesNotContain("label", host.Do("show"));
		host.Do("tap Wardrobe");
		host.Do("wait 2");
		string screen = host.Do("show");
		Assert.Contains("object pandaGift6", screen);
		Assert.DoesNotContain("rabbitGift", screen);
	}

	[Fact]
	public void OwnedClothesGoOnAndOffAndAGroupKeepsOne()
	{
		// rabbitC values read 1 for owned and 2 for worn.
		Host host = Fresh.Menu("rabbitC1", 1, "rabbitC2", 1, "rabbitC4", 1);
		host.Do("tap Wardrobe");
		host.Do("wait 2");
		Transform avatar = Fresh.Find("rabbitAvatar").transform;
		host.Do("tap rabbitGift1");
		Assert.Equal(2, PlayerPrefs.GetInt("rabbitC1"));
		Assert.True(avatar.GetChild(1).gameObject.active);
		// Outfits 1 and 2 share a group, so wearing 2 takes 1 off, back to 1, and hides avatar
		// child 1. Outfit 4 sits in another group and stays worn.
		host.Do("tap rabbitGift4");
		host.Do("tap rabbitGift2");
		Assert.Equal(1, PlayerPrefs.GetInt("rabbitC1"));
		Assert.False(avatar.GetChild(1).gameObject.active);
		Assert.Equal(2, PlayerPrefs.GetInt("rabbitC2"));
		Assert.Equal(2, PlayerPrefs.GetInt("rabbitC4"));
		// Tapping a worn outfit takes it off again.
		host.Do("tap rabbitGift2");
		Assert.Equal(1, PlayerPrefs.GetInt("rabbitC2"));
		Assert.False(avatar.GetChild(2).gameObject.active);
	}

	[Fact]
	public void TheWatchSwitchesGameModeAndRankBoard()
	{
		// NScore1 tops the survival board and TScore1 the timing board. The ranking text lists
		// only the current mode's scores.
		Host host = Fresh.Menu("NScore1", 900, "TScore1", 70);
		string screen = host.Do("show");
		Assert.Contains("text 1: 1.  900", screen);
		Assert.DoesNotContain("1.  70", screen);
		host.Do("wait 1");
		// Each tap flips gmmode, with 1 for TIMING and 0 for SURVIVAL. The board shows the new
		// mode's scores after a further second.
		host.Do("tap Watch");
		Assert.Equal(1, PlayerPrefs.GetInt("gmmode"));
		Assert.Contains("text Mode: TIMING", host.Do("show"));
		host.Do("wait 1");
		screen = host.Do("show");
		Assert.Contains("text 1: 1.  70", screen);
		Assert.DoesNotContain("1.  900", screen);
		host.Do("tap Watch");
		Assert.Equal(0, PlayerPrefs.GetInt("gmmode"));
		Assert.Equal(Config.NORMAL, Config.GAME_MODEL);
		Assert.Contains("text Mode: SURVIVAL", host.Do("show"));
		host.Do("wait 1");
		screen = host.Do("show");
		Assert.Contains("text 1: 1.  900", screen);
		Assert.DoesNotContain("1.  70", screen);
	}

	[Fact]
	public void TheGramophoneAndSpeakerSwitchMusicAndSound()
	{
		Host host = Fresh.Menu();
		Animation record = Fresh.Find("Record").GetComponent<Animation>();
		Assert.True(record.isPlaying);
		// bMusic 1 means music off, and the record stops turning. bAudio works the same way for
		// sound.
		host.Do("tap Gramophone");
		Assert.Equal(1, PlayerPrefs.GetInt("bMusic"));
		Assert.False(record.isPlaying);
		host.Do("wait 1");
		host.Do("tap Gramophone");
		Assert.Equal(0, PlayerPrefs.GetInt("bMusic"));
		Assert.True(record.isPlaying);
		host.Do("wait 1");
		host.Do("tap Speaker");
		Assert.Equal(1, PlayerPrefs.GetInt("bAudio"));
		host.Do("wait 1");
		host.Do("tap Speaker");
		Assert.Equal(0, PlayerPrefs.GetInt("bAudio"));
	}

	[Fact]
	public void TheDoorLetsTheAvatarOutAndLoadsTheRun()
	{
		Host host = Fresh.Menu();
		host.Do("tap Door");
		// Three seconds after the door tap the menu is still loaded, while the avatar has walked
		// out past x -3. The run scene, level 2, has loaded by 11 s.
		host.Do("wait 3");
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(Fresh.Find("rabbitAvatar").transform.position.x < -3);
		host.Do("wait 8");
		Assert.Equal(2, Application.loadedLevel);
	}
}
