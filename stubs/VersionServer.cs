// Stand-in for the version server VersionManager asks: a small TCP server on 127.0.0.1 that answers each
// request with the version text it was started with.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class VersionServer : IDisposable
{
	readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
	readonly string version;

	public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

	public VersionServer(string version)
	{
		this.version = version;
		listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
	}

	void Serve()
	{
		try
		{
			while (true)
			{
				using (TcpClient client = listener.AcceptTcpClient())
				{
					NetworkStream stream = client.GetStream();
					new StreamReader(stream).ReadLine();
					byte[] answer = Encoding.ASCII.GetBytes(version + "\r\n");
					stream.Write(answer, 0, answer.Length);
				}
			}
		}
		catch (SocketException) {}
		catch (ObjectDisposedException) {}
	}

	public void Dispose() { listener.Stop(); }
}
