/*
 * Plays rounds in the PlayNowGame scene against bots and checks the round's side features: shadow
 * bets, risk settlement, help popups and tutorials, tournament rounds, settings switches, sounds,
 * profiles and leaving. The helpers InGame, Stake, WaitFor, PlayToTheEnd, EndWithPoints, Me, Bot
 * and Tiles come from RoundTests through the static using. Each test opens its own Play and drives
 * it with script commands such as tap, drag and wait. Expected amounts are traced from the stakes
 * each seat puts up in Stake.
 */
using System.Linq;
using Stubs;
using UnityEngine;
using Xunit;
using static Tests.RoundTests;

namespace Tests
{
	/// The round's own jobs besides playing tiles: shadow bets, help, tournament rounds, settings, profiles, leaving, sounds.
	public class GameTests
	{
		static string Text(string name) { return GameObject.Find(name).GetComponent<TextMesh>().text; }
		/// <summary>
		/// Newlines become spaces so a popup wrapped over several lines can be compared with a
		/// one-line string.
		/// </summary>
		static string Popup() { return Text("msg_popup_text").Replace("\n", " "); }
		/// <summary>
		/// Help texts are read from the same text assets the game shows, so the tests do not
		/// hard-code their wording.
		/// </summary>
		static string Resource(string name) { return Resources.Load<TextAsset>(name).text; }

		static void ToMyTurnInPlay(Play play)
		{
			Stake(play);
			// Game state 3 with turn counter 0 is the point these tests treat as player 1's turn
			// during play; staking comes first so the round can get there.
			WaitFor(play, () => Parameters.currentGameState == 3 && Parameters.currentTurnCounter == 0);
		}

		// ---------- shadow bets ----------

		[Fact]
		public void A_bots_challenge_shows_its_timer_accept_stakes_both_sides_and_the_winner_settles_it()
		{
			using (Play play = InGame())
			{
				Stake(play);
				UntilChallenged(play);
				Assert.Equal("From:Carla", Text("FromText"));
				Assert.Equal("Bet Amount:$45", Text("AmountText"));
				play.Run("wait 3");
				// Three game seconds after the challenge the timer reads 6, so the popup is still
				// open for the accept tap below.
				Assert.Equal("Decision Timer:6", Text("Decisiontimer"));
				// Both vaults and the bot's running bet are read before accepting, so the asserts
				// can check that $45 leaves each vault and joins the bot's bet.
				int mine = Me().Vault, hers = Bot(4).vaultAmount, staked = Bot(4).BetAmont;
				play.Run("tap AcceptShadowBetScript\nwait 1");
				Assert.Null(GameObject.Find("ShadowBetPopup"));
				Assert.Equal(mine - 45, Me().Vault);
				Assert.Equal(hers - 45, Bot(4).vaultAmount);
				Assert.Equal(staked + 45, Bot(4).BetAmont);
				Assert.Equal("Guest sets shadow bet of $45.", Popup());

				PlayToTheEnd(play);
				int me = Me().playerPoints, carla = Bot(4).playerPoints;
				// The outcome text follows the points; a tie shows "TIE " with a trailing space
				// and, two lines below, a loss of $0.
				Assert.Equal(me > carla ? "WON" : me < carla ? "LOST" : "TIE ", Text("Value_Title4_bet"));
				Assert.Equal("NOT HAVE", Text("Value_Title2_bet"));
				Assert.Equal(me > carla ? "YOUR SHADOWBET GAIN: $45" : "YOUR SHADOWBET LOSS: $" + (me < carla ? 45 : 0), Text("FinalShadowbet"));
				Assert.Empty(Engine.Errors);
			}
		}

		[Fact]
		public void Rules_of_a_bet_reject_confirm_with_no_bot_a_tick_beyond_the_vault_and_a_zero_bet()
		{
			using (Play play = InGame())
			{
				Stake(play);
				UntilChallenged(play);
				// Read before the reject tap; rejecting must leave the vault and the player's bet
				// unchanged.
				int vault = Me().Vault;
				play.Run("tap RejectShadowBetScript\nwait 1");
				Assert.Null(GameObject.Find("ShadowBetPopup"));
				Assert.Equal(vault, Me().Vault);
				Assert.Equal(0, Me().BetAmont);

				WaitFor(play, () => Parameters.currentGameState == 3 && Parameters.currentTurnCounter == 0);
				// Confirming with no player ticked is refused with its own popup.
				play.Run("tap ConfirmButtonScript\nwait 0.5");
				Assert.Equal("You need to select atleast one player.", Popup());

				// The knob sets the bet and brings in the player slider; the second tick would stake past the vault.
				play.Run("drag RiskButtonScript 1,-2.4\nwait 2");
				Assert.NotNull(GameObject.Find("PlayerSelectionSlider"));
				int bet = RiskButtonScript.betAmount;
				// The drag puts the bet above half the vault, so one ticked player fits and a
				// second does not: with a vault of 1000 the bet is at least 501, and two ticks
				// would stake at least 1002.
				Assert.InRange(bet, vault / 2 + 1, vault);
				Assert.Equal(" shadowbet $" + bet + " X 0 = 0.", Text("RiskAmountText"));
				// The fourth seat's tick after the third is refused, leaving its box unchecked and
				// showing the vault tooltip, and the summary multiplies by one player.
				play.Run("tap player3CheckBox\ntap player4CheckBox\nwait 0.5");
				Assert.Equal("checked", GameObject.Find("player3CheckBox").GetComponent<SpriteRenderer>().sprite.name);
				Assert.Equal("unchecked", GameObject.Find("player4CheckBox").GetComponent<SpriteRenderer>().sprite.name);
				Assert.Equal("Not enough money in vault.", Text("ToolTip"));
				Assert.Equal(" shadowbet $" + bet + " X 1 = " + bet + ".", Text("RiskAmountText"));

				int ana = Bot(3).vaultAmount;
				play.Run("tap ConfirmButtonScript\nwait 1");
				Assert.Equal("Guest gave shadowbet of $" + bet + " to Ana.", Popup());
				// The confirmed bet leaves the player's vault and the third seat's vault by the
				// same amount.
				Assert.Equal(vault - bet, Me().Vault);
				Assert.Equal(ana - bet, Bot(3).vaultAmount);
				// The confirm button is gone for the rest of this turn once the bet is placed.
				Assert.Null(GameObject.Find("ConfirmButtonScript"));

				// On the next turn the knob is back at zero and Ana is still ticked: a zero bet has its own message.
				WaitFor(play, () => Parameters.currentTurnCounter != 0);
				// Waiting for the counter to leave zero and then return makes the check run in a
				// later turn of player 1, not the same one.
				WaitFor(play, () => Parameters.currentGameState == 3 && Parameters.currentTurnCounter == 0);
				play.Run("tap ConfirmButtonScript\nwait 0.5");
				Assert.Equal("Bet amount should be greater than zero.", Popup());
			}
		}

		// ---------- settlement ----------

		[Fact]
		public void A_turn_lays_one_tile_tied_winners_refund_the_loser_above_their_stakes_and_a_tied_bet_returns_once()
		{
			using (Play play = InGame())
			{
				Stake(play);
				UntilChallenged(play);
				play.Run("tap AcceptShadowBetScript\nwait 1");
				int vault = Me().Vault;

				// Once a tile is laid, no other is picked up before the turn moves on.
				PlayToTheEnd(play, () => Me().turnPlayed && Parameters.currentTurnCounter == 0);
				// The table is counted first; then every tile from Tiles(1) is dragged to the
				// table, and the count must stay the same.
				int laid = Object.FindObjectsOfType<DominoScript>().Count(d => d.OnTable);
				foreach (DominoScript tile in Tiles(1))
					play.Host.Drag(tile.name, "sampleDomino(Clone)");
				Assert.Equal(laid, Object.FindObjectsOfType<DominoScript>().Count(d => d.OnTable));

				// Stakes 675, Dev 900, Ana 350, Carla 550: player 1 and Carla win; Dev gets back 225, what he risked above 675,
				// and the losers' other 1025 is shared 675:550. Player 1's $45 bet with Carla ties and comes back once.
				EndWithPoints(play, 90, 60, 60, 90);
				Assert.Equal(new[] { "$675", "$900", "$350", "$550" }, Enumerable.Range(1, 4).Select(i => Text("Value_PlayerTitle_scoreboard" + i + "_risk")));
				// The gain is 1025 × 675 / 1225 ≈ 564.8, shown as the whole dollars 564.
				Assert.Equal("YOUR RISK GAIN: $564", Text("FinalRisk"));
				Assert.Equal("$675", Text("Value_PlayerTitle_scoreboard2_riskR"));
				// The vault gets back the player's own $675 stake, the $564 share and the tied $45
				// bet once.
				Assert.Equal(vault + 675 + 564 + 45, Me().Vault);

				// A won round can be told on Twitter, in the player's language.
				play.Run("tap Tweet\nwait 1");
				// Single also proves that the tap opened exactly one link.
				string link = play.Lines.Single(l => l.StartsWith("[open url] "));
				Assert.StartsWith("[open url] http://twitter.com/intent/tweet?text=I%20won%20%24564%20", link);
				Assert.EndsWith("&lang=en", link);
				Assert.Empty(Engine.Errors);
			}
		}

		[Fact]
		public void Tied_winners_refund_each_loser_what_it_risked_above_the_bigger_winners_stake()
		{
			using (Play play = InGame())
			{
				// Stakes 675, Dev 900, Ana 350, Carla 550: Ana and Carla win; player 1 gets back 125, what it risked above 550.
				Stake(play);
				EndWithPoints(play, 60, 60, 90, 90);
				// The loss shown is the 675 stake less the 125 refund.
				Assert.Equal("YOUR RISK LOSS: $550", Text("FinalRisk"));
			}
		}

		// ---------- help ----------

		[Fact]
		public void The_welcome_pauses_the_game_and_the_risk_tutorial_walks_plus_minus_knob_then_confirm_and_is_kept()
		{
			// The second argument sets the domino help flag to 1, so this round shows the risk
			// tutorial; the next test sets the other flag and sees the domino help.
			using (Play play = InGame(5, "{\"pasa_domino_help\":1}"))
			{
				Assert.NotNull(GameObject.Find("WelcomeHelper"));
				Assert.True(Parameters.gameIsPaused);
				play.Run("wait 5");
				// While the welcome keeps the game paused, five seconds pass without any bot
				// confirming its risk.
				Assert.All(Object.FindObjectsOfType<BotScript>(), bot => Assert.False(bot.riskConfirmed));
				play.Run("tap WelcomeHelperCloseButton\nwait 1");
				Assert.Null(GameObject.Find("WelcomeHelper"));
				// The tutorial starts with player 1's own turn.
				Assert.Equal(0, Parameters.currentTurnCounter);
				WaitFor(play, () => GameObject.Find("PlusButtonHelper") != null);
				Assert.Equal(Resource("PlusButtonHelperText"), Popup());
				Assert.True(Parameters.gameIsPaused);
				play.Run("tap PlusButtonScript\nwait 2");
				Assert.NotNull(GameObject.Find("MinusButtonHelper"));
				Assert.Equal(Resource("MinusButtonHelperText"), Popup());
				play.Run("tap MinusButtonScript\nwait 2");
				Assert.NotNull(GameObject.Find("RiskButtonHelper"));
				Assert.Equal(Resource("RiskButtonHelperText"), Popup());
				play.Run("drag RiskButtonScript PlusButtonScript\nwait 2");
				Assert.NotNull(GameObject.Find("ConfirmButtonHelper"));
				Assert.NotNull(GameObject.Find("DeclineButtonHelper"));
				Assert.Equal(Resource("ConfirmButtonHelperText"), Popup());
				// The tutorial flag is still 0 here and becomes 1 only after the confirm tap
				// below.
				Assert.Equal(0, PlayerPrefs.GetInt("pasa_help", 0));

				play.Run("tap ConfirmButtonScript\nwait 1");
				Assert.Null(GameObject.Find("ConfirmButtonHelper"));
				Assert.Null(GameObject.Find("DeclineButtonHelper"));
				Assert.False(Parameters.gameIsPaused);
				Assert.True(Me().riskConfirmed);
				Assert.Equal(1, PlayerPrefs.GetInt("pasa_help", 0));
			}
		}

		[Fact]
		public void The_domino_help_types_its_text_its_close_keeps_the_flag_and_an_idle_turn_brings_the_hint()
		{
			using (Play play = InGame(5, "{\"pasa_help\":1}"))
			{
				Stake(play);
				WaitFor(play, () => GameObject.Find("PasaHelpPopup") != null);
				Assert.True(Parameters.gameIsPaused);
				string help = Resource("PasaHelp1");
				// The help text is typed in over time: just after opening it is a proper prefix of
				// the asset text, and ten seconds later it is complete.
				Assert.StartsWith(Text("DominoHelpTextScript"), help);
				Assert.NotEqual(help, Text("DominoHelpTextScript"));
				play.Run("wait 10");
				Assert.Equal(help, Text("DominoHelpTextScript"));
				Assert.NotNull(GameObject.Find("allTheDoublePasa"));
				Assert.NotNull(GameObject.Find("seedOrder"));
				play.Run("tap DominoPopupCloseButtonScript\nwait 0.5");
				Assert.Null(GameObject.Find("PasaHelpPopup"));
				Assert.False(Parameters.gameIsPaused);
				Assert.Equal(1, PlayerPrefs.GetInt("pasa_domino_help", 0));

				// Domino help deals player 1 the 55, so player 1 opens; 9 s untouched, the hand
				// runs from the 55 to its place.
				Assert.Equal(0, Parameters.currentTurnCounter);
				Vector3 tile = GameObject.Find("domino55").transform.position;
				play.Run("wait 8");
				Assert.Null(GameObject.Find("PlayPasaHelp"));
				play.Run("wait 1");
				Vector3 hand = GameObject.Find("PlayPasaHelp").transform.position;
				// The hand must lie inside the box spanned by the 55 tile and the origin, with
				// 0.01 of slack for float error.
				Assert.InRange(hand.x, System.Math.Min(tile.x, 0) - 0.01f, System.Math.Max(tile.x, 0) + 0.01f);
				Assert.InRange(hand.y, System.Math.Min(tile.y, 0) - 0.01f, System.Math.Max(tile.y, 0) + 0.01f);
				Assert.False(Me().needToPassTurn);
				play.Host.Drag("domino55", "sampleDomino(Clone)");
				Assert.True(GameObject.Find("domino55").GetComponent<DominoScript>().OnTable);
				Assert.Null(GameObject.Find("PlayPasaHelp"));
			}
		}

		// ---------- tournament ----------

		[Fact]
		public void A_tournament_round_shows_the_scorecard_leave_asks_for_the_tournament_and_its_end_loads_the_next_round()
		{
			// Level 10 opens the lounges, and both help flags are set so no help popup pauses the
			// tournament round.
			using (Play play = LobbyTests.InLobby(10))
			{
				PlayerPrefs.SetInt("pasa_help", 1);
				PlayerPrefs.SetInt("pasa_domino_help", 1);
				play.Run("tap HollywoodLounge\nwait 1" + string.Concat(Enumerable.Repeat("\nclick 845 384", 5)) + "\ntap PlayNowStart\nwait 2");
				Assert.Equal("PlayNowGame", Engine.LoadedLevelName);
				Assert.Equal(2, Parameters.current_mode);
				play.Run("tap ScoreCardButton\nwait 1");
				Assert.NotNull(GameObject.Find("ScorecardPopup"));
				Assert.Equal("0", Text("round2-player1"));
				Assert.Equal("0", Text("player1BonusPoint"));
				play.Run("tap WinnerPopupCloseButton\nwait 1\ntap HomeButton\nwait 1");
				Assert.Null(GameObject.Find("ScorecardPopup"));
				Assert.Equal("Do you want to leave tournament?", Text("LeaveGameTitle"));
				play.Run("tap LeaveGameReject\nwait 1");

				ToMyTurnInPlay(play);
				// Player 1 ends with 0 points, so another seat wins the first round.
				EndWithPoints(play, 0, 90, 60, 45);
				Assert.Equal("NextRoundButton", GameObject.Find("FinishRoundScript").GetComponent<SpriteRenderer>().sprite.name);
				play.Run("tap FinishRoundScript\nwait 2");
				Assert.Equal("PlayNowGame", Engine.LoadedLevelName);
				Assert.Equal(2, Parameters.getCurrentRoundNumber());

				// The next round shows the first one's scores in the first column, the winner's bonus and each player's rank by total.
				play.Run("tap ScoreCardButton\nwait 1");
				string[] seats = { "1", "2", "3", "4" };
				Assert.Equal(new[] { "0", "90", "60", "45" }, seats.Select(p => Text("round1-player" + p)));
				Assert.Equal(new[] { "0", "0", "0", "0" }, seats.Select(p => Text("round2-player" + p)));
				// Totals add the winner's bonus: the second seat's 90 round points plus a 100
				// bonus make 190, while the others keep their round points.
				Assert.Equal(new[] { "0", "190", "60", "45" }, seats.Select(p => Text("Player" + p + "TotalPointText")));
				// Ranks order the totals from the top: 190 first, 60 second, 45 third and 0 last.
				Assert.Equal(new[] { "4", "1", "2", "3" }, seats.Select(p => Text("player" + p + "NetRank")));

				// The tournament has five rounds: the second round's end goes on to the third too.
				play.Run("tap WinnerPopupCloseButton\nwait 1");
				Stake(play);
				PlayToTheEnd(play);
				Assert.Equal("NextRoundButton", GameObject.Find("FinishRoundScript").GetComponent<SpriteRenderer>().sprite.name);
				play.Run("tap FinishRoundScript\nwait 2");
				Assert.Equal("PlayNowGame", Engine.LoadedLevelName);
				Assert.Equal(3, Parameters.getCurrentRoundNumber());
				Assert.Empty(Engine.Errors);
			}
		}

		// ---------- settings, profiles, leaving, sounds ----------

		[Fact]
		public void Sounds_speak_the_amounts_and_the_settings_switches_stop_vibration_and_sound()
		{
			using (Play play = InGame())
			{
				// A PlayNow round has no scorecard button, unlike the tournament round above.
				Assert.Null(GameObject.Find("ScoreCardButton"));
				ToMyTurnInPlay(play);
				// Only audio and vibration lines are kept, in the order the game produced them.
				string[] clips = play.Lines.Where(l => l.StartsWith("[audio] ") || l == "[vibrate]").ToArray();
				// The stake of $675 is spoken word by word, then the dollars, among the other clips.
				int at = 0;
				// IndexOf searches from just after the previous word, so the words must come in
				// this order. A missing word returns -1, which sets at to 0 and fails the assert
				// with that word as its message.
				foreach (string word in new[] { "six", "hundred", "seventy", "five", "dollar_plural" })
					Assert.True((at = System.Array.IndexOf(clips, "[audio] " + word, at) + 1) > 0, word);
				Assert.Contains("[audio] popup", clips);
				Assert.Contains("[audio] turn", clips);
				// While vibration is on, the vibration comes straight after the turn clip.
				Assert.Equal("[vibrate]", clips[System.Array.IndexOf(clips, "[audio] turn") + 1]);
				Assert.Contains(clips, c => c.StartsWith("[audio] chip_sound"));
				Assert.Contains("[audio] dominoClank", clips);
				Assert.Contains("[audio] swoosh", clips);

				// Settings open in place of another open popup.
				play.Run("tap HomeButton\nwait 1\ntap InGameSettingButton\nwait 1");
				Assert.Null(GameObject.Find("LeaveGamePopup"));
				Assert.NotNull(GameObject.Find("SettingPopup"));
				// Turning music off stops the background music but leaves the sound flag on, and
				// the vibrate switch clears only the vibrate flag.
				play.Run("tap VibrateSwitch\ntap MusicSwitch\nwait 1");
				Assert.Equal("OffSprite", GameObject.Find("VibrateSwitch").GetComponent<SpriteRenderer>().sprite.name);
				Assert.False(Parameters.getVibrateFlag());
				Assert.True(Parameters.getSoundFlag());
				Assert.Contains("[audio] GameBGMusic stops", play.Lines);
				play.Run("tap SettingScriptClose\nwait 1");
				Assert.Null(GameObject.Find("SettingPopup"));
				Move(play);
				int heard = play.Lines.Length;
				// Waiting for the turn to leave player 1 and come back gives a full cycle in which
				// the turn sound plays without vibration.
				WaitFor(play, () => Parameters.currentTurnCounter != 0);
				WaitFor(play, () => Parameters.currentTurnCounter == 0);
				string[] later = play.Lines.Skip(heard).ToArray();
				Assert.Contains("[audio] turn", later);
				Assert.DoesNotContain("[vibrate]", later);

				// With sound switched off, no audio line may appear while the turn moves on.
				play.Run("tap InGameSettingButton\nwait 1\ntap SoundSwitch\ntap SettingScriptClose\nwait 3");
				Assert.False(Parameters.getSoundFlag());
				heard = play.Lines.Length;
				WaitFor(play, () => Parameters.currentTurnCounter != 0);
				Assert.DoesNotContain(play.Lines.Skip(heard), l => l.StartsWith("[audio] "));
			}
		}

		[Fact]
		public void A_tapped_seat_shows_its_profile_and_home_leaves_or_stays_on_the_players_word()
		{
			using (Play play = InGame())
			{
				// Seat backgrounds are numbered from 1 for player 1, so the third one opens a
				// bot's profile.
				play.Run("tap player-bg3\nwait 1");
				Assert.NotNull(GameObject.Find("ProfilePopup"));
				Assert.Equal("Ana", Text("FullName"));
				play.Run("tap ProfileScriptClose\nwait 1\ntap player-bg1\nwait 1");
				// Player 1 is a guest at level 1 with the default picture.
				Assert.Equal("Level\n1", Text("Level"));
				Assert.Equal("defaultIcon", GameObject.Find("ProfilePic").GetComponent<SpriteRenderer>().sprite.name);
				play.Run("tap ProfileScriptClose\nwait 1");
				Assert.Null(GameObject.Find("ProfilePopup"));

				play.Run("tap HomeButton\nwait 1");
				Assert.Equal("Do you want to leave game?", Text("LeaveGameTitle"));
				// The notice text comes from the same text asset the game loads.
				Assert.Equal(Resource("LeaveGameNoticeText"), Text("LeaveGameText"));
				play.Run("tap LeaveGameReject\nwait 1");
				Assert.Null(GameObject.Find("LeaveGamePopup"));
				Assert.Equal("PlayNowGame", Engine.LoadedLevelName);
				// Declining kept the round scene; accepting leaves for the lobby scene
				// GameSelection.
				play.Run("tap HomeButton\nwait 1\ntap LeaveGameAccept\nwait 2");
				Assert.Equal("GameSelection", Engine.LoadedLevelName);
				Assert.Empty(Engine.Errors);
			}
		}
	}
}
