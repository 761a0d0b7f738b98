/*
 * Acts as a press-and-release button: a full click plays a sound, hides the shadow bet popup and
 * calls acceptShadowBet on the player one script. Pressing shrinks the button and releasing or
 * leaving restores it. The scaled flag keeps each shrink paired with one restore.
 */
using UnityEngine;

public class AcceptShadowBetScript : MonoBehaviour {	
	public GameObject shadowBetPopup;
	public Player1Script player1Script;
	bool mouseDown=false;
	bool scaled=false;
	/// <summary>
	/// With 1.25, a scale of 1.0 shrinks to 0.8 on press, and 0.8 times 1.25 brings it back to 1.0.
	/// </summary>
	float scaleFactor=1.25f;
	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {	
		
	}	
	void OnMouseUp()
	{
		if(mouseDown)
		{
			Sounds.sharedInstance.play_buttonClick();			
			if(scaled)
			{
				scaled=false;
				transform.localScale= new Vector3(transform.localScale.x*scaleFactor,transform.localScale.y*scaleFactor,transform.localScale.z);
			}	
			shadowBetPopup.SetActive(false);
			player1Script.acceptShadowBet();
		}		
		mouseDown=false;
	}

	void OnMouseDown()
	{	
		mouseDown=true;
		
		if(!scaled)
		{
			scaled=true;
			transform.localScale= new Vector3(transform.localScale.x/scaleFactor,transform.localScale.y/scaleFactor,transform.localScale.z);
		}
	}

	void OnMouseExit()
	{
		if(mouseDown && scaled)
		{
			
			scaled=false;
			transform.localScale= new Vector3(transform.localScale.x*scaleFactor,transform.localScale.y*scaleFactor,transform.localScale.z);		
		}		
		mouseDown=false;
	}
}
