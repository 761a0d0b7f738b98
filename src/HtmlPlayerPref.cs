/*
 * Keeps key-value player settings for a browser build. Values live in the pairs dictionary, and
 * each Set also forwards the key and value to the page's JavaScript function PlayerPref_set
 * through Application.ExternalCall. On Start the key list is built, and loadAll asks the page,
 * through PlayerPref_loadAll, for all keys as one space-separated string. callback_loadAll then
 * receives a JSON object string that replaces pairs. Until then pairs is null: GetInt and
 * GetString return 0 or empty, while the Set methods and GetFloat need it loaded. The object
 * survives scene loads and is reachable through SharedInstance.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Facebook.MiniJSON;

public class HtmlPlayerPref : MonoBehaviour {

	/// <summary>
	/// Key names must contain no spaces, because loadAll joins them with single spaces.
	/// </summary>
	public const string key_PasaUserVault = "PasaUserVault";
	public const string key_userId = "userId";
	public const string key_globalVault = "globalVault";
	public const string key_inGameVault = "inGameVault";
	public const string key_userLevel = "userLevel";
	public const string key_Statistics = "Statistics";
	public const string key_Achievements = "Achievements";
	public const string key_Silver = "Silver";
	public const string key_Gold = "Gold";
	public const string key_boughtSpin = "boughtSpin";
	public const string key_sync_status = "sync_status";
	
	public const string key_pasa_userLevel = "pasa_userLevel";
	public const string key_pasa_globalVault = "pasa_globalVault";
	public const string key_pasa_inGameVault = "pasa_inGameVault";
	public const string key_pasa_userId = "pasa_userId";
	public const string key_pasa_Silver = "pasa_Silver";
	public const string key_pasa_Gold = "pasa_Gold";
	public const string key_pasa_Statistics = "pasa_Statistics";
	public const string key_pasa_Achievements = "pasa_Achievements";
	
	public const string key_pasa_spin = "pasa_spin";
	public const string key_pasa_cont_win = "pasa_cont_win";
	
	// key for inGameVault in Single Domino Game
	public const string key_ingame_vault = "ingame_vault";
	
	// pasa_globalVault를 global_vault에서 관리한다
	public const string key_global_vault = "global_vault";

	public const string key_pasa_sound = "pasa_sound";
	public const string key_pasa_vibrate = "pasa_vibrate";
	public const string key_pasa_music = "pasa_music";
	public const string key_help_complete = "pasa_help";
	public const string key_help_domino = "pasa_domino_help";
	
	public const string key_driver = "driver_notice";

	/// <summary>
	/// Filled in Start, and this order sets the order of names in the loadAll request.
	/// </summary>
	public List <string> keys ;

	public static HtmlPlayerPref SharedInstance;

	void Awake(){
		GameObject.DontDestroyOnLoad(this.gameObject);
		// SharedInstance is assigned in every Awake, so if several instances exist, the last one
		// to wake is kept.
		SharedInstance = this;
	}

	public Dictionary<string, object> pairs;

	public void SetInt(string key, int value){
		// The local copy changes before the page call, so a Get right afterwards sees the new
		// value.
		pairs[key] = value;
		Application.ExternalCall("PlayerPref_set" , key , value);
	}

	public int GetInt(string key){
		if(pairs == null){
			Debug.Log ("pairs is null" );
			return 0;
		}
		// Going through ToString accepts a stored int, long or numeric string alike, for example
		// 120 → "120" → 120. Non-integer text such as "3.5" throws FormatException, and a key
		// absent from pairs throws KeyNotFoundException.
		return Convert.ToInt32(pairs[key].ToString());
	}

	public void SetString(string key, string value){
		pairs[key] = value;
		Application.ExternalCall("PlayerPref_set" , key , value);
	}

	public string GetString(string key){
		if(pairs == null){
			Debug.Log ("pairs is null" );
			return string.Empty;
		}
		return pairs[key].ToString();
	}

	public void SetFloat(string key, float value){
		pairs[key] = value;
		Application.ExternalCall("PlayerPref_set" , key , value);
	}

	public float GetFloat(string key){
		// Parses the string form of the stored value, so an int, long or double entry all read
		// back as a float.
		return float.Parse(pairs[key].ToString());
	}


	// Use this for initialization
	void Start () {
		keys = new List<string> ();
		keys.Add (key_PasaUserVault);
		keys.Add (key_userId);
		keys.Add (key_globalVault);
		keys.Add (key_inGameVault);
		keys.Add (key_userLevel);
		keys.Add (key_Statistics);
		keys.Add (key_Achievements);
		keys.Add (key_Silver);
		keys.Add (key_Gold);
		keys.Add (key_boughtSpin);
		keys.Add (key_sync_status);
		keys.Add (key_pasa_userLevel);
		keys.Add (key_pasa_globalVault);
		keys.Add (key_pasa_inGameVault);
		keys.Add (key_pasa_userId);
		keys.Add (key_pasa_Silver);
		keys.Add (key_pasa_Gold);
		keys.Add (key_pasa_Statistics);
		keys.Add (key_pasa_Achievements);
		keys.Add (key_pasa_spin);
		keys.Add (key_pasa_cont_win);
		keys.Add (key_ingame_vault);
		keys.Add (key_global_vault);
		keys.Add (key_pasa_sound);
		keys.Add (key_pasa_vibrate);
		keys.Add (key_pasa_music);
		keys.Add (key_help_complete);

		keys.Add (key_help_domino);
		
		keys.Add (key_driver);
		// Runs after Awake has set SharedInstance, and pairs stays null until callback_loadAll is
		// called.
		loadAll ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void loadAll(){
		
		// Example: keys A and B build "A B " and the trailing space is cut to give "A B". An empty
		// list would make Remove fail at index -1.
		string keyStrng = string.Empty;
		
		foreach(string key in keys){
			keyStrng += key + " ";
		}

		keyStrng = keyStrng.Remove(keyStrng.Length-1);

		Application.ExternalCall("PlayerPref_loadAll" , keyStrng);

	}
	
	public void callback_loadAll(string dataResult){
		 Debug.Log("callback_loadAll Called.");
		// If dataResult is not a JSON object, the as-cast yields null, so pairs is left null and
		// GetInt and GetString fall back to their defaults.
		pairs = Json.Deserialize(dataResult) as Dictionary<string, object>;
	}

}
