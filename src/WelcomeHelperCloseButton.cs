/*
 * Drives the close button of the welcome help popup. While pressed it grows 1.25 times. When
 * released after a press on it, the button hides HelperPopup, clears Parameters.gameIsPaused and
 * calls kickOffGame on playnowscript.
 */
using UnityEngine;

public class WelcomeHelperCloseButton : MonoBehaviour
{

	public GameObject HelperPopup;

	private bool scaled = false;

	public GameObject plusButtonHelper;

	public playnowscript gameScript;

	private bool mouseDown;
	private float scaleFactor = 1.25f;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnMouseDown(){
		mouseDown = true;

		if(!scaled){

			scaled = true;
			
			// The scaled flag pairs this multiply with exactly one divide, for example 2 → 2.5 →
			// 2.
			this.transform.localScale = new Vector3(this.transform.localScale.x*scaleFactor,this.transform.localScale.y*scaleFactor,this.transform.localScale.z);
		}

	}
	void OnMouseUp(){

		if(mouseDown){

			if(scaled){
				
				scaled = false;
				
				this.transform.localScale = new Vector3(this.transform.localScale.x/scaleFactor,this.transform.localScale.y/scaleFactor,this.transform.localScale.z);
				
			}
			
			HelperPopup.SetActive(false);
			
			// Unpausing here undoes the pause that WelcomeHelperScript sets on start, and it
			// happens before kickOffGame runs.
			Parameters.gameIsPaused = false;
			
			gameScript.kickOffGame();
		}

		mouseDown = false;
		
	}
	
	/// <summary>
	/// Shows the plus-button helper only while Parameters.helpIsEnabled is true.
	/// </summary>
	private void activatePlusButtonHelper ()
	{
		
		if (Parameters.helpIsEnabled) {
			plusButtonHelper.SetActive (true);
		}
		
	}

	/// <summary>
	/// Leaving while held shrinks the button back and clears mouseDown, so the following release
	/// closes nothing and starts no game.
	/// </summary>
	void OnMouseExit(){

		if(mouseDown && scaled){
			
			scaled = false;
			
			this.transform.localScale = new Vector3(this.transform.localScale.x/scaleFactor,this.transform.localScale.y/scaleFactor,this.transform.localScale.z);
			
		}

		mouseDown = false;

	}
}
