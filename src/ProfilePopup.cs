/*
 * Fills the local player's profile panel from the Facebook login state, GameServer names,
 * Player1Script statistics, and the current Parse object's userLevel, globalVault, Gold and Silver
 * fields. openPopup and closePopup only toggle the object active. OnEnable runs BindValues on each
 * activation, so every opening shows fresh values.
 */
using UnityEngine;

public class ProfilePopup : PopupUtil {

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
    public GameObject FbLogoutButton;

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
        // When not logged in, the profile picture is left as it was and the logout button is
        // hidden.
        if (FB.IsLoggedIn) {
            FbLogoutButton.SetActive(true);
            ProfilePic.sprite = Player1Script.PlayerProfile;
            FullName.text = GameServer.fullName;

        } else {
            FullName.text = GameServer.firstname + " " + GameServer.lastname;
            FbLogoutButton.SetActive(false);
        }
        GamesWon.text = Parameters.WesternNumber(Player1Script.Statistics.GamesWon);
        GamesPlayed.text = Parameters.WesternNumber(Player1Script.Statistics.GamesPlayed);
        LargestGamePoint.text = Parameters.WesternNumber(Player1Script.Statistics.LargestGamePoint);
        LargestRisk.text = Parameters.WesternNumber(Player1Script.Statistics.LargestRisk);
        // VictoryRatio is scaled by 100 for display, e.g. 0.42 shows as 42%.
        Ratio.text = Parameters.WesternNumber((Player1Script.Statistics.VictoryRatio * 100)) + "%";
        Level.text = "Level\n" + Parameters.currentParseObject.Get<int>("userLevel");
        VaultMoney.text = "$" + Parameters.WesternNumber(Parameters.currentParseObject.Get<int>("globalVault"));
        Gold.text = Parameters.WesternNumber(Parameters.currentParseObject.Get<int>("Gold"));
        SilverCard.text = Parameters.WesternNumber(Parameters.currentParseObject.Get<int>("Silver"));
        // Shows Silver against the LevelPoints entry for the next level, so LevelPoints needs an
        // entry at userLevel + 1.
        Progress.text = "(" + Parameters.currentParseObject.Get<int>("Silver") + "/" + Player1Script.LevelPoints[Parameters.currentParseObject.Get<int>("userLevel") + 1] + ")";

    }
}
