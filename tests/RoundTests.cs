using System.IO;
using System.Linq;
using Stubs;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class RoundTests
	{
		/// A guest past the help, in a game started from the lobby with the given stake.
		internal static Play InGame(int plusClicks = 5, string prefs = "{\"pasa_help\":1,\"pasa_domino_help\":1}")
		{
			var play = new Play();
			Directory.CreateDirectory(Settings.DataFolder);
			File.WriteAllText(Settings.DataFile("playerprefs.json"), prefs);
			PlayerPrefs.Reload();
			play.Login().Run("tap PlayNow\nwait 1");
			for (int i = 0; i < plusClicks; i++)
				play.Run("click 845 384");
			play.Run("tap PlayNowStart\nwait 2");
			return play;
		}

		internal static DominoScript[] Tiles(int owner)
		{
			return Object.FindObjectsOfType<DominoScript>().Where(d => d.getUserIndex() == owner && !d.OnTable).ToArray();
		}

		/// Player 1's turn as a user plays it: a tile that fits goes onto its marker, else one is drawn from a quarry.
		internal static void Move(Play play)
		{
			foreach (DominoScript tile in Tiles(1))
			{
				play.Host.Drag(tile.name, "sampleDomino(Clone)");
				if (Parameters.currentTurnCounter != 0 || tile.OnTable)
					return;
			}
			DominoScript pile = Tiles(-1).FirstOrDefault(d => d.gameObject.activeInHierarchy);
			if (pile != null)
				play.Host.Tap(pile.name);
		}

		internal static void WaitFor(Play play, System.Func<bool> done)
		{
			for (int i = 0; i < 200 && !done(); i++)
				play.Run("wait 0.5");
		}

		internal static Player1Script Me() { return GameObject.Find("player-bg1").GetComponent<Player1Script>(); }
		internal static BotScript Bot(int seat) { return GameObject.Find("player-bg" + seat).GetComponent<BotScript>(); }
		static bool SummaryShown() { return GameObject.Find("FinalSummary") != null; }

		/// Plays player 1's turns until the round's summary shows, or until the given state; a summary is
		/// given the 2 s it takes to come down.
		internal static void PlayToTheEnd(Play play, System.Func<bool> until = null)
		{
			until = until ?? SummaryShown;
			for (int i = 0; i < 800 && !until(); i++)
			{
				if (Parameters.currentGameState == 3 && Parameters.currentTurnCounter == 0)
					Move(play);
				play.Run("wait 0.5");
			}
			if (SummaryShown())
				play.Run("wait 2");
		}

		/// Player 1's risk staked with one tap on plus.
		internal static void Stake(Play play)
		{
			WaitFor(play, () => Parameters.currentGameState == 1 && Parameters.currentTurnCounter == 0);
			play.Run("tap PlusButtonScript\nwait 2\ntap ConfirmButtonScript\nwait 1");
		}

		/// Plays player 1's turns until a bot's shadow bet challenge shows.
		internal static void UntilChallenged(Play play)
		{
			PlayToTheEnd(play, () => GameObject.Find("ShadowBetPopup") != null);
		}

		/// Plays the round to its end, the seats holding these points through the set and slide (which scores too).
		internal static void EndWithPoints(Play play, params int[] points)
		{
			PlayToTheEnd(play, () =>
			{
				if (Parameters.currentGameState == 4)
				{
					Me().playerPoints = points[0];
					for (int seat = 2; seat <= 4; seat++)
						Bot(seat).playerPoints = points[seat - 1];
				}
				return SummaryShown();
			});
		}

		[Fact]
		public void A_round_against_three_bots_plays_to_its_end_and_settles_into_the_vault()
		{
			using (Play play = InGame())
			{
				Assert.Equal("PlayNowGame", Engine.LoadedLevelName);
				Player1Script me = Me();
				WaitFor(play, () => Parameters.currentGameState == 1 && Parameters.currentTurnCounter == 0);
				play.Run("tap PlusButtonScript\nwait 2");
				string risk = GameObject.Find("RiskAmountText").GetComponent<TextMesh>().text;
				Assert.Contains(" initial Risk $", risk);
				play.Run("tap ConfirmButtonScript\nwait 1");
				Assert.True(me.riskConfirmed);
				Assert.True(me.PlayerRiskAmount > 0);

				WaitFor(play, () => Parameters.currentGameState == 3);
				Assert.All(Object.FindObjectsOfType<BotScript>(), bot => Assert.True(bot.riskConfirmed && bot.PlayerRiskAmount > 0));
				Assert.Equal(5, Tiles(1).Length);
				Assert.Equal(8, Tiles(-1).Length);
				WaitFor(play, () => Parameters.currentTurnCounter == 0);
				DominoScript kept = Tiles(1)[0];
				play.Host.Drag(kept.name, "5,0");
				Assert.False(kept.OnTable);
				Assert.Equal(1, kept.getUserIndex());
				Assert.Equal(0, Parameters.currentTurnCounter);

				PlayToTheEnd(play);
				Assert.NotNull(GameObject.Find("FinalSummary"));
				int inGame = Parameters.getInGameVault();
				int global = Parameters.GlobalVaultAmount;
				play.Run("tap FinishRoundScript\nwait 2");
				Assert.Equal("GameSelection", Engine.LoadedLevelName);
				Assert.Equal(global + inGame, Parameters.currentParseObject.Get<int>("globalVault"));
				Assert.Empty(Engine.Errors);
			}
		}

		[Fact]
		public void A_player_who_waits_has_the_risk_confirmed_by_the_timer_and_pays_a_turn_penalty()
		{
			using (Play play = InGame())
			{
				Player1Script me = Me();
				WaitFor(play, () => Parameters.currentGameState == 1 && Parameters.currentTurnCounter == 0);
				play.Run("wait 41");
				Assert.True(me.riskConfirmed);
				WaitFor(play, () => Parameters.currentGameState == 3 && Parameters.currentTurnCounter == 0);
				int before = me.turnPenalty;
				play.Run("wait 41");
				Assert.True(me.turnPenalty > before);
			}
		}
	}
}
