/*
 * Drives the risk knob, a rigidbody slider between the minus and plus buttons whose x position
 * sets the turn player's bet. Each frame Update turns the position into a share of that player's
 * vault, rounds it up to 25s, stores it in the static betAmount and writes the label. A release
 * may open the player selection slider. Dragging pushes the knob toward the mouse, and
 * checkRiskSliderStopped polls every half second until the knob stops. It then opens the selection
 * slider for player one or hands the bet to the bot whose turn it is.
 */
using UnityEngine;

public class RiskButtonScript : MonoBehaviour {
	public Rigidbody selfRigidBody;	
	public TextMesh RiskAmountText;
	public Transform MinusButton;
	public Transform PlusButton;
	public playnowscript gameScript;

	float LeftBorder;
	float TotalWidth;
	float percentage;
	public float initialXPosition;
	/// <summary>
	/// Because betAmount is static, every instance shares one value, and the plus button's validity
	/// check reads it directly.
	/// </summary>
	public static int betAmount;
	/// <summary>
	/// Set only on player one's gameplay turn, as betAmount times the number of checked opponents.
	/// </summary>
	public static int stakeAmount=0;
	public Sprite riskSprite,shadowBetSprite;

	SpriteRenderer localSpriteRenderer;
	public GameObject RiskButtonHelper;
	public GameObject ConfirmButtonHelper,DeclineButtonHelper;
	public GameObject plusButtonHelper,minusButtonHelper;
	public void showRiskButtonHelp()
	{
		RiskButtonHelper.SetActive(true);
	}
	public void hideRiskButtonHelp()
	{
		RiskButtonHelper.SetActive(false);
	}
	public void setForShadowBet()
	{
		localSpriteRenderer.sprite=shadowBetSprite;
	}
	public void setForInitialRisk()
	{
		localSpriteRenderer.sprite=riskSprite;
	}
	void Start () {
		// LeftBorder is the knob's center x when the knob touches the minus button's right edge.
		LeftBorder=(MinusButton.position.x+(MinusButton.GetComponent<Renderer>().bounds.size.x/2))+(GetComponent<Renderer>().bounds.size.x/2);
		// TotalWidth is LeftBorder minus the knob's center x when it touches the plus button's
		// left edge. With the plus button to the right this is negative, so (LeftBorder - x) /
		// TotalWidth is positive. Example: LeftBorder 2 and plus side 10 give a width of -8, and a
		// knob at 6 gives 0.5.
		TotalWidth= (MinusButton.position.x+(MinusButton.GetComponent<Renderer>().bounds.size.x/2))+(GetComponent<Renderer>().bounds.size.x/2)- ((PlusButton.position.x-(PlusButton.GetComponent<Renderer>().bounds.size.x/2))-(GetComponent<Renderer>().bounds.size.x/2));
		localSpriteRenderer=GetComponent<SpriteRenderer>();
	}
	private int lastBetAmount;

	// Update is called once per frame
	void Update () {
		percentage=(LeftBorder-transform.position.x)/TotalWidth;
		// Clamping to 0..1 keeps an overshooting knob from giving a negative bet or one above the
		// vault.
		if (percentage < 0)
		{
			percentage=0;
		}
		else if(percentage>1)
		{
			percentage=1;
		}
		string risktext=string.Empty;
		string stakeText=string.Empty;

		// The budget stays 0 for a turn counter outside 0 to 3, which makes the bet 0.
		int gameBudget=0;
		if(Parameters.currentTurnCounter==0)
		{
			gameBudget=gameScript.player1Script.Vault;
		}
		else if(Parameters.currentTurnCounter==1)
		{
			gameBudget=gameScript.player2Script.vaultAmount;
		}
		else if(Parameters.currentTurnCounter==2)
		{
			gameBudget=gameScript.player3Script.vaultAmount;
		}
		else if(Parameters.currentTurnCounter==3)
		{
			gameBudget=gameScript.player4Script.vaultAmount;
		}
		
		if(Parameters.currentGameState==Parameters.INITIAL_RISKING)
		{
			// Example: a vault of 1000 at 0.33 gives 330, which rounds up to 350.
			int riskAmount=roundUp((int)(gameBudget*percentage),25,gameBudget);
			betAmount=riskAmount;
			// The sound plays only when the rounded amount changes, so it ticks once per step of
			// 25.
			if(lastBetAmount!=betAmount)
			{
				Sounds.sharedInstance.play_sliderSound();
				lastBetAmount=betAmount;
			}
			// The initial risk is added on top, capped at the vault. With an initial risk of 100,
			// 350 becomes 450; with a vault of 400, it becomes 400.
			if((betAmount+Parameters.initialRiskAmount)<gameBudget)
			betAmount+=Parameters.initialRiskAmount;
			else
				betAmount=gameBudget;

			risktext=" initial Risk ";
			stakeText=string.Empty;
		}
		else if(Parameters.currentGameState==Parameters.GAMEPLAY)
		{
			int riskAmount=roundUp((int)(gameBudget*percentage),25,gameBudget);
			betAmount=riskAmount;
			if(lastBetAmount!=betAmount)
			{
				Sounds.sharedInstance.play_sliderSound();
				lastBetAmount=betAmount;
			}

			risktext=" shadowbet ";
			if(Parameters.currentTurnCounter==0)
			{
				// Counts the checked opponent boxes. A bet of 200 with two boxes checked gives a
				// stake of 400.
				int players=0;
				if(gameScript.player2CheckBox.isChecked)
				players++;
				if(gameScript.player3CheckBox.isChecked)
				players++;
				if(gameScript.player4CheckBox.isChecked)
				players++;	
				stakeAmount=betAmount*players;
				stakeText+=" X "+players+" = "+Parameters.WesternNumber((betAmount*players))+".";
			}			
		}
		
		
		if(Parameters.currentTurnCounter==0)
		{	
			RiskAmountText.text=risktext+"$"+Parameters.WesternNumber(betAmount)+stakeText;
		}
		else if(Parameters.currentTurnCounter==1)
		{	
			RiskAmountText.text=gameScript.player2Script.playername.text+"'s"+risktext+"$"+Parameters.WesternNumber(betAmount)+".";
		}
		else if(Parameters.currentTurnCounter==2)
		{
			RiskAmountText.text=gameScript.player3Script.playername.text+"'s"+risktext+"$"+Parameters.WesternNumber(betAmount)+".";
		}
		else if(Parameters.currentTurnCounter==3)
		{
			RiskAmountText.text=gameScript.player4Script.playername.text+"'s"+risktext+"$"+Parameters.WesternNumber(betAmount)+".";
		}
		// The release is read from Input, with OnMouseUp left empty, so it is caught even after
		// the pointer leaves the knob.
		if(Input.GetMouseButtonUp(0))
		{
			if(mouseDown)
			{				
				if(Parameters.currentGameState==Parameters.GAMEPLAY && Parameters.currentTurnCounter==0)
				{
					if(!gameScript.player1Script.turnPlayed)
					{
						if(betAmount>0)	
						gameScript.playerSlider.openSlider();
					}
				}
			}
			mouseDown=false;
		}
	}

	/// <summary>
	/// Rounds up to the next multiple, capped at maxLimit when that is positive. Inputs under 5,
	/// exact multiples and a multiple of 0 come back unchanged. Example: 130 with 25 and a limit of
	/// 140 rounds to 150 and is capped to 140; 3 stays 3.
	/// </summary>
	int roundUp(int numToRound,  int multiple,int maxLimit=0) 
	{
		if(multiple == 0) 
			return numToRound;
			

		if(numToRound<5)
			return numToRound;		

		int remainder = numToRound % multiple; 

		if (remainder == 0) 
			return numToRound; 							
	
		int roundAmount=numToRound + multiple - remainder;

		if(roundAmount>maxLimit && maxLimit>0)
		roundAmount=maxLimit;

		return roundAmount; 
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
	/// <summary>
	/// A press the knob takes while side betting hides the rival panel; it reopens on release if the
	/// bet is above zero.
	/// </summary>
	void OnMouseDown()
	{
		if(Parameters.currentTurnCounter==0)
		{
			// Uses the same gate as the plus button. While the game is paused, the press is also
			// refused while the plus or minus helper is showing.
			if(determineAllowToMove() && !(Parameters.currentGameState==Parameters.GAMEPLAY && checkBetValidity()))
				return;
			else
			{
				if(Parameters.gameIsPaused)
				{
					if(plusButtonHelper.activeSelf || minusButtonHelper.activeSelf)
					{
						return;
					}
				}
				if(Parameters.currentGameState==Parameters.GAMEPLAY)
				{
					gameScript.playerSlider.closeSlider();
				}
				mouseDown=true;
			}
		}
	}

	void OnMouseUp()
	{
	}
	
	public Vector3 getMousePosition ()
	{
			Vector3 mouseCoords = Vector3.zero;
			mouseCoords = Input.mousePosition;
			// ScreenToWorldPoint reads z as the distance from the camera, here 40 plus the knob's
			// z.
			mouseCoords.z = 40 + transform.position.z;
			mouseCoords = Camera.main.ScreenToWorldPoint(mouseCoords);
			return mouseCoords;
	}
	bool checkBetValidity()
	{
		//initial risk
		if(Parameters.currentGameState==Parameters.INITIAL_RISKING)
		{
			return betAmount>Parameters.initialRiskAmount?true:false;
		}
		//shadowbetting
		else if(Parameters.currentGameState==Parameters.GAMEPLAY)
		{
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
			
			if(betAmount==0 && !amountEqualsNull)				
				return true;		
			return betAmount>Parameters.minimumShadowBetAmount && !amountEqualsNull;
		}
		return false;
	}
	
	void OnMouseDrag()
	{
		if(Parameters.currentTurnCounter==0)
		{
			if(determineAllowToMove() && !(Parameters.currentGameState==Parameters.GAMEPLAY && checkBetValidity()))
				return;
			else
			{
				if(Parameters.gameIsPaused)
				{
					if(plusButtonHelper.activeSelf || minusButtonHelper.activeSelf)
					{
						return;
					}
				}
				// Because && binds tighter than ||, initial risking passes this test whatever the
				// turn.
				if(Parameters.currentTurnCounter==0 && !gameScript.player1Script.turnPlayed && Parameters.currentGameState==Parameters.GAMEPLAY || Parameters.currentGameState==Parameters.INITIAL_RISKING)
				{
					float horzMovement=0;
					// Leftward pull applies only while the bet is valid. Otherwise horzMovement
					// stays 0 unless the mouse is right of the knob.
					if(getMousePosition().x<transform.position.x && checkBetValidity())
					{
						horzMovement=-1;									
					}
					else if(getMousePosition().x>transform.position.x)
					{
						horzMovement=1;				
					}					
					// The force grows by 10 per world unit of distance and is capped at 75: 5
					// units gives 50, 9 units gives 75.
					float addForceAmount=Vector3.Distance(transform.position,getMousePosition())*10;
					float maxAddforce=75;
					addForceAmount=addForceAmount>maxAddforce?maxAddforce:addForceAmount;
					selfRigidBody.AddForce(addForceAmount*new Vector3(horzMovement,0,0));
					//{if help is enabled, invokes the next help helper gameobject}
					if(Parameters.gameIsPaused)
					{
						if(Parameters.helpIsEnabled)
						{
							if(!ConfirmButtonHelper.activeSelf && !DeclineButtonHelper.activeSelf)
							{
								this.Invoke("activateNextGameHelper",1.0f);
								
								gameScript.popup_animation.closePopup();
								RiskButtonHelper.SetActive(false);
							}
								
						}
					}
				}
				
			}
		}	
	}

	void activateNextGameHelper()
	{
		ConfirmButtonHelper.SetActive(true);
		DeclineButtonHelper.SetActive(true);
	}

	public void resetPosition()
	{		
		// Puts the knob's left edge 0.4 of the minus width right of the minus center. That is left
		// of LeftBorder, so the percentage clamps to 0.
		transform.position=new Vector3(((MinusButton.transform.GetComponent<Renderer>().bounds.size.x*0.4f)+MinusButton.transform.position.x)+(GetComponent<Renderer>().bounds.size.x/2)
		,transform.position.y,transform.position.z);
	}

	public void SetInitialRisk()
	{		
		
		// A random push of 60 to 125 along +x, followed by polling until the knob stops.
		float movement=Random.Range(60f,125f);
		selfRigidBody.AddForce(movement*new Vector3(1,0,0));
		Invoke("checkRiskSliderStopped",0.5f);
	}
	public void invokeCheckForRiskSlider()
	{
		Invoke("checkRiskSliderStopped",0.5f);
	}
	private void checkRiskSliderStopped()
	{
		Debug.Log("checkRiskSliderStopped");
		// Needs exactly zero velocity; otherwise the check reschedules itself every 0.5 s.
		if(selfRigidBody.velocity.magnitude==0)
		{			
			Debug.Log("betamount of risk button:"+betAmount);
			if(betAmount>0 && Parameters.currentTurnCounter==0 && Parameters.currentGameState==Parameters.GAMEPLAY)
			{				
				gameScript.playerSlider.openSlider();				
			}

			// Turn 0 has no case here; player one's bet goes on through the selection slider
			// instead.
			switch(Parameters.currentTurnCounter)
			{
				case 1:
					gameScript.player2Script.setRiskPoints(betAmount);
					break;
				case 2:
					gameScript.player3Script.setRiskPoints(betAmount);
					break;
				case 3:
					gameScript.player4Script.setRiskPoints(betAmount);
					break;
			}
		}
		else
		{
			Invoke("checkRiskSliderStopped",0.5f);
		}
	}
	void OnMouseExit()
	{
	}
}
