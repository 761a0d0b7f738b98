/*
 * Drives the lobby screen. On Start it folds the in-game vault into the global vault on the Parse
 * object, syncs it, checks the Facebook publish permission and posts the score, then sizes the
 * background and curtain to the camera and lays out the title, host and buttons around the
 * background. OnGUI draws the pay-in slider whenever the room filter popup is active. Update polls
 * static flags to refresh the vault text and to show or hide the curtain for lost connections and
 * invitations.
 */
using UnityEngine;
using Parse;
using System.Collections;
using System.Collections.Generic;
using Facebook.MiniJSON;

public class GameSelectionScript : MonoBehaviour {
	public static int gameMenuType = 0;
	
	public Sprite GuestAvatar;
	public GameObject LobbyFbLoginButton;
	public PopupOpener popupManager;
	public GameObject SocialLeaderboardPopup;
	public DriverNoticePopup driverPopup;
	public LevelCompleteLabel levelCompleteScript;
	public Transform initialLevelBoardPosition;

	public TextMesh LevelProgress;

	public GameObject HollywoodLock;
	public GameObject BollywoodLock;
	public GameObject Host;

	public TextMesh TheVault;

	public GUIStyle SliderDesign;
	public GUIStyle SliderButton;
	public GUIStyle PlusButtonStyle;
	public GUIStyle MinusButtonStyle;


	public GameObject background;
	public GameObject RoomFilterPopup;
	public GameObject gameTitle;

	public GameObject WorldTour;
	public GameObject PlayNow;

	public GameObject PasaTournament;

	private GameObject FirstName;
	private GameObject LastName;
	public TextMesh usernameTextMesh;
	public TextMesh usernameTextMeshPopup;
	public GameObject profilePicture;
	public GameObject profilePicturePopup;

	private float scaleX;
	private float scaleY;
	private bool hd;
	
	public GameObject curtain;
	
	public PopUpScript popupScript;
	
	public Transform InviteFriends;
	public Transform ShareButton;
	public Transform LeaderboardButton;
	public Transform SettingButton;

	//variables required for keeping track and updating the vault in the main screen
	public static bool needToUpdateVault;
	
	//variables for room filter popup
	public float SliderValue;
	/// <summary>
	/// Shows SliderValue in dollars, rewritten on every OnGUI pass while the room filter popup is
	/// open.
	/// </summary>
	public TextMesh PayInAmount;

	void Awake(){	
	}
	
	/// <summary>
	/// Reads the user's publish_actions permission from the Graph API. For each returned entry, a
	/// status other than "granted" opens the social leaderboard popup, and a granted one passes the
	/// stored globalVault value to Login.updateVault. Nothing happens when not logged in to
	/// Facebook.
	/// </summary>
	public void postScore() {
		if(FB.IsLoggedIn) {
			FB.API("/me/permissions/publish_actions", 
				Facebook.HttpMethod.GET,
				delegate(FBResult response) {
					// A failed call (an expired token, no network) has no permission list to read.
					if(response.Error != null){
						Util.LogError(response.Error);
						return;
					}
					Dictionary<string, object> responseObject =
						Json.Deserialize(response.Text) as Dictionary<string, object>;
					// A successful response is cast without further checks.
					List<object> permissions = (List<object>)responseObject["data"];
					if(permissions.Count > 0){
						for(int i=0;i<permissions.Count;i++){
							Dictionary<string,object> permissionEntry = (Dictionary<string,object>) permissions[i];
							string status = permissionEntry["status"] as string;
							Debug.Log("PermissionValue:" + status);
							if(status != "granted"){
								popupManager.openPopup((PopupUtil)SocialLeaderboardPopup.GetComponent<PopupUtil>());
							}else{
								//start updating the vault
								Login.updateVault(Parameters.currentParseObject.Get<int>("globalVault"));
							}
						}
					}
				}
			);
		}
	}
	
	/// <summary>
	/// Posts input as the "score" field to the user's Facebook scores, only when FB is both
	/// initialized and logged in; the outcome is only logged.
	/// </summary>
	public void updateVault(string input) {
		if(FB.IsLoggedIn && FB.IsInitialized) {
			Dictionary<string, string> data = new Dictionary<string, string>();
			data.Add("score", input.ToString());
			FB.API("/me/scores", Facebook.HttpMethod.POST, delegate(FBResult result) {
				if(result.Error == null){
					Debug.Log ("Result from Facebook:" + result.Text);
				}else{
					Debug.Log (result.Error);
				}
			}, data);
		}
	}
	/// <summary>
	/// Coroutine: resets GameServer's echo parameters, sends the player-status request for
	/// GameServer.username and yields until it completes. The response body is not read, and the
	/// welcome flag is set only after the request finishes.
	/// </summary>
	public IEnumerator updatePlayerWebService(){
		GameServer.ResetEchoParameters();
		
		string url = "https://www.lobby-service.example/webservices/lobbyservice.asmx/OnlinePlayerStatus?AuthUserName=AUTH_USER_PLACEHOLDER&AuthPassword=AUTH_PASSWORD_PLACEHOLDER&UserName=" + GameServer.username + "&Online=" + 3;
		
		WWW www = new WWW(url);
		yield return www;
		
		if(!GameServer.welcomeNotificationShown){
			GameServer.welcomeNotificationShown = true;
		}
	}
	
	//######################## for onGui Funcitons #####################
	void OnGUI(){
		// Runs only while the room filter popup is visible; SliderValue keeps its last value
		// between openings.
		if(RoomFilterPopup.activeSelf){
			//get the width and height to set the slider design and slider value and availble amount
			float normalizeX = Screen.width / 1024f;
			// Both slider sizes scale by the height ratio against 768 pixels, so the slider keeps
			// its proportions on any aspect; a 1536-pixel-tall screen gives a 1254 by 86 slider.
			float normalizeY = Screen.height / 768f;
			
			float sliderWidth = 627f * normalizeY;
			float sliderHeight = 43f * normalizeY;
			
			SliderDesign.fixedWidth = sliderWidth;
			SliderDesign.fixedHeight = sliderHeight;
			
			float x = Screen.width * 0.5f - (sliderWidth * 0.5f);
			float y = Screen.height * 0.5f - (sliderHeight * 0.5f);
			
			SliderButton.fixedWidth = 43f * normalizeY;
			SliderButton.fixedHeight = 43f * normalizeY;
			
			Rect sliderPosition = new Rect(
				x,
				y,
				sliderWidth,
				sliderHeight
				);
			
			// The upper bound is the globalVault stored on the Parse object, which Start sets from
			// Parameters.GlobalVaultAmount.
			SliderValue = GUI.HorizontalSlider (
				sliderPosition,
				SliderValue,
				0,
				Parameters.currentParseObject.Get<int>("globalVault"),
				SliderDesign,
				SliderButton);
			
			//set the plus and minus button
			float buttonWidth = 38f * normalizeY;
			float buttonHeight = 38f * normalizeY;
			
			// Plus sits just right of the slider and minus just left, both centred on it
			// vertically.
			Rect plusButtonRect = new Rect(
				sliderPosition.x + sliderPosition.width,
				sliderPosition.y + (sliderPosition.height * 0.5f) - (buttonHeight * 0.5f),
				buttonWidth,
				buttonHeight);
			
			Rect minusButtonRect = new Rect(
				sliderPosition.x - buttonWidth,
				sliderPosition.y + (sliderPosition.height * 0.5f)	- (buttonHeight * 0.5f),
				buttonWidth,
				buttonHeight);
			
			bool plusButton = GUI.Button(plusButtonRect, string.Empty, PlusButtonStyle);
			bool minusButton = GUI.Button(minusButtonRect, string.Empty, MinusButtonStyle);
			
			// Each press moves by 2% of the global vault and is refused if it would reach either
			// end; with a vault of 10000 the step is 200, so plus from 9850 is ignored because
			// 10050 is not below 10000.
			if ((plusButton) && 
			    (SliderValue + (Parameters.GlobalVaultAmount * 0.02f) < Parameters.GlobalVaultAmount)){
				SliderValue += (Parameters.GlobalVaultAmount * 0.02f);
			}
			
			if ((minusButton) && 
			    (SliderValue - (Parameters.GlobalVaultAmount * 0.02f) > 0)){
				SliderValue -= (Parameters.GlobalVaultAmount * 0.02f);
			}
			
			// The cast drops the slider's fraction, then the value rises to a multiple of 5 capped
			// at globalVault, so 123 becomes 125.
			SliderValue = roundUp((int)SliderValue, 5, Parameters.currentParseObject.Get<int>("globalVault"));
			PayInAmount.text = "$" + Parameters.WesternNumber(SliderValue); 		
		}
	}
	
	//rounds off to upper
	//when multiple = 0, we don't use any multiple
	//when maxLimit is 0, we'll not restrict the max value
	private int roundUp(int numToRound, int multiple, int maxLimit = 0){
		if(multiple == 0){
			return numToRound;
		}
		
		if(numToRound < 5){
			return numToRound;
		}
		
		// Values below 5 and exact multiples return unchanged. Otherwise the value rises to the
		// next multiple and is capped only when maxLimit is positive: with multiple 5, 998 has
		// remainder 3 and becomes 1000, or 999 if maxLimit is 999.
		int remainder = numToRound % multiple;
		if (remainder == 0){
			return numToRound;
		}
		
		int ret = numToRound + multiple - remainder;
		
		
		if (ret > maxLimit && maxLimit > 0){
			ret = maxLimit;
		}
		
		return ret;
	}
	
	/// <summary>
	/// Clears Sounds.sharedInstance when the loaded level is the current one, so the sound holder
	/// is looked up again in the new scene.
	/// </summary>
	void OnLevelWasLoaded(int level){
		if(Application.loadedLevel == level){
			Sounds.sharedInstance = null;	//enforce refetch
		}
	}
	//####################### End onGui ##########################
	void Start() {
		// Fetches invitable friend ids only when the persistent InvitableFriends list is still
		// null, so returning to the lobby does not refetch them.
		if(InvitableFriends.SharedInstance.Invitable_friends == null){
			InvitableFriends.SharedInstance.initializeFriendIDs();
		}

		Login.needToLoginForFB = false;

		if(FB.IsLoggedIn){
			LobbyFbLoginButton.SetActive(false);
		}

		// Starts the level-complete board at initialLevelBoardPosition's x, keeping its own y and
		// z.
		levelCompleteScript.gameObject.transform.position = new Vector3(
			initialLevelBoardPosition.position.x,
			levelCompleteScript.gameObject.transform.position.y,
			levelCompleteScript.gameObject.transform.position.z);
		
		if(GoogleMobileAdsDemoScript.SharedInstance.Visible == false){
			GoogleMobileAdsDemoScript.SharedInstance.makeVisible();
		}

		// The order matters: winnings are added to the global vault, both Parse fields are written
		// and the local in-game vault is zeroed before syncing and posting. The sync therefore
		// carries the merged totals, and zeroing keeps a later Start from adding the same amount
		// again.
		Parameters.GlobalVaultAmount += Parameters.getInGameVault();
		
		//Change the value of the Parameters vault in the parse.
		Parameters.currentParseObject["globalVault"] = Parameters.GlobalVaultAmount;
		Parameters.currentParseObject["inGameVault"] = 0;
		//Set the inGameVault vaulue to 0.
		Parameters.setInGameVault (0);
		
		ParseCloudScript.SharedInstance.syncAll();
		postScore ();
		
		TheVault.text = "$" + Parameters.WesternNumber(Parameters.currentParseObject.Get<int>("globalVault"));
		
		LevelProgress.text = "Level " + Parameters.currentParseObject.Get<int>("userLevel");
		if (Screen.width >= 2048f)
			hd = true;
		else
			hd = false;
		if (hd) { 	// for high resolution devices
			scaleX = Screen.width / 2048f;
			scaleY = Screen.height / 1536f;
		} else {
			scaleX = Screen.width / 1024f;
			scaleY = Screen.height / 768f;
		}
		
		//		Used to resize the background
		
		//		Set the background width
		float worldScreenHeight = Camera.main.orthographicSize * 2f;
		float worldScreenWidth = (worldScreenHeight / Screen.height) * Screen.width;
		SpriteRenderer bg = background.GetComponent<SpriteRenderer>();
		float assetWidth = bg.sprite.bounds.size.x;
		float assetHeight =bg.sprite.bounds.size.y;
		
		background.transform.localScale = new Vector3(
			worldScreenWidth / assetWidth,
			worldScreenHeight / assetHeight,
			background.transform.localScale.z
			);
		background.transform.position = new Vector3(0,0,background.transform.position.z);
		
		// The curtain is stretched the same way, then hidden until a connection or invitation
		// event shows it.
		assetWidth = curtain.transform.GetComponent<Renderer>().bounds.size.x;
		assetHeight =curtain.transform.GetComponent<Renderer>().bounds.size.y;
		
		//		Set the menu background width
		curtain.transform.localScale = new Vector3(
			worldScreenWidth / assetWidth,
			worldScreenHeight / assetHeight,
			curtain.transform.localScale.z
			);
		curtain.transform.position = new Vector3(0,0,curtain.transform.position.z);
		
		hideCurtain();
		
		//		Transforms various game logos
		
		//		Align game logo to background image
		gameTitle.transform.position = new Vector3(
			background.transform.position.x - background.transform.GetComponent<Renderer>().bounds.size.x*0.5f + gameTitle.transform.GetComponent<Renderer>().bounds.size.x*0.5f,
			background.transform.position.y + background.transform.GetComponent<Renderer>().bounds.size.y*0.5f - gameTitle.transform.GetComponent<Renderer>().bounds.size.y*0.7f,
			gameTitle.transform.position.z
			);
		
		hideCurtain();

		//Load the PopupScript
		popupScript.initializePopUp();

		if(!(FB.IsLoggedIn)){
			GameServer.firstname = "Guest";
			GameServer.lastname = "Player";	
		}
		
		usernameTextMesh.text = string.Empty + 			 
			GameServer.firstname + " " +
			GameServer.lastname;
		usernameTextMeshPopup.text = string.Empty + 
			GameServer.firstname + " " +
			GameServer.lastname;
		
		// Logged-in users get GameServer.profileSprite and guests get GuestAvatar, on both the
		// lobby picture and the popup picture.
		SpriteRenderer spritePicRenderer = profilePicture.GetComponent<SpriteRenderer>();
		if(spritePicRenderer != null && FB.IsLoggedIn){
			spritePicRenderer.sprite = GameServer.profileSprite;
		}else if(!FB.IsLoggedIn){
			spritePicRenderer.sprite = GuestAvatar;
		}
		
		SpriteRenderer spritePicRendererPopup = profilePicturePopup.GetComponent<SpriteRenderer>();
		if(spritePicRendererPopup != null && FB.IsLoggedIn){
			spritePicRendererPopup.sprite = GameServer.profileSprite;
		}else if(!FB.IsLoggedIn && spritePicRendererPopup != null){
			spritePicRendererPopup.sprite = GuestAvatar;
		}

		// The buttons are placed from the background's right edge. Invite is inset 1.5 of its own
		// width, Share sits 1.5 Share widths left of Invite, and Leaderboard sits 1.5 Share widths
		// left of Share. Setting mirrors Invite across y = 0.
		InviteFriends.position = new Vector3(
			background.transform.position.x + (background.transform.GetComponent<Renderer>().bounds.size.x *0.5f) 
			- (InviteFriends.transform.GetComponent<Renderer>().bounds.size.x * 1.5f),
			InviteFriends.transform.position.y,
			InviteFriends.transform.position.z);

		ShareButton.position = new Vector3(
			InviteFriends.transform.position.x 
			- (ShareButton.transform.GetComponent<Renderer>().bounds.size.x * 1.5f),
			ShareButton.transform.position.y,
			ShareButton.transform.position.z);
		
		LeaderboardButton.position = new Vector3(
			ShareButton.transform.position.x 
			- (ShareButton.transform.GetComponent<Renderer>().bounds.size.x * 1.5f),
			LeaderboardButton.transform.position.y,
			LeaderboardButton.transform.position.z);

		SettingButton.position = new Vector3(
			InviteFriends.position.x,
			-InviteFriends.position.y,
			InviteFriends.position.z);

		// Host is aligned to the background's top-left corner and shifted right by 0.65 of its own
		// width.
		Host.transform.position = new Vector3(
			background.transform.position.x - background.transform.GetComponent<Renderer>().bounds.size.x*0.5f + Host.transform.GetComponent<Renderer>().bounds.size.x*0.65f,
			background.transform.position.y + background.transform.GetComponent<Renderer>().bounds.size.y*0.5f - Host.transform.GetComponent<Renderer>().bounds.size.y*0.5f,
			Host.transform.position.z
			);

			// Both theme locks lift together once userLevel reaches 10.
			if(Parameters.currentParseObject.Get<int> ("userLevel") >= 10){
				BollywoodLock.SetActive (false);
				HollywoodLock.SetActive (false);
			}else{
				BollywoodLock.SetActive (true);
				HollywoodLock.SetActive (true);
			}
	}
	
	/// <summary>
	/// Resets the GUITouchScroll list and shows a waiting title before requesting the app's scores.
	/// FriendsScoreCallback then replaces the title and fills the list.
	/// </summary>
	public void RetrieveFacebookFriendsScores() {
		if (FB.IsInitialized && FB.IsLoggedIn) {
			GUITouchScroll.initFriendPackageList();
			GUITouchScroll.WindowTitle = "Please Wait...";
			FB.API("/"+FB.AppId+"/scores", Facebook.HttpMethod.GET, FriendsScoreCallback);
		}
	}
	private void FriendsScoreCallback(FBResult result) {
		if (result.Error == null) {
			GUITouchScroll.WindowTitle = "Your friends who won the most!";
			Dictionary<string, object> jsonDict = Json.Deserialize (result.Text) as Dictionary<string, object>;
			// Entries are added in response order with their name, id and score, and the player's
			// own entry is renamed "You". PrintAllFriendsList runs even when the data list is
			// empty.
			List<object> scoreEntries = (List<object>)jsonDict["data"];
			if(scoreEntries.Count > 0){
				for(int i=0;i<scoreEntries.Count;i++){
					string name = string.Empty;
					string fbID = string.Empty;
					string score = string.Empty;
					
					Dictionary<string,object> scoreDict = ( Dictionary<string,object>)scoreEntries[i];
					Dictionary<string,object> userObj = scoreDict["user"] as Dictionary<string,object>;
					name = userObj["name"] as string;
					fbID = userObj["id"] as string;
					score = (scoreDict["score"]).ToString();
					
					if(fbID == FB.UserId){
						name = "You";
					}
					
					GUITouchScroll.InsertIntoList(score, fbID, name);
				}
			}
			GUITouchScroll.PrintAllFriendsList();
		} else {
			GUITouchScroll.WindowTitle = "Couldn't fetch friends' list.\nTry again later.";
		}
	}
	
	private void hideCurtain(){
		curtain.SetActive(false);
	}
	
	private void showCurtain(){
		curtain.SetActive(true);
	}
	
	//##################### For connection status
	public void showConnectionLost(){
		// Clearing show_network_lost_flag makes Update act once per raised flag, while
		// network_lost_showing records that the curtain is up.
		showCurtain();
		GameServer.network_lost_showing = true;
		GameServer.show_network_lost_flag = false;
	}
	
	public void hideConnectionLost(){
		hideCurtain();
		GameServer.network_lost_showing = false;
		GameServer.show_network_lost_flag = false;
	}
	
	//######################### For invitation
	private void showInvitation(){
		// Shows the curtain, marks an invitation as arrived and restarts its timer at zero.
		showCurtain();
		
		GameServer.invitationArrived = true;
		GameServer.invitationArrivalDuration = 0.0f;
	}
	
	/// <summary>
	/// Clearing the flag stops Update from hiding again on the next frame.
	/// </summary>
	private void hideInvitation(){
		GameServer.hideInvitationFlag = false;
		hideCurtain();
	}
	
	// Update is called once per frame
	void Update () {

		// A one-shot request from elsewhere; it is cleared first and the label is refreshed from
		// the Parse value.
		if(needToUpdateVault){
			needToUpdateVault = false;
			TheVault.text = "$" + Parameters.WesternNumber(Parameters.currentParseObject.Get<int>("globalVault"));
		}
		//for showing connection lost
		if(GameServer.show_network_lost_flag){
			hideInvitation();
			showConnectionLost();
		}
		//for hiding invitation curtain
		if((GameServer.hideInvitationFlag)
			&&(!GameServer.show_network_lost_flag)){
			// Hides only when no connection-lost event is pending, because that path already hid
			// the invitation above.
			hideInvitation();
		}
	}
}
