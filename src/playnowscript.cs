/*
 * Runs one round of a four-seat domino game with betting, from the opening risk phase through
 * dealing, turn play and scoring to the payout. Update drives a state machine in
 * Parameters.currentGameState (INITIAL_RISKING, DRAWING_DOMINO, GAMEPLAY, GAMEOVER).
 * preparePlayerForTurn is where the active seat, turn timer and held tile are reset. Seat 0 is the
 * human, read from mouse input; seats 1 to 3 are bots that act when a gap timer sets
 * Parameters.allowBotToPlayTurn. After set and slide, calculateTheWinner feeds DistributeShadowBet
 * and showTheWinner, which move stake and bet amounts between vaults, with state shared through
 * statics on Parameters, WinnerPopupScript and FinalResultPopup.
 */
using UnityEngine;
using Facebook.MiniJSON;
using System.Collections;
using System.Collections.Generic;

public class playnowscript : MonoBehaviour {
	public GameObject FinalSummary;
	public GameObject Tresury;
	public SpriteRenderer[] TrayRenderer;
	public SpriteRenderer LogoRenderer;
	public Sprite normalLogo;
	public Sprite hollyLogo;
	public Sprite bollyLogo;
	/// <summary>
	/// Counts player 1's wins in a row: showTheWinner adds one when seat 0 wins and sets it back to
	/// 0 when seat 0 does not win.
	/// </summary>
	public static int NumberOfVictories = 0;
	public SilverScript SilverScript;
	public GoldScript GoldScript;
	public TextMesh GoldNumbers;
	public TextMesh SilverNumbers;
	public ParseCloudScript cloud;
	public Transform SettingButton;
	public Transform ScorecardButton;
	public GameObject HomeButton;

	/// <summary>
	/// Ranked placement hints rebuilt by calculateScoreMoves; Start assigns a fresh empty list, so
	/// it exists before any scoring call.
	/// </summary>
	public List<FutureDomino> futureDominoList;

	public GameObject tweetButton;
	public GameObject FbShareButton;
	public TextMesh PaneltyText;

	public GameObject FinishRoundButton;
	public SpriteRenderer FinishRoundRenderer;
	public Sprite NextRoundButtonSprite;
	public Sprite MainMenuButtonSprite;

	public TextMesh WinnerText;
	public GameObject samplePotChipDistribution;
	public GameObject setAndSlideSeedObject;
	public TextMesh potValueText;
	public TextMesh LastScoreCountText;
	public CheckBoxScript player2CheckBox;
	public CheckBoxScript player3CheckBox;
	public CheckBoxScript player4CheckBox;
	public PlayerSelectionSlider playerSlider;
	public RiskButtonScript riskButtonScript;
	public TextMesh theRiskAmountText;
	public GameObject acceptButton;
	public GameObject declineButton;
	public GameObject sampleDomino;

	public GameObject solutionDominoPrefab;
	private ArrayList solutionDominos;
	public GameObject background;
	public GameObject curtain;
	public TextMesh currentScore;
	/// <summary>
	/// Screen scale factors set in Start, measured against 2048x1536 when the screen is at least
	/// 2048 pixels wide and against 1024x768 otherwise.
	/// </summary>
	private float scaleX, scaleY;
	private bool hd = false;
	public Player1Script player1Script;
	public BotScript player2Script;
	public BotScript player3Script;
	public BotScript player4Script;
	public GameObject Player1, Player2, Player3, Player4;
	public QuarryScript quarryScript1, quarryScript2;
	public DominoScript[] dominoScripts;
	/// <summary>
	/// Z of the first tile after the shuffle, plus 0.1, taken in Start.
	/// </summary>
	float initialSolutionZPosition;
	/// <summary>
	/// gameTimer counts down the active seat's turn from Parameters.gameTimeDuration;
	/// oneSecondTimer is the countdown Update checks before calling OneTickTimerElaspsed.
	/// </summary>
	float gameTimer = 0f, oneSecondTimer = 0f;
	/// <summary>
	/// Set in Update, when dealing ends, to the first rank from its fixed list that is found in any
	/// hand.
	/// </summary>
	private string firstRankToBePlayed = string.Empty;
	private TextAsset msg_popupTextAsset;
	public TextMesh msg_popupTextMesh;
	public PopUpOpenAnimationScript popup_animation;

	public GameObject welcomeHelperPopup;
	public GameObject plusButtonHelper;
	public GameObject pasaHelpPopup;
	public GameObject playPasaHelper;
	public PlayPasaHelp Player1HelperScript;

	/// <summary>
	/// Read by getSetSliderIndex when the board is locked, where one is subtracted from it to get a
	/// seat index.
	/// </summary>
	public int lastPlayerIndexWhoPlayedPasa = -1;

	public Sprite[] playerBetChipSprites;
	public GameObject setAndSlideTitle;
	public TextMesh AfterSetSlideInstruction;

	public GameObject NotificationHost;

	public GameObject Scorecard_popup;
	public GameObject GotoHome_popup;
	public GameObject Setting_popup;

	public GameObject TrayDominos;
	public GameObject RiskSlider;
	public GameObject ShadowBetPopup;
	public GameObject Quarry1;
	public GameObject Quarry2;
	public GameObject Pot;
	public GameObject ScorePlace;
	public bool needToSync;
	/// <summary>
	/// Seconds since the last sync check; Update resets it to 0 every 12 seconds.
	/// </summary>
	public float ItsTimeToSync;
	public GameObject ProfilePopup;
	/// <summary>
	/// Counts down to the next moment a bot may act; reset to
	/// Parameters.botTurnPlayGapTimerDuration when it fires, when a bot acts and on every turn
	/// change.
	/// </summary>
	private float botTurnPlayTimer;
	/// <summary>
	/// Replaced with a new empty list in Start each time the round scene starts.
	/// </summary>
	public static List<int> opponentPlayerIndices = null;

	/// <summary>
	/// Hides the accept, decline and risk amount controls and closes the player slider.
	/// </summary>
	public void hideTheRiskStuff() {
		acceptButton.SetActive (false);
		declineButton.SetActive (false);
		theRiskAmountText.gameObject.SetActive (false);
		playerSlider.closeSlider ();
	}

	/// <summary>
	/// Awake runs before Start, so Start's check of Parameters.helpIsEnabled sees the value chosen
	/// here. Each help stays on unless its stored flag equals the matching complete value.
	/// </summary>
	public void Awake() {
		if (Parameters.getFlag ("pasa_help") == Parameters.HELP_COMPLETE_VALUE) {
			Parameters.helpIsEnabled = false;
		} else {
			Parameters.helpIsEnabled = true;
		}

		if (Parameters.getFlag ("pasa_domino_help") == Parameters.HELP_DOMINO_COMPLETE_VALUE) {
			Parameters.dominoHelpIsEnabled = false;
		} else {
			Parameters.dominoHelpIsEnabled = true;
		}

		// Resets the static shown flag so the domino help text can appear again in this scene.
		DominoHelpTextScript.pasaGameHelpShown = false;
	}

	/// <summary>
	/// Clears the shared friends score package when the level Unity reports as loaded equals
	/// Application.loadedLevel.
	/// </summary>
	void OnLevelWasLoaded(int level) {
		if (Application.loadedLevel == level) {
			FriendsScorePackage.SharedInstance = null;
		}
	}

	/// <summary>
	/// Update reads this at each 12-second check, clears it and calls Sync, so setting it batches
	/// saves instead of saving at once.
	/// </summary>
	public bool NeedToSync {
		get { return needToSync; }
		set { needToSync = value; }
	}

	/// <summary>
	/// Copies the global and in-game vaults, and the statistics and achievements as MiniJSON
	/// strings, onto Parameters.currentParseObject, then saves it asynchronously; the continuation
	/// only logs whether the task completed and the stored strings.
	/// </summary>
	public void Sync() {
		Parameters.currentParseObject ["globalVault"] = Parameters.GlobalVaultAmount;
		Parameters.currentParseObject ["inGameVault"] = Parameters.getInGameVault ();
		string statistics = Json.Serialize(Player1Script.Statistics.getStatistics());
		string Achievement = Json.Serialize (Player1Script.Achevements.getAchevements());
		Parameters.currentParseObject ["Statistics"] = statistics;
		Parameters.currentParseObject ["Achievements"] = Achievement;

		Parameters.currentParseObject.SaveAsync ().ContinueWith ((task) => {
			Debug.Log ("sync task Result:" + task.IsCompleted);
			Debug.Log ("Statistics:" + Parameters.currentParseObject.Get<string>("Statistics"));
			Debug.Log ("Achievements:" + Parameters.currentParseObject.Get<string>("Achievements"));
		});
	}

	/// <summary>
	/// Scores the board: every open-ended tile on the table adds its value, doubles through
	/// getScoreValueForDoubleDomino and others through getScoreValueForCommonDomino, and the sum is
	/// multiplied by 3. Example: open ends worth 2 and 3 give (2 + 3) * 3 = 15. It also shows the
	/// number, plays its sound and refreshes the hint list.
	/// </summary>
	public int countScore() {
		List<DominoScript> openEndedDominoList = new List<DominoScript>();

		int score = 0;
		foreach (DominoScript dominoScript in dominoScripts) {
			if (dominoScript.doubleDomino && dominoScript.OnTable) {
				// The spinner double counts only while Parameters.isSpinnerClosed is false; any
				// other double counts only while it is open-ended.
				if ((dominoScript.Spinner && !Parameters.isSpinnerClosed ()) || (!dominoScript.Spinner && dominoScript.isDominoOpenEnded())) {
					score += dominoScript.getScoreValueForDoubleDomino ();
					openEndedDominoList.Add (dominoScript);
				}
			} else if (dominoScript.isDominoOpenEnded () && dominoScript.OnTable) {
				score += dominoScript.getScoreValueForCommonDomino ();
				openEndedDominoList.Add (dominoScript);
			}
		}
		score *= 3;

		LastScoreCountText.text = score.ToString ();
		Sounds.sharedInstance.play_NumberSound (score, false);
		// The hint list and the lock check receive the same list, so a tile is treated as an open
		// end there exactly when it scored here.
		calculateScoreMoves (openEndedDominoList, score);

		// The lock is computed only in GAMEPLAY, so scoring in other states leaves
		// Parameters.isBoardLocked as it was.
		if (Parameters.currentGameState == Parameters.GAMEPLAY) {
			Parameters.isBoardLocked = checkForLockedBoard (openEndedDominoList);
		}
		return score;
	}

	/// <summary>
	/// Returns true when no tile off the table fits any open end. For each open end one side is
	/// tested: the upper side if free, else the lower side. A side is free with no links, or, for
	/// the spinner, with fewer than 2 links while open or exactly 1 while closed. A remaining tile
	/// fits when either half has the free side's rank; the first fit returns false. With no open
	/// ends or no tiles left off the table the loops do nothing and the result is true.
	/// </summary>
	private bool checkForLockedBoard(List<DominoScript> openEndedDominoList) {
		List<DominoScript> remainingDominoList = new List<DominoScript>();
		foreach (DominoScript dominoScript in dominoScripts) {
			if (!dominoScript.OnTable) {
				remainingDominoList.Add (dominoScript);
			}
		}		

		foreach (DominoScript openedDomino in openEndedDominoList) {
			foreach (DominoScript remainingDomino in remainingDominoList) {
				if (openedDomino.upperLinkedDominoListLength() == 0 || (openedDomino == Parameters.TheSpinner && (openedDomino.upperLinkedDominoListLength() < 2 && !Parameters.isSpinnerClosed() ||  openedDomino.upperLinkedDominoListLength() == 1 && Parameters.isSpinnerClosed()))) {
					if (openedDomino.UpperHalf.rankPortaion == remainingDomino.UpperHalf.rankPortaion) {
						return false;
					} else if (openedDomino.UpperHalf.rankPortaion == remainingDomino.LowerHalf.rankPortaion ){
						return false;
					}
				} else if (openedDomino.LowerlinkedDominoListLength() == 0 || (openedDomino == Parameters.TheSpinner && (openedDomino.LowerlinkedDominoListLength() < 2 && !Parameters.isSpinnerClosed() ||  openedDomino.LowerlinkedDominoListLength() == 1 && Parameters.isSpinnerClosed()))){
					if (openedDomino.LowerHalf.rankPortaion == remainingDomino.UpperHalf.rankPortaion) {
						return false;
					} else if (openedDomino.LowerHalf.rankPortaion == remainingDomino.LowerHalf.rankPortaion ){
						return false;
					}
				}
			}
		}
		return true;
	}

	/// <summary>
	/// One hint: a tile off the table, the open-ended tile it would join, and the board score that
	/// placing it would give.
	/// </summary>
	public class FutureDomino {
		public DominoScript domino;
		public int FutureScore;
		public DominoScript OpenEndedDomino;

		public FutureDomino(DominoScript inputDomino, int futureScore, DominoScript OpenDomino) {
			domino = inputDomino;
			FutureScore = futureScore;
			OpenEndedDomino = OpenDomino;
		}
	}

	/// <summary>
	/// Scores the board as it would be after FutureDomino joins CurrentOpenEndedDomino, where
	/// ScorePartRank is the rank of the half that becomes the new open end. Non-double ends other
	/// than CurrentOpenEndedDomino are summed as in countScore, while doubles are summed even when
	/// they are the joined tile. The new half adds its scoreValue, twice for a double, and the
	/// total is multiplied by 3. Example: other ends worth 4 and a non-double new end worth 6 give
	/// (4 + 6) * 3 = 30.
	/// </summary>
	private int getFutureScore(List<DominoScript> openEndedLists, DominoScript CurrentOpenEndedDomino, DominoScript FutureDomino, char ScorePartRank) {
		int score = 0;

		//summing The current OpenEnded Dominos.

		foreach (DominoScript dominoScript in openEndedLists) {
			if (dominoScript.doubleDomino && dominoScript.OnTable) {
				if ((dominoScript.Spinner && !Parameters.isSpinnerClosed ()) || (!dominoScript.Spinner && dominoScript.isDominoOpenEnded())) {
					score += dominoScript.getScoreValueForDoubleDomino ();
				}
			} else if (dominoScript.isDominoOpenEnded () && dominoScript.OnTable && dominoScript != CurrentOpenEndedDomino) {
				score += dominoScript.getScoreValueForCommonDomino ();
			}
		} 

		//summing the future Domino score.
		if (FutureDomino.UpperHalf.rankPortaion == ScorePartRank) {
			score += FutureDomino.doubleDomino ? FutureDomino.UpperHalf.scoreValue * 2 : FutureDomino.UpperHalf.scoreValue;
		} else if (FutureDomino.LowerHalf.rankPortaion == ScorePartRank) {
			score += FutureDomino.doubleDomino ? FutureDomino.LowerHalf.scoreValue * 2 : FutureDomino.LowerHalf.scoreValue;
		}

		// For the open spinner with exactly one link on its upper or lower side,
		// UpperHalf.scoreValue * 6 is taken off before the final multiplication by 3.
		if (CurrentOpenEndedDomino.Spinner && !Parameters.isSpinnerClosed()) {
			if (CurrentOpenEndedDomino.upperLinkedDominoListLength() == 1 || CurrentOpenEndedDomino.LowerlinkedDominoListLength() == 1) {
				score -= CurrentOpenEndedDomino.UpperHalf.scoreValue * 2 * 3;
			}
		}


		return score * 3;
	}

	/// <summary>
	/// Rebuilds futureDominoList with every placement of a tile off the table that leaves a
	/// positive board score divisible by 5, best first. Side choice matches checkForLockedBoard:
	/// one free side per open end, upper first. The half of the remaining tile that matches the
	/// free side is laid against it, so the other half's rank goes to getFutureScore as the new
	/// open end.
	/// </summary>
	public void calculateScoreMoves(List<DominoScript> openEndedDominoList, int currentScore) {
		futureDominoList.Clear ();

		List<DominoScript> remainingDominoList = new List<DominoScript>();
		foreach (DominoScript dominoScript in dominoScripts) {
			if (!dominoScript.OnTable) {
				remainingDominoList.Add (dominoScript);
			}
		}

		foreach (DominoScript openedDomino in openEndedDominoList) {
			foreach (DominoScript remainingDomino in remainingDominoList) {
				if (openedDomino.upperLinkedDominoListLength() == 0 || (openedDomino == Parameters.TheSpinner && (openedDomino.upperLinkedDominoListLength() < 2 && !Parameters.isSpinnerClosed() ||  openedDomino.upperLinkedDominoListLength() == 1 && Parameters.isSpinnerClosed()))) {
					if (openedDomino.UpperHalf.rankPortaion == remainingDomino.UpperHalf.rankPortaion) {
						// The upper halves match, so the remaining tile's lower half becomes the
						// scoring end.
						int score = getFutureScore (openEndedDominoList, openedDomino, remainingDomino, remainingDomino.LowerHalf.rankPortaion);
						// Only positive multiples of 5 are kept: 30 becomes a hint, 24 and 0 do
						// not.
						if (score % 5 == 0 && score > 0) {
							futureDominoList.Add (new FutureDomino (remainingDomino, score, openedDomino));
						}						
					} else if (openedDomino.UpperHalf.rankPortaion == remainingDomino.LowerHalf.rankPortaion ){
						int score = getFutureScore (openEndedDominoList, openedDomino, remainingDomino, remainingDomino.UpperHalf.rankPortaion);
						if (score % 5 == 0 && score > 0) {
							futureDominoList.Add (new FutureDomino (remainingDomino, score, openedDomino));
						}						
					}
				} else if (openedDomino.LowerlinkedDominoListLength() == 0 || (openedDomino == Parameters.TheSpinner && (openedDomino.LowerlinkedDominoListLength() < 2 && !Parameters.isSpinnerClosed() ||  openedDomino.LowerlinkedDominoListLength() == 1 && Parameters.isSpinnerClosed()))){
					if (openedDomino.LowerHalf.rankPortaion == remainingDomino.UpperHalf.rankPortaion) {
						int score = getFutureScore (openEndedDominoList, openedDomino, remainingDomino, remainingDomino.LowerHalf.rankPortaion);
						if (score % 5 == 0 && score > 0) {
							futureDominoList.Add (new FutureDomino (remainingDomino, score, openedDomino));
						}						
					} else if (openedDomino.LowerHalf.rankPortaion == remainingDomino.LowerHalf.rankPortaion ){
						int score = getFutureScore (openEndedDominoList, openedDomino, remainingDomino, remainingDomino.UpperHalf.rankPortaion);
						if (score % 5 == 0 && score > 0) {
							futureDominoList.Add (new FutureDomino (remainingDomino, score, openedDomino));
						}						
					}
				}					
			}
		}



		// The comparison returns 1 when x is lower, so the list is ordered by FutureScore
		// descending and the best hint comes first; List.Sort is not stable, so equal scores keep
		// no fixed order.
		futureDominoList.Sort (delegate(FutureDomino x, FutureDomino y) {
			if (x.FutureScore < y.FutureScore) return 1;
			else if (x.FutureScore > y.FutureScore) return -1;
			else return 0;
		});

		foreach (FutureDomino f in futureDominoList)
			Debug.Log (f.FutureScore);
	}

	// Use this for initialization
	void Start () {
		
		// Resets the round: shows the ad banner if hidden, hides result controls, clears risk,
		// pot, spinner and held tile, sets INITIAL_RISKING with seat 0, fits background and
		// curtain to the screen, shuffles tile positions and lays out players, buttons, pot and
		// quarries relative to the background.
		if (!GoogleMobileAdsDemoScript.SharedInstance.Visible) {
			GoogleMobileAdsDemoScript.SharedInstance.makeVisible ();
		}
		Parameters.currentTurnCounter = -1;
		Parameters.isBoardLocked = false;
		// Every tray slot and the sample tile take the current theme's back sprite.
		foreach (SpriteRenderer renderer in TrayRenderer) {
			renderer.sprite = ThemeManager.SharedInstance.getPasaBackSprite ();
		}
		sampleDomino.GetComponent<SpriteRenderer> ().sprite = ThemeManager.SharedInstance.getPasaBackSprite ();

		// Theme 1 also rescales the logo to a height of 1.25 while keeping its previous
		// width-to-height ratio; themes 2 and 3 only swap the sprite.
		if (ThemeManager.SharedInstance.currentTheme == 1) {
			LogoRenderer.sprite = normalLogo;
			float ratio = LogoRenderer.gameObject.transform.localScale.x / LogoRenderer.gameObject.transform.localScale.y;
			LogoRenderer.gameObject.transform.localScale = new Vector3 (1.25f * ratio, 1.25f, LogoRenderer.gameObject.transform.localScale.z);
		} else if (ThemeManager.SharedInstance.currentTheme == 2) {
			LogoRenderer.sprite = hollyLogo;
		} else if (ThemeManager.SharedInstance.currentTheme == 3) {
			LogoRenderer.sprite = bollyLogo;
		}

		opponentPlayerIndices = new List<int> ();
		// Shows the gold count read from the current cloud object's Gold field after a colon.
		GoldNumbers.text = ":" + Parameters.currentParseObject.Get<int> ("Gold");
		// Created here, before anything in the round can call countScore and fill it.
		futureDominoList = new List<FutureDomino> ();

		Parameters.initialRiskAmount = 0;
		tweetButton.SetActive (false);
		FbShareButton.SetActive (false);
		PaneltyText.gameObject.SetActive (false);
		WinnerText.gameObject.SetActive (false);
		setAndSlideTitle.SetActive (false);
		AfterSetSlideInstruction.gameObject.SetActive (false);
		FinishRoundButton.SetActive (false);
		// Cleared each round so calculateTheWinner can do its payout once again.
		calculateTheWinnerCalled = false;
		// Only round 1 (or lower) syncs, resets the per-round score tables and clears
		// WinnerPopupScript's statics; later rounds keep them.
		if (Parameters.getCurrentRoundNumber () <= 1) {
			Sync ();
			Parameters.initPlayerRoundScores ();
			WinnerPopupScript.resetParameters ();
		}

		LastScoreCountText.text = "0";
		Parameters.GamePotAmount = 0;
		gameTimer = Parameters.gameTimeDuration;
		// With help on, kickOffGame is not scheduled here and the welcome popup is shown instead.
		if (Parameters.helpIsEnabled) {
			welcomeHelperPopup.SetActive (true);
		} else {
			Invoke ("kickOffGame", 0.1f);
		}
		Parameters.isRoundSet = false;
		Parameters.minimumShadowBetAmount = 0;
		Parameters.initialRiskAmount = 0;
		oneSecondTimer = 1f;
		Parameters.TheSpinner = null;
		Parameters.pickedUpDomino = null;
		solutionDominos = new ArrayList ();
		Parameters.isGameOver = false;
		Parameters.reInitDominoOccupation ();
		Parameters.currentGameState = Parameters.INITIAL_RISKING;
		Parameters.currentTurnCounter = 0;
		// Dealing in DRAWING_DOMINO waits for this flag, so no tile is dealt in the first 1.5
		// seconds.
		Invoke ("setAllowAllocateDomino", 1.5f);


		#region screen resize code
		// Example: a 1024x768 screen is not hd and gets scale factors 1 and 1.
		if (Screen.width >= 2048) {
			hd = true;
		} else {
			hd = false;
		}

		if (hd) {
			scaleX = Screen.width / 2048.0f;
			scaleY = Screen.height / 1536.0f;
		} else {
			scaleX = Screen.width / 1024.0f;
			scaleY = Screen.height / 768.0f;
		}

		// An orthographic camera shows 2 * orthographicSize world units vertically, and the width
		// follows the screen aspect. Example: size 5 on 1024x768 gives 10 by about 13.33 units.
		float BackGroundHeight = Camera.main.orthographicSize * 2;
		float BackGroundWidth = BackGroundHeight / Screen.height * Screen.width;

		SpriteRenderer sr = background.GetComponent<SpriteRenderer>();
		float width = sr.sprite.bounds.size.x;
		float height = sr.sprite.bounds.size.y;
		// Scaling by view size over sprite size makes the background fill the view exactly,
		// stretching it if the aspects differ.
		background.transform.localScale = new Vector3(BackGroundWidth / width, BackGroundHeight / height, background.transform.localScale.z);
		background.transform.position = new Vector3(0,0, background.transform.position.z);


		// The curtain is sized the same way from its renderer bounds, centred, and then hidden.
		width = curtain.transform.GetComponent<Renderer> ().bounds.size.x;
		height = curtain.transform.GetComponent<Renderer> ().bounds.size.y;
		curtain.transform.localScale = new Vector3(BackGroundWidth / width, BackGroundHeight / height, curtain.transform.localScale.z);
		curtain.transform.position = new Vector3(0,0, curtain.transform.position.z);
		hideCurtain ();		


		// Each tile's rank enters Parameters.dominoOccupationMap with 0, after
		// reInitDominoOccupation above.
		for (int i = 0; i < dominoScripts.Length; i++) {
			Parameters.dominoOccupationMap.Add (dominoScripts [i].rank, 0);
		}


		// 28 swaps of world positions between two randomly picked tiles. Random.Range with ints
		// excludes its upper bound, and picking the same tile twice swaps nothing. Only positions
		// move, so the order of dominoScripts stays as assigned.
		int shufflingTime = 0;
		do {
			shufflingTime++;
			int randomRow = Random.Range (0, dominoScripts.Length);
			int randomColumn = Random.Range (0, dominoScripts.Length);
			Vector3 temp = dominoScripts [randomRow].transform.position;
			dominoScripts [randomRow].transform.position = dominoScripts [randomColumn].transform.position;
			dominoScripts [randomColumn].transform.position = temp;
		} while (shufflingTime < 28);

		// Read after the shuffle, so it follows whatever position tile 0 ended up with.
		initialSolutionZPosition = dominoScripts [0].transform.position.z + 0.1f;

		// Players 1 and 2 sit 1.25 of their own widths in from the left edge of the background,
		// players 3 and 4 the same distance in from the right edge; only x changes.
		Player1.transform.position = new Vector3 (background.transform.position.x - background.GetComponent<Renderer> ().bounds.size.x * 0.5f + Player1.transform.GetComponent<Renderer> ().bounds.size.x * 1.25f, Player1.transform.position.y, Player1.transform.position.z);
		Player2.transform.position = new Vector3 (background.transform.position.x - background.GetComponent<Renderer> ().bounds.size.x * 0.5f + Player2.transform.GetComponent<Renderer> ().bounds.size.x * 1.25f, Player2.transform.position.y, Player2.transform.position.z);
		Player3.transform.position = new Vector3 (background.transform.position.x + background.GetComponent<Renderer> ().bounds.size.x * 0.5f - Player3.transform.GetComponent<Renderer> ().bounds.size.x * 1.25f, Player3.transform.position.y, Player3.transform.position.z);
		Player4.transform.position = new Vector3 (background.transform.position.x + background.GetComponent<Renderer> ().bounds.size.x * 0.5f - Player4.transform.GetComponent<Renderer> ().bounds.size.x * 1.25f, Player4.transform.position.y, Player4.transform.position.z);
		// Each checkbox label copies the matching bot's name text.
		player2CheckBox.PlayerName = player2Script.playername.text;
		player3CheckBox.PlayerName = player3Script.playername.text;
		player4CheckBox.PlayerName = player4Script.playername.text;

		// The setting button is placed first from the right edge, then home and scorecard each 1.5
		// of their own widths left of the previous one, so this order has to stay.
		SettingButton.position = new Vector3 (background.transform.position.x + background.GetComponent<Renderer> ().bounds.size.x * 0.5f - SettingButton.transform.GetComponent<Renderer> ().bounds.size.x*1.5f, SettingButton.transform.position.y, SettingButton.transform.position.z);
		HomeButton.transform.position = new Vector3 (SettingButton.transform.position.x - HomeButton.transform.GetComponent <Renderer>().bounds.size.x *1.5f, HomeButton.transform.position.y, HomeButton.transform.position.z);
		ScorecardButton.position = new Vector3 (HomeButton.transform.position.x - ScorecardButton.transform.GetComponent<Renderer> ().bounds.size.x * 1.5f, ScorecardButton.transform.position.y, ScorecardButton.transform.position.z);

		NotificationHost.transform.position = new Vector3 (background.transform.position.x - background.GetComponent<Renderer> ().bounds.size.x * 0.5f + NotificationHost.transform.GetComponent<Renderer> ().bounds.size.x * 1.0f, NotificationHost.transform.position.y, NotificationHost.transform.position.z);
		// The pot hangs below the setting button, Quarry2 sits left of the pot, and Quarry1
		// mirrors Quarry2 across x = 0, so each line depends on the ones above.
		Pot.transform.position = new Vector3 (SettingButton.transform.position.x, SettingButton.transform.position.y - Pot.transform.GetComponent<Renderer> ().bounds.size.y * 0.65f, Pot.transform.position.z);
		Quarry2.transform.position = new Vector3 (Pot.transform.position.x - Pot.transform.GetComponent<Renderer> ().bounds.size.x * 1.65f, Pot.transform.position.y - NotificationHost.transform.GetComponent<Renderer> ().bounds.size.y * 0.2f, Quarry2.transform.position.z);
		Quarry1.transform.position = new Vector3 (- Quarry2.transform.position.x, Quarry2.transform.position.y, Quarry1.transform.position.z);
		RiskSlider.transform.position = new Vector3 (background.transform.position.x - background.GetComponent<Renderer> ().bounds.size.x * 0.5f + riskButtonScript.gameObject.transform.GetComponent<Renderer> ().bounds.size.x * 5.5f,background.transform.position.y - background.GetComponent<Renderer> ().bounds.size.y * 0.5f + riskButtonScript.gameObject.transform.GetComponent<Renderer> ().bounds.size.y * 4.0f, RiskSlider.transform.position.z);

		// Mode 1 hides the scorecard button and mode 2 shows it; any other mode leaves it as it
		// was.
		if (Parameters.current_mode == 1) {
			ScorecardButton.gameObject.SetActive (false);
		} else if (Parameters.current_mode == 2) {
			ScorecardButton.gameObject.SetActive (true);
		}
		WinnerText.gameObject.transform.position = new Vector3 (0, player1Script.transform.GetComponent<Renderer> ().bounds.size.y * 1.3f, WinnerText.gameObject.transform.position.z);
		// The treasury is placed in the bottom right corner of the background.
		Tresury.transform.position = new Vector3 (background.transform.position.x + background.GetComponent<Renderer> ().bounds.size.x * 0.5f - Tresury.transform.GetComponent <Renderer>().bounds.size.x *0.5f, background.transform.position.y - background.GetComponent<Renderer> ().bounds.size.y * 0.5f + Tresury.transform.GetComponent <Renderer>().bounds.size.y *0.5f, Tresury.transform.position.z);
		#endregion	
	}

	/// <summary>
	/// Starts the first turn: places the shadow-bet popup three player widths right of player 1 at
	/// z -10 and stores that as its OriginalPosition.
	/// </summary>
	public void kickOffGame() {
		ShadowBetPopupScript betPopupScript = player1Script.ShadowBetPopup.GetComponent<ShadowBetPopupScript> ();
		betPopupScript.OriginalPosition = player1Script.ShadowBetPopup.transform.position = new Vector3 (
			player1Script.gameObject.transform.position.x + player1Script.gameObject.transform.GetComponent<Renderer> ().bounds.size.x * 3.0f,
			player1Script.gameObject.transform.position.y,
			-10.0f);

		// On round 1 the current vaults become the carry-over baseline that showTheWinner compares
		// with.
		if (Parameters.getCurrentRoundNumber () <= 1) {
			Parameters.player1CarryOverVault = player1Script.Vault;
			Parameters.player2CarryOverVault = player2Script.vaultAmount;
			Parameters.player3CarryOverVault = player3Script.vaultAmount;
			Parameters.player4CarryOverVault = player4Script.vaultAmount;
		}

		oneSecondTimer = 1f;
		if (!Parameters.helpIsEnabled) {
			// nextTurn advances from the drawn seat, so a draw of 2 prepares seat 3, and a draw of
			// 3 wraps to seat 0, or to seat 1 while player 1 has a turn penalty.
			Parameters.currentTurnCounter = Random.Range (0, 4);
		} else {
			Parameters.currentTurnCounter = 4;
		}
		// Without help the seat is drawn once more; with help the tutorial's seat 4 stays, so
		// player 1 opens.
		if (!Parameters.helpIsEnabled) {
			Parameters.currentTurnCounter = Random.Range (0, 4);
		}

		// Later rounds open at WinnerPopupScript.lastSetSlider through callPreparePlayerForTurn
		// instead of advancing a seat.
		if (Parameters.getCurrentRoundNumber () > 1) {
			Invoke ("callPreparePlayerForTurn", 0.1f);
		} else {
			Invoke ("nextTurn", 0.1f);
		}
	}

	/// <summary>
	/// True while the home, setting or scorecard popup is open.
	/// </summary>
	public bool checkForOpenedPopups() {
		return (GotoHome_popup.activeSelf || Setting_popup.activeSelf || Scorecard_popup.activeSelf);
	}

	/// <summary>
	/// The home, setting and scorecard popups are kept mutually exclusive: opening one closes the
	/// other two.
	/// </summary>
	public void OpenPopup_safely(int popupIndex) {
		switch (popupIndex) {
		case Parameters.SCORECARD_POPUP:
			if (GotoHome_popup.activeSelf) {
				GotoHome_popup.SetActive (false);
			}
			if (Setting_popup.activeSelf) {
				Setting_popup.SetActive (false);
			}
			Scorecard_popup.SetActive (true);
			break;
		case Parameters.GOTOHOME_POPUP:
			GotoHome_popup.SetActive (true);
			if (Setting_popup.activeSelf) {
				Setting_popup.SetActive (false);
			}

			if (Scorecard_popup.activeSelf) {
				Scorecard_popup.SetActive (false);
			}
			break;
		case Parameters.SETTING_POPUP:
			if (GotoHome_popup.activeSelf) {
				GotoHome_popup.SetActive (false);
			}
			Setting_popup.SetActive (true);
			if (Scorecard_popup.activeSelf) {
				Scorecard_popup.SetActive (false);
			}
			break;
		// Profile popups record which seat to show in ProfilePopupDemo.playerIndex and open
		// without closing anything.
		case Parameters.PROFILEPOPUP_PLAYER1:
			ProfilePopupDemo.playerIndex = Parameters.PROFILEPOPUP_PLAYER1;
			ProfilePopup.SetActive (true);
			break;
		case Parameters.PROFILEPOPUP_PLAYER2:
			ProfilePopupDemo.playerIndex = Parameters.PROFILEPOPUP_PLAYER2;
			ProfilePopup.SetActive (true);
			break;
		case Parameters.PROFILEPOPUP_PLAYER3:
			ProfilePopupDemo.playerIndex = Parameters.PROFILEPOPUP_PLAYER3;
			ProfilePopup.SetActive (true);
			break;
		case Parameters.PROFILEPOPUP_PLAYER4:
			ProfilePopupDemo.playerIndex = Parameters.PROFILEPOPUP_PLAYER4;
			ProfilePopup.SetActive (true);
			break;
		}
	}

	/// <summary>
	/// Refreshes the pot label, counts down the turn and bot timers, shows the active seat's
	/// remaining seconds and ends the turn on timeout. Update calls this whenever oneSecondTimer is
	/// at or below 0, and only Start and kickOffGame set that timer back to 1, so after the first
	/// second it runs every frame; the countdowns subtract Time.deltaTime and so still follow real
	/// time.
	/// </summary>
	void OneTickTimerElaspsed() {
		#region pot update
		potValueText.text = "$" + Parameters.WesternNumber (Parameters.GamePotAmount);
		#endregion

		// The timers stand still while the shadow-bet popup is open or the game is paused, and in
		// any state other than GAMEPLAY and INITIAL_RISKING.
		if (!player1Script.ShadowBetPopup.activeSelf && !Parameters.gameIsPaused) {
			if (Parameters.currentGameState == Parameters.GAMEPLAY || Parameters.currentGameState == Parameters.INITIAL_RISKING) {
				gameTimer -= Time.deltaTime;
				botTurnPlayTimer -= Time.deltaTime;
				// Opens one bot window per Parameters.botTurnPlayGapTimerDuration; Update uses it
				// up when a bot acts.
				if (botTurnPlayTimer <= 0) {
					botTurnPlayTimer = Parameters.botTurnPlayGapTimerDuration;
					Parameters.allowBotToPlayTurn = true;
				}					

				bool playerHasPlayedTurn = false;
				switch (Parameters.currentTurnCounter) {
				case 0:
					player1Script.PlayerTurnTimer.text = ((int)gameTimer).ToString () + " seconds left.";
					playerHasPlayedTurn = player1Script.turnPlayed;
					player1Script.untouchedTimer += Time.deltaTime;
					// After more than 9 seconds without player 1 picking a tile, the play helper
					// appears during GAMEPLAY; the counter restarts either way.
					if (player1Script.untouchedTimer > 9) {
						player1Script.untouchedTimer = 0f;
						if (Parameters.currentTurnCounter == 0 && Parameters.pickedUpDomino == null && Parameters.currentGameState == Parameters.GAMEPLAY) {
							playPasaHelper.SetActive (true);
						}
					}
					break;
				case 1:
					player2Script.PlayerTurnTimer.text = ((int)gameTimer).ToString () + " seconds left.";
					playerHasPlayedTurn = player2Script.turnPlayed;
					break;
				case 2:
					player3Script.PlayerTurnTimer.text = ((int)gameTimer).ToString () + " seconds left.";
					playerHasPlayedTurn = player3Script.turnPlayed;
					break;
				case 3:
					player4Script.PlayerTurnTimer.text = ((int)gameTimer).ToString () + " seconds left.";
					playerHasPlayedTurn = player4Script.turnPlayed;
					break;
				}

				// On timeout without a play, risking confirms the current seat's risk as it
				// stands, and GAMEPLAY gives player 1 a turn penalty unless needToPassTurn is set;
				// bots get no penalty. The slider then closes and the turn moves on.
				if  (gameTimer <= 0.0f && !playerHasPlayedTurn) {
					if (Parameters.currentGameState == Parameters.INITIAL_RISKING) {
						switch (Parameters.currentTurnCounter) {
						case 0:
							player1Script.riskConfirmed = true;
							break;
						case 1:
							player2Script.riskConfirmed = true;
							break;
						case 2:
							player3Script.riskConfirmed = true;
							break;
						case 3:
							player4Script.riskConfirmed = true;
							break;
						}
					} else if (Parameters.currentGameState == Parameters.GAMEPLAY && Parameters.currentTurnCounter == 0) {
						
						if (!player1Script.turnPlayed && !player1Script.needToPassTurn) {
							player1Script.turnPenalty++;
							// Penalties are repaid in nextTurn, which skips seat 0 once per
							// penalty.
							PaneltyText.text = "You have " + player1Script.turnPenalty + " turn penalty.";

							PaneltyText.gameObject.SetActive (true);
						}
					}
					if (playerSlider.gameObject.activeSelf) {
						playerSlider.closeSlider ();
					}
					nextTurn ();

				}
			}
		}

	}

	private void hideCurtain() {
		curtain.SetActive (false);
	}

	private void showCurtain() {
		curtain.SetActive (true);
	}
	/// <summary>
	/// Set true by the delayed setAllowAllocateDomino call; Update clears it each time it deals a
	/// tile, which spaces the deals 0.2 seconds apart.
	/// </summary>
	bool allowToAllocateDomino = false;
	private void setAllowAllocateDomino() {
		allowToAllocateDomino = true;


	}

	/// <summary>
	/// Called when player 1 picks up a tile while no spinner exists. If that tile is a double, a
	/// copy of sampleDomino is made at the origin with no linked rank and no parent. It reads
	/// Parameters.pickedUpDomino, so a tile must be held.
	/// </summary>
	public void solutionForSpinner() {

		if (Parameters.TheSpinner == null && Parameters.pickedUpDomino.doubleDomino) {
			GameObject solutionDomino = (Instantiate (sampleDomino, new Vector3 (0f, 0f, sampleDomino.transform.position.z), Quaternion.identity)) as GameObject;
			SolutionDomino solutionDominoScript = solutionDomino.GetComponent<SolutionDomino>();
			solutionDominoScript.linkedrank = '\0';
			solutionDominoScript.ParentDomino = null;		
		}

	}

	/// <summary>
	/// Moves the target to z -0.1 with the upright rotation, sends the held tile there and marks it
	/// on the table; does nothing when no tile is held.
	/// </summary>
	private void placeDominoOnTable(GameObject target) {
		if (Parameters.pickedUpDomino != null) {
			Transform targetTransform = target.transform;
			targetTransform.position = new Vector3 (targetTransform.position.x, targetTransform.position.y, -0.1f);
			targetTransform.rotation = DominoScript.UP_ROATION;
			Parameters.pickedUpDomino.setTargetTransition (targetTransform, targetTransform.position.z);
			Parameters.pickedUpDomino.OnTable = true;
			// The first tile placed while no spinner exists becomes Parameters.TheSpinner on
			// branch 0.
			if (Parameters.TheSpinner == null) {
				Parameters.TheSpinner = Parameters.pickedUpDomino;
				Parameters.pickedUpDomino.BranchIndex = 0;
			}
			Parameters.pickedUpDomino = null;
		}
	}


	/// <summary>
	/// Destroys every object tagged SolutionDomino; Unity removes them at the end of the frame.
	/// </summary>
	public void destroySolutionDominos() {
		GameObject[] solutionDominos = GameObject.FindGameObjectsWithTag ("SolutionDomino");
		foreach (GameObject solutionDomino in solutionDominos) {
			Destroy (solutionDomino);
		}
	}

	/// <summary>
	/// Reports whether the current seat has played. Any counter outside 0 to 3, such as the 4 used
	/// at the tutorial start, reads as played, so Update starts no bot then.
	/// </summary>
	private bool playerHasPlayedTurn() {
		switch (Parameters.currentTurnCounter) {
		case 0:
			return player1Script.turnPlayed;
		case 1:
			return player2Script.turnPlayed;
		case 2:
			return player3Script.turnPlayed;
		case 3:
			return player4Script.turnPlayed;
		default:
			return true;
		}
	}

	/// <summary>
	/// Polls once a second until some hand is empty, then sets Parameters.isRoundSet. Seats are
	/// checked 0 to 3, and the first empty hand ends the polling. Update starts this when dealing
	/// finishes.
	/// </summary>
	public void checkForRoundSetter() {
		if (player1Script.isTrayEmpty ()) {
			Parameters.isRoundSet = true;
		} else if (player2Script.isTrayEmpty ()) {
			Parameters.isRoundSet = true;
		} else if (player3Script.isTrayEmpty ()) {
			Parameters.isRoundSet = true;
		} else if (player4Script.isTrayEmpty ()) {
			Parameters.isRoundSet = true;
		} else {
			Invoke ("checkForRoundSetter", 1);
		}
	}


	/// <summary>
	/// Each frame runs the tick, saves at most every 12 seconds when NeedToSync is set, then acts
	/// on the game state.
	/// </summary>
	void Update () {
		oneSecondTimer -= Time.deltaTime;
		if (oneSecondTimer <= 0) {
			OneTickTimerElaspsed ();
		}

		ItsTimeToSync += Time.deltaTime;
		// A sync request waits for the next 12-second boundary, so several requests within that
		// span produce one Sync.
		if (ItsTimeToSync >= 12.0f) {
			ItsTimeToSync = 0f;
			if (NeedToSync) {
				NeedToSync = false;
				Sync ();
			}
		}

		switch (Parameters.currentGameState) {
		case Parameters.INITIAL_RISKING:
			// A bot acts only on its own turn, when the gap timer has opened a window and it has
			// not yet played; clearing the flag and restarting the timer limits each bot to one
			// action per window.
			if (Parameters.currentTurnCounter > 0 && Parameters.allowBotToPlayTurn && !playerHasPlayedTurn ()) {
				Parameters.allowBotToPlayTurn = false;
				botTurnPlayTimer = Parameters.botTurnPlayGapTimerDuration;
				switch (Parameters.currentTurnCounter) {
				case 1:
					player2Script.takeInitialRisk();
					break;
				case 2:
					player3Script.takeInitialRisk ();
					break;
				case 3:
					player4Script.takeInitialRisk ();
					break;
				}
			} 		
			break;
		case Parameters.WASHING:
			break;
		case Parameters.DRAWING_DOMINO:
			// Deals one tile per call and re-arms the flag after 0.2 seconds. Player 1 is filled
			// to 5 first, then seats 2 to 4 to 5 each, then each quarry to 4, 28 tiles in all.
			// While domino help is on, player 1's first tile is rank "55".
			if (allowToAllocateDomino) {
				allowToAllocateDomino = false;
				Invoke ("setAllowAllocateDomino",0.2f);
				if (player1Script.getDominoCount () == 0 && Parameters.dominoHelpIsEnabled) {
					player1Script.selectDomino_drawingDominoState ("55");
				} else if (player1Script.getDominoCount () < 5) {
					player1Script.selectDomino_drawingDominoState ();
				} else if (player2Script.getDominoCount () < 5) {
					player2Script.selectDomino_drawingDominoState ();
				} else if (player3Script.getDominoCount () < 5) {
					player3Script.selectDomino_drawingDominoState ();
				} else if (player4Script.getDominoCount () < 5) {
					player4Script.selectDomino_drawingDominoState ();
				} else if (quarryScript1.getDominoCount () < 4) {
					quarryScript1.selectDomino_drawingDominoState ();
				} else if (quarryScript2.getDominoCount () < 4) {
					quarryScript2.selectDomino_drawingDominoState ();
				} else {
					Parameters.currentGameState = Parameters.GAMEPLAY;
					Parameters.isGameOver = false;
					checkForRoundSetter ();
					// The opener holds the first rank in this list found in any hand, with seats
					// checked 0 to 3 for each rank. Example: nobody holds "55" but seat 2 holds
					// "44", so seat 2 opens. If no listed rank is held, the counter keeps its
					// current value.
					string[] ranks = new string[]{ "55", "44", "33", "22", "11", "00", "66" };
					foreach (string rank in ranks) {
						if (player1Script.checkDominoTrayForRank (rank)) {
							Parameters.currentTurnCounter = 0;
							firstRankToBePlayed = rank;
							break;
						} else if (player2Script.checkDominoTrayForRank (rank)) {
							Parameters.currentTurnCounter = 1;
							firstRankToBePlayed = rank;
							break;						
						} else if (player3Script.checkDominoTrayForRank (rank)) {
							Parameters.currentTurnCounter = 2;
							firstRankToBePlayed = rank;
							break;						
						} else if (player4Script.checkDominoTrayForRank (rank)) {
							Parameters.currentTurnCounter = 3;
							firstRankToBePlayed = rank;
							break;						
						}
					}						

					setTurn (Parameters.currentTurnCounter);

					// Domino help pauses the game behind its popup.
					if (Parameters.dominoHelpIsEnabled) {
						pasaHelpPopup.SetActive (true);
						Parameters.gameIsPaused = true;
					}
				}
			}

			break;
		case Parameters.GAMEPLAY:
			if (!Parameters.isGameOver) {
				if (Parameters.currentTurnCounter > 0 && Parameters.allowBotToPlayTurn && !playerHasPlayedTurn ()) {
					Parameters.allowBotToPlayTurn = false;
					botTurnPlayTimer = Parameters.botTurnPlayGapTimerDuration;
					switch (Parameters.currentTurnCounter) {
					case 1:
						player2Script.playTurn ();
						break;
					case 2:
						player3Script.playTurn ();
						break;
					case 3:
						player4Script.playTurn ();
						break;
					}
				}

				#region script to select the domino.
				if (Input.GetMouseButtonDown (0)) {
					// A tile can be picked up only on player 1's turn, before a tile is laid in it,
					// and only when no tile is already in hand.
					if (Parameters.currentTurnCounter == 0 && Parameters.pickedUpDomino == null && !player1Script.turnPlayed) {
						// Takes the first tile in player 1's hand whose renderer bounds contain
						// the pointer; the break stops after one tile.
						foreach (DominoScript dominoScript in player1Script.dominoList) {
							if (!dominoScript.OnTable) {
								Bounds TargetBound = dominoScript.transform.GetComponent<Renderer> ().bounds;
								if (TargetBound.Contains (dominoScript.getMousePosition (false))) {
									
									player1Script.untouchedTimer = 0.0f;
									playPasaHelper.SetActive (false);
									Parameters.pickedUpDomino = dominoScript;
									dominoScript.TakeDominoFromBirthPlace ();

									// With a spinner on the table, each table tile checks where
									// the held tile can go before the held tile builds its
									// solution list; without one, solutionForSpinner runs first.
									if (Parameters.TheSpinner != null) {
										foreach (DominoScript ds in dominoScripts) {
											if (ds.OnTable) {
												ds.checkForScope (Parameters.pickedUpDomino);
											}
										}
										Parameters.pickedUpDomino.makeSolutionDominoList ();
									} else {
										solutionForSpinner ();
										Parameters.pickedUpDomino.makeSolutionDominoList ();

									}
									break;
								}
							}
						}
					}
				}

				// Any pointer movement while player 1 holds a tile drags it.
				if (Mathf.Abs (Input.GetAxis ("Mouse X")) > 0 || Mathf.Abs (Input.GetAxis ("Mouse Y")) > 0) {
					if (Parameters.currentTurnCounter == 0 && Parameters.pickedUpDomino != null) {
						Parameters.pickedUpDomino.moveDomino ();
					}
				}

				// On release, a solution tile with alpha above 0.5 keeps the held tile out of the
				// hand. Otherwise every solution tile is destroyed and the held tile returns to
				// its place in the hand.
				if (Input.GetMouseButtonUp (0)) {
					if (Parameters.currentTurnCounter == 0 && Parameters.pickedUpDomino != null) {
						bool haveToReturnToTheHand = true;
						GameObject[] solutionDominos = GameObject.FindGameObjectsWithTag ("SolutionDomino");
						foreach (GameObject solutionDomino in solutionDominos) {
							SpriteRenderer rendererForSolution = solutionDomino.GetComponent<SpriteRenderer> ();
							if (rendererForSolution.color.a > 0.5f) {
								haveToReturnToTheHand = false;
								break;
							}
						}
						if (haveToReturnToTheHand) {
							destroySolutionDominos();
							Parameters.pickedUpDomino.DropDominoToBirthPlace ();	
							Parameters.pickedUpDomino.clearSolutionDominoList ();
							Parameters.pickedUpDomino = null;
						}					
					}
				}
				#endregion
			}
			break;
		case Parameters.GAMEOVER:
			break;
		}

	}

	/// <summary>
	/// invokeTurnFlag allows only one pending nextTurn at a time until preparePlayerForTurn clears
	/// it; the overload without arguments waits 4 seconds.
	/// </summary>
	public void invokeNextTurn(float time) {
		if (!invokeTurnFlag) {
			invokeTurnFlag = true;
			Invoke ("nextTurn", time);
		}
	}

	private bool invokeTurnFlag;

	public void invokeNextTurn() {
		if (!invokeTurnFlag) {
			invokeTurnFlag = true;
			Invoke ("nextTurn", 4f);		
		}
	}
	private int DominoManueverCounter = 0;
	private bool calculateTheWinnerCalled = false;

	/// <summary>
	/// Lets later rounds open at the seat stored in WinnerPopupScript.lastSetSlider.
	/// </summary>
	private void callPreparePlayerForTurn() {
		preparePlayerForTurn (WinnerPopupScript.lastSetSlider);
	}

	/// <summary>
	/// Sends stakes to the pot and advances one seat. After seat 3, or any counter of 3 or more
	/// such as the tutorial's 4, the turn returns to seat 0. If player 1 has penalties, one is used
	/// up and seat 1 plays instead. Example: with penalty 1, after seat 3 come seats 1, 2 and 3,
	/// then seat 0 again.
	/// </summary>
	private void nextTurn() {							
		DropChipsToPot ();
		if (Parameters.currentTurnCounter < 3) {
			preparePlayerForTurn (Parameters.currentTurnCounter + 1);
		} else if (player1Script.turnPenalty > 0){
			player1Script.turnPenalty--;
			preparePlayerForTurn (1);
			PaneltyText.gameObject.SetActive (false);
		} else {
			preparePlayerForTurn (0);
		}
	}

	/// <summary>
	/// Returns the seat that set the round: on an unlocked board, the first seat from 0 to 3 whose
	/// hand is empty, or -1 if none.
	/// </summary>
	public int getSetSliderIndex() {
		if (!Parameters.isBoardLocked) {
			if (player1Script.dominoList.Count <= 0) {
				return 0;
			} else if (player2Script.dominoList.Count <= 0) {
				return 1;
			} else if (player3Script.dominoList.Count <= 0) {
				return 2;
			} else if (player4Script.dominoList.Count <= 0) {
				return 3;
			} else {
				return -1;
			}
		} else {
			// On a locked board the stored value is read one-based, so a stored 3 gives seat 2.
			return lastPlayerIndexWhoPlayedPasa - 1;
		}
	}

	private void setTurn(int turnIndex) {
		preparePlayerForTurn (turnIndex);
	}

	private void clearAllDominoSolutionList() {
		foreach (DominoScript dominoScript in dominoScripts) {
			dominoScript.clearSolutionDominoList ();
		}
	}

	/// <summary>
	/// Every object tagged chipstake is told to move to the pot; nextTurn and prepareForSetAndSlide
	/// both call this.
	/// </summary>
	private void DropChipsToPot() {
		GameObject[] chipsInsideRiskStake = GameObject.FindGameObjectsWithTag ("chipstake");

		foreach (GameObject chipInsideRiskStake in chipsInsideRiskStake) {
			ChipStakeScript chipStakeScript = chipInsideRiskStake.GetComponent<ChipStakeScript> ();
			chipStakeScript.moveToPot ();
		}
	}

	/// <summary>
	/// Ends play and readies set and slide. It hides the navigation buttons, the ad on iPhone, and
	/// the trays, quarries, pot and score area, and disables the table tiles. Setting GAMEOVER
	/// stops Update's play handling and the turn timer, and DominoManueverCounter restarts at 0 for
	/// CheckSetSlideComplete.
	/// </summary>
	public void prepareForSetAndSlide() {
		HomeButton.SetActive (false);
		SettingButton.gameObject.SetActive(false);
		ScorecardButton.gameObject.SetActive (false);

		#region changes related to admob
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			if (GoogleMobileAdsDemoScript.SharedInstance.Visible) {
				GoogleMobileAdsDemoScript.SharedInstance.makeDisable ();
			}
		}
		#endregion

		// The game is counted as played here, once per round, and progress is saved locally and
		// marked for sync.
		Player1Script.Statistics.GamesPlayed++;
		Player1Script.Statistics.needToUpdate = true;
		Parameters.saveProgressLocal ();
		NeedToSync = true;


		DominoManueverCounter = 0;
		setAndSlideTitle.SetActive (false);
		AfterSetSlideInstruction.gameObject.SetActive (true);
		AfterSetSlideInstruction.text = Resources.Load<TextAsset> ("SetSlideInstruction").text;

		player1Script.hideTrayDominos ();

		DropChipsToPot ();
		DisableOnTableDominos ();
		TrayDominos.SetActive (false);
		RiskSlider.SetActive (false);
		Parameters.currentGameState = Parameters.GAMEOVER;

		quarryScript1.hideAllDominos ();
		quarryScript2.hideAllDominos ();

		Quarry1.SetActive (false);
		Quarry2.SetActive (false);

		player1Script.setForNormal ();
		player2Script.setForNormal ();
		player3Script.setForNormal ();
		player4Script.setForNormal ();
		player1Script.AlignPlayer ();
		player2Script.AlignPlayer ();
		player3Script.AlignPlayer ();
		player4Script.AlignPlayer ();
		Pot.SetActive (false);
		ScorePlace.SetActive (false);
	}

	private void DisableOnTableDominos() {
		foreach (DominoScript dominoScript in dominoScripts) {
			if (dominoScript.OnTable) {
				dominoScript.gameObject.SetActive (false);
			}
		}
	}


	/// <summary>
	/// Counts finished set and slide moves. From the third on, each call schedules
	/// calculateTheWinner in 2 seconds, and calculateTheWinnerCalled lets only the first run do the
	/// payout.
	/// </summary>
	public void CheckSetSlideComplete() {
		DominoManueverCounter++;
		if (DominoManueverCounter >= 3) {
			Invoke ("calculateTheWinner", 2.0f);
		}
	}

	/// <summary>
	/// Hides the instruction on every call but decides winners once per round. A seat wins when its
	/// score is at least every other seat's, so ties at the top give several winners. Example:
	/// scores 30, 30, 20, 10 give winners 0 and 1; four equal scores give four winners. The top
	/// score always ties or beats the rest, so the list is never empty.
	/// </summary>
	public void calculateTheWinner() {
		AfterSetSlideInstruction.gameObject.SetActive (false);

		if (!calculateTheWinnerCalled) {
			calculateTheWinnerCalled = true;
			foreach (DominoScript dominoScript in dominoScripts) {
				dominoScript.gameObject.SetActive (false);
			}

			List<int> playerScores = new List<int> ();
			playerScores.Add (player1Script.playerPoints);
			playerScores.Add (player2Script.playerPoints);
			playerScores.Add (player3Script.playerPoints);
			playerScores.Add (player4Script.playerPoints);
			int maximumScore = -1, higherHandScore = 0;

			List<int> Winners = new List<int>();
			for (int i = 0; i < playerScores.Count; i++) {
				higherHandScore = 0;
				for (int j = 0; j < playerScores.Count; j++) {
					if (playerScores[i] >= playerScores[j] && i != j) {
						higherHandScore++;
					}
				}
				if (higherHandScore == 3) {
					Winners.Add (i);
				}
			}

			AfterSetSlideInstruction.text = Resources.Load<TextAsset> ("ShadowbetInstruction").text;
			DistributeShadowBet(Winners);		
		}
	}

	/// <summary>
	/// Settles side bets, then calls showTheWinner. First, player 1's betVictoryMap gets -1 for
	/// each player number 2 to 4 with a positive GetTotalBetAmountForPlayer total and 2 for the
	/// rest, keyed by one-based player number.
	/// </summary>
	private void DistributeShadowBet(List<int> winnersList) {
		if (player1Script.GetTotalBetAmountForPlayer (2) > 0) {
			player1Script.betVictoryMap.Add (2, -1);
		} else {
			player1Script.betVictoryMap.Add (2, 2);
		}
		if (player1Script.GetTotalBetAmountForPlayer (3) > 0) {
			player1Script.betVictoryMap.Add (3, -1);
		} else {
			player1Script.betVictoryMap.Add (3, 2);
		}
		if (player1Script.GetTotalBetAmountForPlayer (4) > 0) {
			player1Script.betVictoryMap.Add (4, -1);
		} else {
			player1Script.betVictoryMap.Add (4, 2);
		}

		Pot.SetActive (true);
		Pot.transform.position = new Vector3 (0, 0, Pot.transform.position.z);
		// playerNBetsOtherPlayers[k] totals the amounts seat k placed with PlayerIndex N; for
		// example, player3BetsOtherPlayers[1] is what seat 1 put on player 3.
		int[] player1BetsOtherPlayers = new int[] {
			0,0,0,0	
		};
		int[] player2BetsOtherPlayers = new int[] {
			0,0,0,0	
		};
		int[] player3BetsOtherPlayers = new int[] {
			0,0,0,0	
		};
		int[] player4BetsOtherPlayers = new int[] {
			0,0,0,0	
		};

		for(int betPlayerIndex = 0; betPlayerIndex < 4; betPlayerIndex ++) {
			List<ShadowBetMetaData> metaDataList = new List<ShadowBetMetaData>();
			switch(betPlayerIndex) {
			case 0:
				metaDataList = player1Script.betMetaData;
				break;
			case 1:
				metaDataList = player2Script.betMetaData;
				break;
			case 2:
				metaDataList = player3Script.betMetaData;
				break;
			case 3:
				metaDataList= player4Script.betMetaData;
				break;
			}

			// Entries whose PlayerIndex is outside 1 to 4 are left out.
			for (int index = 0; index < metaDataList.Count; index++) {
				switch (metaDataList [index].PlayerIndex) {
				case 1:
					player1BetsOtherPlayers [betPlayerIndex] += metaDataList [index].BetAmount;
					break;
				case 2:
					player2BetsOtherPlayers [betPlayerIndex] += metaDataList [index].BetAmount;
					break;
				case 3:
					player3BetsOtherPlayers [betPlayerIndex] += metaDataList [index].BetAmount;
					break;
				case 4:
					player4BetsOtherPlayers [betPlayerIndex] += metaDataList [index].BetAmount;
					break;
				}
			}
		}
		// For each ordered pair where seat i scores at least as much as seat j, betValue is what
		// seat j placed on seat i, and a strictly higher score pays seat i double that amount.
		// Example: seat 2 placed 50 on player 1 and seat 0 outscored seat 2, so
		// player1Script.Vault gains 100.
		for (int i = 0; i < 4; i++) {
			for (int j = 0; j < 4; j++) {
				if (j != i && getScoreFromPlayerIndex(i) >= getScoreFromPlayerIndex(j)) {
					bool equality = (getScoreFromPlayerIndex(i) == getScoreFromPlayerIndex(j));
					int betValue = 0;
					string resultString = string.Empty;
					switch (i) {
					case 0:
						betValue = player1BetsOtherPlayers [j];
						resultString = PlayernameFromPlayerIndex (j) + "'s\nShadowbet\nplus own bet value.";
						break;
					case 1:
						betValue = player2BetsOtherPlayers [j];
						resultString = PlayernameFromPlayerIndex (j) + "'s\nShadowbet\nplus own bet value.";
						break;
					case 2:
						betValue = player3BetsOtherPlayers [j];
						resultString = PlayernameFromPlayerIndex (j) + "'s\nShadowbet\nplus own bet value.";
						break;
					case 3:
						betValue = player4BetsOtherPlayers [j];
						resultString = PlayernameFromPlayerIndex (j) + "'s\nShadowbet\nplus own bet value.";
						break;
					}
					// A total of zero pays nothing for that pair.
					if (betValue > 0) {
						if (!equality) {
							switch (i) {
							case 0:
								player1Script.Vault += (betValue * 2);
								// Player 1's win is recorded under the one-based key j + 1 and
								// brings the silver reward popup.
								player1Script.betVictoryMap [j + 1] = 1;
								break;
							case 1:
								player2Script.vaultAmount += (betValue * 2);
								break;
							case 2:
								player3Script.vaultAmount += (betValue * 2);
								break;
							case 3:
								player4Script.vaultAmount += (betValue * 2);
								break;
							}
							if (i == 0) {
								popup_animation.OpenPopup("On Every shadowbet winning you get silver rewards.", false, 0f);
								SilverScript.SilverReward(2);
							}
						} else {
							// On equal scores, seat i gets its stake back; the pair's other visit pays seat j.
							switch (i) {
							case 0:
								player1Script.Vault += (betValue);
								player1Script.betVictoryMap [j + 1] = 3;
								break;
							case 1:
								player2Script.vaultAmount += (betValue);
								break;
							case 2:
								player3Script.vaultAmount += (betValue);
								break;
							case 3:
								player4Script.vaultAmount += (betValue);
								break;
							}
						}						
					}
				}
			}
		}
		showTheWinner (winnersList);
	}

	/// <summary>
	/// Name lookup for seats 0 to 3; any other value gives an empty string.
	/// </summary>
	private string getPlayerNameFromIndex(int index) {
		switch (index) {
		case 0:
			return player1Script.playername.text;
		case 1:
			return player2Script.playername.text;
		case 2:
			return player3Script.playername.text;
		case 3:
			return player4Script.playername.text;
		default:
			return string.Empty;
		}
	}

	private string PlayernameFromPlayerIndex(int index) {
		switch (index) {
		case 0:
			return player1Script.playername.text;
		case 1:
			return player2Script.playername.text;
		case 2:
			return player3Script.playername.text;
		case 3:
			return player4Script.playername.text;
		default:
			return string.Empty;
		}
	}

	/// <summary>
	/// Score lookup for seats 0 to 3; any other value gives -1.
	/// </summary>
	private int getScoreFromPlayerIndex(int index) {
		switch (index) {
		case 0:
			return player1Script.playerPoints;
		case 1:
			return player2Script.playerPoints;
		case 2:
			return player3Script.playerPoints;
		case 3:
			return player4Script.playerPoints;
		default:
			return -1;
		}
	}

	/// <summary>
	/// Pays out stakes according to the number of winners, returns each winner's own stake, records
	/// bonuses, moves vaults, syncs and shows the summary. FinalResultPopup results start at minus
	/// each seat's stake and every credit is added to them, so they end as the net gain or loss.
	/// </summary>
	private void showTheWinner(List<int> winnerList) {

		FinalResultPopup.Player1RiskResult = -player1Script.PlayerRiskAmount;
		FinalResultPopup.Player2RiskResult = -player2Script.PlayerRiskAmount;
		FinalResultPopup.Player3RiskResult = -player3Script.PlayerRiskAmount;
		FinalResultPopup.Player4RiskResult = -player4Script.PlayerRiskAmount;

		AfterSetSlideInstruction.text = Resources.Load<TextAsset> ("WinnerInstruction").text;

		// A player 1 win brings silver, statistics, a longer win streak and gold. One
		// GoldReward(3) call is made for each entry of Player1Script.GoldLevelPoints below the
		// current streak, so a streak beyond two entries gives two calls. A loss clears the streak
		// and NumberOfVictories.
		if (winnerList.Contains (0)) {
			NumberOfVictories++;
			popup_animation.OpenPopup("On winning a game, you get silver rewards.", false, 0f);
			SilverScript.SilverReward(1);
			player1Script.playFireWorks ();
			//statistics
			++Player1Script.Statistics.GamesWon;
			// GamesPlayed was raised in prepareForSetAndSlide earlier this round, so the ratio
			// already includes this game.
			Player1Script.Statistics.VictoryRatio = (float)Player1Script.Statistics.GamesWon / (float)Player1Script.Statistics.GamesPlayed;
			Player1Script.Statistics.needToUpdate = true;
			Parameters.incrementContinousWin ();
			foreach (int level in Player1Script.GoldLevelPoints) {
				if (Parameters.getCountinousWin () > level) {
					GoldScript.GoldReward(3);
				}
			}
			Parameters.saveProgressLocal ();
			NeedToSync = true;
		} else {
			Parameters.clearContinousWin ();
			NumberOfVictories = 0;
		}
		if (winnerList.Contains (1)) {
			player2Script.playFireWorks ();
		}
		if (winnerList.Contains (2)) {
			player3Script.playFireWorks ();
		}
		if (winnerList.Contains (3)) {
			player4Script.playFireWorks ();
		}

		List<int> loserList = new List<int> ();
		for (int i = 0; i < 4; i++) {
			if (!winnerList.Contains (i)) {
				loserList.Add (i);
			}
		}

		// One winner: against each lower seat that staked something, the winner takes the smaller
		// of the two stakes, and that seat gets back whatever it staked beyond the winner's stake.
		// Example: winner staked 100, other 150, so the winner gains 100 and the other gets 50
		// back. The division by winnerList.Count is by 1 here.
		if (winnerList.Count < 2) {
			for (int i = 0; i < 4; i++) {
				int seatScore = getScoreFromPlayerIndex (i);

				for (int j = 0; j < 4; j++) {
					if (i != j) {
						int otherSeatScore = getScoreFromPlayerIndex (j);
						if (seatScore > otherSeatScore && winnerList.Contains(i)) {
							bool equality = (seatScore == otherSeatScore) ? true : false;

							string winnerName = string.Empty;
							string LoserName = string.Empty;
							int winnerRisk = 0, LoserRisk = 0;

							switch (i) {
							case 0:
								winnerName = player1Script.playername.text;
								winnerRisk = player1Script.PlayerRiskAmount;
								break;
							case 1:
								winnerName = player2Script.playername.text;
								winnerRisk = player2Script.PlayerRiskAmount;
								break;
							case 2:
								winnerName = player3Script.playername.text;
								winnerRisk = player3Script.PlayerRiskAmount;
								break;
							case 3:
								winnerName = player4Script.playername.text;
								winnerRisk = player4Script.PlayerRiskAmount;
								break;
							}

							switch (j) {
							case 0:
								LoserName = player1Script.playername.text;
								LoserRisk = player1Script.PlayerRiskAmount;
								break;
							case 1:
								LoserName = player2Script.playername.text;
								LoserRisk = player2Script.PlayerRiskAmount;
								break;
							case 2:
								LoserName = player3Script.playername.text;
								LoserRisk = player3Script.PlayerRiskAmount;
								break;
							case 3:
								LoserName = player4Script.playername.text;
								LoserRisk = player4Script.PlayerRiskAmount;
								break;
							}

							// normalRisk is the smaller stake; shadowRisk is the loser's stake
							// above the winner's, or 0.
							int normalRisk = winnerRisk >= LoserRisk ? LoserRisk : winnerRisk;
							int shadowRisk = winnerRisk >= LoserRisk ? 0 : LoserRisk - winnerRisk;

							if (equality) {
								normalRisk = winnerRisk;
							}

							if (LoserRisk > 0) {
								if (normalRisk > 0) {
									switch (i) {
									case 0:
										player1Script.Vault += normalRisk / winnerList.Count;
										FinalResultPopup.Player1RiskResult += normalRisk / winnerList.Count;
										break;
									case 1:
										player2Script.vaultAmount += normalRisk / winnerList.Count;
										FinalResultPopup.Player2RiskResult += normalRisk / winnerList.Count;
										break;
									case 2:
										player3Script.vaultAmount += normalRisk / winnerList.Count;
										FinalResultPopup.Player3RiskResult += normalRisk / winnerList.Count;
										break;
									case 3:
										player4Script.vaultAmount += normalRisk / winnerList.Count;
										FinalResultPopup.Player4RiskResult += normalRisk / winnerList.Count;
										break;
									}
								}

								if (shadowRisk > 0 && !equality) {
									switch (j) {
									case 0:
										player1Script.Vault += shadowRisk / winnerList.Count;
										FinalResultPopup.Player1RiskResult += shadowRisk / winnerList.Count;
										break;
									case 1:
										player2Script.vaultAmount += shadowRisk / winnerList.Count;
										FinalResultPopup.Player2RiskResult += shadowRisk / winnerList.Count;
										break;
									case 2:
										player3Script.vaultAmount += shadowRisk / winnerList.Count;
										FinalResultPopup.Player3RiskResult += shadowRisk / winnerList.Count;
										break;
									case 3:
										player4Script.vaultAmount += shadowRisk / winnerList.Count;
										FinalResultPopup.Player4RiskResult += shadowRisk / winnerList.Count;
										break;
									}
								}
							}
						}
					}
				}
			}
		} else if (winnerList.Count == 2) {
			int biggestRiskPlayerIndex = -1;
			int biggestRiskAmount = 0;
			int TotalWinnerRisk = 0;
			List<int> losers = new List<int> ();
			int elseCaseTotalLoserRiskAmount = 0;
			for (int playerIndex = 0; playerIndex < 4; playerIndex++) {
				switch (playerIndex) {
				case 0:
					if (winnerList.Contains (playerIndex)) {
						if (biggestRiskAmount < player1Script.PlayerRiskAmount) {
							biggestRiskAmount = player1Script.PlayerRiskAmount;
							biggestRiskPlayerIndex = playerIndex;
						}
						TotalWinnerRisk += player1Script.PlayerRiskAmount;
					} else {
						// Every losing seat is added to losers.
						losers.Add (playerIndex);
						elseCaseTotalLoserRiskAmount += player1Script.PlayerRiskAmount;
					}
					break;
				case 1:
					if (winnerList.Contains (playerIndex)) {
						if (biggestRiskAmount < player2Script.PlayerRiskAmount) {
							biggestRiskAmount = player2Script.PlayerRiskAmount;
							biggestRiskPlayerIndex = playerIndex;
						}
						TotalWinnerRisk += player2Script.PlayerRiskAmount;
					} else {
						losers.Add (playerIndex);
						elseCaseTotalLoserRiskAmount += player2Script.PlayerRiskAmount;

					}
					break;
				case 2:
					if (winnerList.Contains (playerIndex)) {
						if (biggestRiskAmount < player3Script.PlayerRiskAmount) {
							biggestRiskAmount = player3Script.PlayerRiskAmount;
							biggestRiskPlayerIndex = playerIndex;
						}
						TotalWinnerRisk += player3Script.PlayerRiskAmount;
					} else {
						losers.Add (playerIndex);
						elseCaseTotalLoserRiskAmount += player3Script.PlayerRiskAmount;

					}
					break;
				case 3:
					if (winnerList.Contains (playerIndex)) {
						if (biggestRiskAmount <= player4Script.PlayerRiskAmount) {
							biggestRiskAmount = player4Script.PlayerRiskAmount;
							biggestRiskPlayerIndex = playerIndex;
						}
						TotalWinnerRisk += player4Script.PlayerRiskAmount;
					} else {
						losers.Add (playerIndex);
						elseCaseTotalLoserRiskAmount += player4Script.PlayerRiskAmount;

					}
					break;
				}
			}

			// Proportions are keyed by position in winnerList, not by seat, and are read back by
			// the same position below.
			Dictionary<int, float> proportionDictionary = new Dictionary<int, float> ();

			for (int i = 0; i < winnerList.Count; i++) {
				switch (winnerList [i]) {
				case 0:
					proportionDictionary.Add (i, ((float)player1Script.PlayerRiskAmount / (float)TotalWinnerRisk));
					break;
				case 1:
					proportionDictionary.Add (i, ((float)player2Script.PlayerRiskAmount / (float)TotalWinnerRisk));
					break;
				case 2:
					proportionDictionary.Add (i, ((float)player3Script.PlayerRiskAmount / (float)TotalWinnerRisk));
					break;
				case 3:
					proportionDictionary.Add (i, ((float)player4Script.PlayerRiskAmount / (float)TotalWinnerRisk));
					break;
				}
			}

			int LoserUnusedAmount = elseCaseTotalLoserRiskAmount;

			for (int i = 0; i < losers.Count; i++) {
				switch (losers [i]) {
				case 0:
					// A refund is the loser's own stake minus the biggest winner stake, and it
					// is paid only when positive.
					int player1Refund = player1Script.PlayerRiskAmount - biggestRiskAmount;
					if (player1Refund > 0) {
						LoserUnusedAmount -= player1Refund;
						// The inner switch tests the same value as the outer case, so the refund
						// goes to that loser's own seat.
						switch (losers [i]) {
						case 0:
							player1Script.Vault += player1Refund;
							FinalResultPopup.Player1RiskResult += player1Refund;
							break;
						case 1:
							player2Script.vaultAmount += player1Refund;
							FinalResultPopup.Player2RiskResult += player1Refund;
							break;
						case 2:
							player3Script.vaultAmount += player1Refund;
							FinalResultPopup.Player3RiskResult += player1Refund;
							break;
						case 3:
							player4Script.vaultAmount += player1Refund;
							FinalResultPopup.Player4RiskResult += player1Refund;
							break;
						}
					}					
					break;
				case 1:
					int player2Refund = player2Script.PlayerRiskAmount - biggestRiskAmount;
					if (player2Refund > 0) {
						LoserUnusedAmount -= player2Refund;
						switch (losers [i]) {
						case 0:
							player1Script.Vault += player2Refund;
							FinalResultPopup.Player1RiskResult += player2Refund;
							break;
						case 1:
							player2Script.vaultAmount += player2Refund;
							FinalResultPopup.Player2RiskResult += player2Refund;
							break;
						case 2:
							player3Script.vaultAmount += player2Refund;
							FinalResultPopup.Player3RiskResult += player2Refund;
							break;
						case 3:
							player4Script.vaultAmount += player2Refund;
							FinalResultPopup.Player4RiskResult += player2Refund;
							break;
						}
					}					
					break;
				case 2:
					int player3Refund = player3Script.PlayerRiskAmount - biggestRiskAmount;
					if (player3Refund > 0) {
						LoserUnusedAmount -= player3Refund;
						switch (losers [i]) {
						case 0:
							player1Script.Vault += player3Refund;
							FinalResultPopup.Player1RiskResult += player3Refund;

							break;
						case 1:
							player2Script.vaultAmount += player3Refund;
							FinalResultPopup.Player2RiskResult += player3Refund;
							break;
						case 2:
							player3Script.vaultAmount += player3Refund;
							FinalResultPopup.Player3RiskResult += player3Refund;
							break;
						case 3:
							player4Script.vaultAmount += player3Refund;
							FinalResultPopup.Player4RiskResult += player3Refund;
							break;
						}
					}
					break;
				case 3:
					int player4Refund = player4Script.PlayerRiskAmount - biggestRiskAmount;
					if (player4Refund > 0) {
						LoserUnusedAmount -= player4Refund;
						switch (losers [i]) {
						case 0:
							player1Script.Vault += player4Refund;
							FinalResultPopup.Player1RiskResult += player4Refund;
							break;
						case 1:
							player2Script.vaultAmount += player4Refund;
							FinalResultPopup.Player2RiskResult += player4Refund;
							break;
						case 2:
							player3Script.vaultAmount += player4Refund;
							FinalResultPopup.Player3RiskResult += player4Refund;
							break;
						case 3:
							player4Script.vaultAmount += player4Refund;
							FinalResultPopup.Player4RiskResult += player4Refund;
							break;
						}
					}
					break;
				}
			}				

			// Each winner's share is the pool times its proportion, rounded down, credited to the
			// seat matched by the outer case.
			for (int i = 0; i < winnerList.Count; i++) {
				switch (winnerList [i]) {
				case 0:
					int player1Share = (int) Mathf.Floor (LoserUnusedAmount * proportionDictionary [i]);
					switch (winnerList [i]) {
					case 0:
						player1Script.Vault += player1Share;
						FinalResultPopup.Player1RiskResult += player1Share;
						break;
					case 1:
						player2Script.vaultAmount += player1Share;
						FinalResultPopup.Player2RiskResult += player1Share;
						break;
					case 2:
						player3Script.vaultAmount += player1Share;
						FinalResultPopup.Player3RiskResult += player1Share;
						break;
					case 3:
						player4Script.vaultAmount += player1Share;
						FinalResultPopup.Player4RiskResult += player1Share;
						break;
					}
					break;
				case 1:
					int player2Share = (int) Mathf.Floor (LoserUnusedAmount * proportionDictionary [i]);
					switch (winnerList [i]) {
					case 0:
						player1Script.Vault += player2Share;
						FinalResultPopup.Player1RiskResult += player2Share;

						break;
					case 1:
						player2Script.vaultAmount += player2Share;
						FinalResultPopup.Player2RiskResult += player2Share;

						break;
					case 2:
						player3Script.vaultAmount += player2Share;
						FinalResultPopup.Player3RiskResult += player2Share;
						break;
					case 3:
						player4Script.vaultAmount += player2Share;
						FinalResultPopup.Player4RiskResult += player2Share;
						break;
					}
					break;
				case 2:
					int player3Share = (int) Mathf.Floor (LoserUnusedAmount * proportionDictionary [i]);
					switch (winnerList [i]) {
					case 0:
						player1Script.Vault += player3Share;
						FinalResultPopup.Player1RiskResult += player3Share;

						break;
					case 1:
						player2Script.vaultAmount += player3Share;
						FinalResultPopup.Player2RiskResult += player3Share;

						break;
					case 2:
						player3Script.vaultAmount += player3Share;
						FinalResultPopup.Player3RiskResult += player3Share;
						break;
					case 3:
						player4Script.vaultAmount += player3Share;
						FinalResultPopup.Player4RiskResult += player3Share;
						break;
					}
					break;
				case 3:
					int player4Share = (int) Mathf.Floor (LoserUnusedAmount * proportionDictionary [i]);
					switch (winnerList [i]) {
					case 0:
						player1Script.Vault += player4Share;
						FinalResultPopup.Player1RiskResult += player4Share;
						break;
					case 1:
						player2Script.vaultAmount += player4Share;
						FinalResultPopup.Player2RiskResult += player4Share;
						break;
					case 2:
						player3Script.vaultAmount += player4Share;
						FinalResultPopup.Player3RiskResult += player4Share;
						break;
					case 3:
						player4Script.vaultAmount += player4Share;
						FinalResultPopup.Player4RiskResult += player4Share;
						break;
					}
					break;
				}
			}
		} else if (winnerList.Count == 3) {
			int winnerHugeRiskAmount = 0;
			int winnerTotalRisk = 0;
			for (int k = 0; k < 4; k++) {
				if (winnerList.Contains (k)) {
					switch (k) {
					case 0:
						if (winnerHugeRiskAmount < player1Script.PlayerRiskAmount) {
							winnerHugeRiskAmount = player1Script.PlayerRiskAmount;
						}
						winnerTotalRisk += player1Script.PlayerRiskAmount;
						break;
					case 1:
						if (winnerHugeRiskAmount < player2Script.PlayerRiskAmount) {
							winnerHugeRiskAmount = player2Script.PlayerRiskAmount;
						}
						winnerTotalRisk += player2Script.PlayerRiskAmount;
						break;
					case 2:
						if (winnerHugeRiskAmount < player3Script.PlayerRiskAmount) {
							winnerHugeRiskAmount = player3Script.PlayerRiskAmount;
						}
						winnerTotalRisk += player3Script.PlayerRiskAmount;
						break;
					case 3:
						if (winnerHugeRiskAmount < player4Script.PlayerRiskAmount) {
							winnerHugeRiskAmount = player4Script.PlayerRiskAmount;
						}
						winnerTotalRisk += player4Script.PlayerRiskAmount;
						break;
					}
				}
			}

			Dictionary<int, float> proportionDictionary = new Dictionary<int, float> ();

			for (int i = 0; i < winnerList.Count; i++) {
				switch (winnerList [i]) {
				case 0:
					proportionDictionary.Add (i, ((float)player1Script.PlayerRiskAmount / (float)winnerTotalRisk));
					break;
				case 1:
					proportionDictionary.Add (i, ((float)player2Script.PlayerRiskAmount / (float)winnerTotalRisk));
					break;
				case 2:
					proportionDictionary.Add (i, ((float)player3Script.PlayerRiskAmount / (float)winnerTotalRisk));
					break;
				case 3:
					proportionDictionary.Add (i, ((float)player4Script.PlayerRiskAmount / (float)winnerTotalRisk));
					break;
				}
			}

			int LoserTotalRisk = 0;
			int LoserRiskIndex = -1;
			for (int i = 0; i < 4; i++) {
				if (!winnerList.Contains (i)) {
					switch (i) {
					case 0:
						LoserTotalRisk += player1Script.PlayerRiskAmount;
						LoserRiskIndex = i;
						break;
					case 1:
						LoserTotalRisk += player2Script.PlayerRiskAmount;
						LoserRiskIndex = i;
						break;
					case 2:
						LoserTotalRisk += player3Script.PlayerRiskAmount;
						LoserRiskIndex = i;
						break;
					case 3:
						LoserTotalRisk += player4Script.PlayerRiskAmount;
						LoserRiskIndex = i;
						break;
					}
					// The loop stops at the first seat that is not a winner; with three winners
					// there is only one.
					if (LoserRiskIndex > -1) {
						break;
					}
				}
			}

			// ShareValueForWinner caps what the winners take together at the biggest winner stake.
			int ShareValueForWinner = winnerHugeRiskAmount <= LoserTotalRisk ? winnerHugeRiskAmount : LoserTotalRisk;
			if (LoserTotalRisk > 0 && LoserRiskIndex > -1) {
				for (int i = 0; i < winnerList.Count; i++) {
					switch (winnerList [i]) {
					case 0:
						player1Script.Vault += (int)(ShareValueForWinner * proportionDictionary [i]);
						FinalResultPopup.Player1RiskResult += (int)(ShareValueForWinner * proportionDictionary [i]);
						break;
					case 1:
						player2Script.vaultAmount += (int)(ShareValueForWinner * proportionDictionary [i]);
						FinalResultPopup.Player2RiskResult += (int)(ShareValueForWinner * proportionDictionary [i]);
						break;
					case 2:
						player3Script.vaultAmount += (int)(ShareValueForWinner * proportionDictionary [i]);
						FinalResultPopup.Player3RiskResult += (int)(ShareValueForWinner * proportionDictionary [i]);
						break;
					case 3:
						player4Script.vaultAmount += (int)(ShareValueForWinner * proportionDictionary [i]);
						FinalResultPopup.Player4RiskResult += (int)(ShareValueForWinner * proportionDictionary [i]);
						break;
					}
				}

				if (LoserTotalRisk > winnerHugeRiskAmount) {
					int unusedAmount = LoserTotalRisk - winnerHugeRiskAmount;
					switch (LoserRiskIndex) {
					case 0:
						player1Script.Vault += unusedAmount;
						FinalResultPopup.Player1RiskResult += unusedAmount;
						break;
					case 1:
						player2Script.vaultAmount += unusedAmount; 
						FinalResultPopup.Player2RiskResult += unusedAmount;
						break;
					case 2:
						player3Script.vaultAmount += unusedAmount;
						FinalResultPopup.Player3RiskResult += unusedAmount;
						break;
					case 3:
						player4Script.vaultAmount += unusedAmount;
						FinalResultPopup.Player4RiskResult += unusedAmount;
						break;
					}
				}
			}
		}
		// Every winner gets its own stake back, which cancels its starting minus in
		// FinalResultPopup; losers' stakes stay lost apart from the refunds above. Example: a
		// single winner staking 100 against three seats each staking 100 ends at -100 + 300 + 100
		// = +300.
		for (int i = 0; i < winnerList.Count; i++) {
			int winnerRisk = 0;
			switch (winnerList [i]) {
			case 0: 
				winnerRisk = player1Script.PlayerRiskAmount;
				break;
			case 1:
				winnerRisk = player2Script.PlayerRiskAmount;
				break;
			case 2:
				winnerRisk = player3Script.PlayerRiskAmount;
				break;
			case 3:
				winnerRisk = player4Script.PlayerRiskAmount;
				break;
			}
			switch (winnerList [i]) {
			case 0:
				player1Script.Vault += winnerRisk;
				FinalResultPopup.Player1RiskResult += winnerRisk;
				break;
			case 1:
				player2Script.vaultAmount += winnerRisk;
				FinalResultPopup.Player2RiskResult += winnerRisk;
				break;
			case 2:
				player3Script.vaultAmount += winnerRisk;
				FinalResultPopup.Player3RiskResult += winnerRisk;
				break;
			case 3:
				player4Script.vaultAmount += winnerRisk;
				FinalResultPopup.Player4RiskResult += winnerRisk;
				break;
			}
		}

		AddNetRankAndBonus(winnerList);
		Pot.SetActive (false);
		// Mode 1 moves player 1's round vault into the global vault every round and empties the
		// in-game vault; mode 2 does so only after round 5.
		if (Parameters.current_mode == 1) {
			Parameters.GlobalVaultAmount += player1Script.Vault;
			Parameters.setInGameVault (0);
			Login.updateVault (Parameters.GlobalVaultAmount);
		} else if (Parameters.current_mode == 2) {
			if (Parameters.getCurrentRoundNumber () > 5) {
				Parameters.GlobalVaultAmount += player1Script.Vault;
				Parameters.setInGameVault (0);
				Login.updateVault (Parameters.GlobalVaultAmount);
			}
		}
		Sync ();
		// The won amount is measured from the carry-over baseline, which then moves to the current
		// vaults so the next round measures from here.
		Tweet.wonAmount = player1Script.Vault - Parameters.player1CarryOverVault;
		Parameters.player1CarryOverVault = player1Script.Vault;
		Parameters.player2CarryOverVault = player2Script.vaultAmount;
		Parameters.player3CarryOverVault = player3Script.vaultAmount;
		Parameters.player4CarryOverVault = player4Script.vaultAmount;

		FinalSummary.SetActive (true);
		// The summary starts just above the background's top edge and slides down with an elastic
		// ease over 2 seconds until its bottom meets the background's bottom edge.
		FinalSummary.transform.position = new Vector3 (0, FinalSummary.transform.GetComponent <Renderer>().bounds.size.y * 0.75f + background.transform.GetComponent <Renderer>().bounds.size.y * 0.5f + background.transform.position.y,FinalSummary.transform.position.z);
		Hashtable moveTable = new Hashtable();
		moveTable.Add ("y", (- background.transform.GetComponent<Renderer> ().bounds.size.y * 0.5f + background.transform.position.y + FinalSummary.transform.GetComponent<Renderer> ().bounds.size.y * 0.5f));
		FinalSummary.transform.localScale = new Vector3 (1.15f, 1.15f, FinalSummary.transform.localScale.z);
		moveTable.Add ("time", 2f);
		moveTable.Add ("easetype", iTween.EaseType.easeOutElastic);
		iTween.MoveTo (FinalSummary.gameObject, moveTable);
		if (Parameters.current_mode == 2) {
			// In mode 2, gold is given only after round 5 and only when WinnerPopupScript.NetRank1
			// is 1.
			if (Parameters.getCurrentRoundNumber () > 5 && WinnerPopupScript.NetRank1 == 1) {
				popup_animation.OpenPopup ("On winning tournament you get one gold bar.", false, 0f);
				GoldScript.GoldReward(2);
			}

			// Each round's scores go in its own column; the round number counts from 1 and
			// FinishRoundScript moves it on when the next round loads.
			Parameters.playerRoundScores1 [Parameters.getCurrentRoundNumber () - 1] = player1Script.playerPoints;
			Parameters.playerRoundScores2 [Parameters.getCurrentRoundNumber () - 1] = player2Script.playerPoints;
			Parameters.playerRoundScores3 [Parameters.getCurrentRoundNumber () - 1] = player3Script.playerPoints;
			Parameters.playerRoundScores4 [Parameters.getCurrentRoundNumber () - 1] = player4Script.playerPoints;

			if (Tweet.wonAmount > 0) {
				WinnerText.text = "You won $" + Parameters.WesternNumber (Tweet.wonAmount) + ".\nTournament rank of yours' is:" + WinnerPopupScript.NetRank1;
			} else {
				WinnerText.text = "Tournament rank of yours' is:" + WinnerPopupScript.NetRank1;
			}
		}
		FinishRoundButton.SetActive (true);
		// The next-round sprite is shown only in mode 2 while the round number is still below 5,
		// the tournament's last round. Every other case shows the main-menu sprite.
		if (Parameters.current_mode == 2 && Parameters.getCurrentRoundNumber () < 5) {
			FinishRoundRenderer.sprite = NextRoundButtonSprite;
		} else {
			FinishRoundRenderer.sprite = MainMenuButtonSprite;
		}
		// The share buttons appear only when the round's vault gain is positive.
		if (Tweet.wonAmount > 0) {
			tweetButton.SetActive (true);
			FbShareButton.SetActive (true);
		} else {
			tweetButton.SetActive (false);
			FbShareButton.SetActive (false);
		}

	}

	/// <summary>
	/// Each winner gains 100 bonus and one victory in WinnerPopupScript's statics, which keep their
	/// values across scene loads until resetParameters runs.
	/// </summary>
	private void AddNetRankAndBonus(List<int> winnerList) {
		for (int i = 0; i < winnerList.Count; i++) {
			switch (winnerList [i]) {
			case 0:
				WinnerPopupScript.player1Bonus += 100;
				WinnerPopupScript.player1Victory++;
				break;
			case 1:
				WinnerPopupScript.player2Bonus += 100;
				WinnerPopupScript.player2Victory++;
				break;
			case 2:
				WinnerPopupScript.player3Bonus += 100;
				WinnerPopupScript.player3Victory++;
				break;
			case 3:
				WinnerPopupScript.player4Bonus += 100;
				WinnerPopupScript.player4Victory++;
				break;
			}
		}
	}

	/// <summary>
	/// Moves winners to spots spread across the background width by count: one winner to the
	/// centre, two at a quarter of the width either side of it, and larger counts at other fixed
	/// fractions of that width.
	/// </summary>
	private void ArrangeTheWinners(List<int> winnerList) {
		switch (winnerList.Count) {
		case 1:
			Transform winnerTransform = GetWinnerFromWinnerIndex (winnerList [0]);
			if (winnerTransform != null) {
				MoveWinners (winnerTransform, new Vector3 (0, 0, winnerTransform.position.z));
			}
			break;
		case 2:
			Transform winnerTransform1 = GetWinnerFromWinnerIndex (winnerList [0]);
			Transform winnerTransform2 = GetWinnerFromWinnerIndex (winnerList [1]);
			if (winnerTransform1 != null) {
				MoveWinners (winnerTransform1, new Vector3 ((-background.transform.GetComponent<Renderer> ().bounds.size.x * 0.25f), 0, winnerTransform1.position.z));
			}
			if (winnerTransform2 != null) {
				MoveWinners (winnerTransform2, new Vector3 (background.transform.GetComponent<Renderer> ().bounds.size.x * 0.25f, 0, winnerTransform2.position.z));
			}
			break;
		case 3:
			Transform firstOfThree = GetWinnerFromWinnerIndex (winnerList [0]);
			Transform secondOfThree = GetWinnerFromWinnerIndex (winnerList [1]);
			Transform thirdOfThree = GetWinnerFromWinnerIndex (winnerList [2]);
			for (int i = 0; i < winnerList.Count; i++) {
				Debug.Log ("Winner Indices:" + winnerList [i]);
			}
			if (firstOfThree != null) {
				MoveWinners (firstOfThree, new Vector3 (-background.transform.GetComponent<Renderer> ().bounds.size.x * 0.33f, 0, firstOfThree.position.z));
			}
			if (secondOfThree != null) {
				MoveWinners (secondOfThree, new Vector3 (0, 0, secondOfThree.position.z));		
			}
			if (thirdOfThree != null) {
				MoveWinners (thirdOfThree, new Vector3 (-background.transform.GetComponent<Renderer> ().bounds.size.x * 0.33f, 0, thirdOfThree.position.z));		
			}
			break;
		case 4:
			Transform firstOfFour = GetWinnerFromWinnerIndex (winnerList [0]);
			Transform secondOfFour = GetWinnerFromWinnerIndex (winnerList [1]);
			Transform thirdOfFour = GetWinnerFromWinnerIndex (winnerList [2]);
			Transform fourthOfFour = GetWinnerFromWinnerIndex (winnerList [3]);
			if (firstOfFour != null) {
				MoveWinners (firstOfFour, new Vector3 (-background.transform.GetComponent<Renderer> ().bounds.size.x * 0.2f, 0, firstOfFour.position.z));
			}
			if (secondOfFour != null) {
				MoveWinners (secondOfFour, new Vector3 (-background.transform.GetComponent<Renderer> ().bounds.size.x * 0.4f, 0, secondOfFour.position.z));		
			}
			if (thirdOfFour != null) {
				MoveWinners (thirdOfFour, new Vector3 (background.transform.GetComponent<Renderer> ().bounds.size.x * 0.2f, 0, thirdOfFour.position.z));		
			}
			if (fourthOfFour != null) {
				MoveWinners (fourthOfFour, new Vector3 (background.transform.GetComponent<Renderer> ().bounds.size.x * 0.4f, 0, fourthOfFour.position.z));		

			}
			break;
		}
	}

	/// <summary>
	/// Tweens only x and y, over 1 second, so z stays where it was.
	/// </summary>
	private void MoveWinners(Transform playerTransform, Vector3 targetPosition) {
		Hashtable moveTable = new Hashtable();
		moveTable.Add ("x", targetPosition.x);
		moveTable.Add ("y", targetPosition.y);
		moveTable.Add ("time", 1.0f);
		iTween.MoveTo (playerTransform.gameObject, moveTable);
	}

	private string GetWinnerNameFromWinnerIndex(int index) {
		switch (index) {
		case 0:
			return player1Script.playername.text;
		case 1:
			return player2Script.playername.text;
		case 2:
			return player3Script.playername.text;
		case 3:
			return player4Script.playername.text;
		default:
			return string.Empty;
		}
	}

	/// <summary>
	/// Returns null for any value outside 0 to 3, and the callers skip a null result.
	/// </summary>
	private Transform GetWinnerFromWinnerIndex(int index) {
		switch (index) {
		case 0:
			return player1Script.transform;
		case 1:
			return player2Script.transform;
		case 2:
			return player3Script.transform;
		case 3:
			return player4Script.transform;
		default:
			return null;
		}
	}

	/// <summary>
	/// Resets shared turn state and hands the turn to turnIndex. When risking is finished, the
	/// state moves to DRAWING_DOMINO first; Parameters.currentTurnCounter is then overwritten with
	/// turnIndex, and no seat gets setForTurn in that call, because setForTurn needs
	/// INITIAL_RISKING or GAMEPLAY.
	/// </summary>
	private void preparePlayerForTurn(int turnIndex) {
	
		player1Script.needToPassTurn = false;
		if (playPasaHelper.activeSelf) {
			playPasaHelper.SetActive (false);
		}
		player1Script.untouchedTimer = 0;
		if (playerSlider.gameObject.activeSelf) {
			playerSlider.closeSlider ();
		}

		// The move to dealing needs all four seats to have confirmed their risk.
		if (Parameters.currentGameState == Parameters.INITIAL_RISKING && player1Script.riskConfirmed && player2Script.riskConfirmed && player3Script.riskConfirmed && player4Script.riskConfirmed) {
			Parameters.currentGameState = Parameters.DRAWING_DOMINO;
			Parameters.currentTurnCounter = 0;
			Invoke ("setAllowAllocateDomino", 1.5f);
			riskButtonScript.setForShadowBet ();
		}

		// Accept and decline are shown only on player 1's turn.
		if (turnIndex == 0) {
			acceptButton.SetActive (true);
			declineButton.SetActive (true);
		} else {
			acceptButton.SetActive (false);
			declineButton.SetActive (false);
		}
		riskButtonScript.resetPosition ();
		// Clearing invokeTurnFlag lets the next invokeNextTurn schedule again.
		invokeTurnFlag = false;
		// A new turn waits one full bot gap before any bot acts.
		Parameters.allowBotToPlayTurn = false;
		botTurnPlayTimer = Parameters.botTurnPlayGapTimerDuration;
		clearAllDominoSolutionList ();
		// A tile player 1 still holds returns to the hand, and its solution tiles are destroyed.
		if (Parameters.pickedUpDomino != null) {
			destroySolutionDominos ();
			Parameters.pickedUpDomino.DropDominoToBirthPlace ();	
			Parameters.pickedUpDomino.clearSolutionDominoList ();
		}
		Parameters.pickedUpDomino = null;
		// Every turn starts with the full Parameters.gameTimeDuration.
		gameTimer = Parameters.gameTimeDuration;
		Parameters.currentTurnCounter = turnIndex;
		player1Script.setForNormal ();
		player2Script.setForNormal ();
		player3Script.setForNormal ();
		player4Script.setForNormal ();

		// Each seat's chip stake record is cleared for the new turn.
		player1Script.clearChipStakeDictionary ();
		player2Script.clearChipStakeDictionary ();
		player3Script.clearChipStakeDictionary ();
		player4Script.clearChipStakeDictionary ();

		if (Parameters.currentGameState == Parameters.INITIAL_RISKING) {
			theRiskAmountText.gameObject.SetActive (true);
		} 

		if (Parameters.currentGameState == Parameters.INITIAL_RISKING || Parameters.currentGameState == Parameters.GAMEPLAY) {

			switch (Parameters.currentTurnCounter) {
			case 0:
				player1Script.setForTurn ();
				theRiskAmountText.gameObject.SetActive (true);
				// During risking with help on, the plus-button helper pauses the game; during
				// GAMEPLAY player 1's best available score is checked, and domino help may pause
				// the game.
				if (Parameters.currentGameState == Parameters.INITIAL_RISKING) {
					if (Parameters.helpIsEnabled) {
						plusButtonHelper.SetActive (true);
						Parameters.gameIsPaused = true;
						player1Script.PlayerParametersHelper.SetActive (true);
					}
				} else if (Parameters.currentGameState == Parameters.GAMEPLAY) {
					player1Script.checkMaximumAvailableScore ();
					if (Parameters.dominoHelpIsEnabled) {
						Parameters.gameIsPaused = true;
						pasaHelpPopup.SetActive (true);
					}
				}
				break;
			case 1:
				player2Script.setForTurn ();
				break;
			case 2:
				player3Script.setForTurn ();
				break;
			case 3:
				player4Script.setForTurn ();
				break;
			}			
		}

		// A locked board ends play at this turn change and goes to set and slide, with a popup
		// that names the last seat to play pasa as the set and slider.
		if (Parameters.isBoardLocked) {
			prepareForSetAndSlide ();
			popup_animation.OpenPopup ("The board is locked.In this case the last player who played pasa will be a set&Slider.", true, 10f);
		}
	}
}
