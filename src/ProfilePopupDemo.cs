/*
 * Shows a profile panel for the player selected by the static playerIndex. The local player gets
 * real values; each bot gets its own picture and name, with statistics derived from the local
 * player's. For a bot, every figure becomes the local value plus sign times the value divided by
 * the bot's division, with the level capped at 36. OnEnable rebinds on each activation, so
 * playerIndex must be set before openPopup.
 */
using UnityEngine;
using Parse;

public class ProfilePopupDemo : PopupUtil {

    public Sprite defaultIcon;

    public SpriteRenderer ProfilePic;
    public TextMesh GamesWon;
    public TextMesh GamesPlayed;
    public TextMesh LargestGamePoint;
    public TextMesh LargestRisk;
    public TextMesh Ratio;
    public TextMesh FullName;
    public TextMesh Level;
    public TextMesh VaultMoney;
    public TextMesh Gold;
    public TextMesh SilverCard;
    public TextMesh Progress;

    public BotScript player2Script;
    public BotScript player3Script;
    public BotScript player4Script;


    /// <summary>
    /// Static so it can be set before the panel is enabled. It must equal one of the Parameters
    /// PROFILEPOPUP_PLAYER constants.
    /// </summary>
    public static int playerIndex = 0;
    // Use this for initialization
    void Start() {

    }

    void OnEnable(){
        BindValues();
    }

    // Update is called once per frame
    void Update() {

    }

    public override void closePopup() {
        this.gameObject.SetActive(false);
    }

    public override void openPopup() {
        this.gameObject.SetActive(true);
    }

    public void BindValues() {
        int sign = 0;
        int division = 0;

        //This player is the player of the game
        if (playerIndex == Parameters.PROFILEPOPUP_PLAYER1) {
            if (FB.IsLoggedIn) {
                ProfilePic.sprite = Player1Script.PlayerProfile;
                FullName.text = GameServer.fullName;
            } else {
                ProfilePic.sprite = defaultIcon;
                FullName.text = GameServer.firstname + " " + GameServer.lastname;
            }

            // The local picture is shown at scale 1, while bot pictures use 0.4266.
            ProfilePic.transform.localScale = new Vector3(1, 1, ProfilePic.transform.localScale.z);

            GamesWon.text = Parameters.WesternNumber(Player1Script.Statistics.GamesWon);
            GamesPlayed.text = Parameters.WesternNumber(Player1Script.Statistics.GamesPlayed);
            LargestGamePoint.text = Parameters.WesternNumber(Player1Script.Statistics.LargestGamePoint);
            LargestRisk.text = Parameters.WesternNumber(Player1Script.Statistics.LargestRisk);
            Ratio.text = Parameters.WesternNumber((Player1Script.Statistics.VictoryRatio * 100)) + "%";
            Level.text = "Level\n" + Parameters.currentParseObject.Get<int>("userLevel");

			// This runs after the login check, so the first-player panel shows GameServer.fullName
			// whether or not Facebook is logged in.
			FullName.text = GameServer.fullName;

            VaultMoney.text = "$" + Parameters.WesternNumber(Parameters.currentParseObject.Get<int>("globalVault")) + ", left in vault total.";
            Gold.text = Parameters.WesternNumber(Parameters.currentParseObject.Get<int>("Gold"));
            SilverCard.text = Parameters.WesternNumber(Parameters.currentParseObject.Get<int>("Silver"));
            Progress.text = "(" + Parameters.currentParseObject.Get<int>("Silver") + "/" + Player1Script.LevelPoints[Parameters.currentParseObject.Get<int>("userLevel") + 1] + ")";
        } else {
            if (playerIndex == Parameters.PROFILEPOPUP_PLAYER2) {
                ProfilePic.sprite = player2Script.ProfilePicture;
                ProfilePic.transform.localScale = new Vector3(0.4266f, 0.4266f, ProfilePic.transform.localScale.z);
                FullName.text = player2Script.playername.text;
                // The chosen bot's sign and division drive every derived figure below.
                sign = player2Script.sign;
                division = player2Script.division;
            }
            if (playerIndex == Parameters.PROFILEPOPUP_PLAYER3) {
                ProfilePic.sprite = player3Script.ProfilePicture;
                ProfilePic.transform.localScale = new Vector3(0.4266f, 0.4266f, ProfilePic.transform.localScale.z);
                FullName.text = player3Script.playername.text;
                sign = player3Script.sign;
                division = player3Script.division;
            }
            if (playerIndex == Parameters.PROFILEPOPUP_PLAYER4) {
                ProfilePic.sprite = player4Script.ProfilePicture;

                ProfilePic.transform.localScale = new Vector3(0.4266f, 0.4266f, ProfilePic.transform.localScale.z);

                FullName.text = player4Script.playername.text;
                sign = player4Script.sign;
                division = player4Script.division;
            }
        }

        // Each figure is value + sign * (value / division), which is integer division for the int
        // Parse fields. Example: Gold 1000 with sign -1 and division 4 gives 1000 - 250 = 750.
        // division must be nonzero; if playerIndex matches no bot constant, it stays 0 and these
        // divisions throw.
        if (playerIndex != Parameters.PROFILEPOPUP_PLAYER1) {
            GamesWon.text = Parameters.WesternNumber(Player1Script.Statistics.GamesWon + (sign * (Player1Script.Statistics.GamesWon / division)));
            GamesPlayed.text = Parameters.WesternNumber(Player1Script.Statistics.GamesPlayed + (sign * (Player1Script.Statistics.GamesPlayed / division)));
            LargestGamePoint.text = Parameters.WesternNumber(Player1Script.Statistics.LargestGamePoint + (sign * (Player1Script.Statistics.LargestGamePoint / division)));
            LargestRisk.text = Parameters.WesternNumber(Player1Script.Statistics.LargestRisk + (sign * (Player1Script.Statistics.LargestRisk / division)));
            // The adjustment is taken from the percentage and truncated to int, e.g. 60% with sign
            // 1 and division 7 adds 8, showing 68%.
            Ratio.text = Parameters.WesternNumber((Player1Script.Statistics.VictoryRatio * 100) + (sign * (int)((Player1Script.Statistics.VictoryRatio * 100) / division))) + "%";
            int level = (Parameters.currentParseObject.Get<int>("userLevel")) + (sign * (Parameters.currentParseObject.Get<int>("userLevel") / division));
            // Example: userLevel 30 with sign 1 and division 2 gives 45, which is shown as 36.
            if(level > 36){
                level = 36;
            }

            Level.text = "Level\n" + level;
            VaultMoney.text = "$" + Parameters.WesternNumber(Parameters.currentParseObject.Get<int>("globalVault") + (sign * (Parameters.currentParseObject.Get<int>("globalVault") / division))) + ", left in vault total.";
            Gold.text = Parameters.WesternNumber(Parameters.currentParseObject.Get<int>("Gold") + (sign * (Parameters.currentParseObject.Get<int>("Gold") / division)));
            SilverCard.text = Parameters.WesternNumber(Parameters.currentParseObject.Get<int>("Silver") + (sign * (Parameters.currentParseObject.Get<int>("Silver") / division)));
            // Uses the capped level, so LevelPoints needs an entry at index 37. The Silver count
            // shown is the local player's, unadjusted.
            Progress.text = "(" + Parameters.currentParseObject.Get<int>("Silver") + "/" + Player1Script.LevelPoints[level+1] + ")";
        }

    }
}
