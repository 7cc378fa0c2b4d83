/*
 * Checks the hand-over to the menu, level 1, from the logo scene, level 3, and from the version
 * check on the loading scene, level 0. CountingMenus wraps Engine.SceneBuilder, so each build of
 * level 1 is counted, and each test asserts exactly one. Checking turns off the Loading component
 * and points VersionManager at a loopback port before it starts the check. The version tests then
 * cover a server that answers, a closed port and a port that accepts connections but never
 * replies.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

public class LogoAndVersionTests
{
	static int menusBuilt;

	static Host CountingMenus()
	{
		Host host = Fresh.Start();
		Action<int> build = Engine.SceneBuilder;
		menusBuilt = 0;
		// The captured builder is still called, so scenes build as before. The counter only
		// watches.
		Engine.SceneBuilder = level => { if (level == 1) menusBuilt++; build(level); };
		return host;
	}

	[Fact]
	public void TheLogoPlaysCirclesAndLoadsTheMenuOnce()
	{
		Host host = CountingMenus();
		// In this test the logo is still showing about 2.3 s in, and the menu has loaded by 3.3 s.
		host.Do("load 3");
		Vector3 start = Camera.main.transform.position;
		host.Do("wait 1");
		Assert.True(Fresh.Find("LogoAnimation").GetComponent<Animation>().isPlaying);
		Assert.NotEqual(start, Camera.main.transform.position);
		host.Do("wait 1.3");
		Assert.Equal(3, Application.loadedLevel);
		host.Do("wait 1");
		Assert.Equal(1, Application.loadedLevel);
		// Three more seconds show that no second menu load follows.
		host.Do("wait 3");
		Assert.Equal(1, menusBuilt);
	}

	[Fact]
	public void ATouchSkipsTheLogo()
	{
		Host host = CountingMenus();
		host.Do("load 3");
		// The menu loads within half a second of two touches.
		host.Do("touch 320 480");
		host.Do("touch 320 480");
		host.Do("wait 0.5");
		Assert.Equal(1, Application.loadedLevel);
		host.Do("wait 3");
		Assert.Equal(1, menusBuilt);
	}

	static VersionManager Checking(Host host, int port)
	{
		Fresh.Find("Loading").GetComponent<Loading>().enabled = false;
		VersionManager vm = Fresh.Find("Loading").GetComponent<VersionManager>();
		vm.host = "127.0.0.1";
		vm.port = port;
		vm.CheckFOA("app");
		return vm;
	}

	[Theory]
	[InlineData("1.0.F", 1)]
	[InlineData("2.4.0", 0)]
	public void TheVersionServerAnswerIsSavedAndTheMenuLoads(string version, int promo)
	{
		Host host = CountingMenus();
		GlobalConfig.AdEnabled = false;
		using (VersionServer server = new VersionServer(version))
		{
			Checking(host, server.Port);
			Stopwatch clock = Stopwatch.StartNew();
			// The reply arrives over a real socket, so frames are stepped with real sleeps until
			// the menu loads or 3 s of wall time pass.
			while (Application.loadedLevel != 1 && clock.ElapsedMilliseconds < 3000)
			{
				host.Frames(1);
				System.Threading.Thread.Sleep(10);
			}
		}
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(version, PlayerPrefs.GetString("version"));
		Assert.Equal(promo, PlayerPrefs.GetInt("promo"));
		Assert.Equal(promo == 1, GlobalConfig.AdEnabled);
		host.Do("wait 6");
		Assert.Equal(1, menusBuilt);
	}

	/// <summary>A closed port, or a server that accepts and never answers: the menu loads after 5 s, once.</summary>
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void WithNoServerTheMenuLoadsAfterFiveSeconds(bool silent)
	{
		Host host = CountingMenus();
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		// When silent is false, the port is closed at once and connections are refused. Otherwise
		// the listener stays open but never reads or writes.
		if (!silent) listener.Stop();
		PlayerPrefs.SetString("version", "0.0.0");
		Checking(host, port);
		// The real sleeps give the socket attempt wall time, since waits only advance game time.
		System.Threading.Thread.Sleep(200);
		host.Do("wait 4.8");
		// Level 0 is still loaded at 4.8 s and level 1 by 5.1 s, so the fallback fires near 5 s.
		// The saved version stays unchanged.
		Assert.Equal(0, Application.loadedLevel);
		host.Do("wait 0.3");
		System.Threading.Thread.Sleep(200);
		listener.Stop();
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal("0.0.0", PlayerPrefs.GetString("version"));
		Assert.Equal(1, menusBuilt);
	}
}
