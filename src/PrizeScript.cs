/*
 * Describes one wheel segment's prize and pays it out: cash goes to the vault, silver cards can
 * level the player up, and a respin re-enables the wheel. The text methods check the flags in the
 * order cash, silver, respin. GivePrize instead applies each set flag on its own.
 */
using UnityEngine;
using Parse;

public class PrizeScript : MonoBehaviour {
	
public bool Respin;

public bool IsCash;
public bool IsSilver;
public int Quantity;
public TextMesh RewardsSection;
public PrizeHighlight ThePrizeHighlight;
public LevelCompleteLabel LevelCompleteScript;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// With IsCash set and Quantity 500 this returns "$500."; with no flag set it returns an empty
	/// string.
	/// </summary>
	public string highlightText()
	{
		if (IsCash) {
						return "$" + Quantity+".";
				} else if (IsSilver) {
						return Quantity+" Silver Cards.";
				} else if (Respin) {
						return "Chance to spin.";
				}
						return string.Empty;
		}
		
		public string prizeTypeName()
		{
				if (IsCash) {
						return "Dollars.";
				} else if (IsSilver) {
						return "Silver Cards.";
				} else if (Respin) {
						return "Chance to spin.";
				}
						return string.Empty;
		}
	
public void GivePrize()
	{
				RewardsSection.text = "Reward:\nyou got "+Quantity + " " +prizeTypeName();
				ThePrizeHighlight.setPrize (this);
				if (IsCash) {
						// The vault is updated on the current object, saved locally, then sent to
						// the cloud, and the vault display is flagged for refresh.
						Parameters.currentParseObject["globalVault"]=Parameters.currentParseObject.Get<int>("globalVault")+Quantity;
						Parameters.saveProgressLocal();						
						ParseCloudScript.SharedInstance.addChips(Quantity);
						GameSelectionScript.needToUpdateVault=true;		
					}
			
					if (IsSilver) {
						Parameters.currentParseObject["Silver"]=Parameters.currentParseObject.Get<int>("Silver")+Quantity;
						int silverFromPrize = Parameters.currentParseObject.Get<int>("Silver");
						Parameters.currentParseObject["Silver"]= silverFromPrize;
						Debug.Log("Silver Updated:" + Parameters.currentParseObject.Get<int>("Silver")) ;
							
						//levelUp
						if(Player1Script.LevelPoints[Parameters.currentParseObject.Get<int>("userLevel")+1] <= silverFromPrize)
						{
							Parameters.currentParseObject["Silver"]=silverFromPrize-Player1Script.LevelPoints[Parameters.currentParseObject.Get<int>("userLevel")+1];
							Parameters.currentParseObject["userLevel"]=Parameters.currentParseObject.Get<int>("userLevel")+1;
							LevelCompleteScript.showBoard();
							Parameters.currentParseObject["Gold"]=Parameters.currentParseObject.Get<int>("Gold")+1;
							GameObject goldDeliveryObject = Instantiate(GoldDeliveryLobby.SharedInstance.gameObject);
							GoldDeliveryLobby goldDelivery = goldDeliveryObject.GetComponent<GoldDeliveryLobby>();
							goldDelivery.init(1);
							goldDelivery.Deliver();
																			
							Debug.Log("userLevel Updated:" + Parameters.currentParseObject.Get<int>("userLevel"));
						}
						// An object tagged ProgressBar with a LevelProgress component must exist
						// in the scene.
						GameObject progressBar=GameObject.FindGameObjectWithTag("ProgressBar");
						LevelProgress progress = progressBar.GetComponent<LevelProgress>();
						progress.updateProgress();		
						// Saved to Parse asynchronously; the result is only logged, a failure with its error.
						Parameters.currentParseObject.SaveAsync().ContinueWith(task => {
							
							Debug.Log("sync task Result:"+(task.IsFaulted ? task.Exception.InnerException.Message : task.IsCanceled ? "canceled" : "saved"));
						});		
						
					}
	
	
					// A respin lets the wheel spin again and sets numOfDays, which SpinButton
					// checks on the next spin before resetting it to 0.
					if (Respin) {
						WheelOfFortune.allowedToSpin = true;
						ChestShake.numOfDays=1.1f;
						}
	}
}
