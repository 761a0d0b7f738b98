/*
 * Sends Facebook app requests to invitable friends in batches of up to 50 after a press and
 * release on the sprite. The first batch goes out on release. Each successful request's callback
 * sends the next batch, advancing lastIndex through the shared list until the list runs out.
 * Guests get the Facebook login popup instead.
 */
using UnityEngine;
using System.Collections.Generic;
using Facebook.MiniJSON;

public class InviteFBFriends : MonoBehaviour {
	public PopupUtil fbPopup;
	public PopupOpener popupManager;

	private bool mouseDown;

	private bool scaled;
	private int lastIndex;
	private float scaleFactor = 1.25f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnMouseDown(){
		mouseDown = true;
		
		if(!scaled){
			scaled = true;
			transform.localScale = new Vector3(
				transform.localScale.x * scaleFactor,
				transform.localScale.y * scaleFactor,
				transform.localScale.z);
		}
	}
	
	void OnMouseUp(){
		if(mouseDown){
			if(FB.IsLoggedIn){
				// Restarts at zero on every release, so each tap walks the whole list again.
				lastIndex = 0;
				int friendCount = InvitableFriends.SharedInstance.Invitable_friends != null ? InvitableFriends.SharedInstance.Invitable_friends.Count : 0;
				if(InvitableFriends.SharedInstance.Invitable_friends != null){
					string[] invitable = new string[50];
					int batchSize = 0;
					// Copies at most 50 ids starting at lastIndex; with 120 friends the batches
					// hold 50, 50 and 20, and lastIndex goes 50, 100, 120.
					for(int i = lastIndex; i < friendCount; i++){
						if(batchSize < 50){
							invitable[batchSize] = InvitableFriends.SharedInstance.Invitable_friends[i];
							batchSize++;
						}
					}
					
					lastIndex += batchSize;
					FB.AppRequest("Enter into new casino world,Pasa!",
						invitable,
						null,
						null,
						50,
						string.Empty,
						"Play Pasa along with me!",
						AppRequest_callback);
				}
				// Logged whenever the user is logged in, even when no list is cached and no
				// request was sent.
				AnalyticTracker.sharedInstance.analytic.LogEvent("LobbyInvite","Invite from lobby","Invite from lobby",0);

			}else{
				popupManager.openPopup(fbPopup);
			}
			MenuSoundScript.SharedInstance.play_ButtonClick();
			
			if(scaled){
				scaled = false;
				transform.localScale = new Vector3(
					transform.localScale.x / scaleFactor,
					transform.localScale.y / scaleFactor,
					transform.localScale.z);
			}
		}
		mouseDown = false;
	}

	private void AppRequest_callback(FBResult result){
		if(result.Error == null){
			Debug.Log ("AppRequest_callback:" + result.Text);
			Dictionary<string, object> responseObject =
				Json.Deserialize(result.Text) as Dictionary<string, object>;
			
			// A response without a "request" key stops the chain at the current lastIndex.
			if(responseObject.ContainsKey("request")){
				Debug.Log("Request sent succesfully.");
				//send the friendlist if necessary to the page
				int friendCount = InvitableFriends.SharedInstance.Invitable_friends != null ? InvitableFriends.SharedInstance.Invitable_friends.Count : 0;
				if(InvitableFriends.SharedInstance.Invitable_friends != null){
					
					if(lastIndex < friendCount){
						string[] invitable = new string[50];
						int batchSize = 0;
						for(int i = lastIndex; i < friendCount; i++){
							if(batchSize < 50){
								invitable[batchSize] = InvitableFriends.SharedInstance.Invitable_friends[i];
								batchSize++;
							}
						}
						
						lastIndex += batchSize;
						
						FB.AppRequest("Enter into new casino world,Pasa!",
							invitable,
							null,
							null,
							50,
							string.Empty,
							"Play Pasa along with me!",
							AppRequest_callback);
					}
				}
			}
		}
	}
	
	void OnMouseExit(){
		if((mouseDown)&&(scaled)){
			scaled = false;
			transform.localScale = new Vector3(
				transform.localScale.x / scaleFactor,
				transform.localScale.y / scaleFactor,
				transform.localScale.z);
		}
		mouseDown = false;
	}
}
