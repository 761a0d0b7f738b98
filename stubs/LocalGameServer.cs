// Stand-in for the game server: keeps each connection on this machine and answers echo messages.
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace Stubs
{
	public static class LocalGameServer
	{
		static TcpListener listener;
		static readonly List<TcpClient> clients = new List<TcpClient>();

		public static void Start(int port)
		{
			listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			TcpListener mine = listener;
			Task.Run(async () =>
			{
				try
				{
					while (true)
					{
						TcpClient client = await mine.AcceptTcpClientAsync();
						lock (clients)
							clients.Add(client);
						_ = Task.Run(() => Serve(client));
					}
				}
				catch (SocketException) { }
				catch (System.ObjectDisposedException) { }
			});
		}

		/// Closes the server and every connection.
		public static void Stop()
		{
			listener?.Stop();
			lock (clients)
			{
				foreach (TcpClient c in clients)
					c.Close();
				clients.Clear();
			}
		}

		static void Serve(TcpClient client)
		{
			var buffer = new byte[4096];
			try
			{
				NetworkStream stream = client.GetStream();
				int read;
				while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
				{
					string text = Encoding.UTF8.GetString(buffer, 0, read);
					if (text.Contains("\"msgtype\":\"echo"))
					{
						byte[] reply = Encoding.UTF8.GetBytes("{\"msgtype\":\"echo\",\"sender\":\"server\"}");
						stream.Write(reply, 0, reply.Length);
					}
				}
			}
			catch (System.IO.IOException) { }
			catch (System.ObjectDisposedException) { }
		}
	}
}
