/*
 * Builds one round's table in code: it creates the game objects, adds the round's scripts to them
 * and fills each script's fields with the objects and scripts it works with. PlayNowGame runs once
 * from top to bottom. It makes the board and its playnowscript first, then the kept helpers,
 * templates, risk slider, seats, tiles, popups and final summary, and it hands most pieces both to
 * their own script and to the board. The small builders below make one repeated piece each (a
 * seat, a bot, a quarry, a help hand, a score card row) and return it for PlayNowGame to wire.
 * Popups, help objects and templates are left inactive or placed above the view until the scripts
 * show or clone them.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace GameHost
{
	public static partial class Scenes
	{
		// ---------- the round: "PlayNowGame" ----------

		/// One seat's parts: the avatar and what its script shows and measures around it.
		sealed class TableSeat
		{
			/// <summary>
			/// Seat is the avatar object that later receives the player or bot script. Glow is its
			/// child and carries AnimateGlow.
			/// </summary>
			public GameObject Seat, Glow;
			/// <summary>
			/// Both renderers are children placed behind the avatar (positive local z), the strip
			/// under it where the vault text sits.
			/// </summary>
			public SpriteRenderer BackCircle, VaultStrip;
			/// <summary>
			/// Each Flash text shares a spot with its Risk or Bet text but sits slightly nearer the
			/// camera, so it draws over it.
			/// </summary>
			public TextMesh Name, Vault, Risk, Bet, Points, Timer, RiskFlash, BetFlash;
			/// <summary>
			/// Thirteen stone icons, one per tray tile; they are handed to the seat's script
			/// together with the Dim and Bright sprites.
			/// </summary>
			public SpriteRenderer[] Icons;
			/// <summary>
			/// Three chip places on the side of the seat that faces the middle of the table.
			/// </summary>
			public Transform[] ChipPlaces;
			/// <summary>
			/// A free object near the top of the board, not a child of the seat, so moving the seat
			/// does not move it.
			/// </summary>
			public Transform Align;
			/// <summary>
			/// Two sprites shared by all 13 icons of one seat.
			/// </summary>
			public Sprite Dim, Bright;
		}

		/// The table of one round: the board (playnowscript on the object tagged "background"), the four seats (player 1
		/// with its 13 tray slots, three bots), the 28 tiles named by rank ("domino55"), the two quarries, the risk slider
		/// (MinusButtonScript, the knob RiskButtonScript, PlusButtonScript), ConfirmButtonScript and DeclineButtonScript,
		/// the player slider with its three check boxes, the shadow bet popup, the pot, the message popup, the top
		/// buttons with their popups, the help objects (inactive), the final summary with FinishRoundScript, and the
		/// templates the scripts clone. Objects are made in the order their Start has to run: the board's Start lays out
		/// the seats, slider, quarries and buttons that the others then measure.
		static void PlayNowGame()
		{
			// The scripts read the pointer 40 units in front of the camera, on the tiles' plane.
			MainCamera().transform.position = new Vector3(0, 0, -40);

			// Made first, so every later object can be wired to its playnowscript. The tag set
			// next is how the board is found by tag.
			GameObject background = SpriteObj("background", 0, 0, 20, 1334, 1000);
			background.tag = "background";
			// The board keeps a reference to its own object.
			var game = background.AddComponent<playnowscript>();
			game.background = background;

			// Loaded on its own rather than from the lobby, the round makes the kept helpers its scripts call.
			if (GameObject.Find("ThemeManager") == null)
				Themes();
			// These run before any of the round's scripts are added. The helpers already exist
			// when those scripts wake.
			Once<GoogleMobileAdsDemoScript>();
			Once<GameBGMusic>();

			// The AudioSource is added after Sounds on the same object, so it is present by the
			// time Sounds' Start runs.
			var sounds = Obj("Sounds", 0, 0).AddComponent<Sounds>();
			sounds.gameObject.AddComponent<AudioSource>();
			Once<ParseCloudScript>();
			// The lookup is by object name. game.cloud stays null when no object named
			// ParseCloudScript exists after Once has run.
			game.cloud = GameObject.Find("ParseCloudScript") != null ? GameObject.Find("ParseCloudScript").GetComponent<ParseCloudScript>() : null;
			GameObject tracker = Obj("AnalyticTracker", 0, 0);
			// One object carries both components. AnalyticTracker reaches the analytics component
			// through this field instead of a lookup.
			tracker.AddComponent<AnalyticTracker>().analytic = tracker.AddComponent<GoogleAnalyticsV3>();

			// Templates the scripts clone: kept under an inactive holder (as prefabs are outside the scene), so the
			// solution marker template is not found by its tag; a clone has no parent and is active.
			GameObject prefabs = Obj("Prefabs", 0, 0);
			// The holder is deactivated before the templates are parented to it. A template's
			// scripts therefore never run here, and only its active clones wake.
			prefabs.SetActive(false);
			GameObject sample = SpriteObj("sampleDomino", 0, 0, -0.3f, 64, 128, prefabs);
			// The tag stays on the template, so every clone carries it too.
			sample.tag = "SolutionDomino";
			// Half scale, the same as the table tiles made further down.
			sample.transform.localScale = new Vector3(0.5f, 0.5f, 1);
			sample.AddComponent<SolutionDomino>();
			game.sampleDomino = sample;
			// Both board fields point at the same template.
			game.solutionDominoPrefab = sample;
			// The seed's script receives all four player scripts once the seats exist. Clones made
			// after that carry those same references.
			GameObject seed = TextObj("setAndSlidePoints", 0, 0, -6, "5", prefabs);
			var seedScript = seed.AddComponent<SetSlidePointScript>();
			game.setAndSlideSeedObject = seed;

			// Templates that name themselves the shared one when they wake: active, above the view.
			GameObject chip = SpriteObj("chipstake", 0, 9, -8, 48, 48);
			chip.tag = "chipstake";
			var chipScript = chip.AddComponent<ChipStakeScript>();
			chipScript.localSpriteRenderer = chip.GetComponent<SpriteRenderer>();
			// The bet figure is a child text just under the chip.
			chipScript.BetText = TextObj("BetText", 0, -0.4f, -0.1f, "", chip).GetComponent<TextMesh>();
			// Indices 0 to 6 get chip0 to chip6 and index 7 gets the all-in chip; for example, i =
			// 3 gives "chip3" and i = 7 gives "chip_allin".
			var chipSprites = new Sprite[8];
			for (int i = 0; i < 8; i++)
				chipSprites[i] = new Sprite(i == 7 ? "chip_allin" : "chip" + i, 48, 48);
			game.playerBetChipSprites = chipSprites;
			// The pot-distribution template also waits above the view, two units right of the chip
			// template, and knows the board through its script.
			GameObject potChips = SpriteObj("samplePotChipDistribution", 2, 9, -8, 48, 48);
			var potChipScript = potChips.AddComponent<PotDistributionScript>();
			potChipScript.gamescript = game;
			game.samplePotChipDistribution = potChips;

			// The board's own texts and marks.
			GameObject curtain = SpriteObj("curtain", 0, 0, -30, 1334, 1000);
			game.curtain = curtain;
			// Top left of the board.
			GameObject logo = SpriteObj("Logo", -1.2f, 4.5f, 5, 160, 64);
			game.LogoRenderer = logo.GetComponent<SpriteRenderer>();
			// Three alternative logo sprites at the logo's size, handed to the board along with
			// the logo's renderer.
			game.normalLogo = new Sprite("normalLogo", 160, 64);
			game.hollyLogo = new Sprite("hollyLogo", 160, 64);
			game.bollyLogo = new Sprite("bollyLogo", 160, 64);
			GameObject scorePlace = SpriteObj("ScorePlace", 0, 4.4f, 5, 192, 96);
			game.ScorePlace = scorePlace;
			// Both score texts are children of ScorePlace and move with it.
			game.LastScoreCountText = TextObj("LastScoreCountText", 0, -0.1f, -0.1f, "0", scorePlace).GetComponent<TextMesh>();
			game.currentScore = TextObj("currentScore", 0, 0.25f, -0.1f, "Score", scorePlace).GetComponent<TextMesh>();
			// These free texts sit at z -7, in front of the board and the seats.
			game.WinnerText = TextObj("WinnerText", 0, 1.5f, -7, "").GetComponent<TextMesh>();
			game.PaneltyText = TextObj("PaneltyText", 0, -3.2f, -7, "").GetComponent<TextMesh>();
			// The board keeps this title as a GameObject, while it keeps the texts around it as
			// TextMesh components.
			game.setAndSlideTitle = TextObj("setAndSlideTitle", 0, 3.4f, -7, "Set & Slide");
			game.AfterSetSlideInstruction = TextObj("AfterSetSlideInstruction", 0, 3.0f, -7, "").GetComponent<TextMesh>();
			// Bottom right of the board.
			game.Tresury = SpriteObj("Tresury", 6, -4.6f, 5, 128, 64);

			// The message popup and its light.
			GameObject host = SpriteObj("NotificationHost", -4.1f, 4.45f, 5, 256, 128);
			// The message host sits at the top left. Its red light is a child to its right.
			game.NotificationHost = host;
			GameObject light = SpriteObj("RedLight", 1.0f, 0, -0.1f, 32, 32, host);
			var redLight = light.AddComponent<RedLightScript>();
			GameObject popup = SpriteObj("msg_popup", 0, 2.6f, -12, 400, 100);
			var popupScript = popup.AddComponent<PopUpOpenAnimationScript>();
			popupScript.time = 0.3f;
			popupScript.lightScript = redLight;
			// Seven popup sprites, named popup1 to popup7. Each is 40 taller than the one before:
			// i = 0 gives 400x100 and i = 6 gives 400x340.
			popupScript.popupSprites = new Sprite[7];
			for (int i = 0; i < 7; i++)
				popupScript.popupSprites[i] = new Sprite("popup" + (i + 1), 400, 100 + 40 * i);
			// The popup script keeps the text object, while the board keeps that object's
			// TextMesh.
			popupScript.msg_popup_text = TextObj("msg_popup_text", 0, 0, -0.1f, "", popup);
			game.popup_animation = popupScript;
			game.msg_popupTextMesh = popupScript.msg_popup_text.GetComponent<TextMesh>();

			// Gold and silver with their level board and delivery templates.
			GameObject goldObj = SpriteObj("GoldScript", -2.6f, 4.6f, 5, 48, 48);
			// Gold and silver share the same layout: an icon at the top left with its figure to
			// the right, each script knowing the board's transform.
			var gold = goldObj.AddComponent<GoldScript>();
			gold.bakgroundSprite = background.transform;
			gold.GoldText = TextObj("GoldText", 0.6f, 0, -0.1f, "", goldObj).GetComponent<TextMesh>();
			game.GoldScript = gold;
			game.GoldNumbers = gold.GoldText;
			GameObject silverObj = SpriteObj("SilverScript", -2.6f, 3.9f, 5, 48, 48);
			var silver = silverObj.AddComponent<SilverScript>();
			silver.bakgroundSprite = background.transform;
			silver.SilverText = TextObj("SilverText", 0.9f, 0, -0.1f, "", silverObj).GetComponent<TextMesh>();
			// A thin 100x10 bar under the silver figure, handed over as a transform.
			silver.SilverProgressBar = SpriteObj("SilverProgressBar", 0.9f, -0.3f, -0.1f, 100, 10, silverObj).transform;
			game.SilverScript = silver;
			game.SilverNumbers = silver.SilverText;
			// The level board starts at x -10, left of the view. Its origin and target objects
			// mark where it starts (-10) and where it ends (0).
			GameObject levelBoard = SpriteObj("LevelCompleteLabel", -10, 0, -14, 300, 100);
			var level = levelBoard.AddComponent<LevelCompleteLabel>();
			// Both markers are free objects, not children of the board that moves between them.
			level.originalTransform = Obj("LevelCompleteOrigin", -10, 0).transform;
			level.targetTransform = Obj("LevelCompleteTarget", 0, 0).transform;
			silver.LevelCompleteScript = level;
			// Both delivery templates wait above the view at y 9, are tagged for lookup, and point
			// at the script whose total they deliver to.
			GameObject silverDelivery = SpriteObj("SilverDelivery", -2, 9, -13, 64, 64);
			silverDelivery.tag = "SilverDelivery";
			silverDelivery.AddComponent<SilverDelivery>().silverScript = silver;
			GameObject goldDelivery = SpriteObj("GoldDelivery", -4, 9, -13, 64, 64);
			goldDelivery.tag = "GoldDelivery";
			goldDelivery.AddComponent<GoldDelivery>().goldScript = gold;

			// The top buttons (the board's Start lines them up from the right edge) and the pot below them.
			GameObject settingButton = SpriteObj("InGameSettingButton", 5.7f, 4.5f, -5, 64, 64);
			// Each top button gets the board script; the x values 5.7, 4.7 and 3.7 are replaced
			// when the board's Start lines them up.
			settingButton.AddComponent<InGameSettingButton>().gameScript = game;
			// The board keeps the setting and score card buttons as transforms but the home button
			// as a GameObject.
			game.SettingButton = settingButton.transform;
			GameObject homeButton = SpriteObj("HomeButton", 4.7f, 4.5f, -5, 64, 64);
			homeButton.AddComponent<HomeButton>().gameScript = game;
			game.HomeButton = homeButton;
			GameObject scoreButton = SpriteObj("ScoreCardButton", 3.7f, 4.5f, -5, 64, 64);
			scoreButton.AddComponent<ScoreCardButton>().gameScript = game;
			game.ScorecardButton = scoreButton.transform;
			// Below the top buttons, behind the tiles (z 4). It is tagged "gamepot" and shows its
			// total in a child text that starts at "$0".
			GameObject pot = SpriteObj("Pot", 5.7f, 3.6f, 4, 128, 128);
			pot.tag = "gamepot";
			game.Pot = pot;
			game.potValueText = TextObj("potValueText", 0, -0.45f, -0.1f, "$0", pot).GetComponent<TextMesh>();

			// The quarries: four slots each, in a row (the board's Start places them left and right of the pot).
			QuarryScript quarry1 = TableQuarry("Quarry1", -3.6f, game);
			QuarryScript quarry2 = TableQuarry("Quarry2", 3.6f, game);
			game.quarryScript1 = quarry1;
			game.quarryScript2 = quarry2;
			game.Quarry1 = quarry1.gameObject;
			game.Quarry2 = quarry2.gameObject;

			// The risk slider: the knob between the minus and plus buttons, pushed by force, with its helpers.
			GameObject slider = Obj("RiskSlider", -3.2f, -2.4f, -5);
			game.RiskSlider = slider;
			GameObject minus = SpriteObj("MinusButtonScript", -1.6f, 0, 0, 64, 64, slider);
			GameObject knob = SpriteObj("RiskButtonScript", -1.0f, 0, -0.1f, 64, 64, slider);
			GameObject plus = SpriteObj("PlusButtonScript", 1.6f, 0, 0, 64, 64, slider);
			// A bot's push (60 to 125) slides the knob a sixth to a third of the track and stops it within a second, so its
			// stake is read before the bots' next 3-second tick; a tap on plus or minus moves it about a seventh.
			var body = knob.AddComponent<Rigidbody>();
			body.mass = 1;
			body.drag = 6;
			var risk = knob.AddComponent<RiskButtonScript>();
			risk.selfRigidBody = body;
			risk.MinusButton = minus.transform;
			risk.PlusButton = plus.transform;
			risk.gameScript = game;
			// The knob's faces for risking and for shadow bets, at the knob's size: its reset spot is measured from the face it shows.
			risk.riskSprite = new Sprite("riskSprite", 64, 64);
			risk.shadowBetSprite = new Sprite("shadowBetSprite", 64, 64);
			game.riskButtonScript = risk;
			// A free text above the slider. This one object is shared by the risk knob, the board,
			// the player slider, and the confirm and decline buttons.
			GameObject riskText = TextObj("RiskAmountText", -3.2f, -1.0f, -5, "");
			risk.RiskAmountText = riskText.GetComponent<TextMesh>();
			game.theRiskAmountText = risk.RiskAmountText;
			// Minus and plus get the knob's Rigidbody, not its script, because they move the knob
			// by pushing its body.
			var minusScript = minus.AddComponent<MinusButtonScript>();
			minusScript.riskButton = body;
			minusScript.gameScript = game;
			var plusScript = plus.AddComponent<PlusButtonScript>();
			plusScript.riskButton = body;
			plusScript.gameScript = game;

			// Confirm and decline sit side by side just above the slider.
			GameObject confirm = SpriteObj("ConfirmButtonScript", -3.9f, -1.5f, -5, 96, 64);
			var confirmScript = confirm.AddComponent<ConfirmButtonScript>();
			GameObject decline = SpriteObj("DeclineButtonScript", -2.5f, -1.5f, -5, 96, 64);
			var declineScript = decline.AddComponent<DeclineButtonScript>();
			game.acceptButton = confirm;
			game.declineButton = decline;

			// The help hands and popups, all off (the board turns them on only while help is on).
			GameObject plusHelper = TableHand<PlusButtonHelperScript>("PlusButtonHelper", plus, popupScript);
			GameObject minusHelper = TableHand<MinusButtonHelperScript>("MinusButtonHelper", minus, popupScript);
			GameObject knobHelper = TableHand<RiskButtonHelper>("RiskButtonHelper", knob, popupScript);
			GameObject confirmHelper = TableHand<ConfirmButtonHelperScript>("ConfirmButtonHelper", confirm, popupScript);
			GameObject declineHelper = TableHand<DeclineButtonHelperScript>("DeclineButtonHelper", decline, popupScript);

			// Each button script gets the hands it may show or hide. Plus names minus as its next
			// hand and minus names the knob, so the help chain goes plus, minus, then knob.
			risk.RiskButtonHelper = knobHelper;
			risk.ConfirmButtonHelper = confirmHelper;
			risk.DeclineButtonHelper = declineHelper;
			risk.plusButtonHelper = plusHelper;
			risk.minusButtonHelper = minusHelper;
			plusScript.plusButtonHelper = plusHelper;
			plusScript.nextHelperGameobject = minusHelper;
			plusScript.confirmButtonHelper = confirmHelper;
			plusScript.declineButtonHelper = declineHelper;
			minusScript.minusButtonHelper = minusHelper;
			minusScript.NextHelperObject = knobHelper;
			minusScript.confirmButtonHelper = confirmHelper;
			minusScript.declineButtonHelper = declineHelper;
			// Only the plus hand goes to the board, because the chain starts there; the welcome
			// popup's close button gets the same hand further down.
			game.plusButtonHelper = plusHelper;

			// The seats: player 1 bottom left, the bots top left, top right and bottom right (x set by the board's Start).
			TableSeat p1 = TableSeatParts("player-bg1", -5.1f, -3.9f, 1, -4.5f);
			TableSeat p2 = TableSeatParts("player-bg2", -5.1f, 1.6f, 1, -1.5f);
			TableSeat p3 = TableSeatParts("player-bg3", 5.1f, 1.6f, -1, 1.5f);
			TableSeat p4 = TableSeatParts("player-bg4", 5.1f, -2.0f, -1, 4.5f);

			// Player 1's script goes on the seat object itself and gets the seat's parts one by
			// one. The bots get the same parts through TableBot.
			var player1 = p1.Seat.AddComponent<Player1Script>();
			player1.gamescript = game;
			player1.playerIndex = 1;
			player1.BackCircle = p1.BackCircle;
			player1.VaultStrip = p1.VaultStrip;
			player1.playername = p1.Name;
			player1.VaultText = p1.Vault;
			player1.PlayerRiskAmountText = p1.Risk;
			player1.BetAmountText = p1.Bet;
			player1.playerPointText = p1.Points;
			player1.PlayerTurnTimer = p1.Timer;
			player1.RiskAmountFlash = p1.RiskFlash;
			player1.BetAmountFlash = p1.BetFlash;
			player1.glow = p1.Glow;
			player1.StoneIcon = p1.Icons;
			player1.Dim = p1.Dim;
			player1.Bright = p1.Bright;
			player1.chipStakeTransform = p1.ChipPlaces;
			player1.AlignTarget = p1.Align;
			// A child of player 1's seat, up and right of the avatar. It is inactive until the
			// board's help turns it on.
			GameObject paramHelper = Obj("InitialRiskingHelper", 0.8f, 0.8f, -0.2f, p1.Seat);
			paramHelper.AddComponent<InitialRiskingHelperScript>();
			paramHelper.SetActive(false);
			player1.PlayerParametersHelper = paramHelper;

			// Player 1's tray: 13 slots leftward from the board's right edge (the script sets their x).
			GameObject tray = Obj("TrayDominos", 0, 0);
			game.TrayDominos = tray;
			var slots = new Transform[13];
			string[] slotNames = { "FirstDomino_inTray", "SecondDomino_inTray", "ThirdDomino_inTray", "FourthDomino_inTray", "FifthDomino_inTray", "SixthDomino_inTray", "SeventhDomino_inTray", "EigthDomino_inTray", "NinthDomino_inTray", "TenthDomino_inTray", "EleventhDomino_inTray", "TwelthDomino_inTray", "ThirteenDomino_inTray" };
			for (int i = 0; i < 13; i++)
			{
				// Slot i starts at x = 6 - 0.4i: slot 0 at 6, slot 12 at 1.2. Each is scaled to
				// 0.6 and made fully transparent, so it serves only as a position.
				GameObject slot = SpriteObj(slotNames[i], 6 - 0.4f * i, -4.4f, 1, 64, 128, tray);
				slot.transform.localScale = new Vector3(0.6f, 0.6f, 1);
				slot.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
				slots[i] = slot.transform;
			}
			// Slot 0 to slot 12 go to the first to thirteenth fields in order.
			player1.FirstDomino_inTray = slots[0];
			player1.SecondDomino_inTray = slots[1];
			player1.ThirdDomino_inTray = slots[2];
			player1.FourthDomino_inTray = slots[3];
			player1.FifthDomino_inTray = slots[4];
			player1.SixthDomino_inTray = slots[5];
			player1.SeventhDomino_inTray = slots[6];
			player1.EigthDomino_inTray = slots[7];
			player1.NinthDomino_inTray = slots[8];
			player1.TenthDomino_inTray = slots[9];
			player1.EleventhDomino_inTray = slots[10];
			player1.TwelthDomino_inTray = slots[11];
			player1.ThirteenDomino_inTray = slots[12];

			// Seats 2 to 4 are bots. All three share the one risk knob and both quarries.
			BotScript bot2 = TableBot(p2, 2, game, risk, quarry1, quarry2);
			BotScript bot3 = TableBot(p3, 3, game, risk, quarry1, quarry2);
			BotScript bot4 = TableBot(p4, 4, game, risk, quarry1, quarry2);
			game.player1Script = player1;
			game.player2Script = bot2;
			game.player3Script = bot3;
			game.player4Script = bot4;
			game.Player1 = p1.Seat;
			game.Player2 = p2.Seat;
			game.Player3 = p3.Seat;
			game.Player4 = p4.Seat;
			// The seed template gets all four player scripts now that they exist. Its clones keep
			// these references.
			seedScript.player1Script = player1;
			seedScript.player2Script = bot2;
			seedScript.player3Script = bot3;
			seedScript.player4Script = bot4;

			// The shadow bet popup: a bot's challenge to player 1, accepted or rejected (or closed by its timer).
			GameObject betPopup = SpriteObj("ShadowBetPopup", -1.2f, -3.9f, -10, 384, 256);
			var betPopupScript = betPopup.AddComponent<ShadowBetPopupScript>();
			// The popup's decision time limit, shown on the Decisiontimer text.
			betPopupScript.popupTimeDuration = 10;
			betPopupScript.FromText = TextObj("FromText", 0, 0.8f, -0.1f, "", betPopup).GetComponent<TextMesh>();
			betPopupScript.AmountText = TextObj("AmountText", 0, 0.4f, -0.1f, "", betPopup).GetComponent<TextMesh>();
			betPopupScript.Decisiontimer = TextObj("Decisiontimer", 0, 0, -0.1f, "", betPopup).GetComponent<TextMesh>();
			GameObject accept = SpriteObj("AcceptShadowBetScript", -0.9f, -0.7f, -0.2f, 128, 64, betPopup);
			var acceptScript = accept.AddComponent<AcceptShadowBetScript>();
			acceptScript.shadowBetPopup = betPopup;
			acceptScript.player1Script = player1;
			GameObject reject = SpriteObj("RejectShadowBetScript", 0.9f, -0.7f, -0.2f, 128, 64, betPopup);
			var rejectScript = reject.AddComponent<RejectShadowBetScript>();
			rejectScript.shadowBetPopup = betPopup;
			rejectScript.player1Script = player1;
			// The popup is deactivated only after its children and scripts are wired, so their
			// Start waits until the popup is shown.
			betPopup.SetActive(false);
			player1.ShadowBetPopup = betPopup;
			game.ShadowBetPopup = betPopup;

			// The player slider: the rivals to challenge with a shadow bet, sliding in from the left edge.
			GameObject selection = SpriteObj("PlayerSelectionSlider", -5.4f, 0.3f, -6, 256, 300);
			var selectionScript = selection.AddComponent<PlayerSelectionSlider>();
			selectionScript.background = background;
			selectionScript.ConfirmButton = confirm;
			selectionScript.DeclineButton = decline;
			selectionScript.BetText = riskText;
			selectionScript.gameScript = game;
			var boxes = new CheckBoxScript[3];
			var marks = new GameObject[3];
			var names = new TextMesh[3];
			for (int i = 0; i < 3; i++)
			{
				// The rows sit at y 0.9, 0 and -0.9. Index i stands for seat i + 2, so i = 0 is
				// seat 2's check box, mark and name.
				float y = 0.9f - 0.9f * i;
				GameObject box = SpriteObj("player" + (i + 2) + "CheckBox", -0.7f, y, -0.1f, 48, 48, selection);
				var boxScript = box.AddComponent<CheckBoxScript>();
				boxScript.gamescript = game;
				boxScript.uncheckedSprite = new Sprite("unchecked", 48, 48);
				boxScript.checkedSprite = new Sprite("checked", 48, 48);
				boxScript.checkBoxname = TextObj("checkBoxname", 0.8f, 0, -0.1f, "", box).GetComponent<TextMesh>();
				// This warning text is the same on every check box and is a child placed under the
				// box's name.
				boxScript.ToolTip = TextObj("ToolTip", 0.8f, -0.3f, -0.1f, "Not enough money in vault.", box).GetComponent<TextMesh>();
				boxes[i] = boxScript;
				marks[i] = SpriteObj("Player" + (i + 2) + "Mark", 1.0f, y, -0.1f, 32, 32, selection);
				// Each name sits 0.3 above its row, between the box and the mark.
				names[i] = TextObj("Player" + (i + 2) + "Name", 0.4f, y + 0.3f, -0.1f, "", selection).GetComponent<TextMesh>();
			}
			selectionScript.Player2Mark = marks[0];
			selectionScript.Player3Mark = marks[1];
			selectionScript.Player4Mark = marks[2];
			selectionScript.Player2Name = names[0];
			selectionScript.Player3Name = names[1];
			selectionScript.Player4Name = names[2];
			game.playerSlider = selectionScript;
			// The board and the confirm button share the same three check boxes, in seat order 2,
			// 3, 4.
			game.player2CheckBox = boxes[0];
			game.player3CheckBox = boxes[1];
			game.player4CheckBox = boxes[2];

			confirmScript.gameScript = game;
			confirmScript.RiskTextGameObject = riskText;
			confirmScript.declineButton = decline;
			confirmScript.confirmButtonHelper = confirmHelper;
			confirmScript.declineButtonHelper = declineHelper;
			confirmScript.player2CheckBox = boxes[0];
			confirmScript.player3CheckBox = boxes[1];
			confirmScript.player4CheckBox = boxes[2];
			declineScript.gameScript = game;
			declineScript.RiskTextGameObject = riskText;
			// Both of the decline script's button fields are given the confirm button.
			declineScript.acceptButton = confirm;
			declineScript.confirmButton = confirm;
			declineScript.confirmButtonHelper = confirmHelper;
			declineScript.declineButtonHelper = declineHelper;

			// The 28 tiles, face down in a block at the middle until dealt; ranks "00" to "66", high digit first.
			var tiles = new List<DominoScript>();
			// n counts the tiles in the order they are made: "00", "10", "11", "20", "21", "22"
			// and so on up to "66", 28 in all.
			for (int high = 0, n = 0; high <= 6; high++)
				for (int low = 0; low <= high; low++, n++)
				{
					// The high digit comes first; for example, high 5 and low 2 give "52" and the
					// object name "domino52".
					string rank = high.ToString() + low;
					GameObject tile = SpriteObj("domino" + rank, -1.35f + 0.45f * (n % 7), 1.9f - 0.8f * (n / 7), -0.5f, 64, 128);
					tile.transform.localScale = new Vector3(0.5f, 0.5f, 1);
					var domino = tile.AddComponent<DominoScript>();
					domino.rank = rank;
					// Only doubles get this number, parsed from the rank: "55" gives 55 and "00"
					// gives 0.
					if (high == low)
						domino.doubleDominoRankNumber = int.Parse(rank);
					tiles.Add(domino);
				}
			// The board keeps the tiles in the same order they were made.
			game.dominoScripts = tiles.ToArray();

			// The top buttons' popups: leave the game, settings, score card, and a player's profile.
			GameObject leave = SpriteObj("LeaveGamePopup", 0, 0.5f, -15, 500, 300);
			var leaveScript = leave.AddComponent<LeaveGamePopupScript>();
			leaveScript.gameScript = game;
			leaveScript.LeaveGameTitle = TextObj("LeaveGameTitle", 0, 1.0f, -0.1f, "", leave).GetComponent<TextMesh>();
			leaveScript.LeaveGameText = TextObj("LeaveGameText", 0, 0.4f, -0.1f, "", leave).GetComponent<TextMesh>();
			// The accept and reject buttons get no fields here.
			SpriteObj("LeaveGameAccept", -1.0f, -0.9f, -0.2f, 128, 64, leave).AddComponent<LeaveGameAccept>();
			SpriteObj("LeaveGameReject", 1.0f, -0.9f, -0.2f, 128, 64, leave).AddComponent<LeaveGameReject>();
			leave.SetActive(false);
			game.GotoHome_popup = leave;

			GameObject settings = SpriteObj("SettingPopup", 0, 0.5f, -15, 500, 300);
			settings.AddComponent<SettingPopup>();
			// A looping AudioSource on a child of the settings popup. The sound switch is given
			// this object.
			GameObject ambient = Obj("AmbientLoop", 0, 0, 0, settings);
			ambient.AddComponent<AudioSource>().loop = true;
			var soundSwitch = SpriteObj("SoundSwitch", -1.5f, 0, -0.2f, 96, 64, settings).AddComponent<SoundSwitch>();
			soundSwitch.musicObject = ambient;
			SpriteObj("MusicSwitch", 0, 0, -0.2f, 96, 64, settings).AddComponent<MusicSwitch>();
			SpriteObj("VibrateSwitch", 1.5f, 0, -0.2f, 96, 64, settings).AddComponent<VibrateSwitch>();
			SpriteObj("SettingScriptClose", 2.1f, 1.2f, -0.2f, 48, 48, settings).AddComponent<SettingScriptClose>().SettingPopup = settings;
			settings.SetActive(false);
			game.Setting_popup = settings;

			// Four rows of round scores, one per seat, plus a close button that knows the card.
			GameObject scorecard = SpriteObj("ScorecardPopup", 0, 0.5f, -15, 700, 400);
			var winners = scorecard.AddComponent<WinnerPopupScript>();
			winners.gameScript = game;
			winners.player1RoundScores = TableRoundScores(scorecard, 1);
			winners.player2RoundScores = TableRoundScores(scorecard, 2);
			winners.player3RoundScores = TableRoundScores(scorecard, 3);
			winners.player4RoundScores = TableRoundScores(scorecard, 4);
			SpriteObj("WinnerPopupCloseButton", 3.1f, 1.7f, -0.2f, 48, 48, scorecard).AddComponent<WinnerPopupCloseButton>().winnerPopup = scorecard;
			scorecard.SetActive(false);
			game.Scorecard_popup = scorecard;

			// Only the three bots' scripts are handed to the profile popup.
			GameObject profile = SpriteObj("ProfilePopup", 0, 0.5f, -15, 500, 350);
			var profileScript = profile.AddComponent<ProfilePopupDemo>();
			profileScript.ProfilePic = SpriteObj("ProfilePic", -1.5f, 0.5f, -0.1f, 128, 128, profile).GetComponent<SpriteRenderer>();
			profileScript.player2Script = bot2;
			profileScript.player3Script = bot3;
			profileScript.player4Script = bot4;
			SpriteObj("ProfileScriptClose", 2.2f, 1.5f, -0.2f, 48, 48, profile).AddComponent<ProfileScriptClose>().ProfilePopup = profile;
			profile.SetActive(false);
			game.ProfilePopup = profile;

			// The help popups and the idle hint, off.
			GameObject welcome = SpriteObj("WelcomeHelper", 0, 0.5f, -16, 600, 400);
			welcome.AddComponent<WelcomeHelperScript>();
			// Closing the welcome popup needs the plus hand, which is the first link in the help
			// chain, and the board.
			var welcomeClose = SpriteObj("WelcomeHelperCloseButton", 0, -1.4f, -0.2f, 128, 64, welcome).AddComponent<WelcomeHelperCloseButton>();
			welcomeClose.HelperPopup = welcome;
			welcomeClose.plusButtonHelper = plusHelper;
			welcomeClose.gameScript = game;
			welcome.SetActive(false);
			game.welcomeHelperPopup = welcome;

			// The double tiles are laid out in a row under the help text and start inactive with
			// the popup.
			GameObject pasaHelp = SpriteObj("PasaHelpPopup", 0, 0.5f, -16, 700, 450);
			var helpText = TextObj("DominoHelpTextScript", 0, 1.5f, -0.1f, "", pasaHelp).AddComponent<DominoHelpTextScript>();
			helpText.timer = 0.01f;
			GameObject doubles = Obj("allTheDoublePasa", 0, 0, -0.1f, pasaHelp);
			// The loop counts down, so "double66" sits at the left (x -1.8) and "double00" at the
			// right (x -1.8 + 0.6 * 6 = 1.8).
			for (int i = 6; i >= 0; i--)
			{
				GameObject face = SpriteObj("double" + i + i, -1.8f + 0.6f * (6 - i), -0.3f, 0, 64, 128, doubles);
				face.transform.localScale = new Vector3(0.4f, 0.4f, 1);
				face.AddComponent<GameHelperDoubleDominoScript>().rank = i.ToString() + i;
			}
			helpText.allTheDoublePasa = doubles;
			// The order is shown as a plain text under the row of doubles.
			helpText.seedOrderObject = TextObj("seedOrder", 0, -1.0f, -0.1f, "55 44 33 22 11 00 66", pasaHelp);
			SpriteObj("PasaHelpPrevButtonScript", -2.6f, -1.8f, -0.2f, 64, 64, pasaHelp).AddComponent<PasaHelpPrevButtonScript>();
			SpriteObj("PasaHelpNextButtonScript", 2.6f, -1.8f, -0.2f, 64, 64, pasaHelp).AddComponent<PasaHelpNextButtonScript>();
			SpriteObj("DominoPopupCloseButtonScript", 3.2f, 2.0f, -0.2f, 48, 48, pasaHelp).AddComponent<DominoPopupCloseButtonScript>().PasaHelperPopup = pasaHelp;
			pasaHelp.SetActive(false);
			game.pasaHelpPopup = pasaHelp;

			// The idle hint is a 64x64 sprite at z -11, inactive until the board turns it on.
			GameObject hand = SpriteObj("PlayPasaHelp", 0, 0, -11, 64, 64);
			var handScript = hand.AddComponent<PlayPasaHelp>();
			handScript.gameScript = game;
			handScript.time = 1.5f;
			hand.SetActive(false);
			game.playPasaHelper = hand;
			game.Player1HelperScript = handScript;

			// The state-2 washer (the round goes from risking straight to dealing, so it stays off).
			GameObject washer = SpriteObj("WasherScript", 6.0f, 0, -4, 64, 400);
			washer.AddComponent<WasherScript>();
			SpriteObj("WasherButtonScript", 0, 0, -0.1f, 64, 64, washer).AddComponent<WasherButtonScript>().Washer = washer;
			washer.SetActive(false);

			// The final summary, off until the round is settled; its buttons go back to the lobby or share the win.
			GameObject summary = SpriteObj("FinalSummary", 0, 0, -20, 800, 600);
			var result = summary.AddComponent<FinalResultPopup>();
			result.gameScript = game;
			result.RedFlag = new Sprite("RedFlag", 32, 32);
			result.GreenFlag = new Sprite("GreenFlag", 32, 32);
			// Left: player 1's shadow bets against each bot; right: each seat's risk and its result.
			var betTitles = new TextMesh[3];
			var betValues = new TextMesh[3];
			var betResults = new TextMesh[3];
			var betFlags = new SpriteRenderer[3];
			for (int i = 0; i < 3; i++)
			{
				float y = 1.8f - 0.6f * i;
				string seat = (i + 2).ToString();
				betTitles[i] = TextObj("PlayerTitle_scoreboard" + seat + "_bet", -3.2f, y, -0.1f, "", summary).GetComponent<TextMesh>();
				betValues[i] = TextObj("Value_PlayerTitle_scoreboard" + seat + "_bet", -2.0f, y, -0.1f, "", summary).GetComponent<TextMesh>();
				betResults[i] = TextObj("Value_Title" + seat + "_bet", -1.2f, y, -0.1f, "", summary).GetComponent<TextMesh>();
				betFlags[i] = SpriteObj("Value_Flag" + seat + "_bet", -0.6f, y, -0.1f, 32, 32, summary).GetComponent<SpriteRenderer>();
			}
			result.PlayerTitle_scoreboard2_bet = betTitles[0];
			result.PlayerTitle_scoreboard3_bet = betTitles[1];
			result.PlayerTitle_scoreboard4_bet = betTitles[2];
			result.Value_PlayerTitle_scoreboard2_bet = betValues[0];
			result.Value_PlayerTitle_scoreboard3_bet = betValues[1];
			result.Value_PlayerTitle_scoreboard4_bet = betValues[2];
			result.Value_Title2_bet = betResults[0];
			result.Value_Title3_bet = betResults[1];
			result.Value_Title4_bet = betResults[2];
			result.Value_Flag2_bet = betFlags[0];
			result.Value_Flag3_bet = betFlags[1];
			result.Value_Flag4_bet = betFlags[2];
			// Under the three bet rows, on the left half.
			result.FinalShadowbet = TextObj("FinalShadowbet", -2.0f, -0.2f, -0.1f, "", summary).GetComponent<TextMesh>();
			// Row i stands for seat i + 1. Rows sit at y 2.1, 1.5, 0.9 and 0.3; columns run from x
			// 0.6 to 3.6 on the right half.
			var riskTitles = new TextMesh[4];
			var riskValues = new TextMesh[4];
			var riskResults = new TextMesh[4];
			var riskOutcomes = new TextMesh[4];
			var riskFlags = new SpriteRenderer[4];
			for (int i = 0; i < 4; i++)
			{
				float y = 2.1f - 0.6f * i;
				string seat = (i + 1).ToString();
				riskTitles[i] = TextObj("PlayerTitle_scoreboard" + seat + "_risk", 0.6f, y, -0.1f, "", summary).GetComponent<TextMesh>();
				riskValues[i] = TextObj("Value_PlayerTitle_scoreboard" + seat + "_risk", 1.5f, y, -0.1f, "", summary).GetComponent<TextMesh>();
				riskResults[i] = TextObj("Value_PlayerTitle_scoreboard" + seat + "_riskR", 2.4f, y, -0.1f, "", summary).GetComponent<TextMesh>();
				riskOutcomes[i] = TextObj("Value_Title" + seat + "_riskR", 3.1f, y, -0.1f, "", summary).GetComponent<TextMesh>();
				riskFlags[i] = SpriteObj("Value_Flag" + seat + "_riskR", 3.6f, y, -0.1f, 32, 32, summary).GetComponent<SpriteRenderer>();
			}
			result.PlayerTitle_scoreboard1_risk = riskTitles[0];
			result.PlayerTitle_scoreboard2_risk = riskTitles[1];
			result.PlayerTitle_scoreboard3_risk = riskTitles[2];
			result.PlayerTitle_scoreboard4_risk = riskTitles[3];
			result.Value_PlayerTitle_scoreboard1_risk = riskValues[0];
			result.Value_PlayerTitle_scoreboard2_risk = riskValues[1];
			result.Value_PlayerTitle_scoreboard3_risk = riskValues[2];
			result.Value_PlayerTitle_scoreboard4_risk = riskValues[3];
			result.Value_PlayerTitle_scoreboard1_riskR = riskResults[0];
			result.Value_PlayerTitle_scoreboard2_riskR = riskResults[1];
			result.Value_PlayerTitle_scoreboard3_riskR = riskResults[2];
			result.Value_PlayerTitle_scoreboard4_riskR = riskResults[3];
			result.Value_Title1_riskR = riskOutcomes[0];
			result.Value_Title2_riskR = riskOutcomes[1];
			result.Value_Title3_riskR = riskOutcomes[2];
			result.Value_Title4_riskR = riskOutcomes[3];
			result.Value_Flag1_riskR = riskFlags[0];
			result.Value_Flag2_riskR = riskFlags[1];
			result.Value_Flag3_riskR = riskFlags[2];
			result.Value_Flag4_riskR = riskFlags[3];
			result.FinalRisk = TextObj("FinalRisk", 2.0f, -0.4f, -0.1f, "", summary).GetComponent<TextMesh>();
			// The totals line spans the middle under both halves.
			result.FinalAccounts = TextObj("FinalAccounts", 0, -1.3f, -0.1f, "", summary).GetComponent<TextMesh>();
			result.FBIcon = SpriteObj("FBIcon", 3.4f, -2.3f, -0.1f, 48, 48, summary);
			// The finish button is a child of the summary. The board keeps both its object and its
			// renderer, together with the two sprites that renderer can show.
			GameObject finish = SpriteObj("FinishRoundScript", 0, -2.3f, -0.5f, 200, 80, summary);
			finish.AddComponent<FinishRoundScript>();
			game.FinishRoundButton = finish;
			game.FinishRoundRenderer = finish.GetComponent<SpriteRenderer>();
			game.NextRoundButtonSprite = new Sprite("NextRoundButton", 200, 80);
			game.MainMenuButtonSprite = new Sprite("MainMenuButton", 200, 80);
			// The tweet and share buttons flank the finish button at x -2.4 and 2.4.
			GameObject tweet = SpriteObj("Tweet", -2.4f, -2.3f, -0.5f, 80, 80, summary);
			tweet.AddComponent<Tweet>();
			game.tweetButton = tweet;
			GameObject share = SpriteObj("FbShareButtonScript", 2.4f, -2.3f, -0.5f, 80, 80, summary);
			share.AddComponent<FbShareButtonScript>();
			game.FbShareButton = share;
			summary.SetActive(false);
			game.FinalSummary = summary;
		}

		/// A seat: the avatar (its renderer measured by the scripts), its circle, strip and glow, its texts, 13 tray
		/// icons (placed on an arc by the script), three chip places on the table side, and where it goes for set and slide.
		static TableSeat TableSeatParts(string name, float x, float y, int tableSide, float alignX)
		{
			// Every part except Align is a child of the avatar and moves with it.
			var s = new TableSeat();
			s.Seat = SpriteObj(name, x, y, 0, 128, 128);
			// Circle, strip and glow sit at local z 0.2, 0.1 and 0.3, so the glow is furthest back
			// and the avatar in front.
			s.BackCircle = SpriteObj("BackCircle", 0, 0, 0.2f, 150, 150, s.Seat).GetComponent<SpriteRenderer>();
			s.VaultStrip = SpriteObj("VaultStrip", 0, -0.85f, 0.1f, 160, 32, s.Seat).GetComponent<SpriteRenderer>();
			s.Glow = SpriteObj("glow", 0, 0, 0.3f, 170, 170, s.Seat);
			s.Glow.AddComponent<AnimateGlow>();
			s.Name = TextObj("playername", 0, 0.1f, -0.1f, "", s.Seat).GetComponent<TextMesh>();
			s.Vault = TextObj("VaultText", 0, -0.85f, -0.1f, "", s.Seat).GetComponent<TextMesh>();
			// tableSide decides the side: seat 1 (tableSide 1) puts its risk text at local x 0.95,
			// while seat 3 (tableSide -1) puts it at -0.95.
			s.Risk = TextObj("PlayerRiskAmountText", 0.95f * tableSide, -0.35f, -0.1f, "", s.Seat).GetComponent<TextMesh>();
			s.Bet = TextObj("BetAmountText", 0.95f * tableSide, -0.6f, -0.1f, "", s.Seat).GetComponent<TextMesh>();
			s.Points = TextObj("playerPointText", 0, -0.2f, -0.1f, "", s.Seat).GetComponent<TextMesh>();
			s.Timer = TextObj("PlayerTurnTimer", 0, 1.15f, -0.1f, "", s.Seat).GetComponent<TextMesh>();
			// The flashes sit at z -0.2, in front of the texts they flash over.
			s.RiskFlash = TextObj("RiskAmountFlash", 0.95f * tableSide, -0.35f, -0.2f, "", s.Seat).GetComponent<TextMesh>();
			s.BetFlash = TextObj("BetAmountFlash", 0.95f * tableSide, -0.6f, -0.2f, "", s.Seat).GetComponent<TextMesh>();
			s.Dim = new Sprite("StoneIconDim", 32, 64);
			s.Bright = new Sprite("StoneIconBright", 32, 64);
			// All icons start at the avatar's centre, slightly in front (z -0.05), named
			// StoneIcon1 to StoneIcon13.
			s.Icons = new SpriteRenderer[13];
			for (int i = 0; i < 13; i++)
				s.Icons[i] = SpriteObj("StoneIcon" + (i + 1), 0, 0, -0.05f, 32, 64, s.Seat).GetComponent<SpriteRenderer>();
			s.ChipPlaces = new Transform[3];
			for (int i = 0; i < 3; i++)
				s.ChipPlaces[i] = Obj("chipStakePlace" + (i + 1), 1.1f * tableSide, 0.45f - 0.45f * i, -8, s.Seat).transform;
			// The align target is made without a parent, so alignX and 2.6 are board positions,
			// not offsets from the seat.
			s.Align = Obj(name + "-align", alignX, 2.6f).transform;
			return s;
		}

		/// A bot on a seat, with its tool tip (a sprite the script fades).
		static BotScript TableBot(TableSeat s, int index, playnowscript game, RiskButtonScript risk, QuarryScript quarry1, QuarryScript quarry2)
		{
			// The bot script goes on the seat object itself, like player 1's script, and gets the
			// same seat parts.
			var bot = s.Seat.AddComponent<BotScript>();
			bot.PlayerIndex = index;
			bot.gamescript = game;
			bot.riskButtonScript = risk;
			bot.quarry1Script = quarry1;
			bot.quarry2Script = quarry2;
			bot.BackCircle = s.BackCircle;
			bot.VaultStrip = s.VaultStrip;
			bot.playername = s.Name;
			bot.VaultText = s.Vault;
			bot.PlayerRiskAmountText = s.Risk;
			bot.BetAmountText = s.Bet;
			bot.playerPointText = s.Points;
			bot.PlayerTurnTimer = s.Timer;
			bot.RiskAmountFlash = s.RiskFlash;
			bot.BetAmountFlash = s.BetFlash;
			bot.glow = s.Glow;
			bot.StoneIcon = s.Icons;
			bot.Dim = s.Dim;
			bot.Bright = s.Bright;
			bot.chipStakeTransform = s.ChipPlaces;
			bot.AlignTarget = s.Align;
			// The tool tip is a child above the avatar, slightly in front of the seat's texts.
			bot.PlayerToolTip = SpriteObj("PlayerToolTip", 0, 0.95f, -0.3f, 160, 48, s.Seat);
			// The tip's text is a child of the tool tip and is made once here.
			TextObj("ToolTipText", 0, 0, -0.1f, "Bet accepted.", bot.PlayerToolTip);
			return bot;
		}

		/// A quarry with its four slots in a row.
		static QuarryScript TableQuarry(string name, float x, playnowscript game)
		{
			// Both quarries share y 3.4 and z 1. Only their x differs.
			GameObject quarry = Obj(name, x, 3.4f, 1);
			var script = quarry.AddComponent<QuarryScript>();
			script.gamescript = game;
			script.dominoPlace = new Transform[4];
			for (int i = 0; i < 4; i++)
			{
				// Slots sit at local x -0.6, -0.2, 0.2 and 0.6, at half scale and faint (alpha
				// 0.3).
				GameObject place = SpriteObj(name + "-place" + (i + 1), -0.6f + 0.4f * i, 0, 0, 64, 128, quarry);
				place.transform.localScale = new Vector3(0.5f, 0.5f, 1);
				place.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.3f);
				script.dominoPlace[i] = place.transform;
			}
			return script;
		}

		/// A help hand under the button it points at, off, with its script: time 1 and, where the script has one, the help popup.
		static GameObject TableHand<T>(string name, GameObject button, PopUpOpenAnimationScript popup) where T : HandAnimationScript
		{
			// The hand sits 0.6 above the centre of its button and slightly in front of it.
			GameObject hand = SpriteObj(name, 0, 0.6f, -1, 48, 48, button);
			// It is deactivated before the script is added, so the script does not wake until help
			// turns the hand on, which is after time and msg_popup are set.
			hand.SetActive(false);
			T help = hand.AddComponent<T>();
			// Type.GetField without binding flags finds public fields only. T must declare a
			// public field named time that can take a float, or GetField returns null and SetValue
			// fails.
			typeof(T).GetField("time").SetValue(help, 1f);
			// msg_popup is optional. When T has no public field of that name, GetField returns
			// null and the popup is not set.
			FieldInfo popupField = typeof(T).GetField("msg_popup");
			if (popupField != null)
				popupField.SetValue(help, popup);
			return hand;
		}

		/// One player's row of the score card: five round scores.
		static List<TextMesh> TableRoundScores(GameObject card, int player)
		{
			// One text per round, starting at "0". Player 1's row sits at y 0.5 and player 4's at
			// y -1.0.
			var row = new List<TextMesh>();
			// Rounds 1 to 5 sit at x -1.5, -0.7, 0.1, 0.9 and 1.7. Round 3 for player 2, for
			// example, is "round3-player2" at (0.1, 0).
			for (int round = 0; round < 5; round++)
				row.Add(TextObj("round" + (round + 1) + "-player" + player, -1.5f + 0.8f * round, 1.0f - 0.5f * player, -0.1f, "0", card).GetComponent<TextMesh>());
			return row;
		}
	}
}
