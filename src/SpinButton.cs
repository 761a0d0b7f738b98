/*
 * Handles the wheel's spin button: a press that starts and ends on it either spins the wheel, when
 * a spin is allowed, or buys one with gold. After each prize the wheel calls setCostForReSpin,
 * which either shows the price or re-enables spinning. Bought spins are tracked in the boughtSpin
 * field, locally and through cloud calls.
 */
using UnityEngine;
using System.IO;
using System.Net;
using System.Text;

public class SpinButton : MonoBehaviour {
    public const int SPIN_COMMODITY_GOLD = 1;
    public const int SPIN_COMMODITY_SILVER = 2;
    public const int SPIN_COMMODITY_CASH = 3;	
    /// <summary>
    /// Gold cost of one bought spin, also shown on the button label.
    /// </summary>
    const int CommodityValue = 1;
	const string RESTKEY = "YOUR_ONESIGNAL_REST_API_KEY"; // Server Key	
	const string APPID = "YOUR_ONESIGNAL_APP_ID"; 
	public WheelOfFortune wheel;
	public TextMesh ButtonText ;
	public GameObject Commodity;
	SpriteRenderer commoditySpriteRenderer;
	public Sprite GoldSprite;
	public Sprite SilverSprite;
	public Sprite CashSprite;
	public TextMesh Rewards;
	bool mouseDown;
	// Use this for initialization
	void Start () {
		// These Physics2D iteration counts are global, so they apply to every 2D body in the
		// scene, not only to this button.
		Physics2D.velocityIterations = 9;
				Physics2D.positionIterations = 9;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnMouseDown ()
	{
		mouseDown = true;	
	}
	
	void OnMouseUp ()
	{
				if (mouseDown) {
						if (WheelOfFortune.allowedToSpin) {
								Rewards.text = "Waiting for spinner..";
								wheel.spinnerButtonRotateSpinner ();
								// A bought spin is consumed unless numOfDays is positive and has
								// reached requiredDaysToShake; numOfDays is then zeroed either
								// way.
								if (!(ChestShake.requiredDaysToShake <= ChestShake.numOfDays) || !(ChestShake.numOfDays > 0f)) {
										if (Parameters.currentParseObject.Get<bool> ("boughtSpin")) {
												Parameters.currentParseObject ["boughtSpin"] = false;
												Parameters.saveProgressLocal ();
												ParseCloudScript.SharedInstance.consumeSpin ();
										}
			
								}
								ChestShake.numOfDays = 0f;
				
								// The spin is reported either as a Facebook user's or as a
								// guest's, identified by the stored pasa_guid.
								if (FB.IsLoggedIn)
										ParseCloudScript.SharedInstance.SpinnerSpinned ();
								else 
										ParseCloudScript.SharedInstance.SpinnerSpinned_Guest (PlayerPrefs.GetString ("pasa_guid"));
				} 
				
					else if (!WheelOfFortune.spinnerButtonPushed){

							// Buying is offered only while the wheel is not turning. With at least
							// 1 Gold, one is deducted, boughtSpin is set and saved locally and in
							// the cloud, and the button switches to SPIN.
							if (Parameters.currentParseObject.Get<int>("Gold") >= CommodityValue) {
								Parameters.currentParseObject["Gold"]=Parameters.currentParseObject.Get<int>("Gold")-CommodityValue;
								Parameters.currentParseObject["boughtSpin"]= true;
								Parameters.saveProgressLocal();	
								ParseCloudScript.SharedInstance.purchaseSpin(CommodityValue);
								AnalyticTracker.sharedInstance.analytic.LogEvent("BonusSpinPurchaseEvent","Spin purchase","Spin Purchase",0);
								setAllowedForSpin();
								}
								
								else {
										
										Rewards.text = "You dont have enough gold.\nEarn Gold by completing\nLevels.";
								}
							}
						}
				mouseDown = false;
		}
	void sendNotification() {
		string payload=string.Empty;
		// Posts a JSON notification request with a Basic authorization header; a WebException is
		// caught and ignored, so failures are silent.
		HttpWebRequest request =WebRequest.Create("https://onesignal.com/api/v1/notifications") as HttpWebRequest;
		
		request.KeepAlive = true;
		request.Method = "POST";
		request.ContentType = "application/json";
		
		request.Headers.Add("authorization", "Basic "+RESTKEY);
		
		byte[] byteArray = Encoding.UTF8.GetBytes("{"
		                                          + "\"app_id\": \""+APPID+"\"," +
		                                          "\"contents\": {\"en\": \"" + payload + "\"}," +
		                                          "\"included_segments\": [\"All\"],\"isAndroid\": true,\"isIos\": true,\"send_after\": \"" + "Fri May 02 2015 00:00:00 GMT-0700 (PDT)"
		                                          + "\"}");
		request.ContentLength = byteArray.Length;
		
		string responseContent = null;
		
		try {
			using (Stream dataStream = request.GetRequestStream ())
			{
				dataStream.Write (byteArray, 0, byteArray.Length);
			}
			
			using (HttpWebResponse response = request.GetResponse() as HttpWebResponse) {
				using (StreamReader reader = new StreamReader (response.GetResponseStream ())) {
					responseContent = reader.ReadToEnd();
				}
			}
		}
		catch (WebException) {
			
		}
	}

	void OnMouseExit ()
	{
		mouseDown = false;
		
	}
	
	public void setCostForReSpin()
	{
		
			// With no bought spin and no allowed spin the gold price is shown; either one instead
			// re-enables the button.
			if (!Parameters.currentParseObject.Get<bool>("boughtSpin")
				&&
				!WheelOfFortune.allowedToSpin) {
			
				Commodity.SetActive(true);
				ButtonText.text = CommodityValue + "    for new spin";
				
			} else if (Parameters.currentParseObject.Get<bool>("boughtSpin")||WheelOfFortune.allowedToSpin)
				{
					Rewards.text="You can spin one more time.";						
					setAllowedForSpin();
				} 
		}	
	
	
	public void setReward()
	{
			Rewards.text = "You can spin one more time.";
	}	
	/// <summary>
	/// Hides the price icon and labels the button SPIN; the static flag is shared with
	/// WheelOfFortune.
	/// </summary>
	public void setAllowedForSpin()
	{
		Commodity.SetActive(false);
		ButtonText.text = "SPIN";
		WheelOfFortune.allowedToSpin=true;
	}
}
