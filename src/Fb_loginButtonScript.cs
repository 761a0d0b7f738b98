/*
 * Drives a login button that grows 1.5 times while pressed and, when released after a press on it,
 * starts a login. On release it raises Login's ongoing_login_process, shows a waiting message and
 * calls LoginFB. While that flag is true, presses and releases do nothing.
 */
using UnityEngine;

public class Fb_loginButtonScript : MonoBehaviour {

	private bool mousePressed;

	private bool scaled = false;
	
	public Login fb_loginScript;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnMouseDown(){
		
		if(!fb_loginScript.ongoing_login_process){

		mousePressed = true;

		if(!scaled){

			scaled = true;

			// Scaling is relative, so the scaled flag keeps each multiply paired with exactly one
			// divide: for example 2 becomes 3 and then 3 / 1.5 = 2.
			this.transform.localScale = new Vector3(this.transform.localScale.x*1.5f,this.transform.localScale.y*1.5f,this.transform.localScale.z);
		}

		}
	}

	void OnMouseUp(){

		if(mousePressed){

			if(!fb_loginScript.ongoing_login_process){


			if(scaled){

				scaled = false;

				this.transform.localScale = new Vector3(this.transform.localScale.x/1.5f,this.transform.localScale.y/1.5f,this.transform.localScale.z);
				
			}

			// The flag is raised before LoginFB runs, so from here on further presses are refused
			// by the checks above.
			fb_loginScript.ongoing_login_process = true;
			
			fb_loginScript.showWaitingLogin("Logging in...Please wait");
			
			fb_loginScript.LoginFB();

			}

		}

		mousePressed = false;
		
	}

	/// <summary>
	/// Leaving the button while it is held undoes the enlargement and clears mousePressed, so the
	/// following OnMouseUp starts no login.
	/// </summary>
	void OnMouseExit(){

		if(mousePressed && scaled){
			
			scaled = false;
			
			this.transform.localScale = new Vector3(this.transform.localScale.x/1.5f,this.transform.localScale.y/1.5f,this.transform.localScale.z);
			
		}

		mousePressed = false;
		
	}

	void OnMouseOver(){

	}

}
