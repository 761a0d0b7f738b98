/*
 * Awards silver for a game win, a shadow-bet win or a quarry, and moves the player up a level when
 * the total reaches the next threshold. It also draws the level progress bar and its label.
 * SilverReward reads and writes the Silver and userLevel fields of Parameters.currentParseObject,
 * saves locally, then spawns a delivery animation. UpdateProgressBar reads the same two fields
 * every time the object is enabled.
 */
using UnityEngine;

public class SilverScript : MonoBehaviour {

	//To identify the occassions
	public const int ON_GAMEWIN = 1;
	public const int ON_SHADOWBETWIN = 2;
	public const int ON_QUARRY = 3;

	//For winning level
	public LevelCompleteLabel LevelCompleteScript;
	public TextMesh SilverText;
	public Transform bakgroundSprite;
	public Transform SilverProgressBar;
	public float initialXScale;

	// Use this for initialization
	void Start () {
		initialXScale = SilverProgressBar.localScale.x;
	}

	void OnEnable(){
		UpdateProgressBar ();
	}

	// Update is called once per frame
	void Update () {
	
	}

	/**
	 * @param win occassion
	 * Calculates silver to reward on each occassion
	 * */
	public void SilverReward(int OCCASSION){
		int silverToBeAdded = 0;

		ParseCloudScript.SharedInstance.cloud_rewardSilver (OCCASSION);

		int silver = Parameters.currentParseObject.Get<int>("Silver");
		//Game win case
		if(OCCASSION == ON_GAMEWIN){
			// The win reward depends on the silver already held: the first LevelPoints threshold
			// (indices 5, 10, 15 up to 35, then 38) that current silver is below picks
			// SilverPoints[1] to [8]; at or above LevelPoints[38] nothing is added.
			if(silver < Player1Script.LevelPoints[5])
				silverToBeAdded = Player1Script.SilverPoints[1]; 
			else if(silver < Player1Script.LevelPoints[10])
				silverToBeAdded = Player1Script.SilverPoints[2]; 
			else if(silver < Player1Script.LevelPoints[15])
				silverToBeAdded = Player1Script.SilverPoints[3]; 
			else if(silver < Player1Script.LevelPoints[20])
				silverToBeAdded = Player1Script.SilverPoints[4]; 
			else if(silver < Player1Script.LevelPoints[25])
				silverToBeAdded = Player1Script.SilverPoints[5]; 
			else if(silver < Player1Script.LevelPoints[30])
				silverToBeAdded = Player1Script.SilverPoints[6]; 
			else if(silver < Player1Script.LevelPoints[35])
				silverToBeAdded = Player1Script.SilverPoints[7]; 
			else if(silver < Player1Script.LevelPoints[38])
				silverToBeAdded = Player1Script.SilverPoints[8]; 
		}
		else if(OCCASSION == ON_SHADOWBETWIN)
			silverToBeAdded = Player1Script.SILVER_BETVICTORY;
		else if(OCCASSION == ON_QUARRY)
			silverToBeAdded = Player1Script.SILVER_QUARRYTRICK;
		
		silver += silverToBeAdded;
		Parameters.currentParseObject["Silver"] = silver;
		Debug.Log ("Silver Updated:"+Parameters.currentParseObject.Get<int>("Silver"));
		// Level-up test against the threshold for the next level, with the excess carried over.
		// For example, if that threshold were 100 and silver became 110, Silver is stored as 10
		// and userLevel rises by one. At most one level is gained per call, even if the remainder
		// also passes the following threshold.
		if(Player1Script.LevelPoints[Parameters.currentParseObject.Get<int>("userLevel") + 1] <= silver){
			Parameters.currentParseObject["Silver"] = silver - Player1Script.LevelPoints[Parameters.currentParseObject.Get<int>("userLevel") + 1];
			Parameters.currentParseObject["userLevel"] = Parameters.currentParseObject.Get<int>("userLevel") + 1;
			LevelCompleteScript.showBoard();
			// A new level also triggers a gold reward through the playnowscript on the background
			// object.
			bakgroundSprite.gameObject.GetComponent<playnowscript>().GoldScript.GoldReward(GoldScript.ON_LEVELUP);
			Debug.Log("userLevel Updated:"+Parameters.currentParseObject.Get<int>("userLevel"));
		}
	
		// Runs after any level change so the stored Silver and userLevel are saved together.
		Parameters.saveProgressLocal();
		addSilverEffect (silverToBeAdded);
	}

	public void UpdateProgressBar(){

		int userCurrentLevel = Parameters.currentParseObject.Get<int>("userLevel");
		float minValue = Player1Script.LevelPoints[userCurrentLevel + 1];
		float maxValue = Player1Script.LevelPoints[userCurrentLevel + 1];
		float currentValue = Parameters.currentParseObject.Get<int>("Silver");
		// The bar's x-scale is the fraction of the next level's threshold already held: 50 out of
		// 200 gives 0.25 and the label "Level 3:(50/200)". Zero or negative silver gives 0.
		SilverProgressBar.localScale = new Vector3((currentValue > 0)?1*(currentValue/maxValue):0,SilverProgressBar.localScale.y,SilverProgressBar.localScale.z);
		SilverText.text = "Level "+userCurrentLevel+":("+currentValue+"/"+maxValue+")";

		Debug.Log ("userCurrentLevel:"+userCurrentLevel);
		Debug.Log ("minValue:"+userCurrentLevel);
		Debug.Log ("maxValue:"+userCurrentLevel);
		Debug.Log ("CurrentValue:"+userCurrentLevel);
	}
	private void addSilverEffect(int Quantity){
		// Clones the shared delivery object and places it at x 0, one and a half background
		// heights up, keeping its z. It sets the awarded amount with init before calling Deliver.
		GameObject silverDeliveryObject = Instantiate(SilverDelivery.SharedInstance.gameObject, new Vector3(0, 
		               bakgroundSprite.GetComponent<Renderer>().bounds.size.y*1.5f, 
		               SilverDelivery.SharedInstance.gameObject.transform.position.z), Quaternion.identity) as GameObject;
		SilverDelivery silverDelivery = silverDeliveryObject.GetComponent<SilverDelivery> ();
		silverDelivery.init (Quantity);
		silverDelivery.Deliver ();
	}
}
