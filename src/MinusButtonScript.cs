/*
 * Lowers the local player's bet by pushing the risk slider's rigidbody toward negative x. A click
 * counts only on turn 0, while player 1's risk is unconfirmed or an END-phase bet is still
 * adjustable. The game must also be unpaused or the relevant helpers must be showing. Release
 * repeats the press checks, so a state change in between cancels the push.
 */
using UnityEngine;

public class MinusButtonScript : MonoBehaviour {

	public Rigidbody riskButton;
	public playnowscript gameScript;
	public GameObject NextHelperObject;
	public GameObject minusButtonHelper;
	public GameObject confirmButtonHelper;
	public GameObject declineButtonHelper;
    
	bool mouseDown = false;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{	
	}
	
	/// <summary>
	/// In START, a bet can be lowered only while it is above Parameters.initialRiskAmount. In END,
	/// the current turn's players must not have set bets (on turn 0, players 2 to 4 not all set; on
	/// turns 1 to 3, the matching player), and the bet must be 0 or above minimumShadowBetAmount.
	/// For example, bet 0 on turn 0 with player 3 unset returns true. Any other state returns
	/// false.
	/// </summary>
	bool checkBetValidity(){
	
		if (Parameters.currentGameState == Playnow_GameState.START){						
			return RiskButtonScript.betAmount > Parameters.initialRiskAmount;			
		}else if(Parameters.currentGameState == Playnow_GameState.END){
			
			bool loserIsLocked = true;
			
			switch(Parameters.currentTurnCounter){
				case 0:
					loserIsLocked = gameScript.player2Script.betIsSetForTurn && gameScript.player3Script.betIsSetForTurn && gameScript.player4Script.betIsSetForTurn;	
				break;
				case 1:
					loserIsLocked = gameScript.player2Script.betIsSetForTurn;	
				break;
				case 2:
					loserIsLocked = gameScript.player3Script.betIsSetForTurn;	
				break;
				case 3:
					loserIsLocked = gameScript.player4Script.betIsSetForTurn;	
				break;			
			}
			
			if (RiskButtonScript.betAmount == 0 && !loserIsLocked){
				return true;
			}
			return (RiskButtonScript.betAmount > Parameters.minimumShadowBetAmount) && !loserIsLocked;			
		}
				
		return false;
	}
	
	/// <summary>
	/// Returns riskConfirmed for the player whose turn index, 0 to 3, is current; any other index
	/// gives false.
	/// </summary>
	bool determineAllowToMove(){
		
		switch(Parameters.currentTurnCounter){
		
			case 0:
			return gameScript.player1Script.riskConfirmed;			
			case 1:
			return gameScript.player2Script.riskConfirmed;			
			case 2:
			return gameScript.player3Script.riskConfirmed;							
			case 3:
			return gameScript.player4Script.riskConfirmed;						
		}
		
		return false;
		
	}
	
	void OnMouseDown ()
	{	
		if (Parameters.currentTurnCounter == 0){
			
			if (!determineAllowToMove() || 
				(Parameters.currentGameState == Playnow_GameState.END && checkBetValidity())){
				
				if ((Parameters.gameIsPaused && minusButtonHelper.activeSelf == true) 
					|| 
					!Parameters.gameIsPaused							
					||
					(confirmButtonHelper.activeSelf == true && declineButtonHelper.activeSelf == true))
				{
					mouseDown = true;
					gameScript.playerSlider.closeSlider();
				}
			}		
		}
	}
	
	void OnMouseUp ()
	{
		if (mouseDown){			
			
			if (Parameters.currentTurnCounter == 0){
			
				if (!determineAllowToMove() || 
					(
						(Parameters.currentGameState == Playnow_GameState.END && checkBetValidity()) 
					)){
				
					if ((Parameters.gameIsPaused && minusButtonHelper.activeSelf == true) 
						|| 
						!Parameters.gameIsPaused
						||
						(confirmButtonHelper.activeSelf == true && declineButtonHelper.activeSelf == true))
					{
				
						// In END, the push happens only if player 1 has not yet played this turn;
						// in START, it always happens.
						if ((Parameters.currentTurnCounter == 0 && !gameScript.player1Script.turnPlayed && Parameters.currentGameState == Playnow_GameState.END) || 
							 Parameters.currentGameState == Playnow_GameState.START){												
							
							riskButton.AddForce(50*(new Vector3(-1,0,0)));								
							gameScript.riskButtonScript.invokeCheckForRiskSlider();
							Sounds.sharedInstance.play_sliderSound();			
                                    
							// In the help tutorial, a successful press hides this helper, closes
							// the popup and shows NextHelperObject one second later.
							if (Parameters.helpIsEnabled && 
								Parameters.gameIsPaused &&
								minusButtonHelper.activeSelf == true){																
								
								Invoke("activateNextGameHelper",1f);						
								minusButtonHelper.SetActive(false);
								gameScript.popup_animation.closePopup();
							}						
						}				
					}
				}
			}
        }

		mouseDown = false;
    }
	
	void activateNextGameHelper(){
			
		NextHelperObject.SetActive(true);		
	}
		
    void OnMouseMove ()
	{	
		
	}
		
	void OnMouseExit ()
	{
        mouseDown = false;
    }
}
