/*
 * Wraps the game's Parse cloud functions: each public method packs its arguments into a
 * string-keyed dictionary, calls a named cloud function, and handles the outcome in a
 * continuation. Most continuations only log or raise a bool flag, and Update, run by Unity every
 * frame, clears each flag and does the follow-up work, such as copying the fetched user row into
 * Parameters or reporting a finished sync. User creation stores the new row in
 * Parameters.currentParseObject. Most vault, reward and purchase methods read its object id, so it
 * must be loaded before they are called. SharedInstance exposes the component statically.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Parse;
using Facebook.MiniJSON;

using System.Threading.Tasks;


public class ParseCloudScript : MonoBehaviour {
	
	//Event Constants
	public const string PARSE_OPEN_BONUS_EVENT 		= "BonusPopupOpenEvent";
	/// <summary>
	/// Event names kept as constants; PARSE_TURNPENALTY below is a static field, so unlike these it
	/// can be reassigned.
	/// </summary>
	public const string PARSE_CLOSE_BONUS_EVENT 	= "BonusPopupCloseEvent";
	public const string PARSE_SPIN_BONUS_EVENT 		= "BonusSpinEvent";
	public const string PARSE_SPIN_PURCHASE_EVENT 	= "BonusSpinPurchaseEvent";
	public const string PARSE_LEADERBOARD 			= "LeaderBoard";
	public const string PARSE_SHARE 				= "LobbyShare";
	public const string PARSE_INVITE 				= "LobbyInvite";
	public const string PARSE_SINGLEROUND 			= "SingleRound_Clicked";
	public const string PARSE_HOLLYWOOD 			= "HollywoodClicked";
	public const string PARSE_BOLLYWOOD	 			= "BollywoodClicked";
	public const string PARSE_INGAMESETTING 		= "InGameSettings";
	public const string PARSE_INGAMEHOME 			= "InGameHomeButton";
	public const string PARSE_INGAMESCORECARD 		= "InGameScorecard";
	public const string PARSE_RISK 					= "InGameRisk";
	public const string PARSE_GIVEBET 				= "InGameGiveBet";
	public const string PARSE_ACCEPTBET				= "InGameAcceptBet";
	public const string PARSE_REJECTBET				= "InGameRejectBet";
	public const string PARSE_TOOKQUARRYSTONE		= "InGameQuarryStoneTaken";
	public const string PARSE_FACEBOOKSHARE			= "InGameFBShare";
	public const string PARSE_TWITTERSHARE			= "InGameTwitterShare";
	public static string PARSE_TURNPENALTY			= "InGameTurnPenalty";


	/// <summary>
	/// Set in Awake to whichever instance woke most recently.
	/// </summary>
	public static ParseCloudScript SharedInstance;

	/// <summary>
	/// Raised by a successful user fetch; Update clears it and runs assignLocalParameters.
	/// </summary>
	private bool allowToSetLocalParameters 	= false;

	/// <summary>
	/// Raised by successful vault, stats and purchase calls; Update clears it and calls
	/// Parameters.ProgressSyncComplete once, however many calls succeeded since the previous frame.
	/// </summary>
	private bool setSyncStatus				= false;

	/// <summary>
	/// Raised by a failed user creation or fetch; Update clears it and schedules allowCreateUser
	/// after RETRY_DELAY.
	/// </summary>
	private bool retryCreateUser			= false;

	/// <summary>
	/// Seconds before a failed call is made again.
	/// </summary>
	private const float RETRY_DELAY			= 5f;

		// Use this for initialization
	public void Awake(	){

		// Only on WebGL does the object survive scene loads.
		if( Application.platform == RuntimePlatform.WebGLPlayer ){
			DontDestroyOnLoad(this.gameObject);
		}

		SharedInstance = this;
	}


	void Start () {

	} // Start(),...

	void Update(){
		// Each flag is cleared before its action runs, so a flag raised again during that action
		// stays set and is handled on a later frame.
		if (allowToSetLocalParameters == true){
			allowToSetLocalParameters = false;
			assignLocalParameters();
		}
		if (setSyncStatus == true){
			setSyncStatus = false;
			Parameters.ProgressSyncComplete();
		}
		if (retryCreateUser == true){
			retryCreateUser = false;
			// Invoke runs allowCreateUser after 5 seconds; until then flag_cloud_createUser stays
			// set, so create calls made in that window are ignored.
			Invoke("allowCreateUser", RETRY_DELAY);
		}
	} //Update() ...

	/// <summary>
	/// Lets the login ask for the user's creation again.
	/// </summary>
	void allowCreateUser(){
		// Clears the guard shared by cloud_createUser and cloud_createGuestUser so either can run
		// again; this is reached only through the retry path.
		flag_cloud_createUser = false;
	}

	public void call_hello(){
		hello ();
	}

	/// <summary>
	/// Calls the hello cloud function and logs the outcome.
	/// </summary>
	private void hello ()
	{
		Dictionary<string, object> parameters = new Dictionary<string, object>();

		parameters.Add("", "");

		// Reading task.Result on a faulted task throws, and the catch logs that exception.
		ParseCloud.CallFunctionAsync<string>("hello", parameters).ContinueWith(task => {
			try
			{
				Debug.Log ("hello method call result:" + task.IsCompleted + " Result:");
				Debug.Log ("Task Fault:" + task.IsFaulted);
				Debug.Log ("Task errors:" + task.Exception);
				Debug.Log ("Result:" + task.Result);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
		});
	} // hello()...

	/// <summary>
	/// Updates the Statistics in Parse.
	/// </summary>
	public void updateStatsAchiev ()
	{		
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		
		// Reading ObjectId needs Parameters.currentParseObject loaded by a user creation; if it is
		// null this throws before any call is made.
		parameters.Add("userid", Parameters.currentParseObject.ObjectId);
		// Both dictionaries are sent as JSON strings rather than nested objects.
		parameters.Add("stats", Json.Serialize(Player1Script.Statistics.getStatistics()));
		parameters.Add("achiev", Json.Serialize(Player1Script.Achevements.getAchevements()));

		
		ParseCloud.CallFunctionAsync<string>("updateStat_achiev", parameters).ContinueWith(task => {
			if(task.IsCompleted == true){
				if (task.IsFaulted == false && task.IsCanceled == false){
					// Success only raises the flag, and the sync report happens in Update;
					// failures are logged and not retried.
					setSyncStatus = true;
				}else{
					Debug.Log (task.Exception);
				}
			}
		});
	} // updates...


	/// <summary>
	/// Rewars the gold for Global Vault.
	/// </summary>
	public void cloud_rewardGold(int quantity){
	
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		
		parameters.Add("id", 		Parameters.currentParseObject.ObjectId);
		parameters.Add("quantity", 	quantity);
		
		ParseCloud.CallFunctionAsync<string>("rewardGold", parameters).ContinueWith(task => {
			try
			{
				if(task.IsCompleted == true){
					if (task.IsFaulted == false && task.IsCanceled == false){
						// Failed reward calls are neither logged nor retried.
						setSyncStatus = true;
					}else{
						
					}
				}
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
		});
		
	} //Gold Rewarded...

	/// <summary>
	/// Reward the user with Silver Chips depending upon how many victories he/she has.
	/// </summary>
	/// <param name="occassion">Occassion.</param>
	public void cloud_rewardSilver(int occassion){

		Dictionary<string, object> parameters = new Dictionary<string, object>();
		
		parameters.Add("id", Parameters.currentParseObject.ObjectId);
		// The victory count is read when the call is made, not when it completes.
		parameters.Add("victory", 	playnowscript.NumberOfVictories);
		parameters.Add("occassion", occassion);
		
		ParseCloud.CallFunctionAsync<string>("rewardSilver", parameters).ContinueWith(task => {
			try
			{
				if(task.IsCompleted == true){
					if (task.IsFaulted == false && task.IsCanceled == false){
						setSyncStatus = true;
					}else{

					}
				}
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
		});
	} //reward...

	/// <summary>
	/// Sets the parameters which will be use across locally instead of frequently taking parameters from Parse Back-End.
	/// </summary>
	private void assignLocalParameters ()
	{
		// Copies the fetched row's vault, level, stats and achievements into shared state;
		// profileInfoUpdated is set last, after every value is in place.
		Parameters.GlobalVaultAmount 	= Parameters.currentParseObject.Get<int>("globalVault");
		Parameters.setInGameVault 		( Parameters.currentParseObject.Get<int>("inGameVault") );
		Parameters.current_level 		= Parameters.currentParseObject.Get<int>("userLevel");
		// If the stored text is not a JSON object, the as cast passes null to setStatistics.
		Player1Script.Statistics.setStatistics( Json.Deserialize(Parameters.currentParseObject.Get<string>("Statistics")) as Dictionary<string,object>);
		Player1Script.Achevements.setAchevements( Json.Deserialize(Parameters.currentParseObject.Get<string>("Achievements")) as Dictionary<string,object>);
		Login.profileInfoUpdated = true;
	}

	/// <summary>
	/// Creates the User for guest.
	/// </summary>
	public void cloud_createGuestUser(string guid){
		// One guard serves both guest and Facebook creation, so only one creation runs at a time;
		// after success it stays set and later calls do nothing.
		if (flag_cloud_createUser== false){
			flag_cloud_createUser = true;
			
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("guid",guid);
			
			ParseCloud.CallFunctionAsync<string>("createGuestUser", parameters).ContinueWith(task => {
				try
				{
					if(task.IsCompleted == true){
						if (task.IsFaulted == false && task.IsCanceled == false){
							Debug.Log ("Parse User Created");
							// The function's string result is used as the object id of the new
							// GuestUsers row, which is fetched next.
							string id = task.Result;
							ParseQuery<ParseObject> query = ParseObject.GetQuery("GuestUsers");
							query.GetAsync(
								id
								).ContinueWith(fetchTask => {
								// A failed fetch re-arms creation after the delay but, unlike a
								// failed creation, leaves Login.profileInfoUpdated unchanged.
								if (fetchTask.IsFaulted == true || fetchTask.IsCanceled == true){
									Debug.Log ("Something went wrong." + fetchTask.Exception);
									retryCreateUser = true;
									return;
								}
								// The row is stored here but applied to Parameters in Update on
								// the next frame.
								Parameters.currentParseObject = fetchTask.Result;
								allowToSetLocalParameters = true;
								Debug.Log ("UpdatedAt:" + Parameters.currentParseObject.UpdatedAt);
							});
						}else{
							Debug.Log ("Something went wrong." + task.Exception);
							Login.profileInfoUpdated = false;
							retryCreateUser = true;
						}
					}
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				} 
			});
		}
		 
	} // cloud_createGuestUser...
	
	
	/// <summary>
	/// Creates the user in Parse Back-End.
	/// </summary>
	private bool flag_cloud_createUser = false;
	/// <summary>
	/// Facebook counterpart of cloud_createGuestUser: it uses the same guard, retry and fetch path,
	/// but is keyed by FB.UserId and fetches from PasaUserVault.
	/// </summary>
	public void cloud_createUser(){
		if (flag_cloud_createUser== false){
			flag_cloud_createUser = true;

			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("fbid",FB.UserId);

			ParseCloud.CallFunctionAsync<string>("createUser", parameters).ContinueWith(task => {
				try
				{
					if(task.IsCompleted == true){
						if (task.IsFaulted == false && task.IsCanceled == false){
							Debug.Log ("Parse User Created");
							string id = task.Result;
							ParseQuery<ParseObject> query = ParseObject.GetQuery("PasaUserVault");
							query.GetAsync(
								id
								).ContinueWith(fetchTask => {
								if (fetchTask.IsFaulted == true || fetchTask.IsCanceled == true){
									Debug.Log ("Something went wrong." + fetchTask.Exception);
									retryCreateUser = true;
									return;
								}
								Parameters.currentParseObject = fetchTask.Result;
								allowToSetLocalParameters = true;
								Debug.Log ("UpdatedAt:" + Parameters.currentParseObject.UpdatedAt);
							});
						}else{
							Debug.Log ("Something went wrong." + task.Exception);
							Login.profileInfoUpdated = false;
							retryCreateUser = true;
						}
					}
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				} 
			});
		}
	} //cloud_createUser()...
	
	
	/// <summary>
	/// Updates the Vault After a win.
	/// </summary>
	public void cloud_addSilver(int quantity){

	
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		
		parameters.Add("userid", Parameters.currentParseObject.ObjectId);
		parameters.Add("quantity", quantity);
		
		ParseCloud.CallFunctionAsync<string>("addSilver", parameters).ContinueWith(task => {
			
			if(task.IsCompleted == true){
				if (task.IsFaulted == false && task.IsCanceled == false){
					Debug.Log ("Silver added.");
					// Success raises setSyncStatus; failure is only logged.
					setSyncStatus = true;
				}else{
					Debug.Log ("Silver Updated failed.");
				}
			}
			
		});
	} //cloud_addSilver()...


	/// <summary>
	/// Consume Stinner One
	/// </summary>
	public void consumeSpin(){
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		
		parameters.Add("userid", Parameters.currentParseObject.ObjectId);
		
		ParseCloud.CallFunctionAsync<string>("consumeSpin", parameters).ContinueWith(task => {
			if(task.IsCompleted == true){
				if (task.IsFaulted == false && task.IsCanceled == false){
					Debug.Log ("Spinner comsumed.");
					setSyncStatus = true;
				}else{
					Debug.Log ("Spinner comsumed failed.");
				}
			}
		});
	} //consumeSpin()...

	/// <summary>
	/// PurcahseSpin
	/// </summary>
	/// <param name="quantity">Consumes User's In-Game Chips and Silver Chips.</param>
	public void purchaseSpin(int quantity){
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		
		parameters.Add("userid", Parameters.currentParseObject.ObjectId);
		parameters.Add("quantity", quantity);
		
		// On success the flag triggers a sync report; failures are only logged.
		ParseCloud.CallFunctionAsync<string>("purchaseSpin", parameters).ContinueWith(task => {
			if(task.IsCompleted == true){
				if (task.IsFaulted == false && task.IsCanceled == false){
					Debug.Log ("Spinner Bought.");
					setSyncStatus = true;
				}else{
					Debug.Log ("Spinner purchase failed.");
				}
			}
		});
	} //PurcahseSpin()...

	/// <summary>
	/// Need to Merge with GuestUserAccount which has Chips and Silver.
	/// </summary>
	/// <param name="fbid">Fbid.</param>
	/// <param name="guid">Guid.</param>
	public void mergeGuestAccount (string fbid, string guid)
	{
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		
		parameters.Add("fbid", fbid);
		parameters.Add("guid", guid);

		// Neither branch touches this component's flags: success asks Login to redo the Parse
		// login, and failure asks GameServer to refresh the page.
		ParseCloud.CallFunctionAsync<string>("mergeGuestWithFB", parameters).ContinueWith(task => {
			if(task.IsCompleted == true){
				if (task.IsFaulted == false && task.IsCanceled == false){
					Login.nowCallParseLogin = true;
				}else{
					GameServer.needRefreshPage = true;
				}
			}
		});
	} //mergeGuestAccount()...

	/// <summary>
	/// Get the time Difference since last Spinned for Guest user.
	/// </summary>
	/// <param name="guid">Guid.</param>
	public void lastTimeSpin_Guest (string guid)
	{

		Dictionary<string, object> parameters = new Dictionary<string, object>();
		
		parameters.Add("guid", guid);
		// Guest counterpart of lastTimeSpin, keyed by guid instead of the Facebook id.
		ParseCloud.CallFunctionAsync<string>("getLastTimeSpin_guest", parameters).ContinueWith(task => {
			if(task.IsCompleted && !task.IsFaulted && !task.IsCanceled){
				Debug.Log ("ParseLogin:" + task.Result);
				// The result is JSON text with update and days keys; days is itself a string.
				Dictionary<string, object> result =  Json.Deserialize(task.Result) as Dictionary<string,object>;
				
				if (result != null){
					string update_state = result["update"] as string;
					if (update_state == "success"){

					}
					// A missing days key or non-numeric text throws here inside the continuation,
					// leaving ChestShake unchanged.
					float numOfDays = float.Parse(result["days"] as string);
					ChestShake.numOfDays = numOfDays;
					// Raised after numOfDays is set, so the value is in place once needToCheck is
					// seen.
					ChestShake.needToCheck = true;
					Debug.Log ("Days:" + numOfDays);
				}
			}else{
			}
		});
	} //lastTimeSpin_Guest()...
	/// <summary>
	/// Get the time Difference since last Spinned.
	/// </summary>
	public void lastTimeSpin ()
	{

		// Without an initialized, logged-in Facebook session the call is skipped silently.
		if (FB.IsInitialized == true && FB.IsLoggedIn ==true) {
			Dictionary<string, object> parameters = new Dictionary<string, object> ();
			
			parameters.Add ("userid", FB.UserId);
			ParseCloud.CallFunctionAsync<string> ("getLastTimeSpin", parameters).ContinueWith (task => {
					if (task.IsCompleted && !task.IsFaulted && !task.IsCanceled) {
							Debug.Log ("ParseLogin:" + task.Result);
							Dictionary<string, object> result = Json.Deserialize (task.Result) as Dictionary<string, object>;
			
							if (result != null) {
									string update_state = result ["update"] as string;
									if (update_state == "success") {
								
									}
									float numOfDays = float.Parse (result ["days"] as string);
									ChestShake.numOfDays = numOfDays;
									ChestShake.needToCheck = true;
									Debug.Log ("Days:" + numOfDays);
							}
					} else {
					}
			});
		}
	} //lastTimeSpin()...
	/// <summary>
	/// Updates the lastSpin time in Parse Back-End for Guest users.
	/// </summary>
	/// <param name="guid">Globally Unique Identifier.</param>
	public void SpinnerSpinned_Guest (string guid){

		Dictionary<string, object> parameters = new Dictionary<string, object>();
		
		parameters.Add("guid", guid);
		// Guest counterpart of SpinnerSpinned; it is keyed by guid and retries without any login
		// check.
		ParseCloud.CallFunctionAsync<string>("spinnerSpinned_guest", parameters).ContinueWith(task => {
			if(task.IsCompleted == true){
				if (task.IsFaulted == false && task.IsCanceled == false){
					Debug.Log (task.Result);
				}else{
					// A failure repeats the same call after RETRY_DELAY seconds with no limit, so
					// while the server is unreachable it retries every 5 seconds.
					Task.Delay(TimeSpan.FromSeconds(RETRY_DELAY)).ContinueWith(retry => SpinnerSpinned_Guest(guid));
				}
			}
		});
	} //SpinnerSpinned_Guest()...
	
	/// <summary>
	/// Updates the lastSpin time in Parse Back-End.
	/// </summary>
	public void SpinnerSpinned ()
	{

		if (FB.IsInitialized == true && FB.IsLoggedIn ==true) {
			Dictionary<string, object> parameters = new Dictionary<string, object> ();
			
			parameters.Add ("userid", FB.UserId);
			ParseCloud.CallFunctionAsync<string> ("spinnerSpinned", parameters).ContinueWith (task => {
					if (task.IsCompleted == true) {
							if (task.IsFaulted == false && task.IsCanceled == false) {
									Debug.Log (task.Result);
							} else {
									// Each retry re-checks the Facebook login, so logging out ends
									// the retries.
									Task.Delay (TimeSpan.FromSeconds (RETRY_DELAY)).ContinueWith (retry => SpinnerSpinned ());
							}
					}
			});
		}
	} //SpinnerSpinned()...
	
	/// <summary>
	/// Adds the Chips to the account.
	/// </summary>
	/// <param name="quantity">Quantity.</param>
	public void addChips (int quantity)
	{

	
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		
		parameters.Add("userid", Parameters.currentParseObject.ObjectId);
		parameters.Add("quantity", quantity);
		
		// Success raises setSyncStatus; failure is only logged.
		ParseCloud.CallFunctionAsync<string>("addToVault", parameters).ContinueWith(task => {
			if(task.IsCompleted == true){
				if (task.IsFaulted == false && task.IsCanceled == false){
					Debug.Log ("Vault Updated.");
					setSyncStatus = true;
				}else{
					Debug.Log ("Vault Updated failed.");
				}
			}
		});
	} // addChips()...

	public void syncAll ()
	{
		// Saves whatever has been changed on Parameters.currentParseObject; only success raises
		// the flag, and failures pass silently.
		Parameters.currentParseObject.SaveAsync().ContinueWith (task => {
			if (task.IsCompleted == true && task.IsFaulted == false && task.IsCanceled == false)
				setSyncStatus = true;
				
		});
	} // syncAll()...

	public void purchaseChipPackage (string ID)
	{
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		
		parameters.Add("ID", ID);
		parameters.Add("objId", Parameters.currentParseObject.ObjectId);
		
		// Sends the package ID with the user's object id; success raises setSyncStatus, failure is
		// only logged.
		ParseCloud.CallFunctionAsync<string>("purchasePackage", parameters).ContinueWith(task => {
			if(task.IsCompleted == true){
				if (task.IsFaulted == false && task.IsCanceled == false){
					Debug.Log ("item purchase succesful");
					setSyncStatus = true;
				}else{
					Debug.Log ("Item Purchase failed.");

				}
			}
			
		});

	} //purchaseChipPackage()...

} //class ParseCloudScript...
