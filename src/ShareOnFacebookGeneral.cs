/*
 * Share button: a press enlarges it by scaleFactor. A release over it calls FB.ShareLink when
 * FB.IsLoggedIn is true, or otherwise opens fbPopup through popupManager, and then plays a click
 * and restores the button's size.
 */
using UnityEngine;
using Facebook;

public class ShareOnFacebookGeneral : MonoBehaviour {

	private bool mouseDown;
	public PopupUtil fbPopup;
	public PopupOpener popupManager;
	private bool scaled;
	private float scaleFactor = 1.25f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnMouseDown()
	{
		mouseDown = true;
		if (!scaled) {
			transform.localScale = new Vector3 (transform.localScale.x * scaleFactor, transform.localScale.y * scaleFactor, transform.localScale.z);
			scaled = true;
		}
		
	}
	void OnMouseUp()
	{
		if (mouseDown) {

			if(FB.IsLoggedIn){

					// The callback only logs the result text; nothing else reacts to the outcome.
					FB.ShareLink("https://apps.facebook.com/"+ FB.AppId,"Download on phone or play on Facebook.","After playing you will not almost put this down.","https://game.example/widetitle.png",delegate(FBResult result) {
						Debug.Log(result.Text);
					});
				}else{
				// fbPopup is opened without first checking anyPopupOpened.
				popupManager.openPopup(fbPopup);
			}
			MenuSoundScript.SharedInstance.play_ButtonClick();
			if (scaled) {
				scaled = false;
				transform.localScale = new Vector3 (transform.localScale.x / scaleFactor, transform.localScale.y / scaleFactor, transform.localScale.z);
			}
		}
		mouseDown = false;
	}
	void OnMouseExit()
	{
		// Clearing mouseDown here means a release after dragging off the button does nothing.
		if (mouseDown) {
			if (scaled) {
				scaled = false;
				transform.localScale = new Vector3 (transform.localScale.x / scaleFactor, transform.localScale.y / scaleFactor, transform.localScale.z);
			}
		}
		mouseDown = false;
	}
}
