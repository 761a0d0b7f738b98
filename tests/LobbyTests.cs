/*
 * Checks the lobby scene GameSelection: level locks on the lounges, the settings switches and
 * whether they survive a new login, the profile and vault panels, and the stake control that
 * starts a PlayNow game. InLobby, also used by the tournament test, logs a guest in. It can
 * rewrite the stored record and log in again, so the lobby reads the values an earlier game left.
 */
using System.Linq;
using Parse;
using Stubs;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class LobbyTests
	{
		/// A guest in the lobby; the stored record first gets the given values, as an earlier game left them.
		internal static Play InLobby(int level = 1, int inGameVault = 0)
		{
			Play play = new Play().Login();
			// The record is only changed when a value differs from a fresh guest's, and only then
			// is a second login needed.
			if (level != 1 || inGameVault != 0)
			{
				Parameters.currentParseObject["userLevel"] = level;
				Parameters.currentParseObject["inGameVault"] = inGameVault;
				Parameters.currentParseObject.SaveAsync();
				// Both the stored record and Parameters hold the in-game vault before the second
				// login reads them.
				Parameters.setInGameVault(inGameVault);
				play.Login();
			}
			return play;
		}

		static string Text(string name) { return GameObject.Find(name).GetComponent<TextMesh>().text; }
		static string Sprite(string name) { return GameObject.Find(name).GetComponent<SpriteRenderer>().sprite.name; }

		/// <summary>
		/// Finds the immediate-mode GUI control drawn with this text in the last frame; First
		/// throws if none was drawn.
		/// </summary>
		static Rect Gui(string text) { return GUI.LastFrame.First(c => c.text == text).rect; }

		/// <summary>
		/// Clicks the centre of the rectangle.
		/// </summary>
		static void Click(Play play, Rect r) { play.Run("click " + (r.x + r.width / 2) + " " + (r.y + r.height / 2)); }

		[Fact]
		public void The_panel_folds_the_games_winnings_into_the_vault_and_opens_the_lounges_at_level_ten()
		{
			using (Play play = InLobby())
			{
				Assert.NotNull(GameObject.Find("HollywoodLock"));
				Assert.Contains(play.Lines, l => l == "[ads] banner shown");
				play.Run("tap HollywoodLounge\nwait 1");
				Assert.Null(GameObject.Find("RoomFilterPopup"));
			}
			using (Play play = InLobby(10, 500))
			{
				Assert.Equal("Level 10", Text("LevelText"));
				// The second login folds the in-game 500 into the global vault, 10000 + 500 =
				// 10500, and sets the in-game vault back to 0.
				Assert.Equal(10500, Parameters.currentParseObject.Get<int>("globalVault"));
				Assert.Equal(0, Parameters.getInGameVault());
				Assert.Null(GameObject.Find("HollywoodLock"));
				Assert.Null(GameObject.Find("BollywoodLock"));
				play.Run("tap BollywoodLounge\nwait 1");
				Assert.NotNull(GameObject.Find("RoomFilterPopup"));
				Assert.Equal(3, ThemeManager.SharedInstance.currentTheme);
				Assert.Equal(2, Parameters.current_mode);
				play.Run("tap RoomFilterClose\nwait 1");
				string tip = Text("TipText");
				// The tip text must change within 61 game seconds.
				play.Run("wait 61");
				Assert.NotEqual(tip, Text("TipText"));
			}
		}

		[Fact]
		public void Settings_switches_flip_their_icon_and_flag_and_hold_after_a_restart()
		{
			using (Play play = InLobby())
			{
				play.Run("tap SettingButton\nwait 1\ntap SoundSwitch\ntap MusicSwitch\ntap VibrateSwitch\nwait 1");
				Assert.Equal("SoundOff", Sprite("SoundSwitch"));
				Assert.Equal("MusicOff", Sprite("MusicSwitch"));
				Assert.Equal("VibrateOff", Sprite("VibrateSwitch"));
				Assert.Contains(play.Lines, l => l == "[audio] GameBGMusic stops");
				play.Run("tap SettingClose\nwait 1");
				Assert.Null(GameObject.Find("SettingPopup"));

				// Logging in again reloads the lobby, and the switches must come back off.
				play.Login().Run("tap SettingButton\nwait 1");
				Assert.Equal("SoundOff", Sprite("SoundSwitch"));
				Assert.Equal("MusicOff", Sprite("MusicSwitch"));
				Assert.False(Parameters.getSoundFlag());
				Assert.False(Parameters.getMusicFlag());
				play.Run("tap MusicSwitch\nwait 1");
				Assert.True(Parameters.getMusicFlag());
				// Music and sound flags are independent: turning music back on leaves sound off.
				Assert.False(Parameters.getSoundFlag());
				Assert.Empty(Engine.Errors);
			}
		}

		[Fact]
		public void The_profile_shows_the_players_figures_and_a_tab_shows_its_panel()
		{
			using (Play play = InLobby())
			{
				play.Run("tap ProfileButton\nwait 1");
				Assert.Equal("$10K", Text("VaultMoney"));
				Assert.Equal("0", Text("GamesWon"));
				Assert.Null(GameObject.Find("FBLogout"));
				play.Run("tap TrophiesButton\nwait 1");
				Assert.NotNull(GameObject.Find("TrophiesPanel"));
				Assert.Null(GameObject.Find("StatisticsPanel"));
				Assert.Equal("Trophies_Red_button", Sprite("TrophiesButton"));
				play.Run("tap StatisticsButton\nwait 1");
				Assert.NotNull(GameObject.Find("StatisticsPanel"));
				Assert.Null(GameObject.Find("TrophiesPanel"));
				play.Run("tap ProfileClose\nwait 1\ntap TheVault\nwait 1");
				Assert.NotNull(GameObject.Find("TheVaultPopup"));
				play.Run("tap TheVaultClose\nwait 1");
				Assert.Null(GameObject.Find("TheVaultPopup"));
			}
		}

		[Fact]
		public void A_stake_moves_by_two_percent_and_starts_a_game_from_a_thousand()
		{
			using (Play play = InLobby())
			{
				play.Run("tap PlayNow\nwait 1");
				// One plus click sets $200, which the start button refuses, so the lobby stays
				// loaded.
				Click(play, Gui("PlusButtonStyle"));
				Assert.Equal("$200", Text("PayInAmount"));
				play.Run("tap PlayNowStart\nwait 1");
				Assert.Equal("GameSelection", Engine.LoadedLevelName);

				// Four more clicks of $200 each reach $1000, which does start a game.
				for (int i = 0; i < 4; i++)
					Click(play, Gui("PlusButtonStyle"));
				Assert.Equal("$1K", Text("PayInAmount"));
				play.Run("tap PlayNowStart\nwait 1");
				// The stake leaves the global vault at once, 10000 − 1000 = 9000, and becomes the
				// in-game vault; the game scene loads a second later.
				Assert.Equal(9000, Parameters.currentParseObject.Get<int>("globalVault"));
				Assert.Equal(1000, Parameters.getInGameVault());
				play.Run("wait 1");
				Assert.Equal("PlayNowGame", Engine.LoadedLevelName);
				Assert.Equal(1, Parameters.current_mode);
			}
		}
	}
}
