/*
 * A confirm button that responds only when the turn counter is 0 and, while the game is paused,
 * only when its helper overlay is showing. Pressing enlarges it by 1.25, and any left mouse
 * release restores its size. On release during initial risking, it sets player 1's risk points to
 * the current bet. During gameplay, it sends that bet as a challenge to each checked opponent,
 * builds a comma-separated name list for a popup and logs an analytics event. The button, its text
 * and the decline button hide only when at least one challenge went out, or outside gameplay.
 */
using UnityEngine;

public class ConfirmButtonScript : MonoBehaviour {
	
	const float scaleFactor 		= 1.25f;
	
	public playnowscript gameScript;
	public GameObject RiskTextGameObject;
	public GameObject declineButton;

	
	private bool scaled;
	
	public GameObject confirmButtonHelper; 
	public GameObject declineButtonHelper; 
	
	public CheckBoxScript player2CheckBox;
	public CheckBoxScript player3CheckBox;
	public CheckBoxScript player4CheckBox;
	
	float scaledX;
	
	float scaledY;
	
	float unscaledX;
	
	float unscaledY;
	
	bool initialized;
	
	//full screen touch detection
	private bool mouseDown ;
	
	#region Unity MonoBehaviour Functions
	// Use this for initialization
	void Start () 
	{
		

		
		
		
		 // Sizes are captured once here so OnEnable can restore the resting scale; until Start has
		 // run, initialized is false and OnEnable leaves the scale alone.
		 scaledX = transform.localScale.x * scaleFactor;
		
		 scaledY = transform.localScale.y * scaleFactor;
		
		
		unscaledX = transform.localScale.x;		
	
		unscaledY = transform.localScale.y;	
			
		Debug.Log("scaledX:"+scaledX);
		
		Debug.Log("scaledX:"+scaledX);
		
		Debug.Log("unscaledX:"+unscaledX);
		
		Debug.Log("unscaledY:"+unscaledY);
		
		initialized = true;
		
		
		
	}
	
	
	void OnEnable()
	{
		
		if(initialized)
		{
			mouseDown = false;
			scaled = false;
		    transform.localScale = new Vector3(unscaledX, unscaledY, transform.localScale.z);
			
		
		}
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Any left-button release, even over another object, clears the press state and scale, so
		// the button is never left enlarged.
		if(Input.GetMouseButtonUp(0))
		{
			mouseDown = false;
			scaled = false;
		    transform.localScale = new Vector3(unscaledX, unscaledY, transform.localScale.z);
		}
		
	}
	#endregion
	
	private void hideButtonAndText()
	{
		gameObject.SetActive(false);
		RiskTextGameObject.SetActive (false);
		
		declineButton.SetActive(false);
	}
	
	void OnMouseDown()
	{
		
		
		
		

  		
  		if(Parameters.currentTurnCounter!=0)
  			return;
  		
  		
  		
  		

  		 
  		
  		// && binds tighter than ||, so this reads as (paused and helper shown) or not paused.
  		if(Parameters.gameIsPaused && confirmButtonHelper.activeSelf || !Parameters.gameIsPaused)
		{
  		
  		
		mouseDown = true;
			
		if(!scaled)
		{
		 	scaled = true;
		  	transform.localScale = new Vector3(scaledX, scaledY, transform.localScale.z);
			
			Debug.Log("scale X:"+transform.localScale.x);
			
			Debug.Log("scale Y:"+transform.localScale.y);
		  }
		  
	  }
	}
	
		
		
		
	
	
	void OnMouseUp()
	{

		if(mouseDown && Parameters.currentTurnCounter==0)
		{
  			
		  			if(Parameters.gameIsPaused && confirmButtonHelper.activeSelf || !Parameters.gameIsPaused)
		{	
			// Counts the opponents that actually received a challenge; it decides both the
			// separator before each name and whether the button may hide.
			int playerCounter = 0;
			
			Sounds.sharedInstance.play_buttonClick();
			
		if(scaled)
		{
			scaled = false;
		
			transform.localScale = new Vector3(unscaledX, unscaledY, transform.localScale.z);
			
		}
		
		
		if (Parameters.currentTurnCounter==0 && Parameters.currentGameState == Parameters.INITIAL_RISKING) 
		{
			gameScript.player1Script.setRiskPoints(RiskButtonScript.betAmount);

		} 
		else if(Parameters.currentGameState == Parameters.GAMEPLAY && Parameters.currentTurnCounter==0)
		{
			
			string list_players_given_shadowbet= string.Empty;
			
		   if (player2CheckBox.isChecked)
		   {
			   // With a zero bet, a checked opponent gets an error popup and no challenge, while
			   // the other checked opponents are still handled.
			   if(RiskButtonScript.betAmount>0)
			   {
			   gameScript.player2Script.recieveBetChallenge(RiskButtonScript.betAmount, Parameters.currentTurnCounter);
			   // Each name after the first in the list is led by ", ".
			   list_players_given_shadowbet+= gameScript.player2Script.playername.text;
			   playerCounter++;
					
			   }
			   else
			   {
				   gameScript.popup_animation.OpenPopup("Bet amount should be greater than zero.", false, 0);
				   
			   }
			   
		   }
		   if (player3CheckBox.isChecked)
		   {
			   if(RiskButtonScript.betAmount>0)
			   {
			      gameScript.player3Script.recieveBetChallenge(RiskButtonScript.betAmount, Parameters.currentTurnCounter);
			   	  // For example, with players 3 and 4 checked, player 3's name is added bare
			   	  // because the counter is 0, and player 4's name follows after ", ".
			   	  list_players_given_shadowbet+= ((playerCounter>0?", ":"")+gameScript.player3Script.playername.text);
				  playerCounter++;
			   }
				else
			   {
				   gameScript.popup_animation.OpenPopup("Bet amount should be greater than zero.", false, 0);
				   
			   }
			   
		   }
		   if (player4CheckBox.isChecked)
		   {
			   if(RiskButtonScript.betAmount>0)
			   {
			      gameScript.player4Script.recieveBetChallenge(RiskButtonScript.betAmount, Parameters.currentTurnCounter);
				  list_players_given_shadowbet += ((playerCounter>0?", ":"")+gameScript.player4Script.playername.text);
				  playerCounter++;
			   }
				else
			   {
				   gameScript.popup_animation.OpenPopup("Bet amount should be greater than zero.", false, 0);
				   
			   }
			   
		   }
			

			if(playerCounter>0)
			{
			AnalyticTracker.sharedInstance.analytic.LogEvent("InGameGiveBet","Player gave shadowbet", ThemeManager.SharedInstance.currentThemeName, RiskButtonScript.betAmount);
				
			list_players_given_shadowbet+=".";

			gameScript.popup_animation.OpenPopup(gameScript.player1Script.playername.text+" gave shadowbet of $"+RiskButtonScript.betAmount+" to "+list_players_given_shadowbet, false, 0);


			}
			
		}
		
		// A gameplay release with no successful challenge keeps the button up so the player can
		// correct the choice; outside gameplay it always hides.
		if((Parameters.currentGameState == Parameters.GAMEPLAY && playerCounter > 0) || Parameters.currentGameState != Parameters.GAMEPLAY )
		    {
				hideButtonAndText();
			
			  
				if(Parameters.gameIsPaused)
				{
					gameScript.popup_animation.closePopup();
				}
			
				Parameters.gameIsPaused = false;
				confirmButtonHelper.SetActive(false);
				declineButtonHelper.SetActive(false);
				
				gameScript.player1Script.PlayerParametersHelper.SetActive(false);
				Parameters.saveFlag("pasa_help");
				
			}else 
			if(Parameters.currentGameState == Parameters.GAMEPLAY && playerCounter == 0 && !(player2CheckBox.isChecked || player3CheckBox.isChecked || player4CheckBox.isChecked))
			{
				
				gameScript.popup_animation.OpenPopup("You need to select atleast one player.", false, 0);
				
				
			}
			
		  }	
		
			
		} 
		
		mouseDown=false;
		
		
		
	}
	
	/// <summary>
	/// Leaving the button while pressed restores its size and cancels the click.
	/// </summary>
	void OnMouseExit()
	{
		
		if(mouseDown)
		{
		
		if(scaled)
		{
			scaled = false;
		
			transform.localScale = new Vector3(unscaledX, unscaledY, transform.localScale.z);
			
		}

			
			mouseDown = false;
		}
		
		
		mouseDown = false;
		
		
	}
}
