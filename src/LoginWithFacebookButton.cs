/*
 * Turns a press and release on this object into the start of a login. Pressing enlarges the
 * button. Releasing while it is still enlarged and the curtain is hidden does two things. First,
 * it asks loginScript to initialize when FB is not yet initialized, or to hide any error and log
 * in when it is. Then it shrinks the button back and shows the waiting state.
 */
using UnityEngine;
using Parse;

public class LoginWithFacebookButton : MonoBehaviour {
	private bool mousePressed =false;
	private bool scaled =false;
	public GameObject sceneCurtain;
	public Login loginScript;
	/// <summary>
	/// Applied to x and y only, for example 1 becomes 1.3 on press and divides back to 1 on release
	/// or exit, so z never changes.
	/// </summary>
	private float scaling = 1.3f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void OnMouseUp()
	{		
		if (mousePressed  && scaled && !sceneCurtain.activeSelf)
		{
			if(!FB.IsInitialized){
				loginScript.initFB();
				loginScript.ongoing_login_process=true;
				loginScript.showWaitingLogin("Initializing..Please wait");
			}
			else{
				loginScript.hideLoginError();
				loginScript.callFbOnLoggedIn();	
			}
			
			scaled =false;
			transform.localScale = new Vector3(transform.localScale.x/scaling, transform.localScale.y /scaling, transform.localScale.z);
			loginScript.ongoing_login_process = true;
			loginScript.showWaitingLogin();
			MenuSoundScript.SharedInstance.play_ButtonClick();
		}
		mousePressed = false;
	}
	void OnMouseDown()
	{	
		mousePressed = true;
		// The scaled flag stops repeated presses from compounding the size. A press during an
		// ongoing login never scales, so the release branch cannot run either.
		if(!scaled && !loginScript.ongoing_login_process)
		{
			scaled = true;
			transform.localScale = new Vector3(transform.localScale.x*scaling,transform.localScale.y * scaling, transform.localScale.z);		
		}
	}
	void OnMouseExit()
	{		
		if(mousePressed && scaled)
		{
			scaled = false;
			transform.localScale = new Vector3(transform.localScale.x/scaling, transform.localScale.y /scaling, transform.localScale.z);
			
		}
		mousePressed = false;
	}
}
