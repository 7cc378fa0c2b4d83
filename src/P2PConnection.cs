/*
 * Opens the GameKit peer picker when touched and tracks peer availability. When a peer connects or
 * becomes available, the handlers mark P2P as available through Setting; when it disconnects or
 * becomes unavailable, they mark it unavailable. Other events are only logged.
 */
using UnityEngine;

public class P2PConnection : MenuBase {
	
	public void Start() {
		// subscribe to some events
		GameKitManager.peerConnected += onPeerConnected;
		GameKitManager.peerDisconnected += onPeerDisconnect;
		GameKitManager.peerPickerCancelled += onPeerPickerCanceled;
		GameKitManager.peerBecameAvailable += peerBecameAvailable;
		GameKitManager.peerBecameUnavailable += peerBecameUnavailable;
		GameKitManager.receivedConnectionRequestFromPeer += receivedConnectionRequestFromPeer;
	}

	/// <summary>
	/// Removes every handler added in Start, so a disabled object stops receiving GameKitManager
	/// events.
	/// </summary>
	public void OnDisable() { 
		GameKitManager.peerConnected -= onPeerConnected;
		GameKitManager.peerDisconnected -= onPeerDisconnect;
		GameKitManager.peerPickerCancelled -= onPeerPickerCanceled;
		GameKitManager.peerBecameAvailable -= peerBecameAvailable;
		GameKitManager.peerBecameUnavailable -= peerBecameUnavailable;
		GameKitManager.receivedConnectionRequestFromPeer -= receivedConnectionRequestFromPeer;
	}	
	
	public override void OnTouchHit(GameObject control) {		
		 GameKitBinding.showPeerPicker(true);
	}
	
		
	/// <summary>
	/// Requests are only logged; nothing here accepts or refuses them.
	/// </summary>
	void receivedConnectionRequestFromPeer( string peerId )
	{
		Debug.Log( "receivedConnectionRequestFromPeer: " + peerId );
	}
	
	void peerBecameAvailable( string peerId )
	{
		Debug.Log( "peerBecameAvailable: " + peerId );
		Setting.SetP2PAvailable();
	}
	
	
	void peerBecameUnavailable( string peerId )
	{
		Debug.Log( "peerBecameUnavailable: " + peerId );
		Setting.SetP2PUnAvailable();
	}
	
	public void onPeerConnected( string peerId ){
		Setting.SetP2PAvailable();
	}
	public void onPeerDisconnect( string peerId ){
		Setting.SetP2PUnAvailable();
	}
	
	public void onPeerPickerCanceled(){
		Debug.Log("PeerPickerCancelled event fired ");
	}
	
	/// <summary>
	/// These voice chat handlers only log.
	/// </summary>
	public void onPeerConnectedForVoiceChat( string peerId ){
		Debug.Log("Peer connected for voice chat: " + peerId );
	}
	
	public void onPeerDisconnectedFromVoiceChat( string peerId ){
		Debug.Log("Peer disconnected from voice chat: " + peerId );
	}
}
