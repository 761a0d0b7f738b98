/*
 * Draws a scrollable immediate-mode GUI window that lists chip packages and lets the player buy
 * one with gold or silver. OnEnable takes the package list from Login, Start scales the static row
 * size to the screen, OnGUI lays out the window and list rectangles, and DoWindow draws the rows
 * and the buy and close buttons. Update checks single-finger touches against the rectangles OnGUI
 * last computed, to drag the list, pick a row or fling it with decaying inertia. PurchaseItem
 * moves currency into the chip vault on the current Parse object, saves locally and then calls the
 * cloud script.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using System.Linq;
using MiniJSON;
using Parse;
using DoozyUI;
//******************************************************************************
// OnlinePlayerEntity
//******************************************************************************
class OnlinePlayerEntity
{
	/// <summary>
	/// Stays -1 unless a flag is passed through the two-argument constructor.
	/// </summary>
	public int online = -1;
	public string username = string.Empty;

	public OnlinePlayerEntity() {}
	public OnlinePlayerEntity(string uname, int onlineFlag)
	{
		online = onlineFlag;
		username = uname;
    }
}


/// <summary>
/// With ExecuteInEditMode, Start, Update and OnGUI also run in the editor, so the window draws
/// there as well.
/// </summary>
[ExecuteInEditMode]
public  class BuyChipsScroll : MonoBehaviour
{
	//--------------------------------------------------------------------------
	// Public members
	//--------------------------------------------------------------------------
public Texture FriendStrip;
public Texture ChipTexture;
public Texture dealButton;
public Texture OfferLabel;	
public GUIStyle OfferText;
/// <summary>
/// Rows are drawn from this list in order. OnEnable replaces it with Login's list by reference, so
/// later InsertIntoList calls add to that shared list.
/// </summary>
public List<Parameters.ChipPurchasePackages> ChipPackages; 
		
	/// <summary>
	/// Seconds over which a fling's release velocity lerps down to zero in Update.
	/// </summary>
	public float inertiaDuration = 0.75f;
	public GUISkin optionsSkin;
    public GUIStyle rowSelectedStyle;
    public GUIStyle windowStyle;
    public GUIStyle PlayerNameStyle;
    public GUIStyle invitationButtonStyle;
    public GUIStyle searchBoxStyle;
    public GUIStyle closeButtonStyle;
    public GUIStyle SearchButtonStyle;
    public GUIStyle RefreshButtonStyle;
    public PurchaseNotificationScript ChipBuyNotification;
	public static string WindowTitle = string.Empty;
	public static bool enabled = true;
	public static Vector2 rowSize = new Vector2(45, 45);
	/// <summary>
	/// Total fraction of the screen trimmed from the window, with half of it on each side in OnGUI.
	/// For example, on a 1024-wide screen the window starts at 82.5 and is 859 wide.
	/// </summary>
	public readonly Vector2 windowMargin = new Vector2(0.1611328f,0.1611328f);
	/// <summary>
	/// Fraction of the window cut from the list: 20% of its width and 40% of its height. An 859 by
	/// 644.25 window gets a list of about 687 by 387.
	/// </summary>
	public readonly Vector2 listMargin = new Vector2(0.2f,0.4f);
    public PopupOpener popupManager;
    public GameObject TheVaultPopup;
	#region original vars
	/// <summary>
	/// Row index under the current touch, or -1 when there is none. A move, a cancel, a touch
	/// outside the list or a second finger clears it.
	/// </summary>
	private int selected = -1;
	/// <summary>
	/// Pixels per second captured when a fling is released; zero means no inertia is running.
	/// </summary>
	private float scrollVelocity = 0;
	private float timeTouchPhaseEnded;
    public Vector2 scrollPosition = Vector2.zero;
    /// <summary>
    /// Row count that Update and TouchToRowIndex use for scroll limits, while DoWindow sizes its
    /// content from ChipPackages.Count.
    /// </summary>
    public  int numRows = 0;
	private string searchBox = string.Empty;
	private Rect windowRect;
	private Vector2 listSize;
	private float scaleY;

public Texture OnilneIcon;
public Texture OfflineIcon;
private  OnlinePlayerEntity[] onlinePlayers;
private  int rowCounts = 0;
private ArrayList privateBlackList;

	#endregion
	
	#region BuyChips
	/// <summary>
	/// Replaces ChipPackages with a new empty list, which is no longer the one shared from Login.
	/// </summary>
	public void initChipPackageList()
	{

		ChipPackages = new List<Parameters.ChipPurchasePackages>();
	}

	public void InsertIntoList(Parameters.ChipPurchasePackages obj)
	{
		ChipPackages.Add(obj);
	}

	public void PrintAllChipPackages()
	{


		foreach(Parameters.ChipPurchasePackages item in ChipPackages)
		{
			Debug.Log("***OFFER***");
			
			Debug.Log("NumberOfChips:"+item.NumberOfChips);
			Debug.Log("Commodity:"+item.Commodity);
			Debug.Log("CommodityNumbers:"+item.CommodityQuantity);
			Debug.Log("discounts:"+item.discounts);
			Debug.Log("isDiscount:"+item.isOnDiscount);
			
			
			
		}
		
		
	}


	#endregion
	
	/// <summary>
	/// Gathers the FriendsScorePackage of every object tagged FriensScoreBlock and destroys each of
	/// those objects except the one holding the shared instance.
	/// </summary>
	private void OnDisable()
	{
		
		GameObject[] friendScoreBlocks = GameObject.FindGameObjectsWithTag("FriensScoreBlock");
		
		List<FriendsScorePackage> theFriendsScores = new List<FriendsScorePackage>();
		foreach(GameObject item in friendScoreBlocks)
		{
			
			theFriendsScores.Add(item.GetComponent<FriendsScorePackage>());
		}
		
		
		foreach(FriendsScorePackage item in theFriendsScores)
		{
			
			if(FriendsScorePackage.SharedInstance != item)
			{
				
				Destroy(item.gameObject);
			}
			
			
		}
		
	}
	void OnEnable()
	{
		
		// Takes the reference rather than a copy, so packages added to Login's list appear on the
		// next draw.
		ChipPackages = Login.MasterChipPackageList;



	}




	// Use this for initialization
	void Start ()
	{

		float _height = Camera.main.orthographicSize * 2.0f; 
		
		float _width = (_height / Screen.height) * Screen.width; 
		
		// Scale against a 768-pixel reference height; a 1152-high screen gives 1.5.
		scaleY = Screen.height / 768.00f;
		
		// rowSize is static, so it is scaled from the 45-pixel reference, not from what an earlier
		// Start left in it; every instance on a 1536-high screen has 90-pixel rows.
		rowSize.x = 45 * scaleY;
		rowSize.y = 45 * scaleY;
		// The font size is 25 at the reference height and 37 at scale 1.5 after int truncation.
		PlayerNameStyle.fontSize = (int)(25 * scaleY);
	}
	
	/// <summary>
	/// After this runs, privateBlackList is null, so getMatchedBlackListedPlayers must not run
	/// until a list is set again, because its foreach needs a non-null list.
	/// </summary>
	public void resetOnlinePlayers()
	{
		privateBlackList = null;
		onlinePlayers = null;
		rowCounts = 0;
		
	}
	
		
		/// <summary>
		/// Counts how many blacklisted names appear among the json values keyed "0" through
		/// sizeOfJsonList-1. Each json value is upper-cased before the compare but blacklist
		/// entries are not, so entries match only when stored upper-case. A name counts once
		/// however often it occurs. Every key in range must exist and hold a string, or the lookup
		/// or ToUpper throws.
		/// </summary>
		int getMatchedBlackListedPlayers(int sizeOfJsonList, Dictionary<string, object> json)
	{
		int matchedCounts = 0;
		
		foreach(string blackListedUser in privateBlackList)
		{
			for(int i=0;i<sizeOfJsonList;i++)
			{
				
				//extract the populated 'allusers' json object as string
				string blockTempName = json[i.ToString()] as string; 
				
				blockTempName = blockTempName.ToUpper();
				if(blockTempName == blackListedUser)
				{
					matchedCounts++; //if the blackListedUser were found in allusers json, break the inner loop
					break;
				}
				
			}
			
			
		}
		
		return matchedCounts;
		
		
	}


	public void parseJsonData(string jsonData)
	{
	}
	
	/// <summary>
	/// Any touch count other than one only advances fling inertia. A single touch drives selection
	/// and dragging through the phase checks below, all tested against the rectangles from the last
	/// OnGUI.
	/// </summary>
	void Update ()
	{
		
		if(Input.touchCount != 1)
		{
			selected = -1;
			
			// For example, 0.375 s after release t is 0.5, so half the release velocity applies.
			// From 0.75 s on, t reaches 1 and the inertia stops.
			if(scrollVelocity != 0.0f)
			{
				// slow down over time
				float t = (Time.time - timeTouchPhaseEnded) / inertiaDuration;
				// At either end of the scroll range a velocity heading out flips sign, so a fling
				// bounces back instead of running past the content.
				if((scrollPosition.y <= 0 && scrollVelocity < 0) || (scrollPosition.y >= numRows * rowSize.y-listSize.y && scrollVelocity > 0))
					scrollVelocity = -scrollVelocity;
				
				// interpolate over time
				float velocity = Mathf.Lerp(scrollVelocity, 0, t);
				// apply to position
				scrollPosition.y += velocity * Time.deltaTime;
				// end interpolation when done
				if (t >= 1.0f)
					scrollVelocity = 0.0f;
				
				
			}
			
			
			
			return;
		}
		
		Touch touch = Input.touches[0];
		
		// Before the first OnGUI the rectangles are zero-sized, so no touch counts as inside.
		bool isTouchInsideList = IsTouchInsideList(touch.position);
		
		// handle touch events
		if(touch.phase == TouchPhase.Began && isTouchInsideList)
		{
			// Stops any running fling so the finger takes over at once.
			selected = TouchToRowIndex(touch.position);
			scrollVelocity = 0;
		}
		else if(touch.phase == TouchPhase.Canceled || !isTouchInsideList)
		{
			selected = -1;
		}
		else if(touch.phase == TouchPhase.Moved && isTouchInsideList)
		{
			selected = -1;
			// A drag moves the list by the finger's pixel delta for this frame.
			scrollPosition.y += touch.deltaPosition.y;
		}
		else if(touch.phase == TouchPhase.Ended)
		{
			// A tap, a Began followed by an Ended with no move, keeps selected set. Any move
			// clears it and turns the release into a possible fling.
			if(selected > -1 && isTouchInsideList)
			{
				Debug.Log("Player selected row " + selected);
			}
			else
			{
				// set velocity at time of release
				if(Mathf.Abs(touch.deltaPosition.y) >= 10)
					scrollVelocity = (int) (touch.deltaPosition.y / touch.deltaTime);
				
				// A release delta under 10 pixels leaves scrollVelocity as set at Began, normally
				// zero. Otherwise, for example, 30 pixels in 0.02 s gives 1500 pixels per second.
				timeTouchPhaseEnded = Time.time;
			}
		}
	}

	/// <summary>
	/// Rebuilds the window and list rectangles from the current screen size on every GUI event;
	/// Update and the touch helpers read these fields.
	/// </summary>
	void OnGUI()
	{
		GUI.skin = optionsSkin;

		
		windowRect = new Rect(Screen.width * windowMargin.x * 0.5f,
		                      Screen.height * windowMargin.y * 0.5f,
		                      Screen.width - Screen.width * windowMargin.x ,
		                      Screen.height - Screen.height * windowMargin.y);
		listSize = new Vector2(windowRect.width - windowRect.width * listMargin.x,
		                       windowRect.height - listMargin.y * windowRect.height);
            GUI.Window(0, windowRect, DoWindow, WindowTitle, windowStyle);
	}

	void DoWindow(int windowID)
	{
		// Recomputed on each call so labels and buttons follow the current screen height, while
		// rowSize changes only in Start.
		scaleY = Screen.height / 768.00f;
		 
		// The close button is centred, 129 scaled pixels wide starting 64 left of centre, and sits
		// 22 scaled pixels below the list's bottom edge.
		bool closePanelButton = GUI.Button(new Rect( windowRect.width*0.5f - 64*scaleY, windowRect.height*0.5f+ listSize.y*0.5f+ 5.5f*4*scaleY,129*scaleY ,43.5f * scaleY),string.Empty,closeButtonStyle);
		
		
		
		if (closePanelButton) 
		{
			MenuSoundScript.SharedInstance.play_ButtonClick();
			popupManager.closeAllPopup(null);
		}
		
		
		if(ChipPackages != null)
		{
			// draw rows
			Rect scrollRect = new Rect(windowRect.width *0.1f, windowRect.height*0.5f - listSize.y*0.5f , listSize.x, listSize.y);
			
			

			// Each package takes three row heights, plus one spare block of three at the end so
			// the last row can scroll fully into view. rowSize is already scaled in Start.
			Rect contentRect = new Rect(0, 0, rowSize.x, ChipPackages.Count * (rowSize.y*3 ) + rowSize.y*3);
			
			if(ChipPackages != null)
				
			{
				// Must pair with GUI.EndScrollView below. Everything drawn in between uses content
				// coordinates shifted by scrollPosition.
				scrollPosition = GUI.BeginScrollView(scrollRect, scrollPosition, contentRect,false,false);
				// The first row starts one row height below the content top, at 45 with unscaled
				// rows.
				Rect rowImgRect = new Rect(listSize.x - rowSize.x*0.25f, rowSize.y, rowSize.x, rowSize.y);
				
				
				
			for(int rowIndex = 0; rowIndex < ChipPackages.Count; rowIndex++)
				{
					
					// Only rows overlapping the visible band are drawn, so buy buttons exist only
					// for visible rows.
					if(rowImgRect.yMax >=  scrollPosition.y && rowImgRect.yMin <= scrollPosition.y + scrollRect.height)
					{
						
						GUI.DrawTexture(new Rect(0, rowImgRect.y,listSize.x, rowSize.y),FriendStrip,ScaleMode.StretchToFill, true, listSize.x/rowSize.y);


						
						// Drawn at the texture's own size times scaleY, which keeps its aspect
						// ratio.
						GUI.DrawTexture(new Rect(0, rowImgRect.y, ChipTexture.width*scaleY,ChipTexture.height*scaleY),ChipTexture,ScaleMode.StretchToFill, true, (float)ChipTexture.width/ChipTexture.height);

						
							// The text is built from getValue, CommodityQuantity and
							// getCommodityName(true) of the package.
							GUI.Label(new Rect(ChipTexture.width*scaleY,rowImgRect.y + rowSize.y*0.5f - PlayerNameStyle.fontSize*scaleY*0.5f,PlayerNameStyle.fontSize*scaleY,PlayerNameStyle.fontSize),"Buy "+ChipPackages[rowIndex].getValue()+" chips for "+ChipPackages[rowIndex].CommodityQuantity+" "+ChipPackages[rowIndex].getCommodityName(true)+".",PlayerNameStyle);
						
						
						float TextureScale = 0.65f;
						
						Rect playButtonRect = new Rect(listSize.x - dealButton.width*TextureScale*scaleY*1.5f, rowImgRect.y + rowImgRect.height*0.5f - dealButton.height*0.25f*scaleY, dealButton.width*TextureScale, dealButton.height*TextureScale);
						
						bool buy = GUI.Button(playButtonRect,string.Empty, SearchButtonStyle);
						
						if (buy)
						{
							// PurchaseItem runs first. Then this window and the vault popup are
							// both hidden, whatever the purchase's outcome.
							PurchaseItem(ChipPackages[rowIndex]);
							gameObject.SetActive (false);
							TheVaultPopup.SetActive(false);
						}
						
						
						
						
						// A discounts value of 0.25 shows as Off and 25% on the offer badge.
						if(ChipPackages[rowIndex].isOnDiscount)
						{
							
							Rect discountLabel = new Rect(playButtonRect.x - OfferLabel.width*scaleY*1.5f*1.5f , rowImgRect.y  - OfferLabel.height*0.04f*6.35f, OfferLabel.width*scaleY*1.5f, OfferLabel.height*scaleY);

							Rect offerText = new Rect(playButtonRect.x - OfferLabel.width*scaleY*1.5f , rowImgRect.y  - dealButton.height*0.04f, OfferLabel.width*scaleY, OfferLabel.height*scaleY);

							// The badge is enlarged after placement, so it grows right and down
							// from its computed corner.
							discountLabel.width *= 1.5f; discountLabel.height *= 1.5f;
							
							GUI.DrawTexture(discountLabel, OfferLabel,ScaleMode.StretchToFill, true,1.5f*discountLabel.width/discountLabel.height);							
							GUI.Label(offerText,"Off\n"+(ChipPackages[rowIndex].discounts*100)+"%", OfferText);
						
						}
						
						
					}
					
					
					
					
					// Row pitch is three row heights, so 45-pixel rows sit at 45, 180 and 315.
					rowImgRect.y += rowSize.y*3;
					
				}
			
				

					
					GUI.EndScrollView();
			}
		}
	}
	/// <summary>
	/// With enough balance it debits the commodity, credits globalVault, flags the vault for
	/// refresh, saves locally and then calls the cloud script with the package ID. Otherwise it
	/// only shows a message and hides the window. For example, Gold 50 with a cost of 20 and 1000
	/// chips on a 5000 vault leaves Gold 30 and a vault of 6000.
	/// </summary>
	public void PurchaseItem(Parameters.ChipPurchasePackages chipPackage)
	{
		// Any commodity other than gold counts as Silver, and this name is also the balance key on
		// the current Parse object.
		string commodityName = chipPackage.Commodity == Parameters.ChipPurchasePackages.COMMODITY_GOLD ? "Gold" : "Silver";

				if(Parameters.currentParseObject.Get<int>(commodityName)>= chipPackage.CommodityQuantity)
				{
					ChipBuyNotification.gameObject.SetActive(true);
					ChipBuyNotification.Notification.text = "You purchased "+chipPackage.getValue()+" chips for "+chipPackage.CommodityQuantity+" "+commodityName;
					ChipBuyNotification.AnimateNotification();
					
					
					// The balance is read again here, and the write-back below stores the new
					// totals in place of the old values.
					int commodityBalance = Parameters.currentParseObject.Get<int>(commodityName);				
					int vault = Parameters.currentParseObject.Get<int>("globalVault");
					
					
					
					commodityBalance -= chipPackage.CommodityQuantity;
					
					vault += chipPackage.NumberOfChips;
					
					Parameters.currentParseObject[commodityName] = commodityBalance;
					Parameters.currentParseObject["globalVault"] = vault;
					
					GameSelectionScript.needToUpdateVault = true;
					
					// Saved locally before the cloud call, so the local state already includes the
					// purchase.
					Parameters.saveProgressLocal();
							
					ParseCloudScript.SharedInstance.purchaseChipPackage(chipPackage.ID);
				
				}else{
					
					ChipBuyNotification.gameObject.SetActive(true);
					ChipBuyNotification.Notification.text = "You dont have enough gold to purchase the chip package.";
					ChipBuyNotification.AnimateNotification();
					// This branch hides both objects itself, and DoWindow hides them again after
					// it returns.
					gameObject.SetActive (false);
				TheVaultPopup.SetActive(false);
				}

	}
	
	/// <summary>
	/// Maps a screen touch to a package index. It undoes the GUI y flip, adds the scroll offset,
	/// then removes the window top, the list's top inside the window and the first row's offset.
	/// With rowSize.y at 45 and 200 pixels left, (int)(200/135) gives row 1.
	/// </summary>
	int TouchToRowIndex(Vector2 touchPos)
	{
		// calculate position in content space
		float pos = Screen.height - touchPos.y;
		pos += scrollPosition.y;
		pos -= windowRect.y;
		pos -= windowRect.height*0.5f - listSize.y*0.5f + rowSize.y;
		// calculate an index by dividing with the drawn row pitch of three row heights
		int index = (int) (pos / (rowSize.y*3));
		// clamp to [0 rows]
		index = Mathf.Min(index, numRows );
		return index;
	}
	
	bool IsTouchInsideList(Vector2 touchPos)
	{
		// invert  y axis to match gui space
		Vector2 p = new Vector2(touchPos.x, Screen.height - touchPos.y);
		// The scroll view's rectangle as OnGUI places it in the window.
		return new Rect(windowRect.width *0.1f + windowRect.x,
		                windowRect.height*0.5f - listSize.y*0.5f + windowRect.y,
		                listSize.x,
		                listSize.y).Contains(p);
	}
}
