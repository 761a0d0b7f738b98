/*
 * Gives a login button press feedback and click handling. The button grows to 1.25 times its start
 * size while held, and a completed click hands off to the Login script's FbLoginButtonPressed.
 * Both steps are blocked while the DoubleSix object is active.
 */
using UnityEngine;

public class FBLogin : MonoBehaviour
{
	
	/// <summary>
	/// Example: a starting localScale of (2, 2, 1) gives a pressed size of (2.5, 2.5, 1), and z
	/// keeps its value.
	/// </summary>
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
		
		// Both sizes are captured once, and every press or release writes one of them back as an
		// absolute value.
		scaledX = this.transform.localScale.x * scaleFactor;
		scaledY = this.transform.localScale.y * scaleFactor;

		unscaledX = this.transform.localScale.x;
		unscaledY = this.transform.localScale.y;
		
	}
	
	// Update is called once per frame
	void Update ()
	{

		// A left-button release anywhere on screen restores the start size, which covers a press
		// that was dragged off the button before release.
		if(Input.GetMouseButtonUp(0)){

			mouseDown = false;

			scaled = false;

			this.transform.localScale = new Vector3(unscaledX,unscaledY,this.transform.localScale.z);
			
		}
	
	}

	void OnMouseDown(){

		mouseDown = true;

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

		// OnMouseUpAsButton fires only when the release happens over the same collider that was
		// pressed.
		if(!DoubleSix.activeSelf){

			loginScript.FbLoginButtonPressed();
		}
		
	}


}
