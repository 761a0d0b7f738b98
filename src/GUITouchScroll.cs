/*
 * Draws a scrollable friends leaderboard in an immediate-mode GUI window and scrolls it by touch
 * with inertia. InsertIntoList fills the static FriendLeaderboardList by cloning
 * FriendsScorePackage.SharedInstance for each friend. OnGUI sizes the window and list from screen
 * margins each frame, and DoWindow draws only the rows in view. Update turns a single touch into a
 * row choice or a drag, and after release eases the flick speed to zero. Start scales rows and
 * font to screen height, and OnDisable destroys the cloned entries but keeps the template.
 */
using UnityEngine;
using System.Collections;
using Parse;
using System.Collections.Generic;

[ExecuteInEditMode]
public class GUITouchScroll : MonoBehaviour
{   
    public Texture FriendStrip;
    private int selected = -1;
    private float scrollVelocity;
    private float timeTouchPhaseEnded;
    public static string WindowTitle = string.Empty;
    public static bool enabled = true;
    public static  List<FriendsScorePackage> FriendLeaderboardList;
    public GameSelectionScript gameSelection;
    public float inertiaDuration = 0.75f;
    public Vector2 scrollPosition;
    public GUISkin optionsSkin;
    public  GUIStyle rowSelectedStyle;
    public GUIStyle windowStyle;
    public GUIStyle PlayerNameStyle;
    public GUIStyle invitationButtonStyle;
    public GUIStyle searchBoxStyle;
    public GUIStyle closeButtonStyle;
    public GUIStyle SearchButtonStyle;
    public GUIStyle RefreshButtonStyle;
    public Texture OnilneIcon;
    public Texture OfflineIcon;
    public int numRows;
    private Rect windowRect;
    private Vector2 listSize;
    private float scaleY;
    private string searchBox = string.Empty;
    [SerializeField]
    public static Vector2 rowSize = new Vector2(45, 45);
    private OnlinePlayerEntity[] onlinePlayers;
    private int rowCounts;
    private ArrayList privateBlackList;
    public readonly Vector2 windowMargin = new Vector2(0.1611328f, 0.2611328f);
    public readonly Vector2 listMargin = new Vector2(0.2f, 0.23f);

	/// <summary>
	/// Must run before InsertIntoList, which adds to this list. Calling it again only drops earlier
	/// entries from the list; their objects stay alive.
	/// </summary>
	public static void initFriendPackageList()
	{
		FriendLeaderboardList = new List<FriendsScorePackage>();
	}

	public static void InsertIntoList(string score,string id,string name)
	{
		// Each entry is a copy of the shared template, so SharedInstance must exist when this
		// runs.
		GameObject personObject = Instantiate(FriendsScorePackage.SharedInstance.gameObject);
		FriendsScorePackage personScore = personObject.GetComponent<FriendsScorePackage>();
			personScore.ID = id;
			personScore.Name = name;
			personScore.Score = score;
			// The picture loads in the background; until it arrives the row is drawn with a null
			// texture.
			personScore.LoadPicture();
			FriendLeaderboardList.Add(personScore);
	}

	public static void PrintAllFriendsList()
	{
		foreach(FriendsScorePackage person in FriendLeaderboardList)
		{
			Debug.Log ("{ "+ person.Name + " : " + person.Score + " }");
		}
	}

    void OnDisable()
    {
	   // Finds active objects with this tag and destroys all but the template, so InsertIntoList
	   // can clone it again later.
	   GameObject[] scoreBlocks = GameObject.FindGameObjectsWithTag("FriensScoreBlock");
		List<FriendsScorePackage> scoreList = new List<FriendsScorePackage>();
		foreach(GameObject block in scoreBlocks)
		{
			scoreList.Add(block.GetComponent<FriendsScorePackage>());
		}
		foreach(FriendsScorePackage friendScore in scoreList)
		{
			if(FriendsScorePackage.SharedInstance != friendScore)
			{
				Destroy(friendScore.gameObject);
			}
		}
    }

    void Start()
    {
        float cameraHeight = Camera.main.orthographicSize*2;
        float cameraWidth = (cameraHeight/Screen.height)*Screen.width;
        // Layout is authored for a 768-pixel-high screen; at 1536 pixels scaleY is 2 and a 45-unit
        // row becomes 90. rowSize is static, so it is scaled from the 45 units, not from what an
        // earlier Start left in it.
        scaleY = (Screen.height/ 768f);
        rowSize.x = 45*scaleY;
        rowSize.y = 45*scaleY;
        // At 1536 pixels high a 20-point font becomes 40, truncated to an int.
        PlayerNameStyle.fontSize = (int)(PlayerNameStyle.fontSize*scaleY);
    }

	void Update()
    {
        // Only exactly one touch drives the list. No touch, or several, goes to the inertia branch
        // and clears the selection.
        if(Input.touchCount == 1){
            Touch touch = Input.touches[0];
            bool touchInList = IsTouchInsideList(touch.position);
            // A touch that begins inside the list picks a row and stops any running inertia.
            if (touch.phase == TouchPhase.Began && touchInList){
                selected = TouchToRowIndex(touch.position);
                scrollVelocity = 0;
            }
            else if (touch.phase == TouchPhase.Canceled || !touchInList)
                selected = -1;
            else if (touch.phase == TouchPhase.Moved && touchInList) {
                selected = -1;
                // A finger moved 30 pixels up raises scrollPosition.y by 30, bringing lower rows
                // into view.
                scrollPosition.y += touch.deltaPosition.y; 
            }
            else if (touch.phase == TouchPhase.Ended){
                if (selected > -1 && touchInList){
                    Debug.Log("Player selected row " + selected);
                }
                else
                {
                    // A final move under 10 pixels keeps the old velocity. A 40-pixel move in 0.02
                    // s gives 2000 pixels per second, truncated to an int.
                    if(Mathf.Abs(touch.deltaPosition.y) >= 10)
                        scrollVelocity = (int)(touch.deltaPosition.y / touch.deltaTime);
                    timeTouchPhaseEnded = Time.time;
                }
            }

        }
        else{
            selected = -1;
            if (scrollVelocity != 0) {
                // t grows from 0 at release to 1 after inertiaDuration. With 0.75 s, half a
                // duration later the speed is half the flick.
                float t = (Time.time - timeTouchPhaseEnded) / inertiaDuration;
                // At either end of the scroll range a velocity heading out flips so the list
                // bounces back instead of running off.
                if((scrollPosition.y <= 0 && scrollVelocity < 0) || (scrollPosition.y >= (numRows*rowSize.y - listSize.y) && scrollVelocity > 0))
                    scrollVelocity = -scrollVelocity;
                float frameVelocity = Mathf.Lerp(scrollVelocity, 0, t);
                scrollPosition.y += frameVelocity * Time.deltaTime;
                // Lerp clamps t, so the speed has already reached 0 here; clearing it ends the
                // branch.
                if (t >= 1.0f){
                    scrollVelocity = 0;
                }
            }
        }
	}

    public void resetOnlinePlayers()
    {
        privateBlackList = null;
        onlinePlayers = null;
        rowCounts = 0;
    }

    /// <summary>
    /// Counts the blacklisted ids found among the json values keyed "0" to sizeOfJsonList-1. Each
    /// id counts once because of the break. Only the json side is upper-cased, so blacklist entries
    /// match only if they are already upper-case. privateBlackList must be set and every key must
    /// exist.
    /// </summary>
    private int getMatchedBlackListedPlayers(int sizeOfJsonList, Dictionary<string, object> json){

        int matchedCount = 0;

        foreach (string blackListedId in privateBlackList)
        {
            for (int blockIndex = 0; blockIndex < sizeOfJsonList; blockIndex++)
            {
                string tempUserId = json[blockIndex.ToString()] as string;
                tempUserId = tempUserId.ToUpper();
                if (tempUserId == blackListedId)
                {
                    matchedCount ++;
                    break;
                }
            }
        }

        return matchedCount;

    }

    void OnGUI()
    {
        GUI.skin = optionsSkin;
        // The margins are split evenly on both sides. At 1024 pixels wide, 0.1611328 leaves 82.5
        // on the left and a window 859 wide.
        windowRect = new Rect(
                              Screen.width * windowMargin.x *0.5f,
                              Screen.height * windowMargin.y * 0.5f,
                              Screen.width - Screen.width * windowMargin.x,
                              Screen.height - Screen.height * windowMargin.y
                              );
        // The list takes 80 percent of the window's width and 77 percent of its height.
        listSize = new Vector2(windowRect.width - windowRect.width * listMargin.x,
                           windowRect.height - listMargin.y * windowRect.height);
        GUI.Window(0, windowRect, DoWindow, WindowTitle, windowStyle);
        
    }

    void DoWindow(int windowID)
    {
		// Hiding this object also runs OnDisable, which destroys the cloned entries.
		bool clicked = GUI.Button(new Rect(windowRect.width - 40 * scaleY * 2, 22.5f *scaleY, 50*scaleY, 47.5f*scaleY),string.Empty,closeButtonStyle);
		if (clicked) {
			MenuSoundScript.SharedInstance.play_ButtonClick ();
			gameObject.SetActive(false);
		}

	
	    if(FriendLeaderboardList != null)
	    {
		// Ten percent in from the window's left and centred vertically, the same rectangle
		// IsTouchInsideList tests after adding the window's offset.
		Rect area = new Rect(windowRect.width *0.1f,( windowRect.height * .5f -  listSize.y*0.5f ),listSize.x, listSize.y);

		// Content height allows one 1.5-row step per friend plus one spare step at the end;
		// rowSize is already scaled in Start.
		Rect cListArea = new Rect(0,0,rowSize.x,(FriendLeaderboardList.Count * (rowSize.y *1.5f) + rowSize.y*1.5f));
		if(FriendLeaderboardList != null)
		{
		scrollPosition = GUI.BeginScrollView(area, scrollPosition, cListArea,false,false);
		Rect row = new Rect(listSize.x - rowSize.x*0.25f, rowSize.y,rowSize.x,rowSize.y);
		for(int i = 0 ; i <FriendLeaderboardList.Count ; i++)
		{
			// Only rows overlapping the visible span are drawn. With 90-unit rows, a scroll of 0
			// and an area 400 high, rows whose top lies below 400 are skipped.
			if(row.yMax >= scrollPosition.y && row.yMin <= scrollPosition.y + area.height)
			{
                GUI.DrawTexture(new Rect(0, row.y, listSize.x, rowSize.y), FriendStrip, ScaleMode.ScaleToFit, true, (listSize.x/rowSize.y));

                // A 32-unit icon, scaled like the rows and centred on the row's height.
                GUI.DrawTexture(new Rect(0.1f,(row.y+rowSize.y*0.5f)-((32*scaleY)*0.5f),32*scaleY,32*scaleY),FriendLeaderboardList[i].ProfilePic, ScaleMode.ScaleToFit, true, 1.0f);
                GUI.Label(new Rect(45*scaleY,(row.y+row.height*0.5f)-(PlayerNameStyle.fontSize*.5f),PlayerNameStyle.fontSize*scaleY , PlayerNameStyle.fontSize),FriendLeaderboardList[i].Name,PlayerNameStyle);
               // The score text is converted to an int and shown with a dollar sign, formatted by
               // Parameters.WesternNumber.
               GUI.Label(new Rect(listSize.x - listSize.x*0.25f,(row.y+row.height*0.5f)-(PlayerNameStyle.fontSize*.5f),PlayerNameStyle.fontSize*scaleY , PlayerNameStyle.fontSize),"$" + Parameters.WesternNumber(System.Convert.ToInt32(FriendLeaderboardList[i].Score)),PlayerNameStyle);
			}
		
			row.y+=rowSize.y*1.5f;
		}
		GUI.EndScrollView();
		}
	    }
    }

	int TouchToRowIndex(Vector2 touchPos)
	{
		float localPosY;

		// Converts the screen y, which starts at the bottom, to a top-origin y, then adds the
		// scroll and removes the window top, the list's top offset and the first row. With a
		// 90-unit row the step is 135, so a local y of 300 gives row 2. A touch above the first
		// row truncates toward zero and gives row 0.
		localPosY = Screen.height - touchPos.y;
		localPosY += scrollPosition.y;
		localPosY -= windowRect.y;
		localPosY -= windowRect.height*0.5f - listSize.y*0.5f + rowSize.y;
		
		// Rows are drawn 1.5 row heights apart, the first one row height below the list's top.
		int row = (int)(localPosY / (rowSize.y*1.5f));
		row = Mathf.Min(row, numRows);
		return row;
	}
	
	/// <summary>
	/// Uses top-origin GUI coordinates to match the rectangle DoWindow draws the list in.
	/// </summary>
	private bool IsTouchInsideList(Vector2 touchPos)
	{
		Vector2 localTouchPos = new Vector2(touchPos.x, Screen.height - touchPos.y);
        Rect listRect = new Rect(windowRect.width*0.1f + windowRect.x,windowRect.height*0.5f - listSize.y*0.5f + windowRect.y,listSize.x, listSize.y);
        return listRect.Contains(localTouchPos);
	}

	public void parseJsonData(string jsonData){
		
	}

}
