/*
 * Drives the game through a scripted Play session to check the lobby's economy: the due or bought
 * wheel spin, chip packages paid in gold, the vault shop's layout across scene loads, and silver
 * and gold earned from a won shadow bet. Each test first fixes the guest's stored record through
 * InLobby. It then runs taps, clicks and waits, and asserts on drawn TextMesh texts, on the GUI
 * controls of the last frame and on the record read back from the GuestUsers query. Logging in
 * again inside a test checks that results survive a restart.
 */
using System;
using System.Linq;
using Parse;
using Stubs;
using UnityEngine;
using Xunit;
using static Tests.RoundTests;

namespace Tests
{
	public class EconomyTests
	{
		/// A guest back in the lobby after the stored record got the given values (and, if due, a
		/// last spin two days ago), as earlier sessions left it.
		static Play InLobby(bool spinDue = false, int gold = 0, int silver = 0)
		{
			// The first login yields the guest's record, whose fields are then overwritten and
			// saved before the second login reads them.
			Play play = new Play().Login();
			Parameters.currentParseObject["Gold"] = gold;
			Parameters.currentParseObject["Silver"] = silver;
			if (spinDue)
				Parameters.currentParseObject["lastTimeSpinned"] = DateTime.UtcNow.AddDays(-2).ToString("o");
			Parameters.currentParseObject.SaveAsync();
			// Logging in again lets the lobby start from the saved values rather than the ones
			// read at the first login.
			play.Login();
			return play;
		}

		/// <summary>
		/// Queried fresh by id, so an assertion sees what was saved rather than the in-memory
		/// object.
		/// </summary>
		static ParseObject Stored() { return ParseObject.GetQuery("GuestUsers").GetAsync(Parameters.currentParseObject.ObjectId).Result; }
		/// <summary>
		/// GameObject.Find only returns active objects, so an inactive or missing name throws here
		/// instead of returning text.
		/// </summary>
		static string Text(string name) { return GameObject.Find(name).GetComponent<TextMesh>().text; }
		static bool Shaking() { return GameObject.Find("Chest").GetComponent<ChestShake>().Shaking; }

		static void Click(Play play, string control, int nth = 0)
		{
			// Takes the nth control drawn with that text and clicks its centre, e.g. a rect at x
			// 100 with width 50 is clicked at x 125; ElementAt throws if fewer match.
			Rect r = GUI.LastFrame.Where(c => c.text == control).ElementAt(nth).rect;
			play.Run("click " + (r.x + r.width / 2) + " " + (r.y + r.height / 2));
		}

		/// Spins with the given seed, which decides the segment the wheel stops at.
		static void Spin(Play play, int seed)
		{
			UnityEngine.Random.Reseed(seed);
			play.Run("tap SpinButton\nwait 5");
		}

		[Fact]
		public void A_due_spin_pays_the_segment_under_the_arrow_and_none_is_allowed_again_before_the_days_pass()
		{
			using (Play play = InLobby(spinDue: true))
			{
				Assert.True(Shaking());
				play.Run("tap Chest\nwait 2");
				// Four cash labels come first, then three silver labels.
				Assert.Equal(new[] { "$500", "$1K", "$1.5K", "$2.5K", "5\nSilver", "12\nSilver", "25\nSilver" },
					Enumerable.Range(1, 4).Select(i => Text("CashPrize" + i + "Text")).Concat(Enumerable.Range(1, 3).Select(i => Text("SilverPrize" + i + "Text"))));
				Spin(play, 5);
				// A close tap while the wheel is still spinning leaves the popup open.
				play.Run("tap BonusPopupClose\nwait 2");
				Assert.NotNull(GameObject.Find("BonusPopup"));
				play.Run("wait 30");
				Assert.Equal("Reward:\nyou got 2500 Dollars.", Text("RewardsText"));
				// The guest starts with a 10000 vault, so the 2500 prize from seed 5 gives 12500.
				Assert.Equal("$12.5K", Text("VaultText"));
				ParseObject stored = Stored();
				Assert.Equal(12500, stored.Get<int>("globalVault"));
				// Reported on the guest's own record: its last spin is now.
				Assert.True(DateTime.UtcNow - DateTime.Parse(stored.Get<string>("lastTimeSpinned")).ToUniversalTime() < TimeSpan.FromMinutes(1));
				play.Run("tap BonusPopupClose\nwait 3");
				Assert.Null(GameObject.Find("BonusPopup"));

				// After a restart the chest no longer shakes and no free spin is allowed.
				play.Login();
				Assert.False(Shaking());
				Assert.False(WheelOfFortune.allowedToSpin);
				Assert.Empty(Engine.Errors);
			}
		}

		[Fact]
		public void A_spin_bought_for_one_gold_pays_and_holds_after_a_restart_and_without_gold_none_is_sold()
		{
			using (Play play = InLobby(gold: 1))
			{
				play.Run("tap Chest\nwait 2\ntap SpinButton\nwait 1");
				// The gold is taken and the bought spin is flagged on the record before the wheel
				// turns; the flag is cleared again once the prize is paid.
				Assert.Equal(0, Stored().Get<int>("Gold"));
				Assert.True(Stored().Get<bool>("boughtSpin"));
				Spin(play, 1);
				play.Run("wait 30");
				Assert.Equal("Reward:\nyou got 25 Silver Cards.", Text("RewardsText"));
				Assert.False(Stored().Get<bool>("boughtSpin"));
				play.Run("tap SpinButton\nwait 1");
				// With the single gold spent, a second tap is refused and the button shows the
				// price of one gold.
				Assert.Equal("You dont have enough gold.\nEarn Gold by completing\nLevels.", Text("RewardsText"));
				Assert.Equal("1    for new spin", Text("SpinButtonText"));

				play.Run("tap BonusPopupClose\nwait 3");
				play.Login();
				Assert.Equal("You have (25/100) Silver Cards.", Text("SilverCardsText"));
			}
		}

		[Fact]
		public void A_chip_package_is_paid_in_gold_into_the_vault_and_refused_without_the_silver()
		{
			using (Play play = InLobby(gold: 3))
			{
				play.Run("tap TheVault\nwait 1");
				Assert.Contains(GUI.LastFrame, c => c.text == "Buy 50K chips for 2 GOLD.");
				// The third package costs 2 gold: gold goes from 3 to 1 and the vault from 10K to
				// 60K.
				Click(play, "SearchButtonStyle", 2);
				play.Run("wait 1");
				Assert.Equal("You purchased 50K chips for 2 Gold", Text("ChipBuyNotification"));
				Assert.Equal("$60K", Text("VaultText"));
				Assert.Null(GameObject.Find("TheVaultPopup"));
				Assert.Equal(new[] { 60000, 1 }, new[] { "globalVault", "Gold" }.Select(k => Stored().Get<int>(k)));

				play.Run("tap TheVault\nwait 1");
				Click(play, "SearchButtonStyle", 0);
				play.Run("wait 1");
				Assert.Equal("You dont have enough gold to purchase the chip package.", Text("ChipBuyNotification"));
				// The refused package leaves the vault and the silver as they were.
				Assert.Equal(new[] { 60000, 0 }, new[] { "globalVault", "Silver" }.Select(k => Stored().Get<int>(k)));
			}
		}

		/// The shop's rows as drawn, after opening it from the vault.
		static Rect[] ShopRows(Play play)
		{
			play.Run("tap TheVault\nwait 1");
			// The shop's rows are the controls drawn with the text "FriendStrip".
			Rect[] rows = GUI.LastFrame.Where(c => c.text == "FriendStrip").Select(c => c.rect).ToArray();
			play.Run("tap TheVaultClose\nwait 1");
			return rows;
		}

		[Fact]
		public void On_a_tall_screen_the_shops_rows_keep_their_size_when_the_lobby_loads_again()
		{
			int height = Settings.ScreenHeight;
			// Settings is shared static state, so the old height is put back in the finally block
			// even when an assertion fails.
			Settings.ScreenHeight = 1536;
			try
			{
				using (Play play = InLobby())
				{
					PlayerPrefs.SetInt("pasa_help", 1);
					PlayerPrefs.SetInt("pasa_domino_help", 1);
					Rect[] rows = ShopRows(play);
					Assert.Equal(90, rows[0].height);
					// Back in the lobby from a game, the shop is drawn by the new scene's own copy.
					play.Run("tap PlayNow\nwait 1");
					for (int i = 0; i < 5; i++)
						Click(play, "PlusButtonStyle");
					play.Run("tap PlayNowStart\nwait 3\ntap HomeButton\nwait 1\ntap LeaveGameAccept\nwait 2");
					Assert.Equal("GameSelection", Engine.LoadedLevelName);
					// Rects are compared by value, so the shop's rows must match in both position
					// and size.
					Assert.Equal(rows, ShopRows(play));
				}
			}
			finally
			{
				Settings.ScreenHeight = height;
			}
		}

		[Fact]
		public void A_won_shadow_bet_past_the_levels_silver_raises_the_level_with_one_gold_shown_in_the_lobby_after_a_restart()
		{
			using (Play play = InLobby(silver: 90))
			{
				// A player past the game's help (which pauses the game).
				PlayerPrefs.SetInt("pasa_help", 1);
				PlayerPrefs.SetInt("pasa_domino_help", 1);
				play.Run("tap PlayNow\nwait 1");
				for (int i = 0; i < 5; i++)
					Click(play, "PlusButtonStyle");
				play.Run("tap PlayNowStart\nwait 3");
				Assert.Equal("PlayNowGame", Engine.LoadedLevelName);
				// Player 1 takes Carla's challenge and ends the round above her.
				Stake(play);
				UntilChallenged(play);
				play.Run("tap AcceptShadowBetScript\nwait 1");
				EndWithPoints(play, 60, 90, 0, 30);
				// The label is centred at x 0, compared to two decimal places.
				Assert.Equal(0, GameObject.Find("LevelCompleteLabel").transform.position.x, 2);
				Assert.Equal("15 Silver.", GameObject.Find("SilverDelivery(Clone)").transform.Find("SilverDeliveryText").GetComponent<TextMesh>().text);
				play.Run("wait 8");
				// 90 silver plus the 15 won gives 105, past level 1's 100, so the level rises with
				// 5 of 150 left over and one gold is paid.
				Assert.Equal("Level 2:(5/150)", Text("SilverText"));
				Assert.Equal(":1", Text("GoldText"));

				play.Run("tap FinishRoundScript\nwait 5");
				// The restart shows the new level, silver and gold read back from the stored
				// record.
				play.Login();
				Assert.Equal("Level 2", Text("LevelText"));
				Assert.Equal("You have (5/150) Silver Cards.", Text("SilverCardsText"));
				Assert.Equal(1, Stored().Get<int>("Gold"));
				play.Run("tap ProfileButton\nwait 1");
				Assert.Equal(new[] { "Level\n2", "5", "1" }, new[] { "ProfileLevel", "SilverCard", "Gold" }.Select(Text));
			}
		}
	}
}
