/*
 * Runs the bonus popup that grows out of a chest and shrinks back into it, fills in its cash and
 * silver prize amounts each time it is enabled, and hides the ad banner while it is open and shows
 * it again on close. openPopup and closePopup start an animation only when the object is in the
 * matching active state. The iTween completion callbacks finish each transition: the pivot is
 * shown once opening ends, and the object is deactivated and the chest closed once closing ends.
 */
using UnityEngine;
using System.Collections;

public class BonusPopupScript : PopupUtil {
	
	public Transform chest;
	public GameObject Pivot;
	public PopupOpener popupManager;
	public WheelOfFortune wheelOfFortune;
	/// <summary>
	/// Percentages of the vault or of the level points paid by each card; they are static and
	/// default to 0, so unless set elsewhere the matching prizes come out as 0.
	/// </summary>
	public static float SILVER_CARD1_PERC;
	public static float SILVER_CARD2_PERC;
	public static float SILVER_CARD3_PERC;
	public static float CASH_CARD1_PERC;
	public static float CASH_CARD2_PERC;
	public static float CASH_CARD3_PERC;
	public static float CASH_CARD4_PERC;
	public PrizeScript chipPrize1;
	public PrizeScript chipPrize2;
	public PrizeScript chipPrize3;
	public PrizeScript chipPrize4;
	public PrizeScript silverPrize1;
	public PrizeScript silverPrize2;
	public PrizeScript silverPrize3;
	public TextMesh CashPrize1Text;
	public TextMesh CashPrize2Text;
	public TextMesh CashPrize3Text;
	public TextMesh CashPrize4Text;
	public TextMesh SilverPrize1Text;
	public TextMesh SilverPrize2Text;
	public TextMesh SilverPrize3Text;

		public override void closePopup ( )	 
		{
			if (gameObject.activeSelf) {
					Closing_animation ();
				}

						if (!GoogleMobileAdsDemoScript.SharedInstance.Visible) {
								GoogleMobileAdsDemoScript.SharedInstance.makeVisible (); 
						}	
		
				
				} 	
			
		public override void openPopup ( ) 
		{
				if (!gameObject.activeSelf) {
										Opening_animation ();		
								}
						if (GoogleMobileAdsDemoScript.SharedInstance.Visible) {
								GoogleMobileAdsDemoScript.SharedInstance.makeDisable (); 
						}
			
		}

	// Use this for initialization
	void Start () {
	
	}
	
		void OnEnable() {
		float globalVault = Parameters.currentParseObject.Get<int>("globalVault");
		// Vaults below 10000 get fixed prizes of 100, 500, 1000 and 1500. From 10000 up, each
		// prize is its percentage of the vault, truncated by the int cast, so a 20000 vault with a
		// 2.5 percent card gives 500.
		if (globalVault < 10000) {
			chipPrize1.Quantity = 100;
			chipPrize2.Quantity = 500;
			chipPrize3.Quantity = 1000;
			chipPrize4.Quantity = 1500;
			
			CashPrize1Text.text= "$" + Parameters.WesternNumber (chipPrize1.Quantity);
			CashPrize2Text.text= "$" + Parameters.WesternNumber (chipPrize2.Quantity);
			CashPrize3Text.text= "$" + Parameters.WesternNumber (chipPrize3.Quantity);
			CashPrize4Text.text= "$" + Parameters.WesternNumber (chipPrize4.Quantity);
		} else {
			chipPrize1.Quantity = (int)(globalVault*CASH_CARD1_PERC/100f);
			chipPrize2.Quantity = (int)(globalVault*CASH_CARD2_PERC/100f);
			chipPrize3.Quantity = (int)(globalVault*CASH_CARD3_PERC/100f);
			chipPrize4.Quantity = (int)(globalVault*CASH_CARD4_PERC/100f);
				
			CashPrize1Text.text= "$" + Parameters.WesternNumber (chipPrize1.Quantity);
			CashPrize2Text.text= "$" + Parameters.WesternNumber (chipPrize2.Quantity);
			CashPrize3Text.text= "$" + Parameters.WesternNumber (chipPrize3.Quantity);
			CashPrize4Text.text= "$" + Parameters.WesternNumber (chipPrize4.Quantity);
		}
		

			int userLevel=Parameters.currentParseObject.Get<int>("userLevel");
			// The level bracket picks a LevelPoints entry: levels below 5 use index 1, 5 to 9 use
			// 6, and so on in steps of five up to 35 to 37, which use 36; level 38 and above keep
			// the default index 1.
			float maxPointsForLevel=Player1Script.LevelPoints[1];
			if (userLevel < 5) {
				maxPointsForLevel=Player1Script.LevelPoints[1];		
				} else if(userLevel <10) 
				{
				maxPointsForLevel=Player1Script.LevelPoints[6];		
				} else if(userLevel <15) 
				{
				maxPointsForLevel=Player1Script.LevelPoints[11];		
				} else if(userLevel <20) 
				{
				maxPointsForLevel=Player1Script.LevelPoints[16];		
				} else if(userLevel <25) 
				{
				maxPointsForLevel=Player1Script.LevelPoints[21];		
				} else if(userLevel <30) 
				{
				maxPointsForLevel=Player1Script.LevelPoints[26];		
				} else if(userLevel <35) 
				{
				maxPointsForLevel=Player1Script.LevelPoints[31];		
				} else if(userLevel <38) 
				{
				maxPointsForLevel=Player1Script.LevelPoints[36];		
				}
					// Silver prizes are truncated percentages of that entry; for example, 12
					// percent of 2000 points gives 240.
					silverPrize1.Quantity = (int)(maxPointsForLevel*SILVER_CARD1_PERC/100f);
					silverPrize2.Quantity = (int)(maxPointsForLevel*SILVER_CARD2_PERC/100f);
					silverPrize3.Quantity = (int)(maxPointsForLevel*SILVER_CARD3_PERC/100f);
		SilverPrize1Text.text = Parameters.WesternNumber (silverPrize1.Quantity)+"\nSilver";
		SilverPrize2Text.text = Parameters.WesternNumber (silverPrize2.Quantity)+"\nSilver";
		SilverPrize3Text.text = Parameters.WesternNumber (silverPrize3.Quantity)+"\nSilver";
	}
	
		void Update () {
	
	}
		public void Opening_animation()
		{
				// The object is made active and shrunk to a tenth at the chest before the tweens,
				// so it visibly grows from the chest toward the centre at z -25 over one second.
				popupManager.closeAllPopup (this);
				gameObject.SetActive (true);
				transform.localScale = new Vector3 (0.1f, 0.1f, transform.localScale.z);
				transform.position = chest.position;
		
				//move to center
				Hashtable moveArgs = new Hashtable ();
				moveArgs.Add ("x", 0f); 
				moveArgs.Add ("y", 0f);
				moveArgs.Add ("z", -25f);
				moveArgs.Add ("time", 1f);
				iTween.MoveTo (gameObject, moveArgs);
				
				Hashtable scaleArgs = new Hashtable ();
				scaleArgs.Add ("x", 1.25f);
				scaleArgs.Add ("y", 1.25f);
				scaleArgs.Add ("time", 1f);
				// iTween sends this message by name when scaling ends, so renaming onOpeningPopup
				// stops the pivot from being revealed.
				scaleArgs.Add ("oncomplete", "onOpeningPopup");
				iTween.ScaleTo (gameObject, scaleArgs);
		}
		
		void onOpeningPopup()
		{
				Pivot.SetActive (true);
		}
		
		public void Closing_animation()
		{
		
				// Clearing the spin flag and hiding the pivot happen at once, before the
				// one-second return tween; only x and y are tweened back to the chest.
				WheelOfFortune.spinnerButtonPushed = false;
				Pivot.SetActive (false);
		
		
				Hashtable moveArgs = new Hashtable ();
				moveArgs.Add ("x", chest.position.x); 
				moveArgs.Add ("y", chest.position.y);
				moveArgs.Add ("time", 1f);
				iTween.MoveTo (gameObject, moveArgs);
				
				Hashtable scaleArgs = new Hashtable ();
				scaleArgs.Add ("x", 0.1f);
				scaleArgs.Add ("y", 0.1f);
				scaleArgs.Add ("time", 1f);
				scaleArgs.Add ("oncomplete", "onClosingBonusPopup");
				iTween.ScaleTo (gameObject, scaleArgs);
		}
		void onClosingBonusPopup()
		{
				gameObject.SetActive (false);	
				chest.parent.transform.gameObject.GetComponent<ChestShake>().closeChest ();
		}


}
