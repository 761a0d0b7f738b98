/*
 * Checks how the program starts: the splash handing over to the login screen with the server's
 * tables loaded, the login screen still coming when the server's reply lacks the progress tables,
 * and a tap on a button for an unknown scene leaving the login screen in place.
 */
using System.Linq;
using Stubs;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class StartTests
	{
		[Fact]
		public void The_splash_hands_over_to_the_login_screen_with_the_servers_tables()
		{
			using (var play = new Play())
			{
				play.Host.Start();
				// Three seconds in, the splash is still up; by twelve, the login screen has
				// replaced it.
				play.Run("wait 3");
				Assert.Equal("Splash", Engine.LoadedLevelName);
				play.Run("wait 9\nscreen");
				Assert.Equal("login", Engine.LoadedLevelName);
				Assert.Contains(play.Lines, l => l.StartsWith("  FBLogin: sprite"));
				Assert.Contains(play.Lines, l => l.StartsWith("  GuestLogin: sprite"));
				Assert.Contains(play.Lines, l => l.StartsWith("Progressparameters Result:"));
				Assert.True(Object.FindObjectOfType<Login>().chipPackageArrived);
				Assert.Equal(4, Login.MasterChipPackageList.Count);
				Assert.Empty(Engine.Errors);
			}
		}

		[Fact]
		public void A_server_without_its_progress_tables_still_lets_the_login_screen_come()
		{
			using (var play = new Play())
			{
				// Bounded in time: a call asked again at once would never let the frame end.
				LoginTests.WithServer("\"progressParameters\":", "\"progressTables\":", () =>
					Assert.True(System.Threading.Tasks.Task.Run(() => play.Start()).Wait(System.TimeSpan.FromSeconds(30))));
				// Running the start on its own task lets the 30 s wait fail the assertion instead
				// of hanging the run.
				Assert.Equal("login", Engine.LoadedLevelName);
				Assert.DoesNotContain(play.Lines, l => l.StartsWith("Progressparameters Result:"));
			}
		}

		[Fact]
		public void An_unknown_scene_is_reported_and_changes_nothing()
		{
			using (var play = new Play())
			{
				play.Start().Run("tap RegisterButton\nwait 1");
				// The engine reports the scene by name with an index of -1.
				Assert.Contains(play.Lines, l => l.Contains("Level 'Registration' (-1) couldn't be loaded"));
				Assert.Equal("login", Engine.LoadedLevelName);
				Assert.NotNull(GameObject.Find("GuestLogin"));
			}
		}
	}
}
