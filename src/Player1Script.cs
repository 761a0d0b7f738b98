/*
 * Runs player one's seat in a domino betting game: a tray of up to thirteen stones, the vault of
 * money, the initial risk, shadow bets and the score. Start picks the opening vault by round
 * number, lays out the stone icons and the tray slots, then starts updateDominoIcon, which re-runs
 * itself every second to redraw the texts. setRiskPoints and both setShadowBetAmount overloads
 * take money out through the Vault property, which copies it into Parameters and flags a sync.
 * Each then calls stakeChips to fly a chip to a free stake slot. recieveBetChallenge stores a
 * peer's offer for acceptShadowBet or rejectShadowBet to use, and AlignPlayer leads to
 * onAlignComplete and then manuaverDominos at the end of a round.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using System.Linq;

public class Player1Script : MonoBehaviour {
    
    /// <summary>
    /// Static record of the local player's lifetime results, so every Player1Script instance shares
    /// one copy; getStatistics and setStatistics move it to and from a string-keyed dictionary.
    /// </summary>
    public class Statistics
    {
        /// <summary>
        /// Raised by setScore and setRiskPoints when a record value rises; neither getStatistics
        /// nor setStatistics reads or writes it, so it is not part of the dictionary form.
        /// </summary>
        public static bool needToUpdate = false;
        public static int GamesWon = 0;
        public static int GamesPlayed = 0;
        public static int LargestGamePoint = 0;
        public static int LargestRisk = 0;
        public static float VictoryRatio = 0f;
        public static List<Lounges> Lounges = new List<Lounges>();
        
        /// <summary>
        /// Every key must be present, or the dictionary indexer throws KeyNotFoundException.
        /// Numbers go through ToString and Convert, so a boxed number or a numeric string both
        /// parse; a non-numeric string throws FormatException.
        /// </summary>
        public static void setStatistics(Dictionary<string, object> values)
        {
            GamesWon = System.Convert.ToInt32(values["GamesWon"].ToString());
            GamesPlayed = System.Convert.ToInt32(values["GamesPlayed"].ToString());
            var LargestGamePoint_sr = values["LargestGamePoint"].ToString();
            LargestGamePoint = System.Convert.ToInt32(LargestGamePoint_sr);
            LargestRisk = System.Convert.ToInt32(values["LargestRisk"].ToString());
            Debug.Log("LargestRisk:" + LargestRisk);
            VictoryRatio = float.Parse(values["VictoryRatio"].ToString());
            // The as cast yields null when the stored object is not a List<Lounges>, which is why
            // PrintAll checks Lounges for null before looping.
            Lounges = values["Lounges"] as List<Lounges>;
        }
        /// <summary>
        /// Builds a new dictionary with the same six keys that setStatistics reads, so its output
        /// can be fed straight back in. The Lounges entry holds the live list object, not a copy.
        /// </summary>
        public static Dictionary<string, object> getStatistics()
        {
            Dictionary<string, object> result = new Dictionary<string, object>();
            result.Add("GamesWon", GamesWon);
            result.Add("GamesPlayed", GamesPlayed);
            result.Add("LargestGamePoint", LargestGamePoint);
            result.Add("LargestRisk", LargestRisk);
            result.Add("VictoryRatio", VictoryRatio);
            result.Add("Lounges", Lounges);
            return result;
        }
        /// <summary>
        /// Writes each field to the Unity console, then each lounge entry's three numbers.
        /// </summary>
        public static void PrintAll()
        {
            Debug.Log("GamesWon:" + GamesWon);
            Debug.Log("GamesPlayed:" + GamesPlayed);
            Debug.Log("LargestGamePoint:" + LargestGamePoint);
            Debug.Log("LargestRisk:" + LargestRisk);
            Debug.Log("VictoryRatio:" + VictoryRatio);

            if (Lounges != null)
            {
                foreach (var item in Lounges)
	            {
                    Debug.Log("ReturnDuration:" + item.ReturnDuration);
                    Debug.Log("AmountOfReturn:" + item.AmountOfReturn);
                    Debug.Log("LoungeTableNumbers:" + item.LoungeTableNumbers);
	            } 
            }
            
        }
    }
    
    /// <summary>
    /// Static achievement flags, shared like Statistics, with the same dictionary round trip
    /// through getAchevements and setAchevements.
    /// </summary>
    public class Achevements
    {
        public static bool needToUpdate = false;
        public static bool SetSlider = false;
        public static Dictionary<string, bool> LoungeRanker = new Dictionary<string, bool>();
        public static bool HighStakesPlayer = false;

        public static void PrintAll()
        {
            Debug.Log("SetSlider:" + SetSlider);
            Debug.Log("HighStakesPlayer:" + HighStakesPlayer);

            if (LoungeRanker != null)
            {
                foreach (var item in LoungeRanker)
                {
                    Debug.Log("Lounge:" + item.Key + ",Breaker:" + item.Value);  
                }
            }
        }
        
        /// <summary>
        /// SetSlider and HighStakesPlayer use direct casts, so those entries must be boxed bools or
        /// an InvalidCastException is thrown. LoungeRanker uses as and becomes null for any other
        /// type, a case PrintAll allows for.
        /// </summary>
        public static void setAchevements(Dictionary<string,object> values)
        {
            SetSlider = (bool)values["SetSlider"];
            LoungeRanker = values["LoungeRanker"] as Dictionary<string, bool>;
            HighStakesPlayer = (bool)values["HighStakesPlayer"];
        }
        public static Dictionary<string, object> getAchevements()
        {
            Dictionary<string, object> result = new Dictionary<string, object>();
            result.Add("SetSlider", SetSlider);
            result.Add("LoungeRanker", LoungeRanker);
            result.Add("HighStakesPlayer", HighStakesPlayer);
            return result;
        }
    }

    /// <summary>
    /// Plain data record for one entry of Statistics.Lounges; only PrintAll reads its fields here.
    /// </summary>
    public class Lounges
    {
        public int ReturnDuration;
        public int AmountOfReturn;
        public int LoungeTableNumbers;
    }

    const int SILVER_Q1_VICTORY = 10;
    const int SILVER_Q2_VICTORY = 20;
    const int SILVER_Q3_VICTORY = 25;
    const int SILVER_Q4_VICTORY = 30;
    const int SILVER_Q5_VICTORY = 35;
    const int SILVER_Q6_VICTORY = 40;
    const int SILVER_Q7_VICTORY = 45;
    const int SILVER_Q8_VICTORY = 50;
    /// <summary>
    /// Fixed seat number of this script. It is written to lastPlayerIndexWhoPlayedPasa and stamped
    /// on the bets this player makes on others.
    /// </summary>
    public const int PlayerIndex = 1;

    
    public Texture GuestTexture;
    
    public bool pulledFromQuarry;
    public SpriteRenderer BackCircle;
    public SpriteRenderer VaultStrip;
    public int initializMaximumAvailableScore;//used in tracking strategic quarry play
    public static Dictionary<int, int> SilverPoints = new Dictionary<int, int>(){
        {8,10},
        {20,15},
        {30,25},
        {40,35},

        {5,25},
        {10,30},
        {15,45},
        {25,50}
    };
    public static Dictionary<int, int> LevelPoints = new Dictionary<int, int>(){
        {10,8},
        {20,8},
        {30,8},
        {40,8},

        {5,1},
        {15,1},
        {25,1},
        {35,1}
    };
    public static List<int> GoldLevelPoints = new List<int>(){
        5,10,15,20,25,30,35,40
    };
    /// <summary>
    /// Keys 22 and 23 are defined as well. The initializer above is the only source of each key's
    /// value, so each key must appear once.
    /// </summary>
    public static Dictionary<int, int> GoldReardsOnVictories = new Dictionary<int, int>(){
        {2,5},
        {4,7},
        {6,9},
        {9,12},
        {12,15},
        {16,20},
        {21,30},
        {24,40},
        {26,42},
        {23,5},
        {19,5},
        {13,7},
        {11,7},
        {8,9},
        {7,9},
        {5,12},
        {3,12},
        {22,15},
        {1,15},
        {0,20}
    };
    public static int SILVER_BETVICTORY;
    public static int SILVER_QUARRYTRICK;

    
    public bool needToPassTurn;
    public static int entryTimeVault;
    public int turnPenalty;

    public MeshRenderer ProfilePicRenerer;
    public static Sprite PlayerProfile;

    
    public ParticleSystem FireWorks;
    public Transform AlignTarget;
	public bool turnPlayed;
	public SpriteRenderer[] StoneIcon;
	public Sprite Dim;
	public Sprite Bright;
    SpriteRenderer spriteRenderer;
    /// <summary>
    /// Stones currently held, in tray order. Position i in this list matches TrayTransform[i] and
    /// StoneIcon[i], so removals must reflow the remaining stones.
    /// </summary>
    public System.Collections.ArrayList dominoList;
    public playnowscript gamescript;
    /// <summary>
    /// Separate from the PlayerIndex constant; only the rank-based selectDomino_drawingDominoState
    /// uses it when tagging a stone.
    /// </summary>
    public int playerIndex;
    public int playerPoints;
	public TextMesh playerPointText;
    public Transform FirstDomino_inTray, SecondDomino_inTray, ThirdDomino_inTray, FourthDomino_inTray, FifthDomino_inTray, SixthDomino_inTray, SeventhDomino_inTray, EigthDomino_inTray, NinthDomino_inTray, TenthDomino_inTray, EleventhDomino_inTray, TwelthDomino_inTray, ThirteenDomino_inTray;
    /// <summary>
    /// The thirteen tray slots in fill order, built at the end of Start;
    /// getTargetTrayDomioTransform and removeDominoFromTray index into it by tray position.
    /// </summary>
    Transform[] TrayTransform;
    
    public TextMesh playername;
    
    public GameObject glow;
    public TextMesh PlayerTurnTimer;
    
    /// <summary>
    /// Backing store for Vault. Writing this field directly skips the Parameters copy and the sync
    /// flag, which is why the rest of the script assigns through Vault.
    /// </summary>
    int vaultAmount;
	public TextMesh VaultText;
    /// <summary>
    /// Each write mirrors the amount into Parameters.player1InGameVault and
    /// Parameters.setInGameVault and sets NeedToSync. A compound assignment like Vault -= value
    /// therefore does one read and one full write with all three side effects.
    /// </summary>
    public int Vault {
        get { return vaultAmount; }
        set { 
            vaultAmount = value;
            Parameters.player1InGameVault = vaultAmount;
            Parameters.setInGameVault(vaultAmount);
            gamescript.NeedToSync = true;
        }
    }
	
	public int PlayerRiskAmount;
	public TextMesh PlayerRiskAmountText;
	public bool riskConfirmed;
    
    public bool betIsSetForTurn;
    public int BetAmont;
	public TextMesh BetAmountText;
	public TextMesh RiskAmountFlash, BetAmountFlash;

    public GameObject PlayerParametersHelper;

    public float untouchedTimer;
    /// <summary>
    /// One entry per shadow bet that involves this player, as (PlayerIndex, BetAmount). Entries are
    /// never removed, only zeroed by eraseShadowBetMetaDataForIndex, so the totals stay correct
    /// while the list keeps growing.
    /// </summary>
    public List<ShadowBetMetaData> betMetaData; 
    public Transform[] chipStakeTransform;
    /// <summary>
    /// Marks which of the three chip stake slots already hold a chip;
    /// getTheTargetTransformForChipStake claims the first free one and clearChipStakeDictionary
    /// frees all three.
    /// </summary>
    Dictionary<Transform, bool> ChipStakeTransformDict;

    public Dictionary<int, int> betVictoryMap;

    /// <summary>
    /// The last incoming challenge, kept by recieveBetChallenge for acceptShadowBet and
    /// rejectShadowBet. Both stay -1 until a challenge arrives.
    /// </summary>
    int betChallenge_BetAmount = -1, betChallenge_fromPlayerIndex = -1;
    public GameObject ShadowBetPopup;
    ShadowBetPopupScript shadowbetPopupScript;


    /// <summary>
    /// Sets the amount to zero in every entry whose stored index equals the given index plus one,
    /// instead of deleting entries. For example, index 1 zeroes the entries stored under 2, and
    /// GetTotalBetAmountForPlayer(2) then returns 0.
    /// </summary>
    public void eraseShadowBetMetaDataForIndex(int index)
    {
        index = index+1; //to make it as the main playerindex is 0;
        for (int i = 0; i < betMetaData.Count; i++)
        {
            if (betMetaData[i].PlayerIndex == index)
                betMetaData[i].BetAmount = 0;//effectively removing it
        }
    }

    /// <summary>
    /// Tweens this object to AlignTarget's x and y over one second, leaving z unchanged. iTween
    /// then calls onAlignComplete on this same object by name, so renaming that method breaks the
    /// callback without a compile error.
    /// </summary>
    public void AlignPlayer()
    {
        Hashtable hash = new Hashtable();
        hash.Add("x", AlignTarget.position.x);
        hash.Add("y", AlignTarget.position.y);
        hash.Add("time", 1f);
        hash.Add("oncomplete", "onAlignComplete");
        hash.Add("oncompletetarget", gameObject);
        iTween.MoveTo(gameObject, hash);
    }

    /// <summary>
    /// Sums BetAmount over all entries stored under the given index. It returns 0 when there are
    /// none, or when all of them were zeroed by eraseShadowBetMetaDataForIndex.
    /// </summary>
    public int GetTotalBetAmountForPlayer(int index)
    {
        int total = 0;
        foreach (var metaData in betMetaData)
        {
            if (metaData.PlayerIndex == index)
                total += metaData.BetAmount;
        }
        return total;
    }

	/// <summary>
	/// Unity calls this when the mouse is released over the same collider it was pressed on, which
	/// opens this player's profile popup.
	/// </summary>
	void OnMouseUpAsButton () {
        gamescript.OpenPopup_safely(Parameters.PROFILEPOPUP_PLAYER1);
	}


    /// <summary>
    /// Resets the value, then takes the highest FutureScore among gamescript.futureDominoList
    /// entries whose stone is held in this tray. It stays 0 when no held stone appears in that
    /// list. setScore compares the actual score against this value.
    /// </summary>
    public void checkMaximumAvailableScore()
    {
        initializMaximumAvailableScore = 0;
        foreach (var metaDomino in gamescript.futureDominoList)
        {
            foreach (DominoScript userDomino in dominoList)
            {
                if (userDomino == (DominoScript)metaDomino.domino)
                {
                    if (initializMaximumAvailableScore < metaDomino.FutureScore)
                    {
                        initializMaximumAvailableScore = metaDomino.FutureScore;
                    }
                }
            }
        }
    }
	/// <summary>
	/// Must run before updateDominoIcon, stakeChips and the bet methods, since it creates
	/// dominoList, betMetaData, ChipStakeTransformDict and TrayTransform and caches the popup
	/// script.
	/// </summary>
	void Start () {
        

        BackCircle.color = ThemeManager.SharedInstance.playerTheme[0];
        VaultStrip.color = ThemeManager.SharedInstance.playerTheme[0];
        VaultText.color = ThemeManager.SharedInstance.playerVaultTheme[0];
        playername.text = GameServer.username;
        turnPenalty = 0;
        
        // When no profile sprite is loaded, neither branch runs and the renderer keeps whatever
        // material texture it already had.
        if (PlayerProfile != null)
        {
            if (FB.IsLoggedIn)
            {
                ProfilePicRenerer.material.mainTexture = PlayerProfile.texture;
            }
            else
            {
                ProfilePicRenerer.material.mainTexture = GuestTexture;
            }
        }

        ShadowBetPopup.SetActive(false);
        shadowbetPopupScript = ShadowBetPopup.GetComponent<ShadowBetPopupScript>();
        
        RiskAmountFlash.gameObject.SetActive(false);
        BetAmountFlash.gameObject.SetActive(false);

        // Only the first three entries of chipStakeTransform are used, and they must be three
        // distinct Transforms, because Dictionary.Add throws on a duplicate key.
        ChipStakeTransformDict = new Dictionary<Transform, bool>();
        ChipStakeTransformDict.Add(chipStakeTransform[0], false);
        ChipStakeTransformDict.Add(chipStakeTransform[1], false);
        ChipStakeTransformDict.Add(chipStakeTransform[2], false);
        
        betMetaData = new List<ShadowBetMetaData>();//a list containing the metadata from the bet made by his or her peer iniatially stroed as int in betAmount;
        betVictoryMap = new Dictionary<int, int>();

        PlayerParametersHelper.SetActive(false);
        BetAmont = 0;
        riskConfirmed = false;
        // The first round (or a round number below 1) starts from the pay-in amount; later rounds
        // resume from the carried-over vault. Assigning through Vault also syncs Parameters.
        if (Parameters.getCurrentRoundNumber() <= 1)
        {
            Vault = Parameters.initialPayInAmount;
        }
        else if (Parameters.getCurrentRoundNumber() > 1)
        {
            Vault = Parameters.player1CarryOverVault;
        }
        VaultText.text = "$" + Parameters.WesternNumber(vaultAmount);

		PlayerRiskAmount = 0;
        PlayerRiskAmountText.text = "$" + Parameters.WesternNumber(PlayerRiskAmount);
        BetAmont = 0;
        BetAmountText.text = "$" + Parameters.WesternNumber(BetAmont);
		playerPointText.text = "0";
		turnPlayed = false;
        dominoList = new System.Collections.ArrayList();

        // The thirteen stone icons go on a half circle around this object, with a radius of 0.65
        // times its rendered width.
        Vector3 position = transform.position;
        float radius = transform.GetComponent<Renderer>().bounds.size.x * .65f;
        float Angle = 90f;
        float iconAngle = 6f;
        for (int j = 0; j < 13; j++)
        {
            StoneIcon[j].gameObject.transform.localScale = new Vector3(Parameters.StoneIconScale, Parameters.StoneIconScale, StoneIcon[j].transform.localScale.z);
            // Converts the degree angle to radians for Mathf.Cos and Mathf.Sin.
            float x = position.x + radius * Mathf.Cos(Mathf.PI * iconAngle / 180);
            float y = position.y + radius * Mathf.Sin(Mathf.PI * iconAngle / 180);
            float z = StoneIcon[j].gameObject.transform.position.z;
            Angle = Mathf.Atan2(y, x);
            StoneIcon[j].gameObject.transform.Rotate(0f, 0f, iconAngle - 90f);
            StoneIcon[j].gameObject.transform.position = new Vector3(x, y, z);
            // Steps by 180/13 degrees, so the thirteen icons sit at 6, about 19.8, ... up to about
            // 172.2 degrees. Each icon is also turned by its angle minus 90 so it faces along the
            // arc.
            iconAngle += 13.8461542f;
            StoneIcon[j].sprite = Dim;
        }
        

        // Slot k is placed at the board centre plus half the board width, minus the first stone's
        // width times (0.6 + k), and every slot takes the first slot's y and z. For example, with
        // the board centre at 0, a board width of 10 and a stone width of 1, slot 0 sits at 4.4,
        // slot 1 at 3.4 and slot 12 at -7.6.
        float steep = .6f;
        FirstDomino_inTray.transform.position = new Vector3(gamescript.transform.position.x + (gamescript.transform.GetComponent<Renderer>().bounds.size.x * .5f)-(FirstDomino_inTray.transform.GetComponent<Renderer>().bounds.size.x *steep), FirstDomino_inTray.position.y, FirstDomino_inTray.position.z);
        SecondDomino_inTray.transform.position = new Vector3(gamescript.transform.position.x + (gamescript.transform.GetComponent<Renderer>().bounds.size.x * .5f)-(FirstDomino_inTray.transform.GetComponent<Renderer>().bounds.size.x *(steep+1)), FirstDomino_inTray.position.y, FirstDomino_inTray.position.z);
        ThirdDomino_inTray.transform.position = new Vector3(gamescript.transform.position.x + (gamescript.transform.GetComponent<Renderer>().bounds.size.x * .5f)-(FirstDomino_inTray.transform.GetComponent<Renderer>().bounds.size.x *(steep+2)), FirstDomino_inTray.position.y, FirstDomino_inTray.position.z);
        FourthDomino_inTray.transform.position = new Vector3(gamescript.transform.position.x + (gamescript.transform.GetComponent<Renderer>().bounds.size.x * .5f)-(FirstDomino_inTray.transform.GetComponent<Renderer>().bounds.size.x*(steep+3)), FirstDomino_inTray.position.y, FirstDomino_inTray.position.z);
        FifthDomino_inTray.transform.position = new Vector3(gamescript.transform.position.x + (gamescript.transform.GetComponent<Renderer>().bounds.size.x * .5f)-(FirstDomino_inTray.transform.GetComponent<Renderer>().bounds.size.x*(steep+4)), FirstDomino_inTray.position.y, FirstDomino_inTray.position.z);
        SixthDomino_inTray.transform.position = new Vector3(gamescript.transform.position.x + (gamescript.transform.GetComponent<Renderer>().bounds.size.x * .5f)-(FirstDomino_inTray.transform.GetComponent<Renderer>().bounds.size.x*(steep+5)), FirstDomino_inTray.position.y, FirstDomino_inTray.position.z);
        SeventhDomino_inTray.transform.position = new Vector3(gamescript.transform.position.x + (gamescript.transform.GetComponent<Renderer>().bounds.size.x * .5f)-(FirstDomino_inTray.transform.GetComponent<Renderer>().bounds.size.x*(steep+6)), FirstDomino_inTray.position.y, FirstDomino_inTray.position.z);
        EigthDomino_inTray.transform.position = new Vector3(gamescript.transform.position.x + (gamescript.transform.GetComponent<Renderer>().bounds.size.x * .5f)-(FirstDomino_inTray.transform.GetComponent<Renderer>().bounds.size.x*(steep+7)), FirstDomino_inTray.position.y, FirstDomino_inTray.position.z);
        NinthDomino_inTray.transform.position = new Vector3(gamescript.transform.position.x + (gamescript.transform.GetComponent<Renderer>().bounds.size.x * .5f)-(FirstDomino_inTray.transform.GetComponent<Renderer>().bounds.size.x*(steep+8)), FirstDomino_inTray.position.y, FirstDomino_inTray.position.z);
        TenthDomino_inTray.transform.position = new Vector3(gamescript.transform.position.x + (gamescript.transform.GetComponent<Renderer>().bounds.size.x * .5f)-(FirstDomino_inTray.transform.GetComponent<Renderer>().bounds.size.x*(steep+9)), FirstDomino_inTray.position.y, FirstDomino_inTray.position.z);
        EleventhDomino_inTray.transform.position = new Vector3(gamescript.transform.position.x + (gamescript.transform.GetComponent<Renderer>().bounds.size.x * .5f)-(FirstDomino_inTray.transform.GetComponent<Renderer>().bounds.size.x*(steep+10)), FirstDomino_inTray.position.y, FirstDomino_inTray.position.z);
        TwelthDomino_inTray.transform.position = new Vector3(gamescript.transform.position.x + (gamescript.transform.GetComponent<Renderer>().bounds.size.x * .5f)-(FirstDomino_inTray.transform.GetComponent<Renderer>().bounds.size.x*(steep+11)), FirstDomino_inTray.position.y, FirstDomino_inTray.position.z);
        ThirteenDomino_inTray.transform.position = new Vector3(gamescript.transform.position.x + (gamescript.transform.GetComponent<Renderer>().bounds.size.x * .5f) - (FirstDomino_inTray.transform.GetComponent<Renderer>().bounds.size.x * (steep + 12)), FirstDomino_inTray.position.y, FirstDomino_inTray.position.z);
        // The order here sets the fill order that getTargetTrayDomioTransform and the reflow in
        // removeDominoFromTray depend on.
        TrayTransform = new Transform[13];
        TrayTransform[0] = FirstDomino_inTray;
        TrayTransform[1] = SecondDomino_inTray;
        TrayTransform[2] = ThirdDomino_inTray;
        TrayTransform[3] = FourthDomino_inTray;
        TrayTransform[4] = FifthDomino_inTray;
        TrayTransform[5] = SixthDomino_inTray;
        TrayTransform[6] = SeventhDomino_inTray;
        TrayTransform[7] = EigthDomino_inTray;
        TrayTransform[8] = NinthDomino_inTray;
        TrayTransform[9] = TenthDomino_inTray;
        TrayTransform[10] = EleventhDomino_inTray;
        TrayTransform[11] = TwelthDomino_inTray;
        TrayTransform[12] = ThirteenDomino_inTray;

        // Starts the one-second refresh loop; updateDominoIcon schedules itself again on each run.
        Invoke("updateDominoIcon", 1f);
        glow.SetActive(false);
        PlayerTurnTimer.gameObject.SetActive(false);

        // Places the shadow bet popup one and a half widths of this object to its right, at the
        // same height.
        ShadowBetPopup.transform.position = new Vector3(transform.position.x + transform.GetComponent<Renderer>().bounds.size.x * 1.5f, transform.position.y, transform.position.z);
	}
	
	void flashTheNewBetAmount(){
    }
	void flashTheNewRiskAmount() {
    }

    /// <summary>
    /// Records this player as the last one to play, then counts the board score. Only a positive
    /// multiple of 5 scores, so 15 counts while 12 or 0 is ignored.
    /// </summary>
    public void setScore()
    {
        gamescript.lastPlayerIndexWhoPlayedPasa = PlayerIndex;//Set it for future Management of RoundHistory Tracking;
        int score = gamescript.countScore();

        if (score % 5 == 0 && score > 0)
        {
            // A new record, such as 20 beating 15, is saved locally and flagged for syncing.
            if (score > Statistics.LargestGamePoint)
            {
                Statistics.LargestGamePoint = score;
                gamescript.NeedToSync = true;
                Parameters.saveProgressLocal();
                Statistics.needToUpdate = true;
            }

            // Gives a silver reward only when a stone was pulled from the quarry this turn, a
            // scoring move existed before the pull, and the score beats it. For example, a
            // pre-pull best of 10 and a score of 15 pays out; a pre-pull best of 0 never does.
            if (score > initializMaximumAvailableScore && initializMaximumAvailableScore > 0 && pulledFromQuarry)
            {
                gamescript.popup_animation.OpenPopup("Streategically pulling Pasa from quarry gives Silver Rewards.", false,0f);
                gamescript.SilverScript.SilverReward(3);
            }

            // Calls countScore a second time for the amount added, so it relies on that call
            // returning the same value as the first.
            playerPoints += gamescript.countScore();
            playerPointText.text = playerPoints.ToString();
        }
        
    }
    /// <summary>
    /// Returns the slot the next stone should fly to, which is the slot at the current stone count.
    /// Once 13 stones are held it returns null, so callers must handle that case.
    /// </summary>
    public Transform getTargetTrayDomioTransform()
    {
        Transform target = null;
        if (getDominoCount() < 13)
        {
            target = TrayTransform[getDominoCount()];
        }
        return target;
    }

	/// <summary>
	/// Redraws the point, bet, risk and vault texts, then dims every icon and lights the first
	/// dominoList.Count of them. With 4 stones held, icons 0 to 3 are bright. Invoke at the end
	/// keeps it running every second for the life of the object.
	/// </summary>
	void updateDominoIcon () {
        playerPointText.text = playerPoints.ToString();
        BetAmountText.text = "$" + Parameters.WesternNumber(BetAmont);
        PlayerRiskAmountText.text = "$" + Parameters.WesternNumber(PlayerRiskAmount);
        VaultText.text = "$" + Parameters.WesternNumber(Vault);
        for (int i = 0; i < StoneIcon.Length; i++)
			StoneIcon[i].sprite = Dim;
		for (int z = 0; z < dominoList.Count; z++)
			StoneIcon[z].sprite = Bright;
		Invoke("updateDominoIcon", 1f);
    }
    /// <summary>
    /// Removes the given stone from the list, then sends each remaining stone to the slot matching
    /// its new position. Any exception is logged to the console and not rethrown.
    /// </summary>
    public void removeDominoFromTray(DominoScript dominoToBePutOnTable)
    {
        try
        {
            for (int i = 0; i < dominoList.Count; i++)
            {
                if ((DominoScript)dominoList[i] == dominoToBePutOnTable)
                {
                    dominoList.RemoveAt(i);
                }
            }
            // Closes the gap left by the removal. For example, after removing the stone at
            // position 2 of 5, the stones formerly at 3 and 4 move to slots 2 and 3.
            for (int i = 0; i < dominoList.Count; i++)
            {
                DominoScript disColor = (DominoScript)dominoList[i];
                disColor.setTargetTransitionForTrayMovement(TrayTransform[i]);
            }
        }
        catch (System.Exception re)
        {
            Debug.LogException(re);
        }         
    }
    /// <summary>
    /// Reports whether any held stone has exactly this rank string, and stops at the first match.
    /// </summary>
    public bool checkDominoTrayForRank(string rankValue)
    {
        bool isHasARankvalue = false;
        foreach (var dominostone in dominoList)
        {
            DominoScript dis = (DominoScript)dominostone;
            if (dis.rank == rankValue)
            {
                isHasARankvalue = true; Logging.Log("checkDOminoforARank foreach loop break to be executed.");
                break;
            }
        }
        return isHasARankvalue;
    }
    /// <summary>
    /// Takes the last stone in gamescript.dominoScripts with the given rank, tags it with the
    /// playerIndex field and sends it to the first tray slot. It then marks that rank as taken in
    /// the occupancy map if the map has the key.
    /// </summary>
    public void selectDomino_drawingDominoState(string rank)
    {
        DominoScript target = null;
        foreach (var domino in gamescript.dominoScripts)
        {
            if(domino.rank == rank)
                target = domino;
        }
        target.setUserIndex(playerIndex);
        target.setTargetTransition(FirstDomino_inTray);
        dominoList.Add(target);
        target.showRank();
        if (Parameters.dominoOccupationMap.ContainsKey(target.rank))
        {
            Parameters.dominoOccupationMap[target.rank] = 1;
        }
    }
    /// <summary>
    /// Stores the offer for acceptShadowBet or rejectShadowBet and shows the popup. fromPlayerIndex
    /// 1, 2 and 3 name the seats of player2Script, player3Script and player4Script; any other value
    /// leaves the name empty.
    /// </summary>
    public void recieveBetChallenge(int betAmount, int fromPlayerIndex)
    {

        betChallenge_BetAmount = betAmount;
        betChallenge_fromPlayerIndex = fromPlayerIndex;

        string playerName = string.Empty;
        switch (fromPlayerIndex)
        {
            case 1:
                playerName += gamescript.player2Script.playername.text;
                break;
            case 2:
                playerName += gamescript.player3Script.playername.text;
                break;
            case 3:
                playerName += gamescript.player4Script.playername.text;
                break;
            default:
                break;
        }
        shadowbetPopupScript.showPopup(playerName, betAmount);
    }


    /// <summary>
    /// Uses the challenge stored by recieveBetChallenge, so it must follow that call.
    /// </summary>
    public void acceptShadowBet()
    {
        // The stored sender index is one above the challenge index, so a challenge from 1 (player
        // 2) is recorded as 2, the same scheme eraseShadowBetMetaDataForIndex uses.
        betMetaData.Add(new ShadowBetMetaData(betChallenge_fromPlayerIndex + 1, betChallenge_BetAmount));
        
        // The challenger records the bet against PlayerIndex through its two-argument overload,
        // while this player pays the same amount through the one-argument overload. For a sender
        // outside 1 to 3, the entry above is still added but no money moves.
        switch (betChallenge_fromPlayerIndex)
        {
            case 1://from player 2
                gamescript.player2Script.setShadowBetAmount(betChallenge_BetAmount, PlayerIndex);
                setShadowBetAmount(betChallenge_BetAmount);
                break;
            case 2://from player 3
                gamescript.player3Script.setShadowBetAmount(betChallenge_BetAmount, PlayerIndex);
                setShadowBetAmount(betChallenge_BetAmount);
                break;
            case 3://from player 4
                gamescript.player4Script.setShadowBetAmount(betChallenge_BetAmount, PlayerIndex);
                setShadowBetAmount(betChallenge_BetAmount);
                break;
            default:
                break;
        }
        AnalyticTracker.sharedInstance.analytic.LogEvent("InGameAcceptBet", "Player accepted shadowbet", ThemeManager.SharedInstance.currentThemeName,betChallenge_BetAmount);
    }
    /// <summary>
    /// Only logs the refusal with the stored amount; no bet data or vault value changes.
    /// </summary>
    public void rejectShadowBet()
    {
        AnalyticTracker.sharedInstance.analytic.LogEvent("InGameRejectBet", "Player rejected shadowbet", ThemeManager.SharedInstance.currentThemeName,betChallenge_BetAmount);
    }
    /// <summary>
    /// Draws a random free stone for the opening deal. It keeps choosing until it finds a rank
    /// whose occupancy map value is 0, then gives the stone this seat's constant index.
    /// </summary>
    public void selectDomino_drawingDominoState()
    {
        int stoneCount = gamescript.dominoScripts.Length;
        if (stoneCount > 0)
        {
            int pick;
            do
            {
                // Unity's integer Random.Range excludes its upper bound, so pick is always a valid
                // array index.
                pick = Random.Range(0, stoneCount);
            } while (Parameters.dominoOccupationMap[gamescript.dominoScripts[pick].rank] != 0);

            DominoScript target = gamescript.dominoScripts[pick];
            target.setUserIndex(PlayerIndex);
            // Only the first five tray slots are used here. Once five stones are held, the picked
            // stone is tagged but not moved, added or marked taken.
            Transform[] openingTraySlots = { FirstDomino_inTray, SecondDomino_inTray, ThirdDomino_inTray, FourthDomino_inTray, FifthDomino_inTray };
            if (dominoList.Count < openingTraySlots.Length)
            {
                target.setTargetTransition(openingTraySlots[dominoList.Count]);
                dominoList.Add(target);
                target.showRank();
                if (Parameters.dominoOccupationMap.ContainsKey(target.rank))
                {
                    Parameters.dominoOccupationMap[target.rank] = 1;
                }
            }
            Sounds.sharedInstance.play_swoosh();
        }
    }
    /// <summary>
    /// Sets this player's initial bet, keeps the table-wide initial risk as the larger of the old
    /// value and this one, and hands the turn on after one second.
    /// </summary>
    public void setRiskPoints(int value)
    {
        gamescript.popup_animation.OpenPopup(playername.text + " sets initial bet of $" + value + ".", false);
        Parameters.initialRiskAmount = Parameters.initialRiskAmount > value ? Parameters.initialRiskAmount : value;
        PlayerRiskAmount = value;
        PlayerRiskAmountText.text = "$" + Parameters.WesternNumber(PlayerRiskAmount);
        
        // For example, a risk of 500 against a record of 300 raises the record, saves it locally
        // and flags a sync.
        if (value > Statistics.LargestRisk)//Largest Risk Stats
        {
            Statistics.LargestRisk = value;
            gamescript.NeedToSync = true;
            Statistics.needToUpdate = true;//local Flag
            Parameters.saveProgressLocal();
        }

        // Passing through the Vault setter copies the new amount into Parameters before the chip
        // sprite check in stakeChips reads Vault.
        Vault -= value;
        VaultText.text = "$" + Parameters.WesternNumber(vaultAmount);
        riskConfirmed = true;
        gamescript.invokeNextTurn(1f);
        gamescript.theRiskAmountText.gameObject.SetActive(false);
        // A zero risk moves money through the vault but stakes no chip and uses up no stake slot.
        if (value > 0)
        {
            stakeChips(value);
        }
        AnalyticTracker.sharedInstance.analytic.LogEvent("InGameRisk", "Player set risk", ThemeManager.SharedInstance.currentThemeName, value);
    }
    
    /// <summary>
    /// Called on the player who made the challenge, once another seat accepts. It charges this
    /// vault and records the accepting seat's index and the amount in betMetaData, without the
    /// popup or chip sound of the one-argument overload.
    /// </summary>
    public void setShadowBetAmount(int value, int paramPlayerIndex)
    {
        gamescript.playerSlider.closeSlider();
        BetAmont += value;
        
        BetAmountText.text = "$" + Parameters.WesternNumber(BetAmont);
        Vault -= value;
        VaultText.text = "$" + Parameters.WesternNumber(Vault);
        betIsSetForTurn = true;
        gamescript.theRiskAmountText.gameObject.SetActive(false);
        betMetaData.Add(new ShadowBetMetaData(paramPlayerIndex, value));
        stakeChips(value);
    }


    /// <summary>
    /// Frees all the stake slots, so the next chips start again from slot 0.
    /// </summary>
    public void clearChipStakeDictionary()
    {
        int arrayLength = ChipStakeTransformDict.Count;
        for (int i = 0; i < arrayLength; i++)
        {
          ChipStakeTransformDict[chipStakeTransform[i]] = false;            
        }        
    }
    /// <summary>
    /// Claims and returns the first free stake slot. When all three are taken, result stays 0, so
    /// the chip goes to slot 0 on top of the one already there.
    /// </summary>
    Transform getTheTargetTransformForChipStake()
    {
        int result = 0;
        int arrayLength = ChipStakeTransformDict.Count;
        for (int i = 0; i < arrayLength; i++)
        {
            if (ChipStakeTransformDict[chipStakeTransform[i]] == false)
            {
                result = i;
                break;
            }
        }
        try
        {
            ChipStakeTransformDict[chipStakeTransform[result]] = true;
        }
        catch (System.Exception e)
        {
            Debug.LogException(e);
        }        
        return chipStakeTransform[result];
    }
    /// <summary>
    /// Plays the amount's sound, clones the shared chip object at this player's position and flies
    /// it to a claimed slot in 0.75 seconds. The z of -8 keeps the chip in front of the board while
    /// it moves. stakeChipsComplete is only called when needCallback is true.
    /// </summary>
    void stakeChips(int betVal,bool needCallback = false)
    {
        Sounds.sharedInstance.play_NumberSound(betVal,true);Sounds.sharedInstance.play_chipSounds();
        Vector3 SpawnPosition = this.transform.position;
        SpawnPosition.z = -8f;
        
        GameObject chip = (GameObject)Instantiate(ChipStakeScript.sharedInstance.gameObject, SpawnPosition, this.transform.rotation);
        ChipStakeScript cs = chip.GetComponent<ChipStakeScript>();
        cs.init(betVal, getChipStakeSprite(betVal));        
        Transform target = getTheTargetTransformForChipStake();
        Hashtable hash = new Hashtable();
        hash.Add("x",target.position.x);
        hash.Add("y", target.position.y);
        hash.Add("z", target.position.z);
        hash.Add("time", 0.75f);
        if (needCallback)
        {
            hash.Add("oncomplete", "stakeChipsComplete");
        }
        iTween.MoveTo(chip, hash);
    }
    public void stakeChipsComplete()
    {

    }
    /// <summary>
    /// Chooses the chip face. Sprite 7 marks a bet that uses everything: during initial risking
    /// that means the vault reached 0 after the deduction, and in gameplay it means a bet equal to
    /// the risk amount.
    /// </summary>
    Sprite getChipStakeSprite(int betValue)
    {
        Sprite result = null;
        if (Parameters.currentGameState == Parameters.INITIAL_RISKING)
        {
            if (Vault == 0)
            {
                result = gamescript.playerBetChipSprites[7];
            }
        }
        else if (Parameters.currentGameState == Parameters.GAMEPLAY)
        {
            if (betValue == PlayerRiskAmount)
            {
                result = gamescript.playerBetChipSprites[7];
            }
        }
        if (result == null)
        {
            // Otherwise a random face from 0 to 6 is used, because the integer Random.Range
            // excludes 7, so sprite 7 stays reserved for the cases above.
            result = gamescript.playerBetChipSprites[Random.Range(0, 7)];
        }
        return result;
    }

	/// <summary>
	/// Returns true exactly when no stones are held.
	/// </summary>
	public bool isTrayEmpty() {
		return dominoList.Count > 0 ? false : true;
	}
    /// <summary>
    /// Pays a shadow bet from this vault, announces it, adds it to the running BetAmont and stakes
    /// a chip. Unlike the two-argument overload, it adds no betMetaData entry; acceptShadowBet adds
    /// that before calling here.
    /// </summary>
    public void setShadowBetAmount(int value)
    {
        gamescript.playerSlider.closeSlider();
        gamescript.popup_animation.OpenPopup(playername.text + " sets shadow bet of $" + value + ".", false);
        Sounds.sharedInstance.play_chipSounds();
        BetAmont += value;
        BetAmountText.text = "$" + Parameters.WesternNumber(BetAmont);
        Vault -= value;
        VaultText.text = "$" + Parameters.WesternNumber(Vault);
        betIsSetForTurn = true;
        gamescript.theRiskAmountText.gameObject.SetActive(false);
        stakeChips(value);
    }

    void Update () {
	}
    /// <summary>
    /// Marks the start of this player's turn and clears pulledFromQuarry, so a quarry reward in
    /// setScore only counts a pull made during this turn.
    /// </summary>
    public void setForTurn()
    {
        Sounds.sharedInstance.play_turn();
        pulledFromQuarry = false;
        glow.SetActive(true);
        PlayerTurnTimer.gameObject.SetActive(true);
        PlayerTurnTimer.text = "Time left:40";
    }
    /// <summary>
    /// Returns the seat to its idle state. It also clears betIsSetForTurn and untouchedTimer so the
    /// next turn starts fresh.
    /// </summary>
    public void setForNormal()
    {
        pulledFromQuarry = false;
        untouchedTimer = 0f;
        turnPlayed = false;
        glow.SetActive(false);
        PlayerTurnTimer.gameObject.SetActive(false);
        betIsSetForTurn = false;
    }
    public int getDominoCount()
    {
        return dominoList.Count;
    }

    public void RewardForGameWin()
    { 
    }
    public void playFireWorks()
    {
        glow.SetActive(true);
        FireWorks.Play();
    }
    /// <summary>
    /// Hides every held stone but leaves them in dominoList, so counts and icons are unchanged.
    /// </summary>
    public void hideTrayDominos()
    {
        for (int i = 0; i < dominoList.Count; i++)
        {
            DominoScript domino = (DominoScript)dominoList[i];
            domino.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Runs as the iTween callback from AlignPlayer. It starts the stone display when the tray
    /// holds stones, or when this player played the last Pasa on a locked board.
    /// </summary>
    void onAlignComplete()
    {
        if (dominoList.Count > 0 ||
                (gamescript.lastPlayerIndexWhoPlayedPasa == PlayerIndex && Parameters.isBoardLocked))
        {
            StartCoroutine(manuaverDominos());
        }
    }
    /// <summary>
    /// Stacks the held stones in a column under this player, one every five seconds. For each stone
    /// it sends a point label to the player index from getSetSliderIndex, then calls
    /// CheckSetSlideComplete after the last one.
    /// </summary>
    IEnumerator manuaverDominos()
    {
        float startingPosition = transform.position.y - (transform.GetComponent<Renderer>().bounds.size.y* 1.5f);
        float VerticalGap = gamescript.solutionDominoPrefab.transform.GetComponent<Renderer>().bounds.size.x * 0.85f;

        for (int i = 0; i < dominoList.Count; i++)
        {
            DominoScript domino = (DominoScript)dominoList[i];
            // Removes any running tweens first, so an unfinished tray move cannot pull the stone
            // back out of its stacked position.
            iTween[] itweenObjects = domino.GetComponents<iTween>();
            foreach (var tweenObjects in itweenObjects)
            {
                Destroy(tweenObjects);
            }
            domino.showRank();
            domino.transform.rotation = DominoScript.LEFT_ROATION;
            
            // Stones start 1.5 player heights below this object and, once scaled to 0.4, each next
            // one goes 1.1 of its own rendered height lower.
            domino.transform.position = new Vector3(transform.position.x - (gamescript.solutionDominoPrefab.transform.GetComponent<Renderer>().bounds.size.y * 0.3f), startingPosition, domino.transform.position.z);
            domino.transform.localScale = new Vector3(0.4f,0.4f, domino.transform.localScale.z);
            startingPosition -= (domino.transform.GetComponent<Renderer>().bounds.size.y*1.1f);
            domino.setVisible(0.3f);
            GameObject setSlidePtsObj = (GameObject)Instantiate(gamescript.setAndSlideSeedObject);
            TextMesh textComponent = setSlidePtsObj.GetComponent<TextMesh>();
            SetSlidePointScript pointScript = setSlidePtsObj.GetComponent<SetSlidePointScript>();
            pointScript.TargetPlayerIndex = gamescript.getSetSliderIndex();
            // Halves summing to more than 7 are worth 10, otherwise 5. For example, 4 and 5 give
            // 10, while 3 and 4 give 5.
            pointScript.PointAmount = ((domino.UpperHalf.scoreValue + domino.LowerHalf.scoreValue) > 7 ? 10 : 5);
            textComponent.text = pointScript.PointAmount.ToString();
            pointScript.invokeSendToTargetPlayer(.1f);
            
            setSlidePtsObj.transform.position = new Vector3(domino.transform.position.x + (domino.transform.GetComponent<Renderer>().bounds.size.x * .5f) + (setSlidePtsObj.transform.GetComponent<Renderer>().bounds.size.x * .65f), domino.transform.position.y, domino.transform.position.z);
            
            // Waits five seconds per stone, so four stones take twenty seconds before
            // CheckSetSlideComplete runs.
            yield return new WaitForSeconds(5f);
            
        }
        
        gamescript.CheckSetSlideComplete();
    }
}
