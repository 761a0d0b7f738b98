// Stand-in for the outside web: host names the code names are sent to this machine (Settings.Hosts), where a small responder answers every request (the game's web service through WebService); any other host is offline.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace Stubs
{
	public static class LocalWeb
	{
		/// Where a request for the host goes: its target on this machine if Settings.Hosts names it, else
		/// port 0, where nothing answers, so a host not named there is offline.
		public static Uri Address(string host)
		{
			string target;
			return new Uri("http://" + (Settings.Hosts.TryGetValue(host, out target) ? target : "127.0.0.1:0"));
		}

		/// Sends every request of WebClient and WebRequest to its host's address (WWW asks Address itself).
		sealed class HostMap : IWebProxy
		{
			public ICredentials Credentials { get; set; }
			public Uri GetProxy(Uri uri) { return Address(uri.Host); }
			public bool IsBypassed(Uri uri) { return false; }
		}

		public static void Route()
		{
			WebRequest.DefaultWebProxy = new HostMap();
		}

		/// Answers each request on the port with a short page (a service path with its posted form), until the program ends.
		public static TcpListener Serve(int port)
		{
			var listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Task.Run(async () =>
			{
				while (true)
				{
					TcpClient client = await listener.AcceptTcpClientAsync();
					_ = Task.Run(() => Answer(client));
				}
			});
			return listener;
		}

		static void Answer(TcpClient client)
		{
			using (client)
			using (NetworkStream stream = client.GetStream())
			{
				var reader = new StreamReader(stream, Encoding.ASCII);
				string request = reader.ReadLine() ?? "", line;
				int length = 0;
				while (!string.IsNullOrEmpty(line = reader.ReadLine()))
					if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
						length = int.Parse(line.Substring(15).Trim());
				var body = new char[length];
				for (int got = 0, n; got < length && (n = reader.Read(body, got, length - got)) > 0; got += n) { }
				string[] parts = request.Split(' ');
				string path = parts.Length > 1 ? parts[1] : "/";
				bool service = path.Contains(".asmx/");
				byte[] page = Encoding.UTF8.GetBytes(service ? WebService.Answer(path, new string(body)) : "<html><body>ok</body></html>");
				byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: " + (service ? "text/xml" : "text/html") + "\r\nContent-Length: " + page.Length + "\r\nConnection: close\r\n\r\n");
				stream.Write(head, 0, head.Length);
				stream.Write(page, 0, page.Length);
			}
		}

		/// Starts a responder for each mapped host that points at this machine, and the game server's stand-in.
		public static void ServeMapped()
		{
			foreach (string target in Settings.Hosts.Values.Distinct())
			{
				string[] hp = target.Split(':');
				if (hp.Length == 2 && (hp[0] == "127.0.0.1" || hp[0] == "localhost"))
				{
					try
					{
						Serve(int.Parse(hp[1]));
					}
					catch (SocketException)
					{
						// Something on this machine answers there already.
					}
				}
			}
			try
			{
				LocalGameServer.Start(Settings.GameServerPort);
			}
			catch (SocketException)
			{
				// Something on this machine answers there already.
			}
		}
	}
}
