/*
 * Opens the Facebook friends leaderboard after a press and release on the sprite. On release the
 * size is restored. A logged-in user then triggers gameSelection's score fetch and sees the popup
 * and friend block, while a guest gets the login popup.
 */
using UnityEngine;

public class LeaderboardButton : MonoBehaviour {
	
	private bool scaled;
	public GameObject LeaderBoardPopup;
	public GameSelectionScript gameSelection;
	public GameObject FriendPackageBlock;
	public PopupUtil fbPopup;
	public PopupOpener popupManager;

	private bool mouseDown;

	private float scaleFactor = 1.25f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnMouseDown(){
		// mouseDown is set only here, so presses and releases while the leaderboard is already
		// open do nothing.
		if(!LeaderBoardPopup.activeSelf){

			mouseDown = true;
			
			if(!scaled){
				transform.localScale = new Vector3(
					transform.localScale.x * scaleFactor,
					transform.localScale.y * scaleFactor,
					transform.localScale.z);
				scaled = true;
			}
		}
	}
	
	void OnMouseUp(){
		if(mouseDown){
			if(scaled){
				scaled = false;
				transform.localScale = new Vector3(
					transform.localScale.x / scaleFactor,
					transform.localScale.y / scaleFactor,
					transform.localScale.z);
			}

			if(FB.IsLoggedIn){
				gameSelection.RetrieveFacebookFriendsScores();
				LeaderBoardPopup.SetActive(true);
				FriendPackageBlock.SetActive(true);
			}else{
				popupManager.openPopup(fbPopup);
			}
			// Logged for guests and logged-in users alike.
			AnalyticTracker.sharedInstance.analytic.LogEvent("LeaderBoard","Leaderboard opened","Leaderboard opened",0);
		}
		mouseDown = false;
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
