/*
 * Fills the end-of-round result board when the popup is enabled. For players 2 to 4 it shows how
 * player 1's bet against them ended and for what amount, then sums those into a net bet gain or
 * loss. It then shows every player's risk amount and risk result, and player 1's overall total.
 * Bet outcomes come from player1Script's betVictoryMap and bet totals, risk amounts from each
 * player script, risk results from the four static fields and the total from Tweet.wonAmount. All
 * the work happens in OnEnable, so these values must be in place before the popup is activated.
 */
using UnityEngine;

public class FinalResultPopup : MonoBehaviour {
    /// <summary>
    /// OnEnable only reads these. A positive value shows WON, zero or negative shows LOST, and the
    /// amount displayed is the absolute value.
    /// </summary>
    public static int Player1RiskResult = 0;
    public static int Player2RiskResult;
    public static int Player3RiskResult;
    public static int Player4RiskResult;
	public Sprite RedFlag, GreenFlag;
    public TextMesh PlayerTitle_scoreboard2_bet, PlayerTitle_scoreboard3_bet, PlayerTitle_scoreboard4_bet;
    public TextMesh Value_PlayerTitle_scoreboard2_bet, Value_PlayerTitle_scoreboard3_bet, Value_PlayerTitle_scoreboard4_bet;
    public TextMesh Value_Title2_bet, Value_Title3_bet, Value_Title4_bet;
    public SpriteRenderer Value_Flag2_bet, Value_Flag3_bet, Value_Flag4_bet;
    public TextMesh FinalShadowbet;

    public TextMesh PlayerTitle_scoreboard1_risk, PlayerTitle_scoreboard2_risk, PlayerTitle_scoreboard3_risk, PlayerTitle_scoreboard4_risk;
	public TextMesh Value_PlayerTitle_scoreboard1_risk, Value_PlayerTitle_scoreboard2_risk, Value_PlayerTitle_scoreboard3_risk, Value_PlayerTitle_scoreboard4_risk;
    public TextMesh Value_PlayerTitle_scoreboard1_riskR, Value_PlayerTitle_scoreboard2_riskR, Value_PlayerTitle_scoreboard3_riskR, Value_PlayerTitle_scoreboard4_riskR;
    public TextMesh Value_Title1_riskR, Value_Title2_riskR, Value_Title3_riskR, Value_Title4_riskR;
    public SpriteRenderer Value_Flag1_riskR, Value_Flag2_riskR, Value_Flag3_riskR, Value_Flag4_riskR;
    public TextMesh FinalRisk;

    public TextMesh FinalAccounts;
	// Use this for initialization
	void Start ()
    {
		
	}
    public playnowscript gameScript;
	/// <summary>
	/// Maps a victory-map code to a label: -1 is LOST, 1 is WON, 2 is NOTBET and 3 is TIE BET. Any
	/// other code, such as 0, gives an empty string, which OnEnable handles like a loss because it
	/// is neither NOTBET nor TIE BET.
	/// </summary>
	private string getActionFromVictoryMap(int status)
	{
		if(status == -1)
			return "LOST";
		else if(status == 1)
			return "WON";
		else if(status == 2)
			return "NOTBET";
		else if(status == 3)
			return "TIE BET";
		else
			return string.Empty;
	}

    public GameObject FBIcon;
	void OnEnable()
	{



		// The icon is shown only while the Facebook SDK reports a login.
		if(FB.IsLoggedIn)
		{

			FBIcon.SetActive(true);
		}else{
			
			FBIcon.SetActive(false);
		}

		// Entries 2 to 4 of player 1's map hold the outcome of player 1's bet against that player
		// number.
		string player2BetResult =  getActionFromVictoryMap(gameScript.player1Script.betVictoryMap[2]); //Player 2, Action
		string player3BetResult = getActionFromVictoryMap(gameScript.player1Script.betVictoryMap[3]); //Player 3, Action
		string player4BetResult = getActionFromVictoryMap(gameScript.player1Script.betVictoryMap[4]); //Player 4, Action





        // Net of player 1's bets: wins add, losses subtract, and ties and no-bets add nothing.
        // Winning 500 against player 2, losing 200 against player 3 and not betting on player 4
        // gives 300.
        int TotalWon = 0;


        PlayerTitle_scoreboard2_bet.text = "Against " + gameScript.player2Script.playername.text;
        // Only a real win or loss gets an amount and a visible flag. The other two cases hide the
        // flag and split a message across both labels, reading TIE BET. or NOT HAVE BET.
        if (player2BetResult != "NOTBET" && player2BetResult != "TIE BET")
        {
            // Total of all of player 1's bets against player 2, formatted by WesternNumber.
            int player2BetAmount = gameScript.player1Script.GetTotalBetAmountForPlayer(2);
			Value_PlayerTitle_scoreboard2_bet.text = "$" + Parameters.WesternNumber(player2BetAmount);
            Value_Title2_bet.text = getActionFromVictoryMap(gameScript.player1Script.betVictoryMap[2]);
            Value_Flag2_bet.gameObject.SetActive(true);
            if (player2BetResult == "WON")
            {
                TotalWon += player2BetAmount;
                Value_Flag2_bet.sprite = GreenFlag;
            }
            else
            {
                TotalWon -= player2BetAmount;
                Value_Flag2_bet.sprite = RedFlag;
            }
		}else if(player2BetResult == "TIE BET")
		{
			Value_Flag2_bet.gameObject.SetActive(false);
			Value_Title2_bet.text = "TIE ";
			Value_PlayerTitle_scoreboard2_bet.text = "BET.";
		}
		else
		{
			Value_Flag2_bet.gameObject.SetActive(false);
			Value_Title2_bet.text = "NOT HAVE";
			Value_PlayerTitle_scoreboard2_bet.text = "BET.";
		}
        PlayerTitle_scoreboard3_bet.text = "Against " + gameScript.player3Script.playername.text;

        // Same handling as for player 2, with the already mapped label used as the title.
        if (player3BetResult != "NOTBET" && player3BetResult != "TIE BET")
        {
            int player3BetAmount = gameScript.player1Script.GetTotalBetAmountForPlayer(3);
			Value_PlayerTitle_scoreboard3_bet.text = "$" + Parameters.WesternNumber(player3BetAmount);
            Value_Title3_bet.text = player3BetResult;
            Value_Flag3_bet.gameObject.SetActive(true);
            if (player3BetResult == "WON")
            {
                TotalWon += player3BetAmount;
                Value_Flag3_bet.sprite = GreenFlag;
            }
            else
            {
                TotalWon -= player3BetAmount;
                Value_Flag3_bet.sprite = RedFlag;
            }
		}else if(player3BetResult == "TIE BET")
		{
			Value_Flag3_bet.gameObject.SetActive(false);
			Value_Title3_bet.text = "TIE ";
			Value_PlayerTitle_scoreboard3_bet.text = "BET.";
		}
		else
		{
			Value_Flag3_bet.gameObject.SetActive(false);
			Value_Title3_bet.text = "NOT HAVE";
			Value_PlayerTitle_scoreboard3_bet.text = "BET.";
		}

        PlayerTitle_scoreboard4_bet.text = "Against " + gameScript.player4Script.playername.text;
        // Same handling again, for player 4.
        if (player4BetResult != "NOTBET" && player4BetResult != "TIE BET")
        {
			
            int player4BetAmount = gameScript.player1Script.GetTotalBetAmountForPlayer(4);
			Value_PlayerTitle_scoreboard4_bet.text = "$" + Parameters.WesternNumber(player4BetAmount);
            Value_Title4_bet.text = getActionFromVictoryMap(gameScript.player1Script.betVictoryMap[4]);
            Value_Flag4_bet.gameObject.SetActive(true);
			
			
			if (player4BetResult == "WON"  )
            {
                TotalWon += player4BetAmount;
                Value_Flag4_bet.sprite = GreenFlag;
            }
            else
            {
                TotalWon -= player4BetAmount;
                Value_Flag4_bet.sprite = RedFlag;
            }
		}else if(player4BetResult == "TIE BET"  )
		{
			Value_Flag4_bet.gameObject.SetActive(false);
			Value_Title4_bet.text = "TIE ";
			Value_PlayerTitle_scoreboard4_bet.text = "BET.";
		}else
		{
			Value_Flag4_bet.gameObject.SetActive(false);
			Value_Title4_bet.text = "NOT HAVE";
			Value_PlayerTitle_scoreboard4_bet.text = "BET.";
		}
		
		
		
		
        // Zero counts as a loss here, so an even result shows in red.
        if (TotalWon > 0)
            FinalShadowbet.color = Color.green;
        else
            FinalShadowbet.color = Color.red;

		// The sign goes into the word GAIN or LOSS and the number shows as its absolute value, so
		// -300 reads LOSS: $300 and 0 reads LOSS: $0.
		FinalShadowbet.text = "YOUR SHADOWBET " + (TotalWon > 0 ? "GAIN: $" : "LOSS: $")+Parameters.WesternNumber(Mathf.Abs(TotalWon));
        #region computing risks
        // Names and risk amounts come straight from each player script; only the results below
        // depend on the static fields.
        PlayerTitle_scoreboard1_risk.text = gameScript.player1Script.playername.text;
        PlayerTitle_scoreboard2_risk.text = gameScript.player2Script.playername.text;
        PlayerTitle_scoreboard3_risk.text = gameScript.player3Script.playername.text;
        PlayerTitle_scoreboard4_risk.text = gameScript.player4Script.playername.text;
        Value_PlayerTitle_scoreboard1_risk.text = "$" + Parameters.WesternNumber(gameScript.player1Script.PlayerRiskAmount);
        Value_PlayerTitle_scoreboard2_risk.text = "$" + Parameters.WesternNumber(gameScript.player2Script.PlayerRiskAmount);
        Value_PlayerTitle_scoreboard3_risk.text = "$" + Parameters.WesternNumber(gameScript.player3Script.PlayerRiskAmount);
        Value_PlayerTitle_scoreboard4_risk.text = "$" + Parameters.WesternNumber(gameScript.player4Script.PlayerRiskAmount);

        // Player 1's result also drives the FinalRisk headline, using the same green-for-positive
        // rule.
        if (Player1RiskResult > 0)
        {
            Value_Title1_riskR.text = "WON";
            Value_Flag1_riskR.sprite = GreenFlag;
            FinalRisk.color = Color.green;
		FinalRisk.text = "YOUR RISK GAIN: $" + Parameters.WesternNumber(Mathf.Abs(Player1RiskResult));
        }
        else
        {
            Value_Title1_riskR.text = "LOST";
            Value_Flag1_riskR.sprite = RedFlag;
            FinalRisk.color = Color.red;
		FinalRisk.text = "YOUR RISK LOSS: $" + Parameters.WesternNumber(Mathf.Abs(Player1RiskResult));
        }
		// Every player's amount column shows an absolute value, so the WON or LOST title alone
		// carries the sign.
		Value_PlayerTitle_scoreboard1_riskR.text = "$" + Parameters.WesternNumber(Mathf.Abs(Player1RiskResult));
        if (Player2RiskResult > 0)
        {
            Value_Title2_riskR.text = "WON";
            Value_Flag2_riskR.sprite = GreenFlag;
        }
        else
        {
            Value_Title2_riskR.text = "LOST";
            Value_Flag2_riskR.sprite = RedFlag;
        }
		Value_PlayerTitle_scoreboard2_riskR.text = "$" + Parameters.WesternNumber(Mathf.Abs(Player2RiskResult));
        if (Player3RiskResult > 0)
        {
            Value_Title3_riskR.text = "WON";
            Value_Flag3_riskR.sprite = GreenFlag;
        }
        else
        {
            Value_Title3_riskR.text = "LOST";
            Value_Flag3_riskR.sprite = RedFlag;
        }
		Value_PlayerTitle_scoreboard3_riskR.text = "$" + Parameters.WesternNumber(Mathf.Abs(Player3RiskResult));
        if (Player4RiskResult > 0)
        {
            Value_Title4_riskR.text = "WON";
            Value_Flag4_riskR.sprite = GreenFlag;
        }
        else
        {
            Value_Title4_riskR.text = "LOST";
            Value_Flag4_riskR.sprite = RedFlag;
        }
		Value_PlayerTitle_scoreboard4_riskR.text ="$"+ Parameters.WesternNumber(Mathf.Abs(Player4RiskResult));

		// The overall line uses Tweet.wonAmount on its own, apart from the bet and risk totals
		// shown above. Zero again shows in red as a loss.
		if(Tweet.wonAmount > 0)
		{
			FinalAccounts.color = Color.green;
		FinalAccounts.text = "YOUR TOTAL GAIN: $" + Parameters.WesternNumber(Mathf.Abs(Tweet.wonAmount));
		}
		else
		{
			FinalAccounts.color = Color.red;
			FinalAccounts.text = "YOUR TOTAL LOSS: $" + Parameters.WesternNumber(Mathf.Abs(Tweet.wonAmount));

		}
        #endregion
	}

	// Update is called once per frame
	void Update ()
    {
		
	}
}
