/*
 * Drives the lobby's social features through a fresh host whose requests for one host name go to a
 * local web server: the publish-permission popup, the vault post, the leaderboard as drawn, and
 * invites and shares. InLobby logs the stubbed Facebook session out before each login, so a test
 * never inherits a login. Checks read either the printed lines or the last GUI frame.
 */
using System.Linq;
using System.Net;
using Stubs;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class SocialTests
	{
		/// <summary>
		/// Static, so one server serves every test in the class; port 0 lets the system choose a
		/// free port, and the chosen one is read back from the endpoint.
		/// </summary>
		static readonly int port = ((IPEndPoint)LocalWeb.Serve(0).LocalEndpoint).Port;

		static Play InLobby(bool facebook)
		{
			var play = new Play();
			// Set after the Play is built, so the mapping is in place before the login makes any
			// request.
			Settings.Hosts["www.google.com"] = "127.0.0.1:" + port;
			FB.LogOut();
			return play.Login(facebook ? "FBLogin" : "GuestLogin");
		}

		[Fact]
		public void A_granted_publish_permission_posts_the_vault_which_the_leaderboard_shows()
		{
			using (Play play = InLobby(true))
			{
				Assert.NotNull(GameObject.Find("PostScorePopup"));
				play.Run("tap ConfirmPublishPermission\nwait 1");
				Assert.Null(GameObject.Find("PostScorePopup"));
				// Confirming only grants the permission; the vault is posted on the next Facebook
				// login, checked below.
				Assert.DoesNotContain(play.Lines, l => l.StartsWith("updateVault:"));

				play.Login("FBLogin");
				Assert.Contains(play.Lines, l => l == "updateVault:{\"success\":true}");
				Assert.Null(GameObject.Find("PostScorePopup"));
				play.Run("tap LeaderboardButton\nwait 1");
				Assert.Contains(GUI.LastFrame, c => c.kind == "window" && c.text == "Your friends who won the most!");
				Assert.Contains(GUI.LastFrame, c => c.kind == "label" && c.text == "You");
				Assert.Contains(GUI.LastFrame, c => c.kind == "label" && c.text == "$10K");
				Assert.Contains(GUI.LastFrame, c => c.kind == "texture" && c.text.EndsWith("avatar.png"));
			}
		}

		/// The leaderboard's rows as drawn, after opening it.
		static Rect[] LeaderboardRows(Play play)
		{
			play.Run("tap LeaderboardButton\nwait 1");
			Rect[] rows = GUI.LastFrame.Where(c => c.text == "FriendStrip").Select(c => c.rect).ToArray();
			Rect close = GUI.LastFrame.First(c => c.text == "closeButtonStyle").rect;
			// Clicks the centre of the close button so the next test opens a fresh leaderboard; a
			// close rect at x 900, width 60 is clicked at x 930.
			play.Run("click " + (close.x + close.width / 2) + " " + (close.y + close.height / 2));
			return rows;
		}

		[Fact]
		public void On_a_tall_screen_the_leaderboards_rows_keep_their_size_after_logging_out_and_in()
		{
			int height = Settings.ScreenHeight;
			Settings.ScreenHeight = 1536;
			try
			{
				using (Play play = InLobby(true))
				{
					play.Run("tap ConfirmPublishPermission\nwait 1");
					play.Login("FBLogin");
					Rect[] rows = LeaderboardRows(play);
					// At a screen height of 1536, a row is 90 high.
					Assert.Equal(90, rows[0].height);
					play.Run("tap ProfileButton\nwait 1\ntap FBLogout\nwait 3\ntap FBLogin\nwait 6");
					Assert.Equal(rows, LeaderboardRows(play));
				}
			}
			finally
			{
				// The height is shared by every test, so it is put back even when an assertion
				// fails.
				Settings.ScreenHeight = height;
			}
		}

		[Fact]
		public void Invite_and_share_reach_Facebook_and_a_guest_is_asked_to_log_in()
		{
			using (Play play = InLobby(true))
			{
				play.Run("tap ConfirmPublishPermission\nwait 1\ntap InviteFriends\nwait 1\ntap ShareButton\nwait 1");
				Assert.Contains(play.Lines, l => l.StartsWith("[FB] AppRequest") && l.Contains("to 100002, 100003"));
				Assert.Contains(play.Lines, l => l.StartsWith("[FB] ShareLink https://apps.facebook.com/"));
			}
			using (Play play = InLobby(false))
			{
				play.Run("tap LeaderboardButton\nwait 1");
				Assert.NotNull(GameObject.Find("FacebookLoginPopup"));
				// A guest gets the login popup instead of the leaderboard window.
				Assert.DoesNotContain(GUI.LastFrame, c => c.kind == "window");
			}
		}
	}
}
