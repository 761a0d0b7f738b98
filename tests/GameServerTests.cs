/*
 * Drives the login screen against a local game server and a local web server: a good login must
 * join the game server, send keep-alive echoes and notice when the server goes away, and failed
 * logins must never connect. Every test starts through AtLogin, which resets the static GameServer
 * connection and starts a server on a new port. Because of that shared static state, each test
 * stops the server it started.
 */
using System.Net;
using System.Net.Sockets;
using Stubs;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class GameServerTests
	{
		/// <summary>
		/// Started once for the class; port 0 lets the system pick a free port, which is read back
		/// so the host map can point at it.
		/// </summary>
		static readonly int web = ((IPEndPoint)LocalWeb.Serve(0).LocalEndpoint).Port;

		static Play AtLogin()
		{
			// Binding to port 0 and stopping again only yields an unused port number, which the
			// game server then listens on.
			var free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			Settings.GameServerPort = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			LocalGameServer.Start(Settings.GameServerPort);
			var play = new Play();
			Settings.Hosts.Clear();
			// Lookups of this host name go to the local web server instead of the network.
			Settings.Hosts["www.ixbevik.example"] = "127.0.0.1:" + web;
			// Drops any connection a previous test left in the static GameServer state.
			GameServer.disconnectFromServer();
			return play.Start();
		}

		static string Waiting() { return GameObject.Find("login_process_text").GetComponent<TextMesh>().text; }

		/// Plays on until the server's answers have come, up to about two seconds.
		static void Answered(Play play, int count)
		{
			// Each pass sleeps 20 ms of real time for the reply and advances the game by 0.1 s, so
			// 100 passes bound the wait.
			for (int i = 0; i < 100 && GameServer.somethingHasArrived < count; i++)
			{
				System.Threading.Thread.Sleep(20);
				play.Run("wait 0.1");
			}
			Assert.True(GameServer.somethingHasArrived >= count);
		}

		[Fact]
		public void Good_credentials_join_the_game_server_which_answers_the_keep_alive_until_it_stops()
		{
			using (Play play = AtLogin())
			{
				play.Run("send login_okbutton LoginExplicit PLAYER1 secret1\nwait 2");
				Assert.Equal("Joining Game server...Please wait.", Waiting());
				Assert.True(GameServer.isConnected());
				play.Run("wait 16");
				Assert.Contains(play.Lines, l => l == "echo message sent");
				Answered(play, 1);
				play.Run("wait 20");
				Assert.True(GameServer.isConnected());

				LocalGameServer.Stop();
				System.Threading.Thread.Sleep(200);
				play.Run("wait 1");
				Assert.False(GameServer.isConnected());
				Assert.True(GameServer.show_network_lost_flag);
			}
		}

		[Fact]
		public void After_a_resume_the_server_answered_the_keep_alive_goes_on_as_before()
		{
			using (Play play = AtLogin())
			{
				play.Run("send login_okbutton LoginExplicit PLAYER1 secret1\nwait 2");
				GameObject.Find("GameServer").SendMessage("OnApplicationPause", false);
				Answered(play, 1);
				play.Run("wait 16");
				Assert.Contains(play.Lines, l => l == "echo message sent");
				Assert.True(GameServer.isConnected());
				LocalGameServer.Stop();
			}
		}

		[Fact]
		public void The_web_service_gone_after_the_login_ends_the_join_without_an_address()
		{
			using (Play play = AtLogin())
			{
				Login login = Object.FindObjectOfType<Login>();
				play.Run("send login_okbutton LoginExplicit PLAYER1 secret1");
				for (int i = 0; i < 10 && login.login_result != 1; i++)
					play.Host.Step(1);
				Assert.Equal(1, login.login_result);
				Settings.Hosts.Clear();
				play.Run("wait 2");
				// The host map was cleared before the game-server address could be fetched, so the
				// lookup fails and no address line is logged.
				Assert.DoesNotContain(play.Lines, l => l.StartsWith("ipAddress:"));
				Assert.True(GameServer.show_network_lost_flag);
				Assert.False(GameServer.isConnected());
				LocalGameServer.Stop();
			}
		}

		[Fact]
		public void A_wrong_password_ends_the_wait_and_an_empty_name_is_refused()
		{
			using (Play play = AtLogin())
			{
				play.Run("send login_okbutton LoginExplicit PLAYER1 wrong\nwait 2");
				// The message is compared as the response carries it, with the ampersand still
				// HTML-encoded.
				Assert.Contains(play.Lines, l => l == "responseInvalid UserName &amp; Password");
				Assert.Null(GameObject.Find("curtain"));
				Assert.False(GameServer.isConnected());

				play.Run("tap login_okbutton\nwait 2");
				Login login = Object.FindObjectOfType<Login>();
				Assert.Equal(1, login.invalidUserame);
				Assert.False(login.ongoing_login_process);
				Assert.Null(GameObject.Find("curtain"));
				LocalGameServer.Stop();
			}
		}
	}
}
