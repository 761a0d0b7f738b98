/*
 * Takes the login scene through guest login, Facebook login, merging a guest into Facebook, lost
 * connections and server-side version checks. AtLogin decides whether the connection check reaches
 * the local web server by mapping its host. WithServer rewrites the cloud configuration file for
 * the length of one action, for tests that need the server to answer differently. The guest test
 * also checks that a second login finds the same stored record.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Parse;
using Stubs;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class LoginTests
	{
		/// <summary>
		/// One local web server for the class, on a port the system picks.
		/// </summary>
		static readonly int port = ((IPEndPoint)LocalWeb.Serve(0).LocalEndpoint).Port;

		/// The login screen, with the connection check pointed at this machine or not.
		static Play AtLogin(bool online = true)
		{
			var play = new Play();
			Settings.Hosts.Clear();
			// Without this mapping the connection check has no local target, which the offline
			// tests use.
			if (online)
				Settings.Hosts["www.google.com"] = "127.0.0.1:" + port;
			// Logging out first stops a Facebook session from an earlier test from carrying into
			// this one.
			FB.LogOut();
			return play.Start();
		}

		static string Text(string name) { return GameObject.Find(name).GetComponent<TextMesh>().text; }

		[Fact]
		public void A_guest_reaches_the_lobby_and_comes_back_to_the_same_record()
		{
			string id;
			using (Play play = AtLogin(false))
			{
				play.Run("tap GuestLogin\nwait 5");
				Assert.Equal("GameSelection", Engine.LoadedLevelName);
				Assert.Equal("Guest Player", Text("PlayerName"));
				Assert.Equal("Level 1", Text("LevelText"));
				Assert.Equal("$10K", Text("VaultText"));
				id = Parameters.currentParseObject.ObjectId;
				// The record's guid matches the one kept in PlayerPrefs.
				Assert.Equal(PlayerPrefs.GetString("pasa_guid"), Parameters.currentParseObject.Get<string>("guid"));

				// Progress kept on the device but not yet sent goes to the same record at the next login.
				Parameters.currentParseObject["Silver"] = 40;
				// Saved only on the device here; the next login must carry the value to the server
				// record.
				Parameters.saveProgressLocal();
				play.Login();
				Assert.Equal(id, Parameters.currentParseObject.ObjectId);
				ParseObject stored = ParseObject.GetQuery("GuestUsers").GetAsync(id).Result;
				Assert.Equal(40, stored.Get<int>("Silver"));
				Assert.Equal(PlayerPrefs.GetString("pasa_guid"), stored.Get<string>("guid"));
				// A guest record carries no Facebook user id.
				Assert.False(stored.ContainsKey("userId"));
				Assert.Contains(play.Lines, l => l == "Existing object found");
				Assert.Empty(Engine.Errors);
			}
		}

		[Fact]
		public void Facebook_login_shows_the_users_name_and_picture()
		{
			using (Play play = AtLogin())
			{
				play.Run("tap FBLogin\nwait 6");
				Assert.Equal("GameSelection", Engine.LoadedLevelName);
				Assert.Equal("Alex Rivera", Text("PlayerName"));
				Assert.EndsWith("avatar.png", GameObject.Find("profilePicture").GetComponent<SpriteRenderer>().sprite.name);
				Assert.Equal("100001", Parameters.currentParseObject.Get<string>("userId"));
				Assert.Empty(Engine.Errors);
			}
		}

		[Fact]
		public void A_guest_merged_into_Facebook_keeps_the_progress_then_logs_out()
		{
			using (Play play = AtLogin())
			{
				play.Run("tap GuestLogin\nwait 5");
				Parameters.currentParseObject["globalVault"] = 54321;
				Parameters.currentParseObject["userLevel"] = 7;
				Parameters.currentParseObject.SaveAsync();
				play.Run("tap LobbyFBLogin\nwait 3\ntap FBLogin\nwait 6");
				Assert.Equal("GameSelection", Engine.LoadedLevelName);
				Assert.Equal("Alex Rivera", Text("PlayerName"));
				Assert.Equal("Level 7", Text("LevelText"));
				Assert.Equal(54321, Parameters.currentParseObject.Get<int>("globalVault"));

				play.Run("tap ConfirmPublishPermission\nwait 1\ntap ProfileButton\nwait 1\ntap FBLogout\nwait 1");
				Assert.Equal("Login", Engine.LoadedLevelName);
				Assert.False(FB.IsLoggedIn);
			}
		}

		[Fact]
		public void Without_a_connection_the_popup_shows_and_try_again_goes_on_once_online()
		{
			using (Play play = AtLogin(false))
			{
				play.Run("tap FBLogin\nwait 1");
				Assert.NotNull(GameObject.Find("ConnectionPopup"));
				Assert.NotEmpty(Text("ConnectionNotice"));
				Assert.False(FB.IsLoggedIn);

				// Mapping the host now brings the connection back, so try again goes on to the
				// lobby.
				Settings.Hosts["www.google.com"] = "127.0.0.1:" + port;
				play.Run("tap TryAgainConnection\nwait 6");
				Assert.Null(GameObject.Find("ConnectionPopup"));
				Assert.Equal("GameSelection", Engine.LoadedLevelName);
			}
		}

		static readonly string config = Path.Combine(AppContext.BaseDirectory, "stubs-data", "cloud.json");
		/// <summary>
		/// The shipped file is read once, so every WithServer call restores exactly the same text.
		/// </summary>
		static readonly string shipped = File.ReadAllText(config);

		/// Runs the play with the server's configuration changed, then puts it back.
		internal static void WithServer(string from, string to, Action play)
		{
			try
			{
				File.WriteAllText(config, shipped.Replace(from, to));
				play();
			}
			finally
			{
				// Restoring in finally keeps a failing assertion from leaving the changed
				// configuration for later tests.
				File.WriteAllText(config, shipped);
			}
		}

		[Fact]
		public void A_newer_build_on_the_server_stops_login_at_the_update_popup()
		{
			// Changing the server's build value from 2 to 3 stops login at the update popup; the
			// scene name here is lowercase "login".
			WithServer("\"build\": 2", "\"build\": 3", () =>
			{
				using (Play play = AtLogin())
				{
					play.Run("tap FBLogin\nwait 3");
					Assert.NotNull(GameObject.Find("UpdateAppPopup"));
					Assert.Equal("login", Engine.LoadedLevelName);
					Assert.False(FB.IsLoggedIn);
				}
			});
		}

		[Fact]
		public void A_failed_version_check_shows_the_connection_popup_and_try_again_goes_on()
		{
			using (Play play = AtLogin())
			{
				// Only the tap runs with the build key renamed, so the version check fails; try
				// again then runs against the shipped file.
				WithServer("\"build\":", "\"version\":", () => play.Run("tap FBLogin\nwait 2"));
				Assert.NotNull(GameObject.Find("ConnectionPopup"));
				Assert.Null(GameObject.Find("curtain"));
				Assert.Empty(Engine.Errors);

				play.Run("tap TryAgainConnection\nwait 6");
				Assert.Equal("GameSelection", Engine.LoadedLevelName);
			}
		}

		[Fact]
		public void A_guest_record_the_server_cannot_make_is_asked_for_every_five_seconds_until_it_can()
		{
			using (Play play = AtLogin(false))
			{
				Func<int> asked = () => play.Lines.Count(l => l.StartsWith("Something went wrong."));
				// With this key renamed the server cannot create the guest, and each attempt logs
				// one "Something went wrong." line.
				WithServer("\"newUser\":", "\"newGuest\":", () =>
				{
					// Bounded in time: a call asked again at once would never let the frame end.
					Assert.True(Task.Run(() => play.Run("tap GuestLogin\nwait 2")).Wait(TimeSpan.FromSeconds(30)));
					// One attempt comes right after the tap and a second after five more seconds.
					Assert.Equal(1, asked());
					play.Run("wait 5");
					Assert.Equal(2, asked());
				});
				// Once the file is restored the next retry succeeds, so the count stays at 2 and
				// the lobby loads.
				play.Run("wait 6");
				Assert.Equal(2, asked());
				Assert.Equal("GameSelection", Engine.LoadedLevelName);
			}
		}
	}
}
