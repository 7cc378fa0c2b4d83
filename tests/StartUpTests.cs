/*
 * Checks start-up against a saves file: a missing file is seeded with default keys and the menu
 * level loads, an existing file is kept as written, and unknown commands return an error without
 * stopping the host.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartUpTests
{
	[Fact]
	public void FirstRunSeedsTheSavesAndLoadsTheMenu()
	{
		string file = Path.GetTempFileName();
		// The temp file is deleted so the start finds no saves file, which is the first-run case.
		File.Delete(file);
		Host host = Fresh.Start(file);
		host.Do("wait 1");
		Assert.StartsWith("level 1", host.Do("show"));
		string saves = File.ReadAllText(file);
		foreach (string kv in new[] { "RoleName=rabbit", "RoleID=0", "SceneID=1", "map1=1", "rabbitccount=10", "monkeyccount=10", "pandaccount=6", "bodyBox0=2", "version=0.0.0" })
			Assert.Contains(kv, saves);
		Assert.Equal("Carrots", Config.FAVORITE_FOOD_NAME);
		File.Delete(file);
	}

	[Fact]
	public void ALaterRunKeepsTheSaves()
	{
		string file = Path.GetTempFileName();
		File.WriteAllText(file, "RoleName=panda\nRoleID=2\nSceneID=3\n");
		Host host = Fresh.Start(file);
		host.Do("wait 1");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(2, Config.ROLE_ID);
		Assert.Equal("Bamboos", Config.FAVORITE_FOOD_NAME);
		Assert.Equal(3, Config.SCENE_ID);
		// Keys missing from a kept file read as 0, so no defaults were written over it.
		Assert.Equal(0, PlayerPrefs.GetInt("rabbitccount"));
		Assert.Contains("RoleName=panda", File.ReadAllText(file));
		File.Delete(file);
	}

	[Fact]
	public void TheHostReportsBadCommandsAndGoesOn()
	{
		Host host = Fresh.Start();
		Assert.StartsWith("error", host.Do("jump"));
		Assert.StartsWith("error", host.Do("tap Nothing"));
		host.Do("wait 1");
		Assert.Equal(1, Application.loadedLevel);
	}
}
