/*
 * Runs the login screen. Start fires two background cloud requests, for progress parameters and
 * chip packages, fits the background and curtain to the camera, and then, by platform, either does
 * nothing, begins a connection check or starts Facebook login. The connection check leads to a
 * cloud build-number query whose continuation only sets flags. Update reads those flags on the
 * main thread to show the update popup or go on to login. Facebook or guest login ends in a query
 * for the player's stored record, which Update copies into shared game state or answers by calling
 * the cloud script's create-user methods. Update loads "GameSelection" once five flags are all
 * true: synced data, profile picture, profile info, progress parameters and chip packages.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Facebook.MiniJSON;
using System;
using UnityEngine.UI;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using Parse;

public class Login : MonoBehaviour 
{
	/// <summary>
	/// Compared in setVersionDecision with the server's build number. A server value of 3 shows the
	/// update popup, while 2 or less continues to login.
	/// </summary>
	public const int BUILD_NUMBER = 2;
	public const string SocketPolicyIP = "";
	public GameObject 		facebookLoginButton;
	public GameObject 		guestLoginButton;
	public GameObject DoubleSix;
	public GameObject UpdateAppPopup;
	public GameObject ConnectionPopup;
	public int invalidUserame;
	public int invalidPassword;
	/// <summary>
	/// One of the five gates for leaving the scene. It is set when the Facebook picture becomes a
	/// sprite, and forced true on guest paths, which load no picture.
	/// </summary>
	private bool profilePicLoaded;
	/// <summary>
	/// Set by the record-query continuations even when no record was found. Update then branches on
	/// whether theReturnedObject is null.
	/// </summary>
	private bool parseDataSynced;
	public bool chipPackageArrived;
	public bool progressParamsArrived;
	public TextMesh loginErrorMsg;
	public GameObject loginErrorMsgGameObject;
	public GameObject FbLoginButton;
	public GameObject background;
	public GameObject title;
	public GameObject curtain;
	public GameObject loop;
	public GameObject login_process_text;
	public TextMesh loginText;
	/// <summary>
	/// The parameterless showWaitingLogin only shows the spinner while this is true.
	/// </summary>
	public bool ongoing_login_process;
	public int login_result;
	public string input_username = string.Empty;
	public string input_password = string.Empty;
	public string password;
	private bool ProgressParametersRecieved;
	/// <summary>
	/// When true, a successful Facebook login calls mergeGuestAccount instead of starting
	/// ParseLogin.
	/// </summary>
	public static bool needToLoginForFB = false;
	/// <summary>
	/// Polled by Update, which clears it and starts the ParseLogin coroutine.
	/// </summary>
	public static bool nowCallParseLogin = false;
	/// <summary>
	/// getChipPackageList replaces the whole list on each successful response.
	/// </summary>
	public static List<Parameters.ChipPurchasePackages> MasterChipPackageList = new List<Parameters.ChipPurchasePackages>();

	public static int Platform =1;
	public const int FB_Platform = 1;
	public const int WP8_Platform = 2;
	public const int General_Platform = 3;
	/// <summary>
	/// Reset in Start and set by Update after the stored record has been copied into game state.
	/// </summary>
	public static bool profileInfoUpdated = false;

	public const bool TEST_CONDITION = false;
	string fbString = "User FB SDK Call:";
	/// <summary>
	/// Filled by GuestLoginButtonPressed; Update passes it to cloud_createGuestUser when no guest
	/// record exists.
	/// </summary>
	string pasa_guid = string.Empty;
	private SpriteRenderer titleRenderer;
	private float scaleX;
	private float scaleY;
	private float GUIScaleX;
	private float GUIScaleY;
	private bool hd;
	private SpriteRenderer registerButtonRenderer;
	delegate void LoadPictureCallback(Texture2D texture);
	/// <summary>
	/// Written from a task continuation before parseDataSynced is raised, so Update sees it once
	/// that flag is true. It stays null when the query found nothing.
	/// </summary>
	private Parse.ParseObject theReturnedObject;

	//--------------MAIN---------------
	void Start ()
	{
		// Clears shared login state before the new requests below can set it again.
		Parameters.currentParseObject = null;
		chipPackageArrived = false;
		progressParamsArrived = false;
		Parameters.clearContinousWin();
		ProgressParametersRecieved = false;
		// Both requests run in the background and retry five seconds after a fault. Their
		// completion flags gate the scene change in Update.
		getProgressParameters();
		getChipPackageList();
		profileInfoUpdated = false;
		profilePicLoaded = false; 
		parseDataSynced = false;		

		// Screens at least 2048 pixels wide use a 2048x1536 reference and others use 1024x768. For
		// example, 1280x800 gives GUIScaleX 1.25 and GUIScaleY about 1.04.
		if(Screen.width >=2048)
		{
			hd = true;
		}
		else
		{ 
			hd = false;
		}

		if(hd)
		{
			scaleX = (float)Screen.width/2048;
			scaleY = (float)Screen.height/1536;
			GUIScaleX = (float)Screen.width/2048;
			GUIScaleY = (float)Screen.height/1536;
		}
		else
		{
			GUIScaleX = (float)Screen.width/1024;
			GUIScaleY = (float)Screen.height/768;
		}



		// scaleX and scaleY end up as 1 in both branches above.
		scaleX = 1;
		scaleY = 1;
		titleRenderer = title.GetComponent<SpriteRenderer>();  



		MeshRenderer mr = background.GetComponent<MeshRenderer>(); 
		float curtainWidth = 1024;
		float curtainHeight = 768;
		// The visible world height is twice the orthographic size, and the width follows from the
		// aspect ratio. A size of 5 on 1024x768 gives 10 by about 13.33 units.
		float worldScreenHeight = Camera.main.orthographicSize * 2;
		float worldScreenWidth = worldScreenHeight / Screen.height * Screen.width;
		float backgroundHeight = Camera.main.orthographicSize * 2;
		float backgroundWidth = backgroundHeight * ((float)Screen.width/(float)Screen.height);
		// Sets the background's localScale directly to the visible world size, so it fills the
		// view.
		background.transform.localScale = new Vector3(backgroundWidth,backgroundHeight,background.transform.localScale.z);

		curtainWidth = curtain.transform.GetComponent<Renderer>().bounds.size.x;
		curtainHeight = curtain.transform.GetComponent<Renderer>().bounds.size.y;
		// The curtain's new scale is the ratio of the view size to its current rendered size. A
		// curtain rendering at 6.67 by 5 in a 13.33 by 10 view gets a scale of 2 by 2.
		curtain.transform.localScale = new Vector3(worldScreenWidth/curtainWidth,worldScreenHeight/curtainHeight,curtain.transform.localScale.z);


		// Places the text at the loop's x, at a world y equal to three quarters of the loop's
		// rendered height.
		login_process_text.transform.position = new Vector3(loop.transform.position.x, loop.transform.GetComponent<Renderer>().bounds.size.y*0.75f, login_process_text.transform.position.z); 
		// hideWaitingLogin only toggles renderers and the curtain, so it can run before loginText
		// is fetched.
		hideWaitingLogin();
		loginText = login_process_text.GetComponent<TextMesh>();



		// On iPhone nothing starts here, and login waits for a button. Editors and other platforms
		// go straight to Facebook login. Android checks the connection first, which leads on to
		// the build check.
		if(Application.platform == RuntimePlatform.IPhonePlayer)  
		{
		}
		else if(Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
		{
			loginProcedure();
		}
		else if(Application.platform == RuntimePlatform.Android) 
		{
			checkConnectionPure();
		}
		else
		{
			loginProcedure();
		}


	}


	//-------------------------------

	public void FbLoginButtonPressed()
	{
		// A successful connection check goes on to checkBuildNumber; a failed one shows
		// ConnectionPopup.
		checkConnectionPure();
		DoubleSix.SetActive(true);
	}


	public void GuestLoginButtonPressed()
	{
		// The guest id is made once and kept in PlayerPrefs: a 16-byte GUID as a 24-character
		// Base64 string. Reusing it lets the GuestUsers query find the same record on later
		// launches.
		pasa_guid = PlayerPrefs.GetString("pasa_guid",string.Empty);
		if(pasa_guid == string.Empty)
		{
			pasa_guid = System.Convert.ToBase64String(System.Guid.NewGuid().ToByteArray());
			PlayerPrefs.SetString("pasa_guid",pasa_guid);
		}
		GameServer.username = "Guest";
		ParseLoginGuest(pasa_guid);
		DoubleSix.SetActive(true);
	}

	/// <summary>
	/// Starts or resumes Facebook login. If the SDK is not yet initialized, SetInit continues the
	/// flow after FB.Init; otherwise the login dialog opens at once.
	/// </summary>
	void loginProcedure()
	{
		DoubleSix.SetActive(true);    
		FbLoginButton.SetActive(false);
		if(!FB.IsInitialized)
		{
			initFB();
			ongoing_login_process = true;
			showWaitingLogin("Initializing..Please wait");
		}
		else
		{
			hideLoginError();
			callFbOnLoggedIn();
		}
		
		// Text is set so the renderer has a height to measure. That height places the message at
		// the bottom edge of the background, and the text is then cleared. With the background
		// centred at y 0 and 10 units tall, and text 0.4 tall, the y is -5 + 0.2 = -4.8.
		loginErrorMsgGameObject.SetActive(true);
		loginErrorMsg.text = "Title";

		loginErrorMsgGameObject.transform.position = 
			new Vector3(0, background.transform.position.y - background.transform.GetComponent<Renderer>().bounds.size.y*0.5f + loginErrorMsgGameObject.transform.GetComponent<Renderer>().bounds.size.y*0.5f, loginErrorMsgGameObject.transform.position.z);
		loginErrorMsg.text = string.Empty;



	}

	/// <summary>
	/// Opens the request on the calling thread. Any exception, including one thrown from
	/// checkBuildNumber, shows ConnectionPopup instead.
	/// </summary>
	public void checkConnectionPure() 
	{
		WebClient nClient = null;
		Stream getStream = null;
		
		try
		{
			nClient = new WebClient();
			getStream = nClient. OpenRead("http://www.google.com");
			checkBuildNumber();
		}
		catch 
		{
			ConnectionPopup.SetActive(true);
			
		}
		finally
		{
			// Runs on both success and failure, so the client and stream are released either way.
			if(nClient != null)            nClient.Dispose();
			if(getStream != null)          getStream.Dispose();
		}
	}

	/// <summary>
	/// Coroutine form of the connection check. It waits for the request to finish and then calls
	/// checkBuildNumber; exceptions are caught and only turned into a local string.
	/// </summary>
	public IEnumerator checkConnection() 
	{
		ConnectionPopup.SetActive(false);  
		showWaitingLogin("Checking connection...");
		WWW www = new WWW ("http://www.google.com");
		yield return www;
		try
		{
			string val = www.text;
			checkBuildNumber();
		}
		catch(Exception e)
		{
			
			string val = e.ToString();
		}
	}

	void showVersionUpdatePopup()
	{
		UpdateAppPopup.SetActive(true);    
	}

	/// <summary>
	/// Clears both result fields first, so a value from an earlier check cannot trigger
	/// setVersionDecision.
	/// </summary>
	void checkBuildNumber()
	{
		checkBuildVersion = false;
		currentBuildVersion = 0;
		ConnectionPopup.SetActive(false);  
		showWaitingLogin("Checking for new version...");

		Dictionary<string,object> parameters = new Dictionary<string, object>();
		// If the result has no "build" key or is not JSON, the continuation throws before setting
		// either flag, so the waiting text stays on screen.
		ParseCloud.CallFunctionAsync<string> ("checkBuildNumber",parameters).ContinueWith( task =>
		       	{
			// This runs as a task continuation. It only stores the build number and raises
			// checkBuildVersion, or buildNumberFailed when the call fails; Update then calls
			// setVersionDecision or shows the connection popup.
			if(task.IsFaulted || task.IsCanceled)
			{
				this.buildNumberFailed = true;
				return;
			}
			Dictionary<string,object> dict 													= Json.Deserialize(task.Result) as Dictionary<string,object>;
			this.currentBuildVersion = Convert.ToInt32(dict["build"].ToString());
			Debug.Log("current build version:"+currentBuildVersion);
			this.checkBuildVersion = true;
		});

	}

	/// <summary>
	/// Written by the cloud continuation and read and cleared by Update. This keeps the UI work on
	/// the main thread.
	/// </summary>
	bool checkBuildVersion;
	bool buildNumberFailed;
	int currentBuildVersion;

	void setVersionDecision()
	{
		if(Login.BUILD_NUMBER < currentBuildVersion)
		{
			showVersionUpdatePopup();
		}
		else 
		{
			loginProcedure();
		}
	}

	/// <summary>
	/// Fills the static progress tables from cloud JSON. List entries use numbered keys:
	/// LevelPoints [{"level1_points":"100"},{"level2_points":"250"}] becomes LevelPoints {1:100,
	/// 2:250}. A value that is not a string converts to 0, and a missing key throws inside the
	/// continuation.
	/// </summary>
	void getProgressParameters()
	{
		ParseCloud.CallFunctionAsync<string>("getProgressParameters", new Dictionary<string, object>()).ContinueWith( task =>
           {
               // A faulted call starts another request five seconds later. The completed branch
               // below is skipped in that case.
               if(task.IsFaulted)
               {
                    Task.Delay(TimeSpan.FromSeconds(5)).ContinueWith(retry => getProgressParameters());    
               }
               
               // IsCompleted is also true for faulted tasks, so the fault is excluded here.
               if(task.IsCompleted && (!task.IsFaulted))
               {
                   Debug.Log("Progressparameters Result:"+task.Result);    
                Dictionary<string,object> dict = Json.Deserialize(task.Result) as Dictionary<string,object>;
                List<object> levels = new List<object>();
                List<object> silvers = new List<object>();
                List<object> glevels = new List<object>();
                List<object> grewards = new List<object>();
                levels = (List<object>)dict["LevelPoints"];
                silvers = (List<object>)dict["SilverPoints"];
                Player1Script.SILVER_BETVICTORY = Convert.ToInt32(dict["SilverOnBetWin"] as string);
                   Player1Script.SILVER_QUARRYTRICK = Convert.ToInt32(dict["SilverOnQuarryTrick"] as string);
                glevels = (List<object>)dict["GoldLevelPoints"];
                grewards = (List<object>)dict["GoldRewardPoints"];
                   ChestShake.requiredDaysToShake = float.Parse(dict["minBonusDay"] as string);
                   BotScript.starAvatar =Convert.ToBoolean(dict["star_avatar"].ToString());
                   BonusPopupScript.SILVER_CARD1_PERC = float.Parse(dict["silver_perc1"].ToString());
                   BonusPopupScript.SILVER_CARD2_PERC = float.Parse(dict["silver_perc2"].ToString());
                   BonusPopupScript.SILVER_CARD3_PERC = float.Parse(dict["silver_perc3"].ToString());

                   BonusPopupScript.CASH_CARD1_PERC = float.Parse(dict["cash_perc1"].ToString());
                   BonusPopupScript.CASH_CARD2_PERC = float.Parse(dict["cash_perc2"].ToString());
                   BonusPopupScript.CASH_CARD3_PERC = float.Parse(dict["cash_perc3"].ToString());
                   BonusPopupScript.CASH_CARD4_PERC = float.Parse(dict["cash_perc4"].ToString());
 
                // Fresh collections mean a second successful run does not hit duplicate keys in
                // Add.
                Player1Script.SilverPoints          = new Dictionary<int, int>();
                Player1Script.LevelPoints              = new Dictionary<int, int>();
                Player1Script.GoldLevelPoints   = new List<int>();
                Player1Script.GoldReardsOnVictories     = new Dictionary<int, int>();

                int i=1;
                foreach(var level in levels)
                {
                    Dictionary<string,object> subDict = (Dictionary<string,object>)level;
                    int levelPoints   = Convert.ToInt32(subDict["level"+i+"_points"] as string);
                    Player1Script.LevelPoints.Add(i,levelPoints);
                    i++;
                }
                
                   i=1;
                   
                foreach(var silver in silvers)
                {
                    Dictionary<string,object> subDict = (Dictionary<string,object>)silver;
                    int silverPoints   = Convert.ToInt32(subDict["silver"+i+"_points"] as string);
                    Player1Script.SilverPoints.Add(i,silverPoints);
                    i++;
                }
                i=1;
                foreach(var gl in glevels)
                {
                    Dictionary<string,object> subDict = (Dictionary<string,object>)gl;
                    int goldlevel   = Convert.ToInt32(subDict["gold"+i+"_level"] as string);
                    Player1Script.GoldLevelPoints.Add(goldlevel);
                        i++;
                }
                
                // Indexing starts at 0 because each reward is keyed by the gold level at the same
                // position. Gold levels [5,10] with gold1_rewards "200" and gold2_rewards "500"
                // give {5:200, 10:500}. More rewards than levels, or repeated levels, throw.
                i=0;
                foreach(var gr in grewards)
                {
                    Dictionary<string,object> subDict = (Dictionary<string,object>)gr;
                    int goldLevelRewardd   = Convert.ToInt32(subDict["gold"+(i+1)+"_rewards"] as string);
                        Player1Script.GoldReardsOnVictories.Add(Player1Script.GoldLevelPoints[i],goldLevelRewardd);
                    i++;
                }
                
                foreach(int gl in Player1Script.GoldLevelPoints)
                {
                    Debug.Log("GoldLevelPoint:"+gl);
                }
                
                foreach(var entry in Player1Script.GoldReardsOnVictories)
                {
                    Debug.Log("{"+entry.Key+":"+entry.Value+"}");
                }
                   
                // Set last, so the flag means every field above was parsed. A throw earlier leaves
                // it false.
                ProgressParametersRecieved = true;
               }
           });
	}

	/// <summary>
	/// Loads purchasable chip packages into MasterChipPackageList. A fault retries after five
	/// seconds; a cancelled task neither retries nor sets chipPackageArrived.
	/// </summary>
	void getChipPackageList()
	{
		ParseCloud.CallFunctionAsync<string> ("getChipPackages",new Dictionary<string, object>()).ContinueWith(task=>
		{
			if(task.IsCompleted)
			{
				if((!task.IsFaulted) && (!task.IsCanceled))
				{
				Dictionary<string,object> dict 									= Json.Deserialize(task.Result) as Dictionary<string,object>;
				List<object> packages											= new List<object>();
				packages 														=  (List<object>)dict["ChipPackages"];
				MasterChipPackageList											= new List<Parameters.ChipPurchasePackages>();
				foreach(var package in packages)
				{
					Dictionary<string,object> subDict							= (Dictionary<string,object>) package;
					MasterChipPackageList.Add(new  Parameters.ChipPurchasePackages(subDict));
				}

				foreach(var package in MasterChipPackageList)
				{
					Debug.Log("***OFFER***");
					Debug.Log("NumberOfChips:"+package.NumberOfChips);
					Debug.Log("Commodity:"+package.Commodity);	
					Debug.Log("CommodityNumbers:"+package.CommodityQuantity);	
					Debug.Log("discounts:"+package.discounts);	
					Debug.Log("isDiscount:"+package.isOnDiscount);	
				}
				chipPackageArrived = true;
				} 
				else if(task.IsFaulted)
				{
					Task.Delay(TimeSpan.FromSeconds(5)).ContinueWith(retry => getChipPackageList ());
				}
			}
		});
	}

	//--------------REDIRECTED WEB FUNCTIONS------------

	public void initFB()
	{
		// SetInit runs when initialization finishes; OnHideUnity runs when the SDK hides or shows
		// the game.
		FB.Init(SetInit, OnHideUnity,null);
		Debug.Log(fbString+"initFb called");                               
	}

	public void LoginFB()
	{
		// The result goes to LoginCallback.
		FB.LogInWithReadPermissions("user_friends,user_games_activity", LoginCallback);
	}
	
	/// <summary>
	/// Marks the SDK ready. A session that already exists follows the same path as a successful
	/// LoginCallback; otherwise the login dialog opens.
	/// </summary>
	void SetInit()
	{
		GameServer.fbInitialized = true;
		if(FB.IsLoggedIn)
		{
			Debug.Log(fbString+" user already logged in");
			OnLoggedIn();
			if(!needToLoginForFB)
			{
				 StartCoroutine(ParseLogin());
			}
			else
			{
				mergeGuestAccount();
			}
		}
		else
		{
			ongoing_login_process = true;
			showWaitingLogin();
			LoginFB();
		}
		
	}

	/// <summary>
	/// Looks up the guest's record by the stored id. Guests have no profile picture, so that gate
	/// is opened at once.
	/// </summary>
	void ParseLoginGuest(string guid)
	{
		profilePicLoaded = true;
		ParseCloudScript.SharedInstance.lastTimeSpin_Guest(guid);
		ParseQuery <ParseObject> query = ParseObject.GetQuery("GuestUsers").WhereEqualTo("guid",guid);

		Debug.Log("query init");
		
		query.FindAsync().ContinueWith(t =>
			            	{
			Debug.Log("results init");
			// A failed query makes Update show the refresh message. parseDataSynced stays false,
			// so the scene does not change.
			if(t.IsFaulted || t.IsCanceled)
			{
				GameServer.needRefreshPage = true;
				return;
			}
			IEnumerable<ParseObject> results = t.Result;
			IEnumerator<ParseObject> poEnum = results.GetEnumerator();
			Debug.Log("enum poEnum init");
			// Only the first result is used. When nothing is returned, theReturnedObject keeps its
			// earlier value.
			poEnum.MoveNext();
			if(poEnum.Current != null)
			{
				Debug.Log("Existing object found");
				this.theReturnedObject = poEnum.Current;
				Parameters.currentParseObject = this.theReturnedObject;
				Debug.Log("UpdatedAt:"+Parameters.currentParseObject.UpdatedAt);
			}
			else
			{
				Debug.Log("Existing object not found");
						
			}
			// Raised even when no record was found, so Update takes the create branch.
			parseDataSynced = true;
		});
		
	}

	void mergeGuestAccount()
	{
		if(FB.IsLoggedIn)
		{
			// Passes the Facebook user id together with the stored guest id.
			ParseCloudScript.SharedInstance.mergeGuestAccount(FB.UserId,PlayerPrefs.GetString("pasa_guid"));
		}

	}

	/// <summary>
	/// Coroutine that links the Facebook session to a Parse login and then fetches the player's
	/// record. It does nothing when Facebook is not logged in.
	/// </summary>
	IEnumerator ParseLogin()
	{
		
		if(FB.IsLoggedIn)
		{
			// The task is polled once per frame, since the coroutine cannot await it.
			var loginTask = ParseFacebookUtils.LogInAsync(FB.UserId, FB.AccessToken, DateTime.Now);
			
			while (!loginTask.IsCompleted)
				yield return null;
			
			// Check for errors
			if (loginTask.IsFaulted || loginTask.IsCanceled)
			{
				// A failed Parse login only logs each inner exception and asks Update to show the
				// refresh message.
				GameServer.needRefreshPage = true;
				if (loginTask.IsFaulted)
					foreach (var e in loginTask.Exception.InnerExceptions)
					{
						ParseException error = e as ParseException;
						Debug.Log("ParseLogin: error message "+e.Message);
						Debug.Log("ParseLogin: error code: "+(error != null ? error.Code.ToString() : "none"));   
					}
			}
			else
			{
				ParseCloudScript.SharedInstance.lastTimeSpin();

				// Same lookup pattern as ParseLoginGuest, keyed by Facebook user id in a different
				// class.
				ParseQuery <ParseObject> query = ParseObject.GetQuery("PasaUserVault").WhereEqualTo("userId",FB.UserId);

					Debug.Log("query init");

					query.FindAsync().ContinueWith(t =>
					                               {
						Debug.Log("results init");
						if(t.IsFaulted || t.IsCanceled)
						{
							GameServer.needRefreshPage = true;
							return;
						}
						IEnumerable<ParseObject> results = t.Result;
						IEnumerator<ParseObject> poEnum = results.GetEnumerator();
						Debug.Log("enum poEnum init");
						poEnum.MoveNext();
						if(poEnum.Current != null)
						{
							Debug.Log("Existing object found");
							this.theReturnedObject = poEnum.Current;
							Parameters.currentParseObject = this.theReturnedObject;
							Debug.Log("UpdatedAt:"+Parameters.currentParseObject.UpdatedAt);
						}
						else
						{
							Debug.Log("Existing object not found");
							
						}
							parseDataSynced = true;
					});

			}
		}
	}

	/// <summary>
	/// Posts the value as the user's Facebook score, sent as a string parameter. The outcome is
	/// only logged.
	/// </summary>
	public static void updateVault (int vault)
	{
		if( FB.IsLoggedIn )
		{
			var parameters = new Dictionary<string, string>();
			parameters[ "score" ] = vault.ToString();
			FB.API( FB.UserId + "/scores", Facebook.HttpMethod.POST, delegate( FBResult result )
			       {
				if( result.Error == null )
				{
					Debug.Log ("updateVault:"+result.Text);
				}
				else
				{
					Debug.Log(result.Error);
				}
			}, parameters );
		}
	}

	/// <summary>
	/// Reads each entry's user and score fields. On an error it requests the app's scores again
	/// with itself as the callback. Exceptions, such as a missing key or a failed cast, are logged.
	/// </summary>
	void GetScoresAPICallBack( FBResult result )
	{
		try
		{
			if( result.Error == null)
			{
				var dict				= Json.Deserialize( result.Text ) as Dictionary<string, object>;
				var scoreList			= dict[ "data" ] as List<object>;
				if( scoreList == null)  
				{
					Debug.Log("Facebook leaderboard null list !");     
					return;
				}
				
				Debug.Log("Leaderboard Friend List count = "+scoreList.Count);
				var size	= scoreList.Count;
				for( var i = 0; i < size; i++ )
				{
					var score			= scoreList[ i ] as Dictionary<string, object>;
					var user			= score[ "user" ] as Dictionary<string, object>;
					
					var id				= user[ "id" ] as string;
					var name			= user[ "name" ] as string;
					var scoreValue		= (long) score[ "score" ];
				}
				
				Logging.Log("GetScoresAPICallBack:"+result.Text);
			}
			else
			{
				FB.API(FB.AppId + "/scores", Facebook.HttpMethod.GET, GetScoresAPICallBack);
			}
		}
		catch( Exception e )
		{
			Debug.LogException( e );
		}
	}
	
	/// <summary>
	/// Copies the "me" profile into GameServer and builds a short name. "Ana" and "Smith" give "Ana
	/// S.". An empty last name throws here and is logged, leaving the earlier fields set.
	/// </summary>
	void APICallback( FBResult result )
	{
		
		try
		{
			if( result.Error == null)
			{
				Dictionary<string,object> profile 		= Json.Deserialize(result.Text) as Dictionary<string,object>;

				GameServer.firstname 					= (string)profile["first_name"];
				GameServer.lastname						= (string)profile["last_name"];
				GameServer.fullName						= (string)profile["name"];
				GameServer.id							= (string)profile["id"];
				GameServer.username						= GameServer.firstname + " " + GameServer.lastname[0] +".";


			}
			else
			{
				// An error repeats the same request with this callback.
				FB.API("me", Facebook.HttpMethod.GET, APICallback);
			}
		}
		catch( Exception e )
		{
			Debug.LogException( e );
		}
		
	}

	/// <summary>
	/// Opens the login dialog and shows the spinner. LoginCallback schedules it by name through
	/// Invoke.
	/// </summary>
	public void callFbOnLoggedIn()
	{
		LoginFB();
		ongoing_login_process = true;
		showWaitingLogin();
	}

	void showLoginError(string msg)
	{
		loginErrorMsg.text = msg;
		loginErrorMsg.gameObject.SetActive (true);
	}

	public void hideLoginError()
	{
		loginErrorMsg.gameObject.SetActive (false);
	}
	
	static void storeVaulrAmountLocal(int vault)
	{
		if( FB.IsLoggedIn )
		{                                   
			PlayerPrefs.SetInt(FB.UserId,vault);
		}
	}

	/// <summary>
	/// pasa_login holds 0 when cleared, 1 for Facebook and 2 for username and password. The
	/// Facebook variant stores the username in the password slot.
	/// </summary>
	public static void clearLoginPreferences()
	{
		PlayerPrefs.SetInt("pasa_login",0);
		PlayerPrefs.SetString("pasa_username",string.Empty);
		PlayerPrefs.SetString("pasa_password",string.Empty);
	}

	public static void saveFBLoginPreferences()
	{
		PlayerPrefs.SetInt("pasa_login",1);
		PlayerPrefs.SetString("pasa_username",GameServer.username);
		PlayerPrefs.SetString("pasa_password",GameServer.username);
	}


	public static void saveLoginPreferences(string password)
	{
		PlayerPrefs.SetInt("pasa_login",2);
		PlayerPrefs.SetString("pasa_username",GameServer.username);
		PlayerPrefs.SetString("pasa_password",password);
	}

	void setFlurryParameters()
	{
		// Calls the page's JavaScript setUserId with the Facebook id. LoginCallback only does this
		// on WebGL.
		Application.ExternalCall("setUserId",FB.UserId);
	}

	/// <summary>
	/// An error hides the spinner and shows the message. No error but no session ends in a logout
	/// and a retry one second later.
	/// </summary>
	void LoginCallback(FBResult result)
	{
		
		Util.Log("LoginCallback");
		
		if( result.Error == null )
		{
			Debug.Log("Result text:"+result.Text);
			Debug.Log("Result error:"+result.Error);
			
			if (FB.IsLoggedIn)
			{
				Debug.Log("fb user is Loggedin");

				OnLoggedIn();

				if(!needToLoginForFB)
				{
					StartCoroutine(ParseLogin ());
				} 
				else
				{ 
					mergeGuestAccount();
				}
				if(Application.platform == RuntimePlatform.WebGLPlayer)
				{
					setFlurryParameters();
				}

			}
			else
			{

				FB.LogOut();
				
				// Invoke finds the method by its name string, so renaming callFbOnLoggedIn breaks
				// this retry.
				Invoke("callFbOnLoggedIn",1);
			}
			
			
		}
		else
		{
			ongoing_login_process = false;
			hideWaitingLogin();
			showLoginError("Could not login,Error:"+result.Error.ToString());      
			Debug.Log("Could not login,Error:"+result.Error.ToString());
		}
	}

	/// <summary>
	/// Requests the profile and the picture in parallel. redirect=false asks the Graph API for JSON
	/// holding the image URL, which LoadPicture reads before downloading.
	/// </summary>
	void OnLoggedIn()
	{
		Util.Log("Logged in. ID: " + FB.UserId);
		FB.API("me", Facebook.HttpMethod.GET, APICallback);
		string pictureURL = "me/picture?g&width=128&height=128&redirect=false";
		LoadPicture(pictureURL, MyPictureCallback);

	}

	/// <summary>
	/// Downloads the image. A null texture or an exception restarts the whole picture request from
	/// the metadata step.
	/// </summary>
	IEnumerator LoadPictureEnumerator(string url, LoadPictureCallback callback)
	{
		WWW www = new WWW(url);
		yield return www;
		try
		{
			Texture2D tex = www.texture;
			if(tex == null)
			{
				string pictureURL = "me/picture?g&width=128&height=128&redirect=false";
				LoadPicture(pictureURL, MyPictureCallback);
			}
			else
			{
				GameServer.userTexture = tex;
				if( GameServer.userTexture != null  )
				{
					// Uses the full texture with a centred pivot. Setting profilePicLoaded opens
					// one of the five scene gates.
					Sprite profileSprite = Sprite.Create(GameServer.userTexture, new Rect(0, 0, GameServer.userTexture.width, GameServer.userTexture.height), new Vector2(0.5f,0.5f));
					GameServer.profileSprite    = profileSprite;
					Player1Script.PlayerProfile = profileSprite;
					profilePicLoaded	= true;
					Debug.Log("Profile pic loaded.");
				}
				else
				{
					string pictureURL = "me/picture?g&width=128&height=128&redirect=false";
					LoadPicture(pictureURL, MyPictureCallback);
				}
			}
		}
		catch(Exception e)
		{
			Debug.LogException(e);
			string pictureURL = "me/picture?g&width=128&height=128&redirect=false";
			LoadPicture(pictureURL, MyPictureCallback);
		}
	}

	private void LoadPicture(string url, LoadPictureCallback callback)
	{
		FB.API(url, Facebook.HttpMethod.GET, result =>
	       {
			// On an error the picture is requested again, as on the other failed picture paths.
			if (result.Error != null)
			{
				Util.LogError(result.Error);
				Debug.Log("Load Picture Result:"+result.Error);
				LoadPicture(url, callback);
				return;
			}

			Debug.Log("+++++++++++++++++++++++++++");
			Debug.Log("The Result Text:"+result.Text);
			Debug.Log("+++++++++++++++++++++++++++");
			string imageUrl = Util.DeserializePictureURLString(result.Text);
			StartCoroutine(LoadPictureEnumerator(imageUrl, callback));
		}, null);
	}



	/// <summary>
	/// Turns a texture into the profile sprite; a null texture requests the picture again.
	/// </summary>
	void MyPictureCallback(Texture2D texture)
	{
		if(texture == null)
		{
			string pictureURL = "me/picture?g&width=128&height=128&redirect=false";
			LoadPicture(pictureURL,MyPictureCallback);
			return;
		}
		GameServer.userTexture = texture;
		if( GameServer.userTexture != null )
		{
			Sprite profileSprite = Sprite.Create(GameServer.userTexture, new Rect(0, 0, GameServer.userTexture.width, GameServer.userTexture.height), new Vector2(0.5f,0.5f));
			GameServer.profileSprite    = profileSprite;
		}
	}
	
	/// <summary>
	/// Pauses game time while the SDK hides the game and restores it when the game is shown.
	/// </summary>
	void OnHideUnity( bool isGameShown )
	{
		if( !isGameShown )
		{
			Time.timeScale = 0f;
		}
		else
		{
			Time.timeScale = 1f;
		}
	}


	void showCurtain()
	{
		curtain.SetActive(true);
	}

	void hideCurtain()
	{
		curtain.SetActive(false);
	}
	
	
	//--------------REDIRECTED WEB FUNCTIONS-------------
	
	void Update ()
	{	
		if(nowCallParseLogin)
		{
			nowCallParseLogin = false;
			StartCoroutine(ParseLogin ());
		}

		if(checkBuildVersion)
		{
			checkBuildVersion = false;
			setVersionDecision();
		}

		if(buildNumberFailed)
		{
			buildNumberFailed = false;
			hideWaitingLogin();
			ConnectionPopup.SetActive(true);
		}

		if( GameServer.needRefreshPage == true)
		{
			GameServer.needRefreshPage = false;
			loginText.text = "Please Refresh page...Connection issue occured.";
		}

		// Runs until profileInfoUpdated is true. The create branch below does not set it, so this
		// block is entered again on later frames.
		if(parseDataSynced && !profileInfoUpdated)
		{
			if(this.theReturnedObject != null)
			{
					ChestShake.needToCheck = true;
					// When the status is SYNC_NO, local progress is loaded and syncAll is called
					// before the server values are applied. Otherwise the server values are
					// applied directly.
					if(Parameters.getSyncStatus() == Parameters.SYNC_NO)//Client favoured step
					{
						Parameters.getProgressLocal();
						ParseCloudScript.SharedInstance.syncAll();
						Parameters.GlobalVaultAmount                = this.theReturnedObject.Get<int>("globalVault");
						Parameters.setInGameVault(this.theReturnedObject.Get<int>("inGameVault"));
						
						Parameters.current_level                    = this.theReturnedObject.Get<int>("userLevel");
						string statistics = this.theReturnedObject.Get<string>("Statistics");
						string achievements = this.theReturnedObject.Get<string>("Achievements");
						Player1Script.Statistics.setStatistics(Json.Deserialize(statistics) as Dictionary<string,object>);
						Player1Script.Achevements.setAchevements(Json.Deserialize(achievements) as Dictionary<string,object>);
					}
					else
					{
						Parameters.GlobalVaultAmount                = this.theReturnedObject.Get<int>("globalVault");
						Parameters.setInGameVault(this.theReturnedObject.Get<int>("inGameVault"));
						
						Parameters.current_level                    = this.theReturnedObject.Get<int>("userLevel");
						Player1Script.Statistics.setStatistics(Json.Deserialize(this.theReturnedObject.Get<string>("Statistics")) as Dictionary<string,object>);
						Player1Script.Achevements.setAchevements(Json.Deserialize(this.theReturnedObject.Get<string>("Achievements")) as Dictionary<string,object>);
					}
				profileInfoUpdated = true;
			}
			else
			{
				 if(FB.IsLoggedIn)
					{
						ParseCloudScript.SharedInstance.cloud_createUser();
					}
					else 
					{
						
						profilePicLoaded = true;
						ParseCloudScript.SharedInstance.cloud_createGuestUser(pasa_guid);
					}
			}
		}

		// All five gates must be true. loginType records 1 for a Facebook session and 2 otherwise.
		if(parseDataSynced && profilePicLoaded && profileInfoUpdated && ProgressParametersRecieved && chipPackageArrived)
		{
			if(FB.IsLoggedIn)
			{
				PlayerPrefs.SetInt("loginType",1);
			}
			else 
			{
				PlayerPrefs.SetInt("loginType",2);
			}
				Application.LoadLevel("GameSelection");

		}
	}
	
	void onButtonDown(Vector3 position)
	{
	}
	void onButtonUp(Vector3 position)
	
	{
	}

	/// <summary>
	/// Also sets ongoing_login_process, so later calls to the parameterless overload show the
	/// spinner. login_result is reset to 0.
	/// </summary>
	public void showWaitingLogin(string text)
	{
		ongoing_login_process = true;
		hideLoginError();
		login_process_text.gameObject.SetActive(true);
		loop.transform.GetComponent<Renderer>().enabled = true;
		loginText.text = text;
		login_process_text.transform.GetComponent<Renderer>().enabled = true;
		showCurtain();
		login_result = 0;
	}
	
	/// <summary>
	/// Does nothing unless a login is marked as ongoing. Unlike the other overload, it leaves the
	/// text unchanged.
	/// </summary>
	public void showWaitingLogin()
	{
		if(ongoing_login_process)
		{
			loop.transform.GetComponent<Renderer>().enabled = true;
			login_process_text.transform.GetComponent<Renderer>().enabled = true;
			showCurtain();
			login_result = 0;
		}
	}
	
	public void hideWaitingLogin()
	{
		// The flag is cleared first, so the hiding below always runs.
		ongoing_login_process = false;
		if(!ongoing_login_process)
		{
			loop.transform.GetComponent<Renderer>().enabled = false;
			login_process_text.transform.GetComponent<Renderer>().enabled = false;
			hideCurtain();
		}
	}

}
