/*
 * Asks a version server over a raw TCP socket for this app's version string, then loads the menu.
 * CheckFOA starts an async connect. connectCallback sends one request line, sendCallback starts a
 * single receive of up to 1024 bytes, and receiveCallback stores the reply. The callbacks only set
 * flags, and Update, on Unity's main thread, applies the version and calls Loading.LoadMenu once
 * _checkFOADone is set. A 5-second timer sets that flag regardless, so the menu still loads when a
 * callback returns early.
 */
using UnityEngine;

using System.Net.Sockets;
using System.Net;
using System;
using System.Text;

public class VersionManager : MonoBehaviour {

	// The version server this asks.
	public string host = "www.gameversion.example";
	public int port = 80;

	/// <summary>
	/// Set by the reply, the connection check or the timer; Update acts on it only once, guarded by
	/// _loadCalled.
	/// </summary>
	bool _checkFOADone = false;
	bool _toSetVersion = false;
	bool _loadCalled = false;
	string _app = string.Empty;
	string _ver = string.Empty;
	Socket _sock;

	void Update(){
		if (_checkFOADone){
			if (!_loadCalled){
				if (_toSetVersion){
					SetVersion(_ver);
				}
				gameObject.GetComponent<Loading>().LoadMenu();
				_loadCalled = true;
			}
		}
	}

	public void CheckFOA(string app){
		_app = app;
		try{
			IPHostEntry hostInfo = Dns.GetHostEntry(host);
			// Only the first resolved address is used. A lookup failure is logged and left to the
			// timer.
			IPAddress address = hostInfo.AddressList[0];
			IPEndPoint end = new IPEndPoint(address, port);
			_sock = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
			_sock.BeginConnect(end, new AsyncCallback(this.connectCallback), _sock);
		}catch(System.Exception ex){
			Debug.Log(ex.ToString());
		}
		//in case the connection hangs by some factor
		Invoke("SetCheckFOADone", 5.0f);
	}

	void SetCheckFOADone(){
		if (_sock != null){
			// Closing the socket ends any pending connect or receive; their callbacks then log the
			// exception and return.
			_sock.Close();
		}
		_checkFOADone = true;
	}

	public void connectCallback(IAsyncResult asyncConnect)
	{
		Socket sock = (Socket)asyncConnect.AsyncState;
		try{
			sock.EndConnect(asyncConnect);
		}catch(System.Exception ex){
			Debug.Log(ex.ToString());
			return;
		}
		if(!sock.Connected)
		{
			_checkFOADone = true;
			return;	//connection failure
		}
		// Builds one ASCII request line with the app name as the value of a; for example, app "x"
		// gives GET /ver?a=x followed by CR LF.
		byte[] msg = Encoding.ASCII.GetBytes("GET " + "/ver?a=" + _app + "\r\n");
		try{
			sock.BeginSend(msg,0,msg.Length, 0, new AsyncCallback(this.sendCallback), sock);
		}catch(System.Exception ex){
			Debug.Log(ex.ToString());
			SetCheckFOADone();
		}
	}

	public void sendCallback(IAsyncResult asyncSend)
	{
        Socket sock = (Socket)asyncSend.AsyncState;
		try{
			sock.EndSend(asyncSend);
		}catch(System.Exception ex){
			Debug.Log(ex.ToString());
			return;
		}
		StateObject so = new StateObject(1024, sock);
		try{
			sock.BeginReceive(so.sBuffer, 0, so.sBuffer.Length, 0, new AsyncCallback(this.receiveCallback), so);
		}catch(System.Exception ex){
			Debug.Log(ex.ToString());
		}
	}

	public void receiveCallback(IAsyncResult asyncReceive)
	{
		StateObject so= (StateObject)asyncReceive.AsyncState;
		int receivedBytes;
		try{
			receivedBytes = so.sSocket.EndReceive(asyncReceive);
		}catch(System.Exception ex){
			Debug.Log(ex.ToString());
			return;
		}
		// Only the first read is kept, and a zero-byte read yields an empty version string.
		string response = Encoding.ASCII.GetString(so.sBuffer, 0, receivedBytes);
		so.sSocket.Close();
		_ver = response;
		_toSetVersion = true;
		_checkFOADone = true;
	}

	private void SetVersion(string version){
		// Normalises the reply by upper-casing it, trimming it and removing CR and LF, so "
		// 1.2.f\r\n" becomes "1.2.F" and matches the .F check.
		string ver = version.ToUpper();
		ver = ver.Trim();
		ver = ver.Replace("\r", string.Empty);
		ver = ver.Replace("\n", string.Empty);
		// A version containing .F turns on the promo pref and ads; nothing here turns them off.
		if (ver.IndexOf(".F") >= 0){
			PlayerPrefs.SetInt("promo", 1);
			GlobalConfig.AdEnabled = true;
		}
		// Stored even when it is empty or has no .F.
		PlayerPrefs.SetString("version", ver);
		return;
	}

	//This class stores the state of the request.
	private class StateObject
	{
		internal byte[] sBuffer;
		internal Socket sSocket;

		internal StateObject(int size, Socket sock)
		{
			sBuffer= new byte[size];
			sSocket = sock;
		}
	}
}
