/*
 * Builds two scenes by creating objects and wiring script fields by hand. The lobby scene holds
 * the camera, helpers, background with GameSelectionScript, message bar, host tips, level board,
 * popups, lounge and social buttons, player panel, vault, bonus chest with its eight-segment
 * wheel, and reward delivery templates. A single PopupOpener is handed to most buttons and popups.
 * Its Popups list is set last, and then each listed popup is deactivated, so all wiring happens
 * while they are still active. Loading makes only a camera, a background and a loading label.
 * LobbyLabel is shorthand that returns the TextMesh of a text object.
 */
using UnityEngine;

namespace GameHost
{
	public static partial class Scenes
	{
		// ---------- the lobby ----------

		/// The lobby: the background with GameSelectionScript (found by the name "background"), the
		/// title and the host with its tips, the three lounges, the player panel, the vault, the bonus
		/// chest, the social buttons, and the popups (all hidden at first, each with its content as
		/// children) that PopupOpener keeps one at a time.
		static void GameSelection()
		{
			// The bonus popup comes forward to z -25, so the camera stands further back than that.
			GameObject cam = MainCamera();
			// x and y stay at 0 so the background at the origin is centred in view.
			cam.transform.position = new Vector3(0, 0, -30);

			// This scene's own helpers (the login scene's are not kept).
			Obj("MenuSoundScript", 0, 0).AddComponent<MenuSoundScript>();
			GameObject tracker = Obj("AnalyticTracker", 0, 0);
			// The tracker's analytic field points at a component on the same object.
			tracker.AddComponent<AnalyticTracker>().analytic = tracker.AddComponent<GoogleAnalyticsV3>();
			// Its Update marks the local progress synced once a cloud call of this scene succeeds.
			Once<ParseCloudScript>();

			// At z 10 the background lies farthest from the camera of all this scene's objects.
			GameObject background = SpriteObj("background", 0, 0, 10, 1024, 768);
			var lobby = background.AddComponent<GameSelectionScript>();
			// The script's background field refers to the very object it sits on.
			lobby.background = background;
			// This sprite belongs to no object. It is only held for the script to use.
			lobby.GuestAvatar = new Sprite("GuestAvatar", 128, 128);
			// At z −20 the curtain is nearer the camera than every popup (−5), the purchase notice
			// (−8) and the delivery templates (−6).
			lobby.curtain = SpriteObj("curtain", 0, 0, -20, 256, 256);
			lobby.gameTitle = SpriteObj("gameTitle", 0, 4, 1, 400, 120);
			// This one PopupOpener is given to the buttons and popups below. Its Popups list is
			// filled only at the end.
			var popupManager = Obj("PopupManager", 0, 0).AddComponent<PopupOpener>();
			lobby.popupManager = popupManager;

			// The message bar that GameSelectionScript parks above the top edge.
			GameObject bar = SpriteObj("MessageBar", 0, 6, -1, 800, 60);
			var messageBar = bar.AddComponent<PopUpScript>();
			messageBar.background = background;
			// The bar's text is its child, so it moves with the bar.
			messageBar.popupmsgText = LobbyLabel("MessageBarText", 0, 0, -0.1f, "", bar);
			messageBar.fontSize = 24;
			messageBar.scaleFactor = 1;
			lobby.popupScript = messageBar;

			// The host in the top left corner, with its tip bubble and the red light that blinks with it.
			GameObject host = SpriteObj("Host", -5, 3.5f, 1, 160, 240);
			lobby.Host = host;
			GameObject bubble = SpriteObj("TipPopup", -2.5f, 2.6f, 0, 300, 80);
			var tips = bubble.AddComponent<PopUpOpenAnimationScript>();
			tips.msg_popup_text = TextObj("TipText", 0, 0, -0.1f, "", bubble);
			tips.time = 0.5f;
			// The red light is a top-level object, not a child of the bubble, so hiding or moving
			// the bubble leaves it in place.
			tips.lightScript = SpriteObj("RedLight", -4.2f, 2.2f, 0, 30, 30).AddComponent<RedLightScript>();
			tips.popupSprites = new Sprite[7];
			for (int i = 0; i < 7; i++)
				tips.popupSprites[i] = new Sprite("tipBubble" + (i + 1), 300, 80 + 30 * i);
			host.AddComponent<LobbyHost>().popup = tips;

			// The level board waits off the left edge and slides in on a level-up.
			GameObject board = SpriteObj("LevelCompleteLabel", -10, 2.6f, -1, 400, 80);
			TextObj("LevelCompleteText", 0, 0, -0.1f, "Level Complete!", board);
			var levelBoard = board.AddComponent<LevelCompleteLabel>();
			// The start marker stands where the board begins (x −10) and the target at x 0. Both
			// are separate, invisible reference points.
			levelBoard.originalTransform = Obj("LevelBoardStart", -10, 2.6f).transform;
			levelBoard.targetTransform = Obj("LevelBoardTarget", 0, 2.6f).transform;
			lobby.levelCompleteScript = levelBoard;
			// This shares the start marker's Transform with the board script, rather than holding
			// its own.
			lobby.initialLevelBoardPosition = levelBoard.originalTransform;

			// ----- the popups, hidden until opened -----
			var roomFilter = SpriteObj("RoomFilterPopup", 0, 0, -5, 900, 520).AddComponent<RoomFilterPopup>();
			GameObject roomFilterPopup = roomFilter.gameObject;
			lobby.RoomFilterPopup = roomFilterPopup;
			// The pay-in label lives inside the room filter popup but is updated through the lobby
			// script.
			lobby.PayInAmount = LobbyLabel("PayInAmount", 0, 1.3f, -0.1f, "$0", roomFilterPopup);
			SpriteObj("PlayNowStart", 0, -1.6f, -0.1f, 240, 80, roomFilterPopup).AddComponent<PlayNowStartScript>().gameSelectionScript = lobby;
			SpriteObj("RoomFilterClose", 4, 2.2f, -0.1f, 70, 70, roomFilterPopup).AddComponent<PlayNowroomfilterScriptClose>().RoomFilterPopup = roomFilterPopup;

			var settings = SpriteObj("SettingPopup", 0, 0, -5, 600, 400).AddComponent<SettingPopup>();
			GameObject settingPopup = settings.gameObject;
			// The three switches each get their own on and off sprite pair, with the same layout
			// and size.
			var sound = SpriteObj("SoundSwitch", -1.5f, 0, -0.1f, 100, 100, settingPopup).AddComponent<SoundSwitch>();
			sound.OnSprite = new Sprite("SoundOn", 100, 100);
			sound.OffSprite = new Sprite("SoundOff", 100, 100);
			var music = SpriteObj("MusicSwitch", 0, 0, -0.1f, 100, 100, settingPopup).AddComponent<MusicSwitch>();
			music.OnSprite = new Sprite("MusicOn", 100, 100);
			music.OffSprite = new Sprite("MusicOff", 100, 100);
			var vibrate = SpriteObj("VibrateSwitch", 1.5f, 0, -0.1f, 100, 100, settingPopup).AddComponent<VibrateSwitch>();
			vibrate.OnSprite = new Sprite("VibrateOn", 100, 100);
			vibrate.OffSprite = new Sprite("VibrateOff", 100, 100);
			SpriteObj("SettingClose", 2.6f, 1.6f, -0.1f, 70, 70, settingPopup).AddComponent<SettingScriptClose>().SettingPopup = settingPopup;

			var profile = SpriteObj("ProfilePopup", 0, 0, -5, 1000, 640).AddComponent<ProfilePopup>();
			GameObject profilePopup = profile.gameObject;
			GameObject picturePopup = SpriteObj("profilePicturePopup", -3.5f, 1.6f, -0.1f, 128, 128, profilePopup);
			// The picture uses the SpriteRenderer that SpriteObj gives the object. The lobby keeps
			// the same object as its profilePicturePopup.
			profile.ProfilePic = picturePopup.GetComponent<SpriteRenderer>();
			lobby.profilePicturePopup = picturePopup;
			profile.FullName = LobbyLabel("FullName", -0.5f, 2.5f, -0.1f, "", profilePopup);
			// The popup and the lobby share one TextMesh for the full name.
			lobby.usernameTextMeshPopup = profile.FullName;
			profile.Level = LobbyLabel("ProfileLevel", -3.5f, 0.2f, -0.1f, "", profilePopup);
			profile.VaultMoney = LobbyLabel("VaultMoney", 1.5f, 1.8f, -0.1f, "", profilePopup);
			profile.Gold = LobbyLabel("Gold", 1.5f, 1.2f, -0.1f, "", profilePopup);
			profile.SilverCard = LobbyLabel("SilverCard", 1.5f, 0.6f, -0.1f, "", profilePopup);
			profile.Progress = LobbyLabel("Progress", 3, 0.6f, -0.1f, "", profilePopup);
			// The profile's three tabs: each button shows its own panel and hides the other two.
			GameObject statistics = SpriteObj("StatisticsPanel", 0, -1, -0.05f, 900, 250, profilePopup);
			GameObject achievements = SpriteObj("AchievementsPanel", 0, -1, -0.05f, 900, 250, profilePopup);
			GameObject trophies = SpriteObj("TrophiesPanel", 0, -1, -0.05f, 900, 250, profilePopup);
			achievements.SetActive(false);
			trophies.SetActive(false);
			profile.GamesWon = LobbyLabel("GamesWon", -0.5f, 0.6f, -0.1f, "", statistics);
			profile.GamesPlayed = LobbyLabel("GamesPlayed", -0.5f, 0.1f, -0.1f, "", statistics);
			profile.LargestGamePoint = LobbyLabel("LargestGamePoint", -0.5f, -0.4f, -0.1f, "", statistics);
			profile.LargestRisk = LobbyLabel("LargestRisk", -0.5f, -0.9f, -0.1f, "", statistics);
			profile.Ratio = LobbyLabel("Ratio", 2, 0.6f, -0.1f, "", statistics);
			foreach (MonoBehaviour tab in new MonoBehaviour[] {
				SpriteObj("StatisticsButton", -3.5f, -2.8f, -0.1f, 160, 50, profilePopup).AddComponent<StatisticsScriptButton>(),
				SpriteObj("AchievementsButton", -1.5f, -2.8f, -0.1f, 160, 50, profilePopup).AddComponent<AchievementsScriptButton>(),
				SpriteObj("TrophiesButton", 0.5f, -2.8f, -0.1f, 160, 50, profilePopup).AddComponent<TrophiesScriptButton>() })
			{
				// The fields are set by name through reflection, so each of the three button types
				// must declare public fields with exactly these names, or GetField returns null
				// and SetValue fails.
				tab.GetType().GetField("Statistic_bg").SetValue(tab, statistics);
				tab.GetType().GetField("Achievement_bg").SetValue(tab, achievements);
				tab.GetType().GetField("Trophies_bg").SetValue(tab, trophies);
			}
			GameObject fbLogout = SpriteObj("FBLogout", 3, -2.8f, -0.1f, 180, 60, profilePopup);
			fbLogout.AddComponent<FBLogout>();
			profile.FbLogoutButton = fbLogout;
			SpriteObj("ProfileClose", 4.6f, 2.8f, -0.1f, 70, 70, profilePopup).AddComponent<ProfileScriptClose>().ProfilePopup = profilePopup;

			// The chip shop: the vault popup turns its scroll (an IMGUI window) on when it opens.
			var vault = SpriteObj("TheVaultPopup", 0, 0, -5, 900, 600).AddComponent<TheVaultPopupScript>();
			GameObject vaultPopup = vault.gameObject;
			SpriteObj("TheVaultClose", 4.1f, 2.6f, -0.1f, 70, 70, vaultPopup).AddComponent<TheVaultScriptClose>().TheVaultPopup = vaultPopup;
			// The shop is a child of the vault popup and starts inactive. vault.Scroll is the
			// handle the popup uses to switch it on.
			var shop = Obj("BuyChipsScroll", 0, 0, -0.1f, vaultPopup).AddComponent<BuyChipsScroll>();
			shop.popupManager = popupManager;
			shop.TheVaultPopup = vaultPopup;
			shop.gameObject.SetActive(false);
			vault.Scroll = shop.gameObject;
			// Outside the vault popup, as a purchase hides the popup and then shows the notice.
			GameObject notice = TextObj("ChipBuyNotification", 0, 3.2f, -8, "");
			var purchase = notice.AddComponent<PurchaseNotificationScript>();
			// Notification is the notice's own TextMesh, and the notice starts hidden.
			purchase.Notification = notice.GetComponent<TextMesh>();
			shop.ChipBuyNotification = purchase;
			notice.SetActive(false);

			var fbPopup = SpriteObj("FacebookLoginPopup", 0, 0, -5, 700, 400).AddComponent<FacebookLoginPopup>();
			GameObject facebookPopup = fbPopup.gameObject;
			// The same login script also sits on the lobby's own login button further down.
			SpriteObj("FBPopupLogin", -1.3f, -1, -0.1f, 220, 70, facebookPopup).AddComponent<GameSelectionFBLogin>();
			SpriteObj("FBPopupClose", 1.3f, -1, -0.1f, 220, 70, facebookPopup).AddComponent<CloseGameSelectionFBPopup>().facebookGameselectionPopup = facebookPopup;

			var postScore = SpriteObj("PostScorePopup", 0, 0, -5, 700, 400).AddComponent<PostScorePopup>();
			SpriteObj("ConfirmPublishPermission", 0, -1, -0.1f, 220, 70, postScore.gameObject).AddComponent<ConfirmPublishPermission>();
			lobby.SocialLeaderboardPopup = postScore.gameObject;

			var driver = SpriteObj("DriverNoticePopup", 0, 0, -5, 700, 400).AddComponent<DriverNoticePopup>();
			GameObject driverConfirm = SpriteObj("DriverPopupConfirm", 0, -1, -0.1f, 100, 35, driver.gameObject);
			// Scaling by 2 in x and y makes the 100 by 35 button show as 200 by 70.
			driverConfirm.transform.localScale = new Vector3(2, 2, 1);
			driverConfirm.AddComponent<DriverPopupConfirm>();
			lobby.driverPopup = driver;

			// The friends' leaderboard (an IMGUI window) and the score block its rows are cloned from.
			var leaderboard = Obj("LeaderBoardPopup", 0, 0, -5).AddComponent<GUITouchScroll>();
			leaderboard.gameSelection = lobby;
			leaderboard.gameObject.SetActive(false);
			GameObject scoreBlock = Obj("FriendScoreBlock", 0, 0, 0);
			// The tag is the name by which the block is looked up elsewhere, so it must match
			// exactly.
			scoreBlock.tag = "FriensScoreBlock";
			scoreBlock.AddComponent<FriendsScorePackage>();

			// ----- the lobby's buttons -----
			var playNow = SpriteObj("PlayNow", -3.3f, 0.5f, 0, 240, 280).AddComponent<PlayNowroomfilterScript>();
			playNow.RoomFilterPopup = roomFilterPopup;
			playNow.PopupManager = popupManager;
			lobby.PlayNow = playNow.gameObject;
			// The lounges stand at x −3.3, 0 and 3.3. Each lock is a child drawn over its lounge.
			var hollywood = SpriteObj("HollywoodLounge", 0, 0.5f, 0, 240, 280).AddComponent<PasaTournamentButton>();
			hollywood.RoomFilterPopup = roomFilterPopup;
			hollywood.PopupManager = popupManager;
			hollywood.LoungeLock = SpriteObj("HollywoodLock", 0, 0, -0.1f, 80, 100, hollywood.gameObject);
			lobby.HollywoodLock = hollywood.LoungeLock;
			lobby.PasaTournament = hollywood.gameObject;
			var bollywood = SpriteObj("BollywoodLounge", 3.3f, 0.5f, 0, 240, 280).AddComponent<BollywoodButton>();
			// Unlike the other lounge, this one is given the RoomFilterPopup component rather than
			// its GameObject.
			bollywood.RoomFilter = roomFilter;
			bollywood.PopupManager = popupManager;
			bollywood.LoungeLock = SpriteObj("BollywoodLock", 0, 0, -0.1f, 80, 100, bollywood.gameObject);
			lobby.BollywoodLock = bollywood.LoungeLock;

			GameObject lobbyFbLogin = SpriteObj("LobbyFBLogin", 0, -2.3f, 0, 260, 60);
			lobbyFbLogin.AddComponent<GameSelectionFBLogin>();
			lobby.LobbyFbLoginButton = lobbyFbLogin;

			// The player panel: picture, name, level and the silver progress bar (found by its tag).
			var profileButton = SpriteObj("ProfileButton", -4.3f, -3.9f, 0, 360, 150).AddComponent<ProfileScript>();
			GameObject panel = profileButton.gameObject;
			profileButton.popupManager = popupManager;
			profileButton.Profile = profile;
			lobby.profilePicture = SpriteObj("profilePicture", -1.2f, 0, -0.1f, 100, 100, panel);
			lobby.usernameTextMesh = LobbyLabel("PlayerName", 0.5f, 0.45f, -0.1f, "", panel);
			lobby.LevelProgress = LobbyLabel("LevelText", 0.5f, 0.1f, -0.1f, "", panel);
			GameObject progressBar = SpriteObj("LevelProgressBar", 0.5f, -0.45f, -0.1f, 150, 15, panel);
			progressBar.tag = "ProgressBar";
			var progress = progressBar.AddComponent<LevelProgress>();
			progress.CurrentLevelText = LobbyLabel("CurrentLevelText", -0.6f, -0.25f, -0.1f, "", panel);
			progress.CompletedText = LobbyLabel("SilverCardsText", 0.6f, -0.25f, -0.1f, "", panel);
			progress.NextLevelText = LobbyLabel("NextLevelText", 1.4f, -0.45f, -0.1f, "", panel);

			var vaultButton = SpriteObj("TheVault", 0, -3.9f, 0, 300, 110).AddComponent<TheVaultScript>();
			vaultButton.TheVaultPopup = vaultPopup;
			vaultButton.popupManager = popupManager;
			// The vault's amount is the text on the vault button itself.
			lobby.TheVault = LobbyLabel("VaultText", 0, 0, -0.1f, "", vaultButton.gameObject);

			// Positioned by GameSelectionScript.Start from the background's right edge.
			var invite = SpriteObj("InviteFriends", 5.2f, 4.3f, 0, 100, 100).AddComponent<InviteFBFriends>();
			invite.fbPopup = fbPopup;
			invite.popupManager = popupManager;
			lobby.InviteFriends = invite.transform;
			var share = SpriteObj("ShareButton", 3.7f, 4.3f, 0, 100, 100).AddComponent<ShareOnFacebookGeneral>();
			share.fbPopup = fbPopup;
			share.popupManager = popupManager;
			lobby.ShareButton = share.transform;
			var leaderboardButton = SpriteObj("LeaderboardButton", 2.2f, 4.3f, 0, 100, 100).AddComponent<LeaderboardButton>();
			// The leaderboard button is given both the hidden leaderboard and the template block
			// its rows are cloned from.
			leaderboardButton.LeaderBoardPopup = leaderboard.gameObject;
			leaderboardButton.gameSelection = lobby;
			leaderboardButton.FriendPackageBlock = scoreBlock;
			leaderboardButton.fbPopup = fbPopup;
			leaderboardButton.popupManager = popupManager;
			lobby.LeaderboardButton = leaderboardButton.transform;
			var settingButton = SpriteObj("SettingButton", 5.2f, -4.3f, 0, 100, 100).AddComponent<GameSelectionSettingPopup>();
			settingButton.SettingPopup = settingPopup;
			settingButton.popupManager = popupManager;
			lobby.SettingButton = settingButton.transform;

			// ----- the bonus chest and its wheel popup -----
			var chest = SpriteObj("Chest", 2.6f, -3.9f, 0, 120, 100).AddComponent<ChestShake>();
			// A single sprite serves as the chest's closed sprite and as its renderer's current
			// sprite, so the chest starts closed.
			chest.chestClosed = chest.GetComponent<SpriteRenderer>().sprite = new Sprite("chestClosed", 120, 100);
			chest.chestOpen = new Sprite("chestOpen", 120, 100);
			chest.popupManager = popupManager;
			var bonus = SpriteObj("BonusPopup", 0, 0, -5, 800, 640).AddComponent<BonusPopupScript>();
			GameObject bonusPopup = bonus.gameObject;
			// The chestPoint is an empty child at the chest's origin, giving the popup the chest's
			// position as a Transform.
			bonus.chest = Obj("chestPoint", 0, 0, 0, chest.gameObject).transform;
			bonus.popupManager = popupManager;
			chest.bonusPopup = bonus;
			var bonusClose = SpriteObj("BonusPopupClose", 3.5f, 2.8f, -0.2f, 70, 70, bonusPopup).AddComponent<BonusPopupCloseButton>();
			bonusClose.BonusPopup = bonusPopup;
			bonusClose.PopupManager = popupManager;

			// The wheel shows after the opening animation; the segment under the arrow pays.
			GameObject pivot = Obj("Pivot", 0, 0.3f, -0.1f, bonusPopup);
			// Everything on the wheel hangs under this pivot, which is turned off at the end of
			// this section. The wheel stays hidden until the opening animation turns it on.
			bonus.Pivot = pivot;
			var wheel = SpriteObj("WheelOfFortune", 0, 0, -0.1f, 400, 400, pivot).AddComponent<WheelOfFortune>();
			wheel.CloseButton = bonusClose.gameObject;
			// The arrow is a child of the pivot, not the wheel, so it stays still while the wheel
			// and its segments turn.
			wheel.ArrowRenderer = SpriteObj("Arrow", 0, 1.85f, -0.3f, 20, 30, pivot).GetComponent<SpriteRenderer>();
			bonus.wheelOfFortune = wheel;
			TextMesh rewards = LobbyLabel("RewardsText", 3, 1, -0.2f, "", pivot);
			var highlight = SpriteObj("PrizeHighlight", 0, 0, -0.5f, 200, 200, pivot).AddComponent<PrizeHighlight>();
			highlight.localSpriteRenderer = highlight.GetComponent<SpriteRenderer>();
			highlight.PrizeText = LobbyLabel("PrizeText", 0, -0.6f, -0.1f, "", highlight.gameObject);
			// The highlight starts hidden, and its prize text is a child so it shows and hides
			// with it.
			highlight.gameObject.SetActive(false);

			// A segment at angle a (counterclockwise from the top) is under the arrow when the wheel
			// stops at -a: the spin's silver angles 45, 135, 225 land on the segments at 315, 225, 135.
			// The arrow reaches into the top segment, not only touching its edge.
			var segments = new GameObject[8];
			string[] names = { "ChipPrize1", "ChipPrize2", "RespinPrize", "SilverPrize1", "ChipPrize3", "SilverPrize2", "ChipPrize4", "SilverPrize3" };
			var prizes = new PrizeScript[8];
			for (int i = 0; i < 8; i++)
			{
				float a = i * 45 * Mathf.Deg2Rad;
				// Radius 1.45, counterclockwise from the top: i 0 lands at (0, 1.45), i 1 at about
				// (−1.03, 1.03) and i 2 at (−1.45, 0). As children of the wheel, the segments turn
				// with it.
				segments[i] = SpriteObj(names[i], -1.45f * Mathf.Sin(a), 1.45f * Mathf.Cos(a), -0.1f, 70, 70, wheel.gameObject);
				prizes[i] = segments[i].AddComponent<PrizeScript>();
				prizes[i].RewardsSection = rewards;
				prizes[i].ThePrizeHighlight = highlight;
				prizes[i].LevelCompleteScript = levelBoard;
			}
			wheel.gameObjectMap = segments;
			// Cash at indices 0, 1, 4 and 6, silver at 3, 5 and 7, and a respin at 2: the prize
			// kinds alternate around the wheel.
			prizes[0].IsCash = prizes[1].IsCash = prizes[4].IsCash = prizes[6].IsCash = true;
			prizes[3].IsSilver = prizes[5].IsSilver = prizes[7].IsSilver = true;
			prizes[2].Respin = true;
			bonus.chipPrize1 = prizes[0];
			bonus.chipPrize2 = prizes[1];
			bonus.chipPrize3 = prizes[4];
			bonus.chipPrize4 = prizes[6];
			bonus.silverPrize1 = prizes[3];
			bonus.silverPrize2 = prizes[5];
			bonus.silverPrize3 = prizes[7];
			// Each prize label is a child of its own segment, at its centre, so it turns with the
			// wheel.
			bonus.CashPrize1Text = LobbyLabel("CashPrize1Text", 0, 0, -0.1f, "", segments[0]);
			bonus.CashPrize2Text = LobbyLabel("CashPrize2Text", 0, 0, -0.1f, "", segments[1]);
			bonus.CashPrize3Text = LobbyLabel("CashPrize3Text", 0, 0, -0.1f, "", segments[4]);
			bonus.CashPrize4Text = LobbyLabel("CashPrize4Text", 0, 0, -0.1f, "", segments[6]);
			bonus.SilverPrize1Text = LobbyLabel("SilverPrize1Text", 0, 0, -0.1f, "", segments[3]);
			bonus.SilverPrize2Text = LobbyLabel("SilverPrize2Text", 0, 0, -0.1f, "", segments[5]);
			bonus.SilverPrize3Text = LobbyLabel("SilverPrize3Text", 0, 0, -0.1f, "", segments[7]);
			LobbyLabel("RespinText", 0, 0, -0.1f, "Spin again", segments[2]);

			var spin = SpriteObj("SpinButton", 0, -2.4f, -0.2f, 200, 60, pivot).AddComponent<SpinButton>();
			spin.wheel = wheel;
			spin.ButtonText = LobbyLabel("SpinButtonText", 0, 0, -0.1f, "SPIN", spin.gameObject);
			spin.Commodity = SpriteObj("SpinCommodity", -0.7f, 0, -0.1f, 30, 30, spin.gameObject);
			spin.GoldSprite = new Sprite("GoldSprite", 30, 30);
			spin.Rewards = rewards;
			// The wheel and the chest share this one spin button.
			wheel.SpinButton = spin;
			chest.spinButton = spin;
			pivot.SetActive(false);

			// The delivery templates that rewards are cloned from (kept out of sight above the screen).
			GameObject gold = Obj("GoldDeliveryLobby", 0, 6, -6);
			gold.tag = "GoldDelivery";
			var goldDelivery = gold.AddComponent<GoldDeliveryLobby>();
			// Gold deliveries head for the player panel.
			goldDelivery.TargetDestination = panel;
			goldDelivery.goldDeliveryText = LobbyLabel("goldDeliveryText", 0, 0, -0.1f, "", gold);
			GameObject silver = Obj("SilverDelivery", 0, 6, -6);
			silver.tag = "SilverDelivery";
			silver.AddComponent<SilverDelivery>().SilverDeliveryText = LobbyLabel("SilverDeliveryText", 0, 0, -0.1f, "", silver);

			// Eight popups, the ones PopupOpener switches between. They are all deactivated here,
			// after all the wiring above has reached their children.
			popupManager.Popups = new PopupUtil[] { roomFilter, settings, profile, vault, fbPopup, postScore, bonus, driver };
			foreach (PopupUtil popup in popupManager.Popups)
				popup.gameObject.SetActive(false);
		}

		/// The loading screen between the lobby and a table.
		static void Loading()
		{
			MainCamera();
			SpriteObj("LoadingBackground", 0, 0, 10, 1024, 768);
			// The loading label is a top-level object referenced by LoadingScript, not a child of
			// it.
			Obj("Loading", 0, 0).AddComponent<LoadingScript>().LoadingText = LobbyLabel("LoadingText", 0, 0, 0, "Loading...");
		}

		static TextMesh LobbyLabel(string name, float x, float y, float z, string text, GameObject parent = null)
		{
			// With parent null, the label is made as a top-level object.
			return TextObj(name, x, y, z, text, parent).GetComponent<TextMesh>();
		}
	}
}
