/*
 * Holds the signed-in player's record. initialize fills it from a JSON reply, and sync pushes part
 * of it back to the hosting page. initialize reads the reply through Parameters.parseJson as
 * strings and converts the numeric and boolean fields. It changes fields and registers
 * SharedInstance only when result equals "success".
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public class LocalParseObject : MonoBehaviour {

	public static LocalParseObject SharedInstance;

	// parse에 저장된 id
	public string objectId;
	public string userId;
	
	public int Silver;
	public int Gold;
	
	public int userLevel;
	public int globalVault;
	public int inGameVault;
	
	// Achivements & Statistics
	public string Achievement;
	public string Statistics;

	// for daily spin
	public bool boughtSpin;
	public string lastTimeSpinned;

	// Use this for initialization
	void Awake () { 
		GameObject.DontDestroyOnLoad (this.gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	}


	void Start(){

	}

	public void sync(){
		
		// Only the two vaults, Statistics and Achievement go to the page, in that order. Silver,
		// Gold, level and spin state are not sent.
		Application.ExternalCall ("sync" , 
		                          globalVault ,
		                          inGameVault ,
		                          Statistics ,
		                          Achievement );
	}
	
	public void initialize(string dataResult){
		Dictionary<string,string> json = Parameters.parseJson (dataResult);


		// Any other result leaves every field as it was. A reply without a result key throws
		// KeyNotFoundException.
		if(json["result"] == "success"){

			// The first successful initialize sets SharedInstance, and later ones only refresh
			// fields on their own object.
			if(SharedInstance == null)
				SharedInstance = this;

			objectId = json ["objid"];
			
			userId = json ["userid"];

			// Convert.ToInt32 turns a null string into 0 but throws FormatException on non-numeric
			// text.
			Silver = Convert.ToInt32 ( json ["silver"] );

			Gold = Convert.ToInt32 ( json ["gold"] );

			userLevel = Convert.ToInt32 (json["userlevel"]);
			globalVault = Convert.ToInt32 (json["globalvault"]);
			inGameVault = Convert.ToInt32 (json["ingamevault"]);

			// Achievement & Statistics
			Achievement = json["achievement"];
			Statistics = json["statistics"];
			
			// Convert.ToBoolean accepts only "True" or "False" in any letter case, and any other
			// text throws FormatException.
			boughtSpin = Convert.ToBoolean (json["boughtspin"]);
			lastTimeSpinned = json["lasttimespinned"];

		}
		
	}




	
}
