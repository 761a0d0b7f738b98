/*
 * Handles the plus button that pushes the risk knob right for player one. A press and a release
 * are both gated: it must be player one's turn, and the risk must be unconfirmed or, in gameplay,
 * the bet must be valid. While the game is paused for help, the gate also needs the plus helper,
 * or both the confirm and decline helpers, to be showing. The release pushes the knob, asks the
 * risk button script to poll until the knob stops, and moves the help sequence on.
 */
using UnityEngine;

public class PlusButtonScript : MonoBehaviour {

	public Rigidbody riskButton;
	public playnowscript gameScript;
	public GameObject plusButtonHelper;
	public GameObject nextHelperGameobject;
	public GameObject confirmButtonHelper;
	public GameObject declineButtonHelper;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	bool checkBetValidity()
	{
		//initial risk
		if(Parameters.currentGameState==Parameters.INITIAL_RISKING)
		{
			// In initial risking the bet must be strictly greater than initialRiskAmount.
			return RiskButtonScript.betAmount>Parameters.initialRiskAmount?true:false;
		}
		//shadowbetting
		else if(Parameters.currentGameState==Parameters.GAMEPLAY)
		{
			// The flag starts true, so a turn counter outside 0 to 3 makes the bet invalid. On
			// turn 0 the flag is true only when players 2, 3 and 4 all have their bets set.
			bool amountEqualsNull=true;			
			switch(Parameters.currentTurnCounter)
			{			
				case 0:
					amountEqualsNull=(gameScript.player2Script.betIsSetForTurn && gameScript.player3Script.betIsSetForTurn && gameScript.player4Script.betIsSetForTurn);
					break;
				case 1:
					amountEqualsNull=(gameScript.player2Script.betIsSetForTurn);
					break;
				case 2:
					amountEqualsNull=gameScript.player3Script.betIsSetForTurn;
					break;
				case 3:
					amountEqualsNull=gameScript.player4Script.betIsSetForTurn;
					break;	
			}
			
			// A zero bet is valid while some bet is still unset; any other bet must exceed
			// minimumShadowBetAmount. With a minimum of 100, a bet of 100 fails and 125 passes.
			if(RiskButtonScript.betAmount==0 && !amountEqualsNull)				
				return true;		
			return RiskButtonScript.betAmount>Parameters.minimumShadowBetAmount && !amountEqualsNull;
		}
		return false;
	}
	
	bool determineAllowToMove()
	{
		switch(Parameters.currentTurnCounter)
		{
			case 0:
				return gameScript.player1Script.riskConfirmed;
			case 1:
				return gameScript.player2Script.riskConfirmed;
			case 2:
				return gameScript.player3Script.riskConfirmed;
			case 3:
				return gameScript.player4Script.riskConfirmed;
			default:
				return false;				
		}
	}
	
	bool mouseDown=false;
	void OnMouseDown()
	{
		if(Parameters.currentTurnCounter==0)
		{
			// A press is refused once the risk is confirmed, unless the game is in gameplay with a
			// valid bet.
			if(determineAllowToMove() && !(Parameters.currentGameState==Parameters.GAMEPLAY && checkBetValidity()))
				return;
			else
			{
				if(Parameters.gameIsPaused)
				{
					if(!(plusButtonHelper.activeSelf || (confirmButtonHelper.activeSelf && declineButtonHelper.activeSelf)))
						return;
				}
				mouseDown=true;
				gameScript.playerSlider.closeSlider();				
			}
		}
	}
	
	void OnMouseUp()
	{		
		if(mouseDown && Parameters.currentTurnCounter==0)
		{
			if(determineAllowToMove() && !(Parameters.currentGameState==Parameters.GAMEPLAY && checkBetValidity()))
				return;
			else
			{
				if(Parameters.gameIsPaused)
				{
					if(!(plusButtonHelper.activeSelf || (confirmButtonHelper.activeSelf && declineButtonHelper.activeSelf)))
						return;
				}
				// Because && binds tighter than ||, initial risking passes this test whatever the
				// turn or turnPlayed.
				if(Parameters.currentTurnCounter==0 && !gameScript.player1Script.turnPlayed && Parameters.currentGameState==Parameters.GAMEPLAY || Parameters.currentGameState==Parameters.INITIAL_RISKING)
				{
					// A push of 50 along +x. The knob's rigidbody then moves, and
					// checkRiskSliderStopped polls every 0.5 s until it stops.
					riskButton.AddForce(50*new Vector3(1,0,0));	
					gameScript.riskButtonScript.invokeCheckForRiskSlider();		
					Sounds.sharedInstance.play_sliderSound();

					//if helpIsEnabled. show the next helpgameobject.
					if(Parameters.helpIsEnabled)
					{
						if(Parameters.gameIsPaused)
						{
							if(plusButtonHelper.activeSelf)
							{
								plusButtonHelper.SetActive(false);
								// The next helper appears one second later, after the popup
								// closes.
								this.Invoke("activateNextGameHelper",1);
								gameScript.popup_animation.closePopup();								
							}
						}
					}
				}
			}
		}
		mouseDown=false;
	}

	void activateNextGameHelper()
	{
		nextHelperGameobject.SetActive(true);
	}

	void OnMouseExit()
	{
		// Clearing mouseDown here means a release off the button does nothing.
		mouseDown=false;
	}
}
