/*
 * Holds the client's session state in static fields and exchanges brace-delimited text messages
 * with the game server over one TCP connection. connectToServer opens the socket and marks the
 * session started, and each send method builds its message by string concatenation and writes it
 * through sendData. Update runs on an instance that Awake keeps across scene loads; each frame it
 * polls the socket, splits arrivals into messages on msgQueue and runs a 15-second keep-alive.
 * Send failures and detected closes clear serverStarted and raise show_network_lost_flag.
 */
using UnityEngine;
using System.Collections;
using System;
public class GameServer : MonoBehaviour {
	/// <summary>
	/// Connection target read by connectToServer; disconnectFromServer resets it to an empty string
	/// and port 0.
	/// </summary>
	public static string ipaddress = "";
	public static int port;
	public static string username = "";
	public static string id = "";
	public static bool sound = true;
	public static string fullName;
	public static bool loggedInWithFacebook;
	public static string firstname;
	public static string lastname;
	public static string userEmail;
	public static string hostname = "hostname";
	/// <summary>
	/// -1 means no table or seat, which is also the value disconnectFromServer restores.
	/// </summary>
	public static int tableid = -1;
	public static int player_index = -1;
	public static string tableStampID = "tablestamp";
	public static int invitationPlayerIndex;

	
	public const string MSG_SOCKETMAP = "socketmap";
	public const string LOGIN_SUCCESS = "login_success";
	public const string INVITATION = "invitation";
	public const string ECHO = "echo";
	public const string TABLE_CREATED = "create_table_ok";
	public const string ECHOTEST = "echotest";
	public const string TABLE_STATUS = "table_status";
	public const string GAMEOVER = "gameover";
	public const string TIEBREAK = "";
	public const string TABLE_DESTROYED = "table_destroyed";
	public const string INVITATION_ACCEPTED = "invitation_accepted_ok";
	public const string INVITATION_DECLINE = "invitation_declined_ok";
	public const string BUSYPLAYER = "busy_player_ok";
	public const string SPINNER_SPEED_NOTIFICATION = "spinner_speed_notification";
	public const string TABLE_PLAYERS_INFO = "table_players_info";
	public const string STATE_CHANGE = "state_change";

	
	public static bool fbLoginErrorOccured;
	public static bool welcomeNotificationShown;

	public const int ADDITION_MODE = 1;
	public const int SUBTRACTION_MODE = 2;
	public const int EASY_GAME = 1;
	public const int MEDIUM_GAME = 2;
	public const int HARD_GAME = 3;

	public const string BLUE_PEG_TAG = "BluePegTag";
	public const string PINK_PEG_TAG = "PinkPegTag";
	public const string RED_PEG_TAG = "RedPegTag";
	public const string YELLOW_PEG_TAG = "YellowPegTag";
	public const int GAMEINDEX = 3;

	public static bool gameIsTie;
	public static int no_of_players;
	public static bool fbInitialized;
	
	public static bool echo_instant;//for immediate ping
	public static bool needRefreshPage;
	
	public static bool showInvitationFlag;
	public static bool network_lost_showing;
	public static bool show_network_lost_flag;
	public static bool serverStarted;
	
	public static int gameMode;
	
	/// <summary>
	/// Complete message strings appended by AddToQueue. Start creates a new list, so it is null
	/// until a GameServer instance has started and is replaced if another instance starts.
	/// </summary>
	public static System.Collections.ArrayList msgQueue;
	
	/// <summary>
	/// Incremented once per queued message and reset to 0 by disconnectFromServer.
	/// </summary>
	public static int somethingHasArrived;
	
	public static int gameType;
	public static int turnCounter;
	public static int onlineGameSelected;

	public static bool tableCreate_Requested;
	public static bool tableCreateWaiting_Flag;
	
	public static AudioClip buttonClick;
	public static void playButtonAudio()
	{
	}
	/// <summary>
	/// Keep-alive state. pingReTries counts echoes sent after silence, and
	/// lastMessageArriveTimeDuration holds seconds since data last arrived or the timer was reset.
	/// </summary>
	private static int pingReTries = 0;
	private static float lastMessageArriveTimeDuration=0.0f;
	/// <summary>
	/// Once invitationArrived is set, Update adds frame time to invitationArrivalDuration and sets
	/// hideInvitationFlag after 20 seconds. Only disconnectFromServer resets the accumulated
	/// duration.
	/// </summary>
	private static float invitationExpirationTime = 20.0f;
	public static bool hideInvitationFlag;
	public static bool invitationArrived;
	public static float invitationArrivalDuration = 0.0f;

	void Start()
	{
		msgQueue = new System.Collections.ArrayList();
	}


	/// <summary>
	/// Most senders share this shape: do nothing when not connected, and on any exception log it,
	/// clear serverStarted and set show_network_lost_flag.
	/// </summary>
	public static void sendLeaveGameMessage()
	{
		
		if(isConnected())
		{
			try
			{
				// Numbers are sent as quoted strings, for example tableid 7 becomes "tableid":"7".
				string data="{\"msgtype\":\"player_leaving_table\",\"sender\":\""+username+"\","
					+"\"tableid\":\""+tableid+"\",\"player_index\":\""+player_index+"\"}";
				
				sendData(data);
			}
			catch(Exception ex)
			{
				Debug.LogException(ex); 
				serverStarted=false;
				show_network_lost_flag = true;
			}
		}
		
	}

	public static void sendTieGameSpinnerResult(int result)
	{
		if(isConnected())
		{
			try
			{
				string data="{\"msgtype\":\"spin_result\",\"sender\":\""+username+"\"," +"\"tableid\":\""+tableid+"\",\"player_index\":\""+player_index+"\",\"result\":\""+result+"\"}";
				
				sendData(data);
			}
			catch(Exception ex)
			{
				Debug.LogException(ex); 
				serverStarted=false;
				show_network_lost_flag = true;
			}
		}
	}

	/// <summary>
	/// Resets every session field to its starting value. Clearing serverStarted makes Update stop
	/// polling and isConnected return false.
	/// </summary>
	public static void disconnectFromServer()
	{
		serverStarted=false;
		pingReTries=0;
		lastMessageArriveTimeDuration=0.0f;
		show_network_lost_flag = false;
		somethingHasArrived=0;
		invitationArrivalDuration = 0.0f;
		userTexture = null;
		profileSprite = null;
		somethingHasArrived=0;
		pingReTries=0;
		ipaddress = "";
		port = 0;
		id = "";
		username = "";
		fullName = "";
		firstname = "";
		lastname = "";
		hostname = "hostname";
		tableid = -1;
		player_index = -1;
		tableStampID = "tablestamp";
	}
	public static void sendWinnerGotoHomeMessage()
	{
		if(isConnected())
		{
			try
			{
				string data="{\"msgtype\":\"winner_goto_home\",\"sender\":\""+username+"\"," +"\"tableid\":\""+tableid+"\"}";
				
				sendData(data);
			}
			catch(Exception ex)
			{
				Debug.LogException(ex); 
				serverStarted=false;
				show_network_lost_flag = true;
			}
		}
	}
	public static void sendChipPutNotification(int chipIndex, int chipType)
	{
		if(isConnected())
		{
			try
			{
				string data="{\"msgtype\":\"chip_put\",\"sender\":\""+username+"\"," +"\"tableid\":\""+tableid+"\",\"chip_index\":\""+chipIndex+"\",\"chip_type\":\""+chipType+"\"}";
				
				sendData(data);
			}
			catch(Exception ex)
			{
				Debug.LogException(ex); 
				serverStarted=false;
				show_network_lost_flag = true;
			}
		}
	}

	public static void playerHasSpinned()
	{
		if(isConnected())
		{
			try
			{
				string data="{\"msgtype\":\"playerspinned\",\"sender\":\""+username+"\"," +"\"tableid\":\""+tableid+"\"}";
				
				sendData(data);
			}
			catch(Exception ex)
			{
				Debug.LogException(ex); 
				serverStarted=false;
				show_network_lost_flag = true;
			}
		}
	}

	/// <summary>
	/// Floats use the invariant culture so the decimal separator is always a dot, and radius is
	/// sent as the fixed text "0.0f".
	/// </summary>
	public static void sendSpinnerData(float dR, float lastRotatotion)
	{
		if(isConnected())
		{
			try
			{
				Debug.Log("lastRotation Value:"+ lastRotatotion);
				string data="{\"msgtype\":\"spinner_speed\",\"sender\":\""+username+"\"," +"\"tableid\":\""+tableid+"\",\"speed\":\""+dR.ToString(System.Globalization.CultureInfo.InvariantCulture)+"\",\"radius\":\"0.0f\",\"spin_player_index\":\""+player_index+"\",\"last_rotation\":\""+lastRotatotion.ToString(System.Globalization.CultureInfo.InvariantCulture)+"\"}";
				
				sendData(data);
			}
			catch(Exception ex)
			{
				Debug.LogException(ex); 
				serverStarted=false;
				show_network_lost_flag = true;
			}
		}

	}
	public static void sendGameStateChanged()
	{
		if(isConnected())
		{
			try
			{
				string data="{\"msgtype\":\"gamescene_changed\",\"sender\":\""+username+"\"," +"\"tableid\":\""+tableid+"\"}";
				
				sendData(data);
			}
			catch(Exception ex)
			{
				Debug.LogException(ex); 
				serverStarted=false;
				show_network_lost_flag = true;
			}
		}
	}

	public static void sendInvitationMessage(string invitedPlayerUsername)
	{
		if(isConnected())
		{
			try
			{
				
				// The invited name is upper-cased, and the index sent is invitationPlayerIndex
				// rather than player_index.
				string data="{\"msgtype\":\"selected_player_for_invitation\",\"sender\":\""+username+"\""
					+",\"tableid\":\""+tableid+"\",\"invited_player\":\""+invitedPlayerUsername.ToUpper().ToString()+"\",\"player_index\":\""+invitationPlayerIndex+"\"}";

				sendData(data);
			}
			catch(Exception ex)
			{
				Debug.LogException(ex); 
				serverStarted=false;
				show_network_lost_flag = true;
			}
		}
		
	}

	private static System.Net.Sockets.TcpClient client;
	private static System.Net.Sockets.NetworkStream stream;

	/// <summary>
	/// The TcpClient constructor connects synchronously and throws on failure. There is no catch
	/// here, so the exception reaches the caller and serverStarted is left as it was.
	/// </summary>
	public static void connectToServer()
	{
		client = new System.Net.Sockets.TcpClient(ipaddress, port);
		stream = client.GetStream();
		ResetEchoParameters();
		serverStarted = true;
	}
	/// <summary>
	/// Writes the UTF-8 bytes with no delimiter or length prefix. It throws if connectToServer has
	/// never run, because stream is still null.
	/// </summary>
	public static void sendData(string data)
	{
		byte[] bytes = System.Text.Encoding.UTF8.GetBytes(data);
		stream.Write(bytes, 0, bytes.Length);
	}
	public static bool isConnected()
	{
		return serverStarted;
	}
	/// <summary>
	/// There is no isConnected check here. The request flags and no_of_players are set only when
	/// sendData returns without throwing.
	/// </summary>
	public static void sendCreateTableRequest(int nop)
	{
		try
		{
			string data="{\"msgtype\":\"create_table\",\"sender\":\""+username+"\",\"host\":\""
				+username+"\",\"no_of_players\":\""+nop+"\",\"gameMode\":\""+gameMode+"\",\"gameType\":\""+gameType+"\",\"turnCounter\":\""+turnCounter+"\"}";
			
			sendData(data);

			tableCreate_Requested=true;
			tableCreateWaiting_Flag=true;
			no_of_players=nop;
		}
		catch(Exception ex)
		{
			Debug.LogException(ex); 
			serverStarted=false;
			show_network_lost_flag = true;
		}
		
	}


	void Awake()
	{
		// Keeps the object across scene loads, so Update's polling and keep-alive continue between
		// scenes.
		DontDestroyOnLoad(this.transform.gameObject);
		buttonClick = Resources.Load("click", typeof(AudioClip)) as AudioClip;
		// Stops the screen from sleeping.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

	}

	/// <summary>
	/// Collects text from a '{' up to the next '}' as one message and drops text outside braces. A
	/// message cut off at the end of this chunk is lost because message is local. For example,
	/// x{"a":"1"}{"b":"2" queues only {"a":"1"}. A nested '}' ends the message early.
	/// </summary>
	private void AddToQueue(string data)
	{
		string message="";
		bool insideMessage=false;
		for(int i=0;i<data.Length;i++)
		{
			if(!insideMessage && data[i]=='{')
			{
				insideMessage=true;
			}
			if(insideMessage)
			{
				message+=data[i];
			}
			if(insideMessage && data[i]=='}')
			{
				msgQueue.Add(message);
				message="";
				insideMessage=false;
				GameServer.somethingHasArrived++;
			}
		}
	}

	public static void sendInvitationAccepted(string sender, int tableid, string hostname, int playerIndex, string tablestampid)
	{
		if(serverStarted)
		{
			try 
			{

				//send accepted message
				string data="{\"sender\":\""+sender+"\",\"msgtype\":\"invitation_accepted\",\"tableid\":\""+tableid.ToString()
					+"\",\"host\":\""+hostname+"\",\"player_index\":\""+playerIndex+"\",\"tablestampid\":\""+tablestampid+"\"}";
				
				sendData(data);
			}
			
			catch(Exception  ex) 
			{
				Debug.LogException(ex); 
				serverStarted=false;
				show_network_lost_flag = true;
			}
		}
	
	}
	
	public static void sendInvitationDeclined(string sender, int tableid, string hostname, int playerIndex, string tablestampid)
	{
		if(serverStarted)
		{
			try 
			{
				//if declined
				string data="{\"sender\":\""+sender+"\",\"msgtype\":\"invitation_declined\",\"tableid\":\""+tableid.ToString()
					+"\",\"host\":\""+hostname+"\",\"player_index\":\""+playerIndex+"\",\"tablestampid\":\""+tablestampid+"\"}";
				
				sendData(data);
			} 

			catch(Exception  ex) 
			{
				Debug.LogException(ex); 
				serverStarted=false;
				show_network_lost_flag = true;
			}
		}
	
	}

	/// <summary>
	/// fromTable goes out as a quoted integer; the keep-alive paths in this class send 0.
	/// </summary>
	public static void SendEchoMessage(string uname,int fromTable)
	{
		if(isConnected())
		{
			try
			{
				string data="{\"msgtype\":\"echo\",\"sender\":\""+uname+"\",\"fromTable\":\""+fromTable.ToString()+"\"}";
				sendData(data);
			}
			catch(Exception ex)
			{
				Debug.LogException(ex); 
				serverStarted=false;
				show_network_lost_flag = true;
			}
		}

	}

	/// <summary>
	/// Called on connect and whenever data arrives, which restarts the 15-second silence timer.
	/// </summary>
	public static void ResetEchoParameters()
	{
		pingReTries=0;
		lastMessageArriveTimeDuration=0.0f;
		echo_instant=false;
	}

	public static void sendEchoTestMessage()
	{
		// Cleared even when no message is sent.
		echo_instant = false;
		if(isConnected())
		{
			try
			{
				string data="{\"msgtype\":\"echotest\",\"sender\":\""+username+"\"}";
				sendData(data);
			}
			catch(Exception ex)
			{
				Debug.LogException(ex); 
				serverStarted=false;
				show_network_lost_flag = true;
			}
		}
	}

	public static void sendGotInvitedMessage()
	{
		if(isConnected())
		{
			try
			{
				
				string data="{\"msgtype\":\"got_invited\",\"sender\":\""+username+"\""
					+",\"tableid\":\""+tableid+"\",\"player_index\":\""+player_index+"\"}";
				
				sendData(data);
			}
			catch(Exception ex)
			{
				Debug.LogException(ex); 
				serverStarted=false;
				show_network_lost_flag = true;
			}
		}
	}

	public static void sendPlayerBusyMessage()
	{
		if(isConnected())
		{
			try
			{
				
				string data="{\"msgtype\":\"busy_player\",\"sender\":\""+username+"\""
					+",\"host\":\""+hostname+"\",\"tableid\":\""+tableid+"\",\"player_index\":\""+player_index+"\",\"tablestampid\":\""+tableStampID+"\"}";
				
				sendData(data);
			}
			catch(Exception ex)
			{
				Debug.LogException(ex); 
				serverStarted=false;
				show_network_lost_flag = true;
			}
		}
	}

    public static Texture2D userTexture;
	public static Sprite profileSprite;
	bool appWasPaused;
	/// <summary>
	/// On resume, one echo is sent and the timer restarts. Until something arrives, appWasPaused
	/// makes Update drop the connection after 15 s of silence, with no retry.
	/// </summary>
	void OnApplicationPause(bool pauseStatus)
	{
		if(!pauseStatus)	//app has been resumed
		{
			if(serverStarted)
			{
				appWasPaused = true;

				SendEchoMessage(username,0);
				lastMessageArriveTimeDuration=0.0f;
				pingReTries=0;

			}
		}
	}

	void Update () 
	{
		if(serverStarted)
		{
			// Trace of the normal path: after 15 s of silence pingReTries becomes 1 and an echo is
			// sent, and after another 15 s it reaches 2 and the session stops. A dead link is
			// therefore dropped about 30 s after the last data, without setting
			// show_network_lost_flag.
			lastMessageArriveTimeDuration+=Time.deltaTime;

			if(appWasPaused)
			{
				if(lastMessageArriveTimeDuration>15.0f)
				{
					serverStarted=false;
					pingReTries=0;
					lastMessageArriveTimeDuration=0.0f;
					appWasPaused = false;
				}
			} else {
				if(lastMessageArriveTimeDuration>15.0f)
				{
					pingReTries++;
					lastMessageArriveTimeDuration=0.0f;
					if(pingReTries<2)
					{
						SendEchoMessage(username,0);
						Debug.Log("echo message sent");
					}
					else
					{
						serverStarted=false;
						pingReTries=0;
						lastMessageArriveTimeDuration=0.0f;
					}
				}
			}

			if(invitationArrived)
			{
				// Advances only while connected, because the whole block is inside the
				// serverStarted check.
				invitationArrivalDuration+=Time.deltaTime;
				if(invitationArrivalDuration > invitationExpirationTime)
				{
					hideInvitationFlag = true;
					invitationArrived = false;
				}
			}

			try
			{
				// Whatever arrived restarts the keep-alive; a read of nothing means the server closed.
				if(client.Client.Poll(0, System.Net.Sockets.SelectMode.SelectRead))
				{
					// Reads at most 4096 bytes per frame. A longer burst stays readable and is
					// read over the following frames in separate chunks.
					byte[] buffer = new byte[4096];
					int read = stream.Read(buffer, 0, buffer.Length);
					if(read == 0)
					{
						// Turns a closed connection into the exception type that the first handler
						// below treats as network loss.
						throw new ObjectDisposedException("game server connection");
					}
					ResetEchoParameters();
					appWasPaused = false;
					AddToQueue(System.Text.Encoding.UTF8.GetString(buffer, 0, read));
				}
			}
			catch(ObjectDisposedException ex)
			{
				Debug.LogException(ex); 
				serverStarted=false;
				show_network_lost_flag = true;
			}
			catch(Exception  ex) 
			{
				// Other errors are only logged, and polling resumes on the next frame.
				Debug.LogException(ex); 
			}
		}
	
	}
}
