/*
 * Stand-in for the market data server, which cannot be had here. It listens on 127.0.0.1 and sends
 * every byte that a client sends back to that client unchanged, one thread a client, so each
 * request comes back as its answer. It rebuilds nothing of the real server.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace MdsServer
{
	public class EchoServer : IDisposable
	{
		private TcpListener m_Listener;

		/// <summary>
		/// Starts listening at once; port 0 takes a free port, which Port then gives.
		/// </summary>
		public EchoServer(int port)
		{
			m_Listener = new TcpListener(IPAddress.Loopback, port);
			m_Listener.Start();
			new Thread(AcceptLoop) { IsBackground = true }.Start();
		}

		public int Port
		{
			get {
				return ((IPEndPoint) m_Listener.LocalEndpoint).Port;
			}
		}

		private void AcceptLoop()
		{
			try
			{
				while (true)
				{
					TcpClient client = m_Listener.AcceptTcpClient();
					new Thread(() => Echo(client)) { IsBackground = true }.Start();
				}
			}
			catch (SocketException)
			{
				// the listener was stopped
			}
		}

		private static void Echo(TcpClient client)
		{
			using (client)
			{
				NetworkStream stream = client.GetStream();
				byte[] buffer = new byte[8192];
				try
				{
					int count;
					while ((count = stream.Read(buffer, 0, buffer.Length)) > 0)
						stream.Write(buffer, 0, count);
				}
				catch (IOException)
				{
					// the client went away
				}
			}
		}

		public void Dispose()
		{
			m_Listener.Stop();
		}
	}

	static class Program
	{
		static void Main(string[] args)
		{
			using (EchoServer server = new EchoServer(int.Parse(args[0])))
			{
				Console.WriteLine("Stand-in MDS listening on 127.0.0.1:{0}", server.Port);
				Thread.Sleep(Timeout.Infinite);
			}
		}
	}
}
