using UnityEngine;
using System.Collections.Generic;
using Parse;
using System;

/// <summary>
/// Parameters is the container of global variables and system settings to be used for this game.
/// It derives from Unity's MonoBehaviour so that some of the functionalities of Unity can be
/// be incorporated into it, such as Coroutine (StartCoroutine)
/// </summary>

#region Parameter class
public class Parameters : MonoBehaviour {

	#region "PUBLIC VARIABLES"
	/// <summary>
	/// These are variables with public access modifiers.  We define variables
	/// with access modifiers like these so that it can be accessible all over
	/// this C# solution. Take note also that we use the "static" keyword so
	/// that it can share the same memory used across all scenes.
	/// </summary>

	// whether the board is locked during animation or before the game started
	public static bool isBoardLocked = false;		

	// we indicate whether the round is set for pause/resume occassion
	public static bool isRoundSet = false;

	// flags player's current turn, see @Player to see available players
	public static int currentTurnCounter = -1;

	// we need this to know the current count of games created in multiplayer
	// @see InitMultiplayer() in Game.cs
	public static int gameCounts = 0;

	// whether the match ends or not, used also as flags in 
	// displaying scorecard and checking entries @Update() in Game.cs
	public static bool isGameOver = false;

	// determines whether the current tile slotted is spinner
	// see @DominoScript and @Spawner to find out how we 
	// identify the spinner tile
	public static DominoScript TheSpinner = null;

	// initial payin amount, the value to be deducted before the round
	public static int initialPayInAmount = 10000;

	// the global vault amount for each player
	public static int GlobalVaultAmount = 10000;
	// the initial risking amount for players to start playing, used in
	// binding minimum risk to player
	public static int initialRiskAmount = 0;
	// the minimum shadow bet amount
	public static int minimumShadowBetAmount = 0;
	// indicates whether the game is paused or not, we use the value when we display dialogs,
	// we supress some functionalities, see @Game.cs GamePause(), @Game.cs GameResume(), @HomeScene .cs GamePause(), 
	//@HomeScene.cs GameResume()
	public static bool gameIsPaused = false;


	// indicates whether help is supplied or not for rules
	public static bool helpIsEnabled = false;

	// indicates whether help is supplied or not for domino game
	public static bool dominoHelpIsEnabled = false;

	// number of rounds to play
	// to set level, see ButtonActionHandler.cs GotoSingle(), GotoFive(), GotoTour()
	public static int noOfRounds = 1;			// hands on 1, 5, 10

	// current round level
	public static int current_level = 1;

	// current home mode, 1=single, 2=five, 3=tour
	public static int current_mode = 1;

	// index flag for popup menus, see @Parameters SCORECARD_POPUP, GOTOHOME_POPUP, etc
	public static int popup_index = -1;

	// flag that save the rounds scores of every player
	public static List<int> playerRoundScores1 = new List<int>();
	/// <summary>
	/// These lists stay empty until initPlayerRoundScores fills each with five zeros.
	/// </summary>
	public static List<int> playerRoundScores2 = new List<int>();
	public static List<int> playerRoundScores3 = new List<int>();
	public static List<int> playerRoundScores4 = new List<int>();

	// allows bot to pay turn or not
	public static bool allowBotToPlayTurn = false;
    
	// constains taken out/out of board tile during bot's turn
	// we need to put it back when taking turn.
	public static DominoScript pickedUpDomino = null;

	// These are variables with public access modifiers.  We define variables
	// with access modifiers like these so that it can be accessible all over
	// this C# solution. Take note also that we use the "static" keyword so
	// that it can share the same memory used across all scenes.
	public static Dictionary<string, int> dominoOccupationMap = 
		new Dictionary<string, int> ();
	public static int GamePotAmount = 0;

	public const float StoneIconScale = 0.4f;
	// Stones positioning in playing form
	public const int player_index = 0;



	#endregion

	#region "PARSE RELATED CONSTANTS"
	/// <summary>
	/// PlayerPrefs key holding one of SYNC_YES, SYNC_NO or SYNC_NOTSET.
	/// </summary>
	private const string SYNC_STATUS = "sync_status";
	public const int SYNC_YES = 1;
	public const int SYNC_NO = 2;
	public const int SYNC_NOTSET = 3;
	public const string PARSE_CLASSNAME = "PasaUserVault"; 
	public const string PARSE_GUEST_CLASSNAME = "GuestUsers";
	// fields
	public const string PARSE_USERID = "userId";
	public const string PARSE_GUESTID = "guid";
	public const string PARSE_globalVault = "globalVault";
	public const string PARSE_inGameVault = "inGameVault";
	public const string PARSE_LEVEL = "userLevel";
	public const string PARSE_STATISTICS = "Statistics";
	public const string PARSE_ACHIEVEMENTS = "Achievements";
	public const string PARSE_SILVER = "Silver";
	public const string PARSE_GOLD = "Gold";
	public const string PARSE_SPIN = "boughtSpin";

	public class ChipPurchasePackages{
		public const int COMMODITY_GOLD = 1;
		public const int COMMODITY_SILVER = 2;
		public string ID;
		public int NumberOfChips;
		public int Commodity;
		public int CommodityQuantity;
		public float discounts;
		public bool isOnDiscount;
		public ChipPurchasePackages(string id,int noOfChips,int CommodityType,int Quantity,bool discount,float discountPerc)
		{
			ID = id;
			NumberOfChips = noOfChips;
			Commodity = CommodityType;
			CommodityQuantity = Quantity;
			isOnDiscount = discount;
			discounts = discountPerc;
		}
		/// <summary>
		/// Every field is read with "as string", so values must arrive as JSON strings. A missing
		/// key throws KeyNotFoundException. A non-string count becomes null and converts to 0,
		/// while a non-string discount makes float.Parse throw.
		/// </summary>
		public ChipPurchasePackages(System.Collections.Generic.Dictionary<string,object> jsonChipPackages)
		{
			ID = jsonChipPackages["ID"] as string;
			NumberOfChips = System.Convert.ToInt32(jsonChipPackages["NumberOfChips"] as string);
			Commodity = System.Convert.ToInt32(jsonChipPackages["Commodity"] as string);
			CommodityQuantity = System.Convert.ToInt32(jsonChipPackages["CommodityQuantity"] as string);
			discounts = float.Parse(jsonChipPackages["discounts"] as string);
			string onDiscount = jsonChipPackages["isOnDiscount"] as string;
			// Only the exact lowercase texts set the flag; anything else leaves isOnDiscount at
			// its default false.
			if(onDiscount == "true")
				isOnDiscount = true;
			else if(onDiscount == "false")
				isOnDiscount = false;
		}
		/// <summary>
		/// Integer division truncates instead of rounding, so 1500 chips shows "1K" and 2,999,999
		/// shows "2M". Values below 1000, including negatives, are returned unchanged.
		/// </summary>
		public string getValue()
		{
			
			if(NumberOfChips < 1000)
				return NumberOfChips.ToString();
			else if(NumberOfChips < 1000000)
			{
				int divid = NumberOfChips / 1000;
				return divid.ToString() + "K";
			}
			else if(NumberOfChips < 1000000000)
			{
				int divid = NumberOfChips / 1000000;
				return divid.ToString() + "M";
			}
			else
			{
				int divid = NumberOfChips / 1000000000;
				return divid.ToString() + "B";
			}
		}
		public string getCommodityName (bool inUpper = true)
		{
			// Any other commodity value returns lowercase "undefined" regardless of inUpper.
			if(Commodity == COMMODITY_GOLD)
				return inUpper ? "GOLD" : "gold";
			else if (Commodity == COMMODITY_SILVER)
				return inUpper ? "SILVER" : "silver";
			else
				return "undefined";
		}
	}

	#endregion



	#region "CONSTANT GAME STATES"
	// identifier for scorecard and gohome popups, when save, @Game.cs SaveOnGoHome
	public const int SCORECARD_POPUP = 1;
	/// <summary>
	/// All popup ids share popup_index, whose initial -1 equals EMPTY_POPUP, so these values and
	/// the profile popup values must stay distinct.
	/// </summary>
	public const int GOTOHOME_POPUP = 2;
	public const int SETTING_POPUP = 3;

	// indicates a popup has already ended its mission so we can set @Game.cs.setEndWaiting(false)
	public const int EMPTY_POPUP = -1;

	// holder for popup and profile icon after onPop() event
	public const int PROFILEPOPUP_PLAYER1 = 4;
	public const int PROFILEPOPUP_PLAYER2 = 5;
	public const int PROFILEPOPUP_PLAYER3 = 6;
	public const int PROFILEPOPUP_PLAYER4 = 7;

	// these are definition of game levels, we have single, five, tour levels
	public const int SINGLE_ROUND = 1;
	/// <summary>
	/// Same 1 to 3 numbering as current_mode.
	/// </summary>
	public const int FIVE_ROUND = 2;
	public const int WORLD_TOUR_ROUND = 3;

	// constants are use to define who takes turn in the game
	public const int player1Turn = 0;
	/// <summary>
	/// Turn values run from 0 to 3 in player order. currentTurnCounter starts at -1, which matches
	/// none of them.
	/// </summary>
	public const int player2Turn = 1;
	public const int player3Turn = 2;
	public const int player4Turn = 3;

	// player game play duration
	public const float gameTimeDuration = 40f;

	// bot turn paid gap timer duration
	public const float botTurnPlayGapTimerDuration = 3f;

	// on board domino scale
	public const float onBoardDominoScale = 0.7f; 

	// constants are use to define the game state in the game
	public const int	INITIAL_RISKING = 1;
	/// <summary>
	/// currentGameState is never initialized, so it is 0 and matches none of these states until
	/// assigned.
	/// </summary>
	public const int	WASHING = 2;
	public const int	GAMEPLAY = 3;
	public const int	GAMEOVER = 4;
	public const int	DRAWING_DOMINO = 5;

	// current game state i.e washing, initial_risking, gameplay and gameover
	public static int currentGameState;

	// animation timer gap time gap
	public const float takeDominoTimeGap = 0.2f;

	// animation timer gap's duration
	public const float takeDominoDuration = 0.3f;

	#endregion

	#region Constants

	// this would contains the invitable friend(s)
	public static string[] invitable_friends;

	// used to save the quitter's own gold
	public static int  player1CarryOverVault;

	// used for first time start when the game starts
	public static int player2CarryOverVault;

	// the carry over profit (quitter's gold) in multiplayer
	public static int player3CarryOverVault;
	public static int player4CarryOverVault;

	// the flag used to track player's gold within the game only
	// we use this to check if user is cheating or has exploits
	public static int player1InGameVault;

	// the parse SDK's object instance
	public static ParseObject
	currentParseObject;

	// flag used as base comparison for last amount recorded 
	// will be compared to current amount during high score entry
	public static int player1VaultLastAmount;
	public static int player2VaultLastAmount;
	public static int player3VaultLastAmount;
	public static int player4VaultLastAmount;


	/// <summary>
	/// Stored as SYNC_YES or SYNC_NO. getSyncStatus returns SYNC_NOTSET when nothing was ever
	/// written, so "never saved" stays distinct from "saved but not synced".
	/// </summary>
	private static void setSyncStatus(bool value)
	{
		PlayerPrefs.SetInt (SYNC_STATUS, value ? SYNC_YES : SYNC_NO);
	}
	public static int getSyncStatus()
	{
		return PlayerPrefs.GetInt (SYNC_STATUS, SYNC_NOTSET);
	}

	public static void ProgressSyncComplete()
	{
		setSyncStatus (true);
	}

	/// <summary>
	/// Marks progress unsynced, then writes zero or empty values over the stored progress keys.
	/// </summary>
	public static void clearProgressLocal ()
	{
		setSyncStatus (false);

		PlayerPrefs.SetInt ("pasa_userLevel", 0);
		PlayerPrefs.SetInt ("pasa_globalVault", 0);
		PlayerPrefs.SetInt ("pasa_inGameVault", 0);
		PlayerPrefs.SetString ("pasa_guestid", string.Empty);

		PlayerPrefs.SetInt ("pasa_Silver", 0);
		PlayerPrefs.SetInt ("pasa_Gold", 0);
		PlayerPrefs.SetString ("pasa_Statistics", string.Empty);
		PlayerPrefs.SetString ("pasa_Achievements", string.Empty);
		PlayerPrefs.SetInt ("pasa_spin", 0);
	}

	/// <summary>
	/// Marks the local copy unsynced before writing it; only ProgressSyncComplete sets it back to
	/// SYNC_YES. The login state decides which id field is copied, userId or guid, so
	/// getProgressLocal must run under the same login state to read the matching key.
	/// currentParseObject must already hold every field read here.
	/// </summary>
	public static void saveProgressLocal ()
	{
		setSyncStatus (false);
		if (FB.IsLoggedIn)
		{
			PlayerPrefs.SetInt ("pasa_userLevel",		currentParseObject.Get<int>(PARSE_LEVEL));
			PlayerPrefs.SetInt ("pasa_globalVault",	currentParseObject.Get<int>(PARSE_globalVault));
			PlayerPrefs.SetInt ("pasa_inGameVault",	currentParseObject.Get<int>(PARSE_inGameVault));
			PlayerPrefs.SetString ("pasa_userId",	currentParseObject.Get<string>(PARSE_USERID));

			PlayerPrefs.SetInt ("pasa_Silver",		currentParseObject.Get<int>(PARSE_SILVER));
			PlayerPrefs.SetInt ("pasa_Gold",			currentParseObject.Get<int>(PARSE_GOLD));
			PlayerPrefs.SetString ("pasa_Statistics", currentParseObject.Get<string>(PARSE_STATISTICS));
			PlayerPrefs.SetString ("pasa_Achievements", currentParseObject.Get<string>(PARSE_ACHIEVEMENTS));
			// The flag is saved as SYNC_YES/SYNC_NO rather than 1/0. getProgressLocal compares
			// against SYNC_YES, so the 0 written by clearProgressLocal also reads back as false.
			PlayerPrefs.SetInt ("pasa_spin",			currentParseObject.Get<bool>(PARSE_SPIN) ? SYNC_YES : SYNC_NO);
		}
		else
		{
			PlayerPrefs.SetInt ("pasa_userLevel",		currentParseObject.Get<int>(PARSE_LEVEL));
			PlayerPrefs.SetInt ("pasa_globalVault",	currentParseObject.Get<int>(PARSE_globalVault));
			PlayerPrefs.SetInt ("pasa_inGameVault",	currentParseObject.Get<int>(PARSE_inGameVault));
			PlayerPrefs.SetString ("pasa_guestid",	currentParseObject.Get<string>(PARSE_GUESTID));

			PlayerPrefs.SetInt ("pasa_Silver",		currentParseObject.Get<int>(PARSE_SILVER));
			PlayerPrefs.SetInt ("pasa_Gold",			currentParseObject.Get<int>(PARSE_GOLD));
			PlayerPrefs.SetString ("pasa_Statistics", currentParseObject.Get<string>(PARSE_STATISTICS));
			PlayerPrefs.SetString ("pasa_Achievements", currentParseObject.Get<string>(PARSE_ACHIEVEMENTS));
			PlayerPrefs.SetInt ("pasa_spin",			currentParseObject.Get<bool>(PARSE_SPIN) ? SYNC_YES : SYNC_NO);

		}
	}

	/// <summary>
	/// Missing keys come back as 0 or an empty string, and a missing spin key defaults to SYNC_NO,
	/// which reads as false. currentParseObject must not be null.
	/// </summary>
	public static void getProgressLocal()
	{
		if (FB.IsLoggedIn)
		{
			currentParseObject [PARSE_LEVEL]		= PlayerPrefs.GetInt ("pasa_userLevel");
			currentParseObject [PARSE_globalVault]	= PlayerPrefs.GetInt ("pasa_globalVault");
			currentParseObject [PARSE_inGameVault]	= PlayerPrefs.GetInt ("pasa_inGameVault");
			currentParseObject [PARSE_USERID]		= PlayerPrefs.GetString ("pasa_userId");

			currentParseObject [PARSE_SILVER]		= PlayerPrefs.GetInt ("pasa_Silver");
			currentParseObject [PARSE_GOLD]			= PlayerPrefs.GetInt ("pasa_Gold");
			currentParseObject [PARSE_STATISTICS]	= PlayerPrefs.GetString ("pasa_Statistics");
			currentParseObject [PARSE_ACHIEVEMENTS]	= PlayerPrefs.GetString ("pasa_Achievements");
			currentParseObject [PARSE_SPIN]			= PlayerPrefs.GetInt ("pasa_spin", SYNC_NO) == SYNC_YES ? true : false;
		}
		else
		{
			currentParseObject [PARSE_LEVEL]		= PlayerPrefs.GetInt ("pasa_userLevel");
			currentParseObject [PARSE_globalVault]	= PlayerPrefs.GetInt ("pasa_globalVault");
			currentParseObject [PARSE_inGameVault]	= PlayerPrefs.GetInt ("pasa_inGameVault");
			currentParseObject [PARSE_GUESTID]		= PlayerPrefs.GetString ("pasa_guestid");

			currentParseObject [PARSE_SILVER]		= PlayerPrefs.GetInt ("pasa_Silver");
			currentParseObject [PARSE_GOLD]			= PlayerPrefs.GetInt ("pasa_Gold");
			currentParseObject [PARSE_STATISTICS]	= PlayerPrefs.GetString ("pasa_Statistics");
			currentParseObject [PARSE_ACHIEVEMENTS]	= PlayerPrefs.GetString ("pasa_Achievements");
			currentParseObject [PARSE_SPIN]			= PlayerPrefs.GetInt ("pasa_spin", SYNC_NO) == SYNC_YES ? true : false;
		}
	}


	/// <summary>
	/// Every value is flattened with ToString, so numbers and booleans become their text form and
	/// nested objects or lists become their .NET type name rather than JSON text.
	/// </summary>
	public static Dictionary<string, string> parseJson(string data)
	{
		Dictionary<string, object> dict = Facebook.MiniJSON.Json.Deserialize(data) as Dictionary<string, object>;
		Dictionary<string, string> stringDict = new Dictionary<string, string>();
		foreach(KeyValuePair<string,object> pair in dict)
		{
			stringDict[pair.Key] = pair.Value.ToString();
		}
		return stringDict;
	}

	private const string CONTINOUS_WIN		= "pasa_cont_win";
	private const string INGAME_VAULT		= "ingame_vault";
	private const string GLOBAL_VAULT		= "global_vault";
	private const string SOUND_FLAG			= "pasa_sound";
	private const string VIBRATE_FLAG		= "pasa_vibrate";
	private const string MUSIC_FLAG			= "pasa_music";

	// This is the key that corresponds to "Remember Me" on PlayerPrefs
	// It is also fed to other classes (e.g. LoginRegisterProcess.cs)
	// and we don't want to break it for nothing (all following classes 
	// with the same objective will refer to this object
	public const string savedPreferencesLoginKey = "pasa_login";
	// This is the key that corresponds to "Remeber Me uid" on PlayerPrefs used in saving the user id
	public const string savedPreferencesUsernameKey = "pasa_username";
	// This is the key that corresponds to "Remeber Me pss" on PlayerPrefs used in saving the password
	public const string savedPreferencesPasswordKey = "pasa_password";

	/// <summary>
	/// Read with getFlag; saveFlag stores the same value 1 under this key.
	/// </summary>
	public const string HELP_COMPLETE = "pasa_help";
	public const int HELP_COMPLETE_VALUE = 1;

	public const string HELP_DOMINO = "pasa_domino_help";
	public const int HELP_DOMINO_COMPLETE_VALUE = 1;

	public static void clearContinousWin()
	{
		PlayerPrefs.SetInt (CONTINOUS_WIN, 0);
	}

	/// <summary>
	/// Starts from 0 when the key is unset; the count is kept only in PlayerPrefs.
	/// </summary>
	public static void incrementContinousWin()
	{
		int wins = PlayerPrefs.GetInt (CONTINOUS_WIN, 0);
		wins++;

		PlayerPrefs.SetInt (CONTINOUS_WIN, wins);
	}

	public static int getCountinousWin()
	{
		return PlayerPrefs.GetInt (CONTINOUS_WIN, 0);
	}

	public static void setGlobalVault(int value)
	{
		PlayerPrefs.SetInt (GLOBAL_VAULT, value);
	}

	/// <summary>
	/// Returns 0 if never set. The key "global_vault" is separate from the "pasa_globalVault" key
	/// used by the progress methods.
	/// </summary>
	public static int getGlobalVault()
	{
		return	PlayerPrefs.GetInt (GLOBAL_VAULT);
	}

	public static void setInGameVault(int value)
	{
		PlayerPrefs.SetInt (INGAME_VAULT, value);
	}

	/// <summary>
	/// Returns 0 if never set. The key "ingame_vault" is separate from the "pasa_inGameVault" key
	/// used by the progress methods.
	/// </summary>
	public static int getInGameVault()
	{
		return	PlayerPrefs.GetInt (INGAME_VAULT);
	}

	public static void setMusicFlag (bool flag)
	{
		PlayerPrefs.SetInt (MUSIC_FLAG, flag ? 1 : 2);
	}

	/// <summary>
	/// Stored as 1 for on and 2 for off. An unset key defaults to 1, so music starts enabled, and
	/// any stored value other than 1 reads as off.
	/// </summary>
	public static bool getMusicFlag ()
	{
		return PlayerPrefs.GetInt (MUSIC_FLAG, 1) == 1 ? true : false;
	}

	public static void setSoundFlag (bool flag)
	{
		PlayerPrefs.SetInt (SOUND_FLAG, flag ? 1 : 2);
	}

	/// <summary>
	/// Same encoding as the music flag: unset means on.
	/// </summary>
	public static bool getSoundFlag ()
	{
		return PlayerPrefs.GetInt (SOUND_FLAG, 1) == 1 ? true : false;
	}

	public static void setVibrateFlag (bool flag)
	{
		PlayerPrefs.SetInt (VIBRATE_FLAG, flag ? 1 : 2);
	}

	/// <summary>
	/// Same encoding as the music flag: unset means on.
	/// </summary>
	public static bool getVibrateFlag ()
	{
		return PlayerPrefs.GetInt (VIBRATE_FLAG, 1) == 1 ? true : false;
	}

	/// <summary>
	/// Replaces each list with a new one of five zeros rather than clearing it, so code still
	/// holding a previous list keeps its old scores.
	/// </summary>
	public static void initPlayerRoundScores()
	{
		playerRoundScores1 = new List<int>();
			
		for(int iX=0;iX<5;iX++){
			playerRoundScores1.Add(0);
		}

		playerRoundScores2 = new List<int>();

		for(int iX=0;iX<5;iX++){
			playerRoundScores2.Add(0);
		}

		playerRoundScores3 = new List<int>();

		for(int iX=0;iX<5;iX++){
			playerRoundScores3.Add(0);
		}

		playerRoundScores4 = new List<int>();

		for(int iX=0;iX<5;iX++){
			playerRoundScores4.Add(0);
		}
	}

	public static void resetRoundCounts()
	{
		noOfRounds = 1;
	}

	public static void incrementRoundCounts()
	{
		noOfRounds++;
	}

	/// <summary>
	/// Returns the same field that resetRoundCounts sets to 1 and incrementRoundCounts raises, so
	/// counting starts at 1.
	/// </summary>
	public static int getCurrentRoundNumber()
	{
		return noOfRounds;
	}

	// reinitialize the domino occupation dictionary map @Game.cs AddToLinkedList(...)
	public static void reInitDominoOccupation()
	{
		// A new dictionary rather than Clear(), so anything still referencing the previous map
		// keeps its entries.
		dominoOccupationMap = new Dictionary<string, int>();
	}

	/// <summary>
	/// Determines whether spinner dominoe is closed.
	/// </summary>
	public static bool isSpinnerClosed()
	{
		if(TheSpinner != null)
		{
			// Closed only when both the upper and lower sides have at least one linked tile. With
			// no spinner set, it returns false.
			return TheSpinner.upperLinkedDominoListLength() > 0 && TheSpinner.LowerlinkedDominoListLength() > 0;
		}

		return false;
	}

	public static void saveFlag(string label)
	{
		PlayerPrefs.SetInt (label, 1);
	}

	public static void cleanFlag(string label)
	{
		PlayerPrefs.SetInt (label, 0);
	}

	/// <summary>
	/// Unset labels read as 0, the same as after cleanFlag. saveFlag writes 1, which matches
	/// HELP_COMPLETE_VALUE and HELP_DOMINO_COMPLETE_VALUE.
	/// </summary>
	public static int getFlag(string label)
	{
		return PlayerPrefs.GetInt (label, 0);
	}

	/// <summary>
	/// The "#.##" format keeps at most two decimals and drops trailing zeros, so 1500 gives "1.5K"
	/// and 2,000,000 gives "2M". Zero and negative numbers fall into the first branch and return
	/// "0". "#" also drops a leading zero, so 0.5 gives ".5".
	/// </summary>
	public static string WesternNumber(float number)
	{
		if (number < 1000f)
		{
			return number > 0 ? number.ToString ("#.##") : "0";
		}
		else if (number < 1000000f)
		{
			return (number / 1000f).ToString("#.##") + "K";
		}
		else if (number < 1000000000f)
		{
			return (number / 1000000f).ToString ("#.##") + "M";
		}
		else
		{
			return (number / 1000000000f).ToString ("#.##") + "B";
		}
	}

	#endregion

}


#endregion
