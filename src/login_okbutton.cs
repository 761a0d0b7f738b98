/*
 * Checks a username and password, then runs three web requests in order: credential check, server
 * address, server port. It finishes by asking GameServer to connect. A click or LoginExplicit only
 * sets loginStatus to 0. Update polls it each frame and starts the coroutine for the current step,
 * and login_inProcess keeps that to one coroutine per step. A successful step advances loginStatus
 * and clears login_inProcess so the next frame starts the next step. Any failure returns
 * loginStatus to -1, raises GameServer's network-lost flag and clears loginScript's
 * ongoing_login_process.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.Net.Sockets;
public class login_okbutton : MonoBehaviour {
	
	bool mouseDown = false;
	public Login loginScript;
	
	/// <summary>
	/// Holds the entered password until the credential check succeeds, then is passed to
	/// Login.saveLoginPreferences and emptied.
	/// </summary>
	private string tempPassword;
	public GameObject curtain;
	bool login_inProcess = false;
	/// <summary>
	/// Other methods start, advance or stop the sequence only by assigning this value; Update does
	/// the launching.
	/// </summary>
	int loginStatus = -1;
	
	void Awake()
	{
		Debug.Log("prefetchsocketpolicy");
	}
	
	void Update()
	{
		switch(loginStatus)
		{
			//-1 =none,0=login in progress,1=ip_request,2=port_request
		case 0:
			// While a step's coroutine runs, login_inProcess stays true, so later frames in the
			// same state start nothing.
			if(!login_inProcess)
			{
				login_inProcess = true;
				StartCoroutine(loginWebService());
				loginScript.ongoing_login_process =true;
				loginScript.showWaitingLogin("Logging in...Please Wait..");
			}
			break;
		case 1:
			if(!login_inProcess)
			{
				login_inProcess = true;
				StartCoroutine(ipWebService());
			}
			break;
		case 2:
			if(!login_inProcess)
			{
				login_inProcess = true;
				StartCoroutine(portWebService());
			}
			break;
		}
	}
	void OnMouseDown()
	{
		if(!curtain.activeSelf){
			mouseDown = true;
		}
	}
	
	void OnMouseExit()
	{
		if(!curtain.activeSelf){
			mouseDown = false;
		}
	}
	/// <summary>
	/// Uses the same checks as a click but on the given values. The username is not upper-cased,
	/// and the curtain, press and ongoing-login conditions are skipped.
	/// </summary>
	public void LoginExplicit(string username,string password)
	{
		
		loginScript.invalidUserame = 0;
		loginScript.invalidPassword = 0;
		loginScript.login_result = 0;
		GameServer.username = username;
		loginScript.password = password;
		tempPassword = password;
		
		
		// Code 1 means empty and 2 means a space anywhere, for example "AB C" gives 2. An empty
		// string has no characters to loop over, so it keeps 1.
		if(GameServer.username.Length == 0){
			loginScript.invalidUserame = 1;
		}
		
		for(int i =0;i<GameServer.username.Length;i++)
		{
			if(GameServer.username[i] == ' '){
				loginScript.invalidUserame = 2;
				break;
			}
		}
		
		if(loginScript.password.Length == 0){
			loginScript.invalidPassword = 1;
		}
		
		for(int i =0;i<loginScript.password.Length;i++)
		{
			if(loginScript.password[i] == ' '){
				loginScript.invalidPassword = 2;
				break;
			}
		}
		
		
		// The sequence starts only when both codes are 0. Clearing login_inProcess with
		// loginStatus 0 makes the next Update call loginWebService.
		if(loginScript.invalidUserame == 0 && loginScript.invalidPassword ==0){
			
			try {
				loginScript.login_result = 0;
				login_inProcess = false;
				loginStatus = 0;
			}
			catch(System.Exception e)
			{
				Debug.LogException(e, this);
				
			}
			
			
		}
	}
	
	void OnMouseUp()
	{
		// A release counts only if the press began here with the curtain hidden, no login is
		// running and the network-lost notice is not showing.
		if(!curtain.activeSelf &&  mouseDown && !loginScript.ongoing_login_process && !GameServer.network_lost_showing)
		{
			loginScript.invalidUserame = 0;
			loginScript.invalidPassword = 0;
			loginScript.login_result = 0;
			// The username is upper-cased before it is checked and sent.
			GameServer.username = loginScript.input_username.ToUpper();
			loginScript.password = loginScript.input_password;
			tempPassword = loginScript.input_password;
			
			
			if(GameServer.username.Length == 0){
				loginScript.invalidUserame = 1;
			}
			
			for(int i =0;i<GameServer.username.Length;i++)
			{
				if(GameServer.username[i] == ' '){
					loginScript.invalidUserame = 2;
					break;
				}
			}
			
			if(loginScript.password.Length == 0){
				loginScript.invalidPassword = 1;
			}
			
			for(int i =0;i<loginScript.password.Length;i++)
			{
				if(loginScript.password[i] == ' '){
					loginScript.invalidPassword = 2;
					break;
				}
			}
			
			
			if(loginScript.invalidUserame == 0 && loginScript.invalidPassword ==0){
				
				try {
					loginScript.login_result = 0;
					login_inProcess = false;
					loginStatus = 0;
				}
				catch(System.Exception e)
				{
					Debug.LogException(e, this);
					
				}
				
				
			}
		}
		mouseDown = false;
		
	}
	
	/// <summary>
	/// Returns the inner XML of the first element named string, or an empty string if there is
	/// none. If parsing throws, it also applies the failure reset, so callers see loginStatus -1
	/// and an empty result.
	/// </summary>
	string responseString(string xml)
	{
		string responseText = string.Empty;
		try{
			XmlDocument xmldoc = new XmlDocument();
			xmldoc.LoadXml(xml);
			XmlNodeList answer = xmldoc.GetElementsByTagName("string");
			for(int i =0;i<answer.Count;i++)
			{
				Debug.Log("response"+ answer[i].InnerXml);
				responseText = answer[i].InnerXml;
				break;
			}
		}
		catch(System.Exception e)
		{
			Debug.LogException(e, this);
			GameServer.show_network_lost_flag = true;
			loginStatus = -1;
			loginScript.ongoing_login_process = false;
			login_inProcess = false;
			
		}
		return responseText;
	}
	
	
	public IEnumerator ipWebService()
	{
		string url = "https://www.ixbevik.example/webservices/ixbevik.asmx/SetIPAddress?AuthUserName=AUTH_USER_NAME&AuthPassword=AUTH_PASSWORD&GameIndex="+GameServer.GAMEINDEX;
		WWW www = new WWW(url);
		yield return www;
		try {
			string response = responseString(www.text);
			www.Dispose();
			// A failed parse has already set loginStatus to -1, so this stops the sequence instead
			// of storing an empty address.
			if(loginStatus == -1)
			{
				yield break;
			}
			GameServer.ipaddress = response;
			Debug.Log("ipAddress:"+GameServer.ipaddress);
			// Moving to 2 with login_inProcess false makes the next Update request the port.
			loginStatus = 2;
			login_inProcess = false;
		}
		catch (XmlException e)
		{
			// Each handler here and in the other two coroutines applies the same reset, which
			// leaves the sequence idle so a later click can start over.
			Debug.LogException(e, this);
			login_inProcess = false;
			GameServer.show_network_lost_flag = true;
			loginStatus = -1;
			loginScript.ongoing_login_process = false;
			
			
		}
		catch(UnityException e)
		{
			Debug.LogException(e, this);
			login_inProcess = false;
			GameServer.show_network_lost_flag = true;
			loginStatus = -1;
			loginScript.ongoing_login_process = false;
			
		}
		catch(System.Exception e)
		{
			Debug.LogException(e, this);
			login_inProcess = false;
			GameServer.show_network_lost_flag = true;
			loginStatus = -1;
			loginScript.ongoing_login_process = false;
			
		}
		
	}
	
	
	public IEnumerator portWebService()
	{
		string url = "https://www.ixbevik.example/webservices/ixbevik.asmx/SetPort?AuthUserName=AUTH_USER_NAME&AuthPassword=AUTH_PASSWORD&GameIndex="+GameServer.GAMEINDEX;
		WWW www = new WWW(url);
		yield return www;
		try {
			string response = responseString(www.text);
			www.Dispose();
			// A non-numeric reply throws here. For example, the empty string returned after a
			// failed parse goes to the general handler and raises the network-lost flag.
			GameServer.port = int.Parse(response);
			Debug.Log("port"+response);
			// This is the last step, so the state goes back to idle before the connection is
			// handed to GameServer.
			loginStatus = -1;
			login_inProcess = false;
			loginScript.loginText.text = "Joining Game server...Please wait.";

			GameServer.connectToServer();
		}
		catch (XmlException e)
		{
			Debug.LogException(e, this);
			login_inProcess = false;
			GameServer.show_network_lost_flag = true;
			loginStatus = -1;
			loginScript.ongoing_login_process = false;
		}
		catch(UnityException e)
		{
			Debug.LogException(e, this);
			login_inProcess = false;
			GameServer.show_network_lost_flag = true;
			loginStatus = -1;
			loginScript.ongoing_login_process = false;
		}
		catch(System.Exception e)
		{
			Debug.LogException(e, this);
			login_inProcess = false;
			GameServer.show_network_lost_flag = true;
			loginStatus = -1;
			loginScript.ongoing_login_process = false;
		}
	}
	
	public IEnumerator loginWebService()
	{
		string url = "https://www.ixbevik.example/webservices/ixbevik.asmx/LoginCredential";
		WWWForm form = new WWWForm();
		form.AddField("AuthUserName", "AUTH_USER_NAME");
		form.AddField("AuthPassword", "AUTH_PASSWORD");
		form.AddField("UserName", GameServer.username);
		form.AddField("Password", loginScript.password);
		form.AddField("UDID", "");
		
		// Passing form data makes this request a POST that carries the credentials as fields.
		WWW www = new WWW(url, form);
		yield return www;
		try{
			string respose = responseString(www.text);
			www.Dispose();
			if(respose =="Login Successfully")
			{
				loginScript.login_result = 1;
				// Moving to 1 makes the next Update request the server address.
				loginStatus = 1; 
				login_inProcess = false;
				Debug.Log("Login Successfull");
				Login.saveLoginPreferences(tempPassword);
				tempPassword = string.Empty;
			}
			else if(respose =="Invalid UserName &amp; Password")
			{
				// The compared text keeps the ampersand as &amp; because InnerXml returns the
				// content with entities still escaped.
				loginScript.login_result = 2;
				loginScript.hideWaitingLogin();
			}
			else if(respose =="dublicate")
			{
				loginScript.login_result = 3;
				loginScript.hideWaitingLogin();
			}
			else
			{
				// Other replies set no result code. In this and the two branches above,
				// loginStatus stays 0 and login_inProcess stays true, so no further request starts
				// until a click or LoginExplicit resets them.
				loginScript.hideWaitingLogin();
			}
		}
		catch (XmlException e)
		{
			Debug.LogException(e, this);
			GameServer.show_network_lost_flag = true;
			loginStatus = -1;
			login_inProcess = false;
			loginScript.ongoing_login_process = false;
		}
		catch(UnityException e)
		{
			Debug.LogException(e, this);
			GameServer.show_network_lost_flag = true;
			loginStatus = -1;
			login_inProcess = false;
			loginScript.ongoing_login_process = false;
		}
		catch(System.Exception e)
		{
			Debug.LogException(e, this);
			GameServer.show_network_lost_flag = true;
			loginStatus = -1;
			login_inProcess = false;
			loginScript.ongoing_login_process = false;
		}
		
	}
}
