/*
 * Drives the guest login button the same way. It enlarges to 1.25 times its start size while
 * pressed and calls the Login script's GuestLoginButtonPressed on a completed click, unless
 * DoubleSix is active.
 */
using UnityEngine;

public class GuestLogin : MonoBehaviour
{
	
	private const float scaleFactor = 1.25f;
	
	public GameObject DoubleSix;

	public Login loginScript;

	float scaledX;
	float scaledY;
	float unscaledX;
	float unscaledY;

	bool scaled = false;

	bool mouseDown;

	// Use this for initialization
	void Start ()
	{
			// Sizes are fixed here, so a localScale of (4, 4, 1) gives (5, 5, 1) when pressed and
			// (4, 4, 1) when released.
			scaledX = this.transform.localScale.x * scaleFactor;
			scaledY = this.transform.localScale.y * scaleFactor;

			unscaledX = this.transform.localScale.x;
			unscaledY = this.transform.localScale.y;
	}
	
	// Update is called once per frame
	void Update ()
	{

		// Restores the size on any left-button release, even one away from the button, so a press
		// that slides off never stays enlarged.
		if(Input.GetMouseButtonUp(0)){

			mouseDown = false;

			scaled = false;

			this.transform.localScale = new Vector3(unscaledX,unscaledY,this.transform.localScale.z);

		}
	}

	void OnMouseDown(){

		mouseDown = true;

		// The scaled check stops repeated presses from reapplying the size, and an active
		// DoubleSix blocks the enlargement.
		if(!scaled && !DoubleSix.activeSelf){
			
			scaled = true;
			
			this.transform.localScale = new Vector3(scaledX,scaledY,this.transform.localScale.z);

		}
	}

	void OnMouseUpAsButton(){


		mouseDown = false;

		if(scaled){
			
			scaled = false;
			
			this.transform.localScale = new Vector3(unscaledX,unscaledY,this.transform.localScale.z);

		}

		// DoubleSix being active also suppresses the guest login call.
		if(!DoubleSix.activeSelf){
		
			loginScript.GuestLoginButtonPressed();
		
		}
	}


}
