// Stand-in for the GameKit Bluetooth peer service (a device): one nearby peer that mirrors this device.
using System;
using UnityEngine;

public enum GameKitSessionMode { Peer }

public static class GameKitManager
{
	public static event Action<string> peerConnected, peerDisconnected, peerBecameAvailable, peerBecameUnavailable, receivedConnectionRequestFromPeer;
	public static event Action peerPickerCancelled;

	internal static void Raise(string what, string peerId)
	{
		Action<string> e = what == "available" ? peerBecameAvailable : what == "connected" ? peerConnected : peerDisconnected;
		if (e != null) e(peerId);
	}
}

public static class GameKitBinding
{
	const string Peer = "peer-1";
	static bool connected;

	/// <summary>The one nearby peer becomes available and connects.</summary>
	public static void showPeerPicker(bool connect)
	{
		GameKitManager.Raise("available", Peer);
		connected = true;
		GameKitManager.Raise("connected", Peer);
	}

	/// <summary>The peer mirrors this device: on the next frame the call comes back to the object of that name here.</summary>
	public static void sendData(string objectName, string method, string param, bool reliable)
	{
		if (!connected) return;
		Engine.NextFrame(() =>
		{
			GameObject go = GameObject.Find(objectName);
			if (go != null) go.SendMessage(method, param);
		});
	}

	public static void invalidateSession()
	{
		if (!connected) return;
		connected = false;
		GameKitManager.Raise("disconnected", Peer);
	}

	public static GameKitSessionMode currentSessionMode() { return GameKitSessionMode.Peer; }
}
