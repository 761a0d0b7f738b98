/*
 * A decline button paired with the confirm button: it grows on press, resets on any left mouse
 * release, and while paused reacts only if its helper overlay is visible. On release during
 * initial risking, it unpauses, gives zero risk points to the player whose turn it is, hides
 * itself, its text and the confirm button, closes the popup and clears both helpers. During
 * gameplay, it marks player 1's bet as set for the turn and asks the game script to hide the risk
 * controls.
 */
using UnityEngine;

public class DeclineButtonScript : MonoBehaviour {
	const float scaleFactor 		= 1.25f;
	
	public playnowscript gameScript;
	public GameObject RiskTextGameObject;
	public GameObject acceptButton;
	
	
	private bool scaled;

	public GameObject declineButtonHelper; 
	public GameObject confirmButtonHelper;
	public GameObject confirmButton;
	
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
		
		confirmButton.SetActive(false);
	}
	
		
	void OnMouseUp()
	{

		if(mouseDown)
		{
			
			// && binds tighter than ||: a click counts when paused with the decline helper
			// visible, or whenever not paused.
			if(Parameters.gameIsPaused && declineButtonHelper.activeSelf || !Parameters.gameIsPaused)
		{
		   Sounds.sharedInstance.play_buttonClick();	
			
		if(scaled)
		{
			scaled = false;
		
			transform.localScale = new Vector3(unscaledX, unscaledY, transform.localScale.z);
			
		}
		
	
		if(Parameters.currentGameState == Parameters.INITIAL_RISKING)
		{
			Parameters.gameIsPaused = false;
			
			// Turn counter values 0 to 3 map to players 1 to 4; any other value sets no risk
			// points, but the hiding and cleanup below still run.
			switch (Parameters.currentTurnCounter)
			{
				case 0:
		           gameScript.player1Script.setRiskPoints(0);
				   break;
				case 1:
		           gameScript.player2Script.setRiskPoints(0);
				   break;
				case 2:
		           gameScript.player3Script.setRiskPoints(0);
				   break;
				case 3:
		           gameScript.player4Script.setRiskPoints(0);
				  break;
			}
			
			hideButtonAndText();
			
			gameScript.popup_animation.closePopup();
			
			declineButtonHelper.SetActive(false);
			confirmButtonHelper.SetActive(false);
				
			gameScript.player1Script.PlayerParametersHelper.SetActive(false);
			Parameters.saveFlag("pasa_help");
			
		}
		else if(Parameters.currentGameState == Parameters.GAMEPLAY)
		{
		   // A gameplay decline sends no challenge; it only marks player 1's bet as settled for
		   // this turn.
		   gameScript.player1Script.betIsSetForTurn = true;	
		  
		   gameScript.hideTheRiskStuff();
		}
		}
			
		} 
		
		mouseDown=false;
		
		
		
	}
	
	void OnMouseDown()
	{
		
		if(Parameters.gameIsPaused && declineButtonHelper.activeSelf || !Parameters.gameIsPaused)
		{
		
		mouseDown = true;
			
		if(!scaled){
		  transform.localScale = new Vector3(scaledX, scaledY, transform.localScale.z);
		}
	}
	}
	
	/// <summary>
	/// Dragging off the button while pressed cancels the click and restores its size.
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
