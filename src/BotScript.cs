/*
 * Drives one computer-controlled seat at the domino table: it picks and shows a profile, holds the
 * seat's tray, vault, risk and bet values, and plays turns when playnowscript asks. Start must run
 * before the other methods, since it builds betMetaData, the chip-slot dictionary, dominoList and
 * the 13 tray icons, and it starts a one-second loop that redraws those values. On its turn,
 * playTurn either sends a shadow bet to the other seats, which call back into setShadowBetAmount
 * on both sides, or plays a domino. To play one, table dominoes spawn objects tagged
 * SolutionDomino and the bot picks one of them at random. Shared state lives in static Parameters
 * fields such as pickedUpDomino, dominoOccupationMap and initialRiskAmount, so the order of the
 * set, place and clear calls on them matters.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;

using System.Linq;

/// <summary>
/// A MonoBehaviour, so Unity calls Start and OnMouseUpAsButton. Start reads many public fields
/// without assigning them, so those must already be filled in from outside the class.
/// </summary>
public class BotScript : MonoBehaviour {

    /// <summary>
    /// Start sets sign to 1 or -1 with even odds.
    /// </summary>
    public int sign;
    /// <summary>
    /// Start sets division to 4, 5 or 6, because Random.Range with int bounds excludes the upper
    /// bound.
    /// </summary>
    public int division;

    /// <summary>
    /// Built in Start as a sprite that covers the whole loaded avatar texture, with its pivot at
    /// the centre.
    /// </summary>
    public Sprite ProfilePicture;

    /// <summary>
    /// Start puts the loaded avatar into this renderer's material as its main texture.
    /// </summary>
    public MeshRenderer ProfilePicRenerer;

    public SpriteRenderer BackCircle;

    public SpriteRenderer VaultStrip;

    public ParticleSystem FireWorks;

	/// <summary>
	/// AlignPlayer tweens this object to this target's x and y.
	/// </summary>
	public Transform AlignTarget;

    //This will maintain a list of dominos that the user has stored in their tray.
    public ArrayList dominoList;

    public RiskButtonScript riskButtonScript;

    public playnowscript gamescript;

    //This numeric counter will hold the position of player in the circle.
    public int PlayerIndex;

    //This will hold the ui text object which contains the name of the player.
    public TextMesh playername;

    //This will hold the glow object
    public GameObject glow;

    //This will hold the countdown timer for each player.
    public TextMesh PlayerTurnTimer;

    //Player dominoTray Icons to be altered while player picks up domino
    public SpriteRenderer[] StoneIcon;

    /// <summary>
    /// updateDominoIcon swaps these two sprites onto StoneIcon entries to show how many tray slots
    /// are filled.
    /// </summary>
    public Sprite Dim;
    public Sprite Bright;

    //Reference to each player's Quarry
    public QuarryScript quarry1Script;
    public QuarryScript quarry2Script;

    //To check if the player needs to stay in the current user index or to make way for the next player.
    public bool turnPlayed;

    //This variable will hold the points for every player
    public int playerPoints;
    public TextMesh playerPointText;

    //this variable will hold the total money kept in the player account
    public int vaultAmount;
    public TextMesh VaultText;

    private SpriteRenderer spriteRenderer;
    //this variable will hold the risk amount set by the player for the game.
    public int PlayerRiskAmount;
    public TextMesh PlayerRiskAmountText;

    //This variable will be used to for turn management.
    public bool riskConfirmed;
    /// <summary>
    /// BetAmont adds up every shadow bet this seat joins, whether it sent or accepted it. Start
    /// resets it to 0.
    /// </summary>
    public int BetAmont;

    //This variable will maintain the count of bet. and display the after every set amounts are taken from players.
    public TextMesh BetAmountText;

    //This has to do with the turn management. This variable will check for the bet state.
    public bool betIsSetForTurn;


    /// <summary>
    /// Start hides both flash texts.
    /// </summary>
    public TextMesh RiskAmountFlash;
    public TextMesh BetAmountFlash;

    /// <summary>
    /// Each entry pairs a one-based seat index with an amount. recieveBetChallenge and the
    /// two-argument setShadowBetAmount add entries, and eraseShadowBetMetaDataForIndex sets amounts
    /// to zero without removing entries.
    /// </summary>
    public List<ShadowBetMetaData> betMetaData;

    //Maintains a boolean state for each of the chip transform.
    public Transform[] chipStakeTransform;

    /// <summary>
    /// Maps each of the first three chipStakeTransform slots to whether a staked chip already sits
    /// there. Start creates it.
    /// </summary>
    Dictionary<Transform, bool> ChipStakeTransformDict;
    //holds the tooltip that will be displayed when player needs to be asked to play.
    public GameObject PlayerToolTip;

	/// <summary>
	/// Static, so one value applies to every bot. When it is true, Start loads the theme's
	/// celebrity textures even on Android and iPhone.
	/// </summary>
	public static bool starAvatar = false;

    /// <summary>
    /// Shows the glow together with the particles. setForNormal is what hides the glow again.
    /// </summary>
    public void playFireWorks()
    {
        glow.SetActive(true);
        FireWorks.Play();
    }


	void OnMouseUpAsButton()
	{
		// Profile popups exist only for seats 2 to 4. Any other PlayerIndex makes the click do
		// nothing.
		switch (PlayerIndex)
		{
		case 2:
			gamescript.OpenPopup_safely (Parameters.PROFILEPOPUP_PLAYER2);
			break;
		case 3:
			gamescript.OpenPopup_safely (Parameters.PROFILEPOPUP_PLAYER3);
			break;
		case 4:
			gamescript.OpenPopup_safely (Parameters.PROFILEPOPUP_PLAYER4);
			break;
		}
	}

	public void AlignPlayer()
	{
		// iTween takes its options as a Hashtable. No z is given, so only x and y move, over one
		// second.
		Hashtable ht = new Hashtable ();
		ht.Add ("x", AlignTarget.position.x);
		ht.Add ("y", AlignTarget.position.y);
		ht.Add ("time", 1.0f); 
		// iTween finds the callback by its string name on this gameObject, so renaming
		// onAlignComplete stops it from running with no compile error.
		ht.Add ("oncomplete", "onAlignComplete");
		ht.Add ("oncompletetarget", this.gameObject);
		iTween.MoveTo (this.gameObject, ht);
	}

    public void eraseShadowBetMetaDataForIndex(int index)
    {
        // The argument is zero-based while stored PlayerIndex values are one-based, so passing 0
        // clears the entries for seat 1.
        index++;
        for (int i = 0; i < betMetaData.Count; i++)
        {
            if (betMetaData[i].PlayerIndex == index)
            {
                // Amounts are set to zero rather than removed, so the list keeps its length and
                // order.
                betMetaData[i].BetAmount = 0;
            }
        }

    }

    /// <summary>
    /// Runs when the align tween ends. &amp;&amp; binds tighter than ||, so the test reads
    /// dominoList.Count &gt; 0 || (this seat played the last pasa &amp;&amp; the board is locked).
    /// </summary>
    private void onAlignComplete()
	{
		if (dominoList.Count > 0 || gamescript.lastPlayerIndexWhoPlayedPasa == this.PlayerIndex 
            && Parameters.isBoardLocked)
		{
			StartCoroutine (manuaverDominos ());
		}
	}

	/// <summary>
	/// Lays the tray's dominoes in a column below the seat, one every five seconds. Each domino
	/// spawns a points label sent to the seat that getSetSliderIndex returns, and at the end
	/// playnowscript is told the set-and-slide display is done.
	/// </summary>
	private IEnumerator manuaverDominos()
	{
		// Depending on player index and generic coordinates 
		float startingPosition = this.transform.position.y - this.transform.GetComponent<Renderer>().bounds.size.y * 1.5f;
		float VerticalGap = gamescript.solutionDominoPrefab.transform.GetComponent<Renderer>().bounds.size.x * 0.85f;

		for (int i = 0; i < dominoList.Count; i++)
		{
			DominoScript domino = (DominoScript)dominoList [i];
			domino.showRank ();
			// Shrink the pasa domino by 0.5f.
			domino.transform.localScale = new Vector3 (domino.transform.localScale.x * 0.5f
				, domino.transform.localScale.y * 0.5f, domino.transform.localScale.z);

			// Set the pasa domino to vertical position.
			domino.transform.rotation = DominoScript.LEFT_ROATION;
			// x is offset left of the seat by 0.3 of the solution prefab's height, the same for
			// every domino, so the column stays in one vertical line.
			domino.transform.position = new Vector3 (this.transform.position.x 
				- gamescript.solutionDominoPrefab.transform.GetComponent<Renderer>().bounds.size.y * 0.3f
				, startingPosition, domino.transform.position.z);

			// The column uses a fixed scale of 0.4 on x and y and keeps z.
			domino.transform.localScale = new Vector3 (0.4f, 0.4f, domino.transform.localScale.z);

			// The height is measured after the rotation and the rescale, so the gap follows the
			// domino's drawn size.
			startingPosition -= domino.transform.GetComponent<Renderer> ().bounds.size.y * 1.1f;

			domino.setVisible (0.3f);

			// Display the setnSlide Animation also.
			GameObject setSlidePtsObj = Instantiate (gamescript.setAndSlideSeedObject);
			TextMesh textComponent = setSlidePtsObj.GetComponent<TextMesh> ();
			SetSlidePointScript pointScript = setSlidePtsObj.GetComponent<SetSlidePointScript> ();
			pointScript.TargetPlayerIndex = gamescript.getSetSliderIndex ();
			// Halves whose scoreValue adds up to more than 7 give 10 points, otherwise 5. For
			// example, 4 and 5 add to 9 and give 10, while 3 and 4 add to 7 and give 5.
			pointScript.PointAmount = domino.UpperHalf.scoreValue + domino.LowerHalf.scoreValue > 7 ? 10 : 5;
			textComponent.text = pointScript.PointAmount.ToString ();
			pointScript.invokeSendToTargetPlayer (0.1f);

			// The label sits just right of the domino: half the domino's width plus 0.65 of the
			// label's own width.
			setSlidePtsObj.transform.position = new Vector3 (domino.transform.position.x 
				+ domino.transform.GetComponent<Renderer> ().bounds.size.x * 0.5f 
				+ setSlidePtsObj.transform.GetComponent<Renderer> ().bounds.size.x * 0.65f, 
				domino.transform.position.y, domino.transform.position.z);

			// Each pass ends with this wait, so with three dominoes 15 seconds pass before
			// CheckSetSlideComplete runs.
			yield return new WaitForSeconds (5.0f);
		}
		gamescript.CheckSetSlideComplete ();
	}

	/// <summary>
	/// Opens this seat's initial risk. It announces the amount, raises the shared initialRiskAmount
	/// when the new value is higher, moves the value from vault to risk, and hands the turn on
	/// after one second.
	/// </summary>
	public void setRiskPoints(int value)
	{
        gamescript.popup_animation.OpenPopup(this.playername.text + " sets initial bet of $" + value +
            ".You may decline, match or raise the money amount.", true, 5.0f);
        // Keeps the larger value, and takeInitialRisk compares each vault against this shared
        // maximum. For example, 100 then 150 leaves 150, and 150 then 100 also leaves 150.
        Parameters.initialRiskAmount = Parameters.initialRiskAmount > value ? Parameters.initialRiskAmount : value;
		PlayerRiskAmount = value;
		PlayerRiskAmountText.text = "$" + Parameters.WesternNumber (PlayerRiskAmount);
		riskConfirmed = true;
		// The vault is reduced before stakeChips picks a sprite. If the state is INITIAL_RISKING,
		// a vault of 1000 with a risk of 500 leaves 500, which equals the risk and selects chip
		// sprite 7.
		vaultAmount -= value;
		VaultText.text = "$" + Parameters.WesternNumber (vaultAmount);

		gamescript.invokeNextTurn (1.0f);

		gamescript.theRiskAmountText.gameObject.SetActive (false);
        stakeChips(value, false);

    }

    /// <summary>
    /// Shows the tooltip at full alpha and fades it to zero over four seconds with easeInQuint,
    /// keeping the rest of its colour.
    /// </summary>
    public void FlashPlayerToolTip()
    {
        PlayerToolTip.SetActive(true);

        // Stopping any running tween first lets a repeated call restart the fade from full alpha
        // instead of two tweens fighting over the same object.
        iTween.Stop(PlayerToolTip.gameObject);
        Color fromColor = PlayerToolTip.GetComponent<SpriteRenderer>().color;
        Color toColor = fromColor;
        toColor.a = 0.0f;
        fromColor.a = 1.0f;
        PlayerToolTip.GetComponent<SpriteRenderer>().color = fromColor;
        Hashtable ht = new Hashtable();
        ht.Add("from", fromColor);
        ht.Add("to", toColor);
        ht.Add("time", 4.0f);
        ht.Add("easetype", iTween.EaseType.easeInQuint);
        // ValueTo only computes the colours. playerTipTweenOnUpdate applies each one and
        // playerTipTweenComplete hides the object, and both are found by their string names.
        ht.Add("onupdate", "playerTipTweenOnUpdate");
        ht.Add("onupdatetarget", this.gameObject);
        ht.Add("oncomplete", "playerTipTweenComplete");
        ht.Add("oncompletetarget", this.gameObject);

        iTween.ValueTo(PlayerToolTip.gameObject, ht);
    }

    private void playerTipTweenComplete()
    {
        PlayerToolTip.SetActive(false);
    }

    private void playerTipTweenOnUpdate(Color newColorValue)
    {
        PlayerToolTip.GetComponent<SpriteRenderer>().color = newColorValue;
    }

    /// <summary>
    /// Frees every chip slot, so the next three stakes land in slots 0, 1 and 2 again. It loops
    /// over the dictionary's count, three after Start, and indexes chipStakeTransform, so that
    /// array needs at least as many entries.
    /// </summary>
    public void clearChipStakeDictionary()
    {
        for (int i = 0; i < ChipStakeTransformDict.Count; i++)
        {
            ChipStakeTransformDict[chipStakeTransform[i]] = false;
        }
    }

    /// <summary>
    /// Returns the first free chip slot and marks it taken. When all three are taken, targetIndex
    /// stays 0, so slot 0 is returned again and stays marked.
    /// </summary>
    private Transform getTheTargetTransformForChipStake()
    {
        //This value will hold the index 
        int targetIndex = 0;
        for (int i = 0; i < ChipStakeTransformDict.Count; i++)
        {
            if (ChipStakeTransformDict[chipStakeTransform[i]] == false)
            {
                targetIndex = i;
                break;
            }
        }

        // An error from the dictionary lookup is logged here and not thrown.
        try
        {
            ChipStakeTransformDict[chipStakeTransform[targetIndex]] = true;
        }
        catch (System.Exception ex)
        {
            Debug.LogException(ex);
        }

        return chipStakeTransform[targetIndex];
    }

    /// <summary>
    /// Copies the shared ChipStakeScript template at this seat's position, sets the chip's value
    /// and sprite, and tweens it to the next chip slot in 0.75 seconds.
    /// </summary>
    private void stakeChips(int betVal, bool needCallback = false)
    {
        Sounds.sharedInstance.play_NumberSound(betVal, true);
        Sounds.sharedInstance.play_chipSounds();

        Vector3 newPos = this.transform.position;
        // The spawned chip always gets a z of -8, whatever the seat's own depth.
        newPos.z = -8.0f;

        //So here we draw the value that v needs to download as the background sprite on chipdenomoninator scipts
        //As well as the chip value itself when instantiating the object.
        GameObject newChip = Instantiate(ChipStakeScript.sharedInstance.gameObject, newPos, this.transform.rotation) as GameObject;
        ChipStakeScript chipScript = newChip.GetComponent<ChipStakeScript>();
        // The sprite is chosen before a slot is taken. Taking the slot marks the dictionary, so
        // each call uses up one of the three slots.
        chipScript.init(betVal, getChipStakeSprite(betVal));

        Transform targetTransform = getTheTargetTransformForChipStake();

        Hashtable ht = new Hashtable();
        ht.Add("x", targetTransform.position.x);
        ht.Add("y", targetTransform.position.y);
        ht.Add("z", targetTransform.position.z);
        ht.Add("time", 0.75f);
        if (needCallback)
        {
            ht.Add("oncomplete", "stakeChipsComplete");
        }
        iTween.MoveTo(newChip, ht);
    }

    public void stakeChipsComplete()
    { }

    /// <summary>
    /// Picks sprite 7 for an all-in stake and otherwise a random one of sprites 0 to 6, since
    /// Random.Range with int bounds never returns 7.
    /// </summary>
    private Sprite getChipStakeSprite(int betValue)
    {
        Sprite tempStakeSprite = null;
        if (Parameters.currentGameState == Parameters.INITIAL_RISKING)
        {
            // During initial risking the test compares the risk with the vault rather than with
            // betValue.
            if (this.PlayerRiskAmount == this.vaultAmount)
            {
                tempStakeSprite = gamescript.playerBetChipSprites[7];
            }
        }
        else if (Parameters.currentGameState == Parameters.GAMEPLAY)
        {
            // During gameplay, a stake equal to this seat's risk amount gets sprite 7, for example
            // a 200 bet with a 200 risk.
            if (betValue == this.PlayerRiskAmount)
            {
                tempStakeSprite = gamescript.playerBetChipSprites[7];
            }
        }

        if (tempStakeSprite == null)
        {
            tempStakeSprite = gamescript.playerBetChipSprites[Random.Range(0, 7)];
        }
        return tempStakeSprite;
    }

    /// <summary>
    /// Called on the seat that sent a shadow bet. The bet is paid from this vault, added to
    /// BetAmont and logged in betMetaData against the accepting seat, paramPlayerIndex.
    /// </summary>
    public void setShadowBetAmount(int value, int paramPlayerIndex)
    {
        Sounds.sharedInstance.play_chipSounds();

        // Bets add up across calls: two accepted challenges of 234 raise BetAmont by 468 and lower
        // the vault by the same amount.
        BetAmont += value;
        BetAmountText.text = "$" + Parameters.WesternNumber(BetAmont);
        vaultAmount -= value;
        VaultText.text = "$" + Parameters.WesternNumber(vaultAmount);
        // Marks that a bet was made this turn. playTurn reads this flag to decide whether to send
        // another challenge, and setForNormal clears it.
        betIsSetForTurn = true;

        gamescript.theRiskAmountText.gameObject.SetActive(false);
        betMetaData.Add(new ShadowBetMetaData(paramPlayerIndex, value));

        stakeChips(value, false);
    }

    /// <summary>
    /// Called on the accepting seat. That seat already added its betMetaData entry in
    /// recieveBetChallenge, so this overload logs nothing.
    /// </summary>
    public void setShadowBetAmount(int value)
    {
        Sounds.sharedInstance.play_chipSounds();

        BetAmont += value;
        BetAmountText.text = "$" + Parameters.WesternNumber(BetAmont);
        vaultAmount -= value;
        VaultText.text = "$" + Parameters.WesternNumber(vaultAmount);
        betIsSetForTurn = true;

        gamescript.theRiskAmountText.gameObject.SetActive(false);

        stakeChips(value, false);
    }

    // Use this for initialization
    void Start () {
        // Start picks this seat's avatar and name, applies theme colours, sets the vault for the
        // round, lays out the tray icons and starts the refresh loop.
        sign = (Random.Range (0f, 1.0f) > 0.5f) ? 1 : -1;
        division = Random.Range (4, 7);
        
        int randomIndex = 0;

        Debug.Log("268");
        // In the first round each bot draws a celebrity index no other opponent has taken and adds
        // it to the shared static list.
        if (Parameters.getCurrentRoundNumber() <= 1)
        {
            
            if (playnowscript.opponentPlayerIndices == null)
            {
                Debug.Log("opponentPlayerIndices is null");
            }
            if (ThemeManager.SharedInstance == null)
            {
                Debug.Log("Thememanager Sharedinstance is null");
            }
        // Draws again until the index is new, so themeCelebs must hold more entries than
        // opponentPlayerIndices, or this loop never ends.
        do
        {
            if(ThemeManager.SharedInstance.themeCelebs == null)
                {
                Debug.Log("Theme celeb is null");
            }
            randomIndex = Random.Range(0, ThemeManager.SharedInstance.themeCelebs.Length);

        }while (playnowscript.opponentPlayerIndices.Contains(randomIndex));

        playnowscript.opponentPlayerIndices.Add (randomIndex);
        }
        
        Debug.Log("283");
        if (Parameters.getCurrentRoundNumber() <= 1)
        {
            // Saved under a per-seat key such as Player3, so later rounds reload the same avatar
            // and name.
            PlayerPrefs.SetInt("Player" + this.PlayerIndex, randomIndex);
        }
        else
        {
            //If Round number is more than 1 then we draw profile picture from player pics which have been saved in round 1.
            randomIndex = PlayerPrefs.GetInt("Player" + this.PlayerIndex);
        }

        Debug.Log("392");
        // Themes 1, 2 and 3 read celebrity textures from the default, holly and bolly folders
        // under Resources. Any other theme leaves the renderer's texture unchanged.
        if (ThemeManager.SharedInstance.currentTheme == 2)
        {
			// && binds tighter than ||, so celebrity art is used when starAvatar is set or the
			// platform is neither Android nor iPhone. Otherwise a generic image is loaded.
			if (starAvatar || Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer) 
			{
				if (ProfilePicRenerer == null)
				{
					Debug.Log ("ProfilePicRenerer is null");
				}
				ProfilePicRenerer.material.mainTexture = Resources.Load<Texture> ("holly/" + ThemeManager.SharedInstance.themeCelebs[randomIndex]);
				// The cast needs a Texture2D, and the sprite's rect spans the texture's full width
				// and height.
				ProfilePicture = Sprite.Create ((Texture2D)ProfilePicRenerer.material.mainTexture, new Rect (0, 0, ProfilePicRenerer.material.mainTexture.width, ProfilePicRenerer.material.mainTexture.height), new Vector2 (0.5f, 0.5f));
			} else 
			{
				if (ProfilePicRenerer == null)
				{
					Debug.Log ("ProfilePicRenerer is null");
				}
				// Generic images are numbered from 1, so index 0 loads nonstar/a1 and index 5
				// loads nonstar/a6.
				ProfilePicRenerer.material.mainTexture = Resources.Load<Texture> ("nonstar/a"+(randomIndex + 1));
				ProfilePicture = Sprite.Create ((Texture2D)ProfilePicRenerer.material.mainTexture, new Rect (0, 0, ProfilePicRenerer.material.mainTexture.width, ProfilePicRenerer.material.mainTexture.height), new Vector2 (0.5f, 0.5f));
			}
        }
        else if (ThemeManager.SharedInstance.currentTheme == 3)
        {
			if (starAvatar || Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer) 
			{
				ProfilePicRenerer.material.mainTexture = Resources.Load<Texture> ("bolly/" + ThemeManager.SharedInstance.themeCelebs[randomIndex]);
				ProfilePicture = Sprite.Create ((Texture2D)ProfilePicRenerer.material.mainTexture, new Rect (0, 0, ProfilePicRenerer.material.mainTexture.width, ProfilePicRenerer.material.mainTexture.height), new Vector2 (0.5f, 0.5f));
			} 
			else 
			{
				ProfilePicRenerer.material.mainTexture = Resources.Load<Texture> ("nonstar/a"+(randomIndex + 1));
				ProfilePicture = Sprite.Create ((Texture2D)ProfilePicRenerer.material.mainTexture, new Rect (0, 0, ProfilePicRenerer.material.mainTexture.width, ProfilePicRenerer.material.mainTexture.height), new Vector2 (0.5f, 0.5f));
			}
        }
        else if (ThemeManager.SharedInstance.currentTheme == 1)
        {
			if (starAvatar || Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer) 
			{
				ProfilePicRenerer.material.mainTexture = Resources.Load<Texture> ("default/" + ThemeManager.SharedInstance.themeCelebs[randomIndex]);
				ProfilePicture = Sprite.Create ((Texture2D)ProfilePicRenerer.material.mainTexture, new Rect (0, 0, ProfilePicRenerer.material.mainTexture.width, ProfilePicRenerer.material.mainTexture.height), new Vector2 (0.5f, 0.5f));
			} 
			else 
			{
				ProfilePicRenerer.material.mainTexture = Resources.Load<Texture> ("nonstar/a"+(randomIndex + 1));
				ProfilePicture = Sprite.Create ((Texture2D)ProfilePicRenerer.material.mainTexture, new Rect (0, 0, ProfilePicRenerer.material.mainTexture.width, ProfilePicRenerer.material.mainTexture.height), new Vector2 (0.5f, 0.5f));
			}
        }

        Debug.Log("434");
        // The name comes from themeCelebs even when a generic avatar is shown.
        playername.text = ThemeManager.SharedInstance.themeCelebs[randomIndex];


        // PlayerIndex is one-based, so seat 2 takes colour entry 1.
        BackCircle.color = ThemeManager.SharedInstance.playerTheme[PlayerIndex - 1];
        VaultStrip.color = ThemeManager.SharedInstance.playerTheme[PlayerIndex - 1];
        VaultText.color = ThemeManager.SharedInstance.playerVaultTheme[PlayerIndex - 1];

        // Recreated on each Start, so no shadow-bet entries from before carry over.
        betMetaData = new List<ShadowBetMetaData>();

        PlayerToolTip.SetActive(false);
        RiskAmountFlash.gameObject.SetActive(false);
        BetAmountFlash.gameObject.SetActive(false);

        // Exactly three chip slots are tracked. chipStakeTransform needs at least three distinct
        // entries, because Add throws on a duplicate key.
        ChipStakeTransformDict = new Dictionary<Transform, bool>();
        ChipStakeTransformDict.Add(chipStakeTransform[0], false);
        ChipStakeTransformDict.Add(chipStakeTransform[1], false);
        ChipStakeTransformDict.Add(chipStakeTransform[2], false);

        Debug.Log("448");
        BetAmont = 0;

        riskConfirmed = false;

        // In round one every bot starts with the pay-in. Later rounds take the vault each seat
        // carried over.
        if (Parameters.getCurrentRoundNumber() <= 1)
        {
            vaultAmount = Parameters.initialPayInAmount;
        }
        else if (Parameters.getCurrentRoundNumber() > 1)
        {
            // A PlayerIndex outside 2 to 4 keeps whatever vaultAmount already held.
            if (this.PlayerIndex == 2)
            {
                vaultAmount = Parameters.player2CarryOverVault; //2500 (3000*.90) - 5 - 5 - 30 - 10 (Examples)
            }
            else if (this.PlayerIndex == 3)
            {
                vaultAmount = Parameters.player3CarryOverVault; //2500 (3000*.90) - 5 - 5 - 30 - 10+ 10 (Example)
            }
            else if (this.PlayerIndex == 4)
            {
                vaultAmount = Parameters.player4CarryOverVault;
            }
        }

        Debug.Log("471");
        VaultText.text = "$" + Parameters.WesternNumber(vaultAmount);

        PlayerRiskAmount = 0;
        PlayerRiskAmountText.text = "$" + Parameters.WesternNumber(PlayerRiskAmount);
        playerPointText.text = "0";
        BetAmont = 0;
        BetAmountText.text = "$" + Parameters.WesternNumber(BetAmont);

        dominoList = new ArrayList();
        float dist;
        Vector3 pos = transform.position;
        // The icons sit on a circle around this seat's centre, with a radius of 0.65 times the
        // seat's renderer width.
        float radius = this.transform.GetComponent<Renderer>().bounds.size.x * 0.65f;
        //angle in degree
        float angle = 90.0f;
        // Angles start at 6 degrees and step by 180/13, about 13.85 degrees, so the 13 icons run
        // from 6 to about 172 degrees over the upper half-circle.
        float iconAngle = 6.0f;

        if (StoneIcon == null)
        {
            Debug.Log("stoneicon is null");
        }
        // Thirteen icons are placed, so StoneIcon needs at least 13 entries.
        for (int i = 0; i < 13; ++i)
        {
            StoneIcon [i].gameObject.transform.localScale = new Vector3 (Parameters.StoneIconScale, Parameters.StoneIconScale, StoneIcon [i].transform.localScale.z);

            float x, y, z;
            x = pos.x + (radius) * Mathf.Cos(Mathf.Deg2Rad * (iconAngle));
            y = pos.y + (radius) * Mathf.Sin(Mathf.Deg2Rad * (iconAngle));
            z = StoneIcon [i].gameObject.transform.position.z;

            angle = Mathf.Atan2(y,x);

            // Rotate is relative, so each icon turns a further iconAngle - 90 degrees to follow
            // the arc. The first icon, at 6 degrees, turns by -84.
            StoneIcon [i].gameObject.transform.Rotate (0.0f, 0.0f, iconAngle - 90.0f);
            StoneIcon [i].gameObject.transform.position = new Vector3 (x, y, z);

            iconAngle += (180.0f/13);
            StoneIcon[i].sprite = Dim;
        }

        Debug.Log("505");
        // updateDominoIcon schedules itself again each time, so this one call keeps the display
        // refreshing once a second.
        Invoke("updateDominoIcon", 1.0f);

        if (glow == null)
        {
            Debug.Log("glow is null");
        }
        glow.SetActive(false);

        if (PlayerTurnTimer == null)
        {
            Debug.Log("glow is null");
        }
        PlayerTurnTimer.gameObject.SetActive(false);

        turnPlayed = false;

        Debug.Log("516");
    }


    /// <summary>
    /// Records this seat as the last pasa player, and adds the board count only when it is a
    /// positive multiple of 5. For example, 15 is added while 12 and 0 are not.
    /// </summary>
    public void setScore()
    {
        gamescript.lastPlayerIndexWhoPlayedPasa = PlayerIndex;
        int score = gamescript.countScore();
        if(score % 5 == 0 && score > 0)
        {
            playerPoints += gamescript.countScore ();
            playerPointText.text = playerPoints.ToString();
        }
    }

    //So When the i/player receives challenge to buy into shadowbet they pay up the vault amount.
    public void recieveBetChallenge(int paramBetAmount, int fromPlayerIndex)
    {
        // Accepts only if the vault would stay above zero: a vault of 500 refuses a 500 bet and
        // accepts a 499 one.
        bool shadowBetAllowed = false;
        if (vaultAmount - paramBetAmount > 0)
        {
            shadowBetAllowed = true;
        }
        else
        {
            gamescript.popup_animation.OpenPopup(playername.text + " not have enough money for shadowbet of $" +
                paramBetAmount + ".", false, 0.0f);
        }

        if (shadowBetAllowed)
        {
            // The tooltip flashes only while the turn counter is 0.
            if (Parameters.currentTurnCounter == 0)
                FlashPlayerToolTip();

            // fromPlayerIndex is zero-based, so adding 1 stores the sender's one-based seat. This
            // matches PlayerIndex values and eraseShadowBetMetaDataForIndex.
            betMetaData.Add(new ShadowBetMetaData(fromPlayerIndex + 1, paramBetAmount));

            //In here v need to copy the betMetaData by adding to the player's BetMetaData, normalize as v are looping through
            //a list not an array, as well as concentrate/focus on setting PlayerIndex value as in case of playnowscript
            //it is dependent on the player that is setting his bet.
            //So fromplayerIndex + 1.
            switch (fromPlayerIndex)
            {
                // The sending seat pays first and logs this seat as its counterpart, then this
                // seat pays without a second log entry. Both vaults drop by the same amount.
                case 0: gamescript.player1Script.setShadowBetAmount(paramBetAmount, this.PlayerIndex);
                        setShadowBetAmount(paramBetAmount);
                        break;
                case 1: gamescript.player2Script.setShadowBetAmount(paramBetAmount, this.PlayerIndex);
                        setShadowBetAmount(paramBetAmount);
                        break;
                case 2: gamescript.player3Script.setShadowBetAmount(paramBetAmount, this.PlayerIndex);
                        setShadowBetAmount(paramBetAmount);
                        break;
                case 3: gamescript.player4Script.setShadowBetAmount(paramBetAmount, this.PlayerIndex);
                        setShadowBetAmount(paramBetAmount);
                        break;
            }
        }
        else
        {
            // When the bet is refused, the slider is closed and nothing is paid.
            gamescript.playerSlider.closeSlider();
        }
    }

    private void chipPutAnimation()
    {
    }

    /// <summary>
    /// Redraws the four value texts and lights one icon per tray domino, then schedules itself
    /// again in one second, so it repeats from Start onward.
    /// </summary>
    private void updateDominoIcon()
    {
        playerPointText.text = playerPoints.ToString();
        BetAmountText.text = "$" + Parameters.WesternNumber(BetAmont);
        PlayerRiskAmountText.text = "$" + Parameters.WesternNumber(PlayerRiskAmount);
        VaultText.text = "$" + Parameters.WesternNumber(vaultAmount);

        // All icons are dimmed first so a smaller tray leaves no stale bright icons. With 4
        // dominoes, icons 0 to 3 end up bright.
        for (int i = 0; i < StoneIcon.Length; i++) {
            StoneIcon [i].sprite = Dim;
        }
        if (dominoList == null) {
            Debug.Log ("dominoList is null");
        }
        // A tray with more dominoes than StoneIcon.Length would index past the icon array.
        for (int i = 0; i < dominoList.Count; ++i)
        {
            StoneIcon[i].sprite = Bright;
        }

        Invoke("updateDominoIcon", 1.0f);
    }

    //This function will check the domino type in the tray and return a boolean value.
    public bool checkDominoTrayForRank(string rankValue)
    {
        // Compares rank strings for equality and stops at the first match. An empty tray returns
        // false.
        bool returnValue = false;
        foreach (DominoScript dominoToBeChecked in dominoList)
        {
            if (dominoToBeChecked.rank == rankValue)
            {
                returnValue = true; //Maintain the type of domino that is available on the solution.
                Logging.Log("checkDOminoforARank foreach loop break to be executed.");
                break;
            }
        }
        return returnValue;
    }

    //This function will remove the particular domino from the tray.
    public void removeDominoFromTray(DominoScript dominoToBePutOnTable)
    {
        // Removes entries that are the same object as the argument. Any exception is logged
        // instead of thrown.
        try
        {
            for (int i = 0; i < dominoList.Count; i++)
            {
                if (((DominoScript)dominoList[i]) == dominoToBePutOnTable)
                {
                    dominoList.RemoveAt(i); //Maintain the type of domino that is available on the solution.
                }
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogException(ex);
        }
    }

    /// <summary>
    /// Draws one domino into the tray from whichever quarry has any. Nothing happens when both are
    /// empty or getDomino returns null.
    /// </summary>
    public void selectDomino_fromQuarry()
    {
        if (quarry1Script.getDominoCount() > 0 && quarry2Script.getDominoCount() > 0)
        {
            //AI Quarry check function.
            int choice = Random.Range( 0, 100);
            DominoScript selectedDomino;

            // Random.Range(0, 100) gives 0 to 99, and choice > 50 holds for 51 to 99. So quarry 1
            // is picked 49 times in 100 and quarry 2 51 times.
            if(choice > 50)
            {
                selectedDomino = quarry1Script.getDomino();
            }
            else
            {
                selectedDomino = quarry2Script.getDomino();
            }

            if (selectedDomino != null)
            {
                selectedDomino.setUserIndex(PlayerIndex);
                // The slot is read before Add, so with 3 dominoes in the tray the new one flies to
                // StoneIcon[3]. Only this two-quarry branch uses the quarry transition with its
                // 1.5 value.
                selectedDomino.setTargetTransitionFromQuarry(StoneIcon[dominoList.Count].gameObject.transform, 1.5f);
                dominoList.Add(selectedDomino);

                // The domino is removed from both quarries, whichever one supplied it.
                quarry1Script.removeFromQuarry(selectedDomino);
                quarry2Script.removeFromQuarry(selectedDomino);

                // The occupation map is updated only for ranks it already holds, and the stored
                // owner is this seat's PlayerIndex.
                if (Parameters.dominoOccupationMap.ContainsKey(selectedDomino.rank))
                {
                    Parameters.dominoOccupationMap[selectedDomino.rank] = this.PlayerIndex;
                }
            }
        }
        else if (quarry1Script.getDominoCount() > 0)
        {
            DominoScript selectedDomino = quarry1Script.getDomino();
            if (selectedDomino != null)
            {
                selectedDomino.setUserIndex(PlayerIndex);
                selectedDomino.setTargetTransition(StoneIcon[dominoList.Count].gameObject.transform);
                dominoList.Add(selectedDomino);

                quarry1Script.removeFromQuarry(selectedDomino);

                if (Parameters.dominoOccupationMap.ContainsKey(selectedDomino.rank))
                {
                    Parameters.dominoOccupationMap[selectedDomino.rank] = this.PlayerIndex;
                }
            }
        }
        else if (quarry2Script.getDominoCount() > 0)
        {
            DominoScript selectedDomino = quarry2Script.getDomino();
            if (selectedDomino != null)
            {
                selectedDomino.setUserIndex(PlayerIndex);
                selectedDomino.setTargetTransition(StoneIcon[dominoList.Count].gameObject.transform);
                dominoList.Add(selectedDomino);

                quarry2Script.removeFromQuarry(selectedDomino);

                if (Parameters.dominoOccupationMap.ContainsKey(selectedDomino.rank))
                {
                    Parameters.dominoOccupationMap[selectedDomino.rank] = this.PlayerIndex;
                }
            }
        }
    }

    /// <summary>
    /// Deals a random unowned domino from the full set. An occupation value of 0 means the domino
    /// is unowned.
    /// </summary>
    public void selectDomino_drawingDominoState()
    {
        int maxLen = gamescript.dominoScripts.Length;

        if (maxLen > 0)
        {
            int index = Random.Range(0, maxLen);
            // Draws again until it finds a free rank, so at least one must be free or the loop
            // never ends. Every rank must also be a key, since the indexer throws otherwise.
            while (Parameters.dominoOccupationMap[gamescript.dominoScripts[index].rank] != 0)
            {
                index = Random.Range(0, maxLen);
            }
            gamescript.dominoScripts[index].setUserIndex(PlayerIndex);
            gamescript.dominoScripts[index].setTargetTransition(StoneIcon[dominoList.Count].gameObject.transform);
            dominoList.Add(gamescript.dominoScripts[index]);

            if (Parameters.dominoOccupationMap.ContainsKey(gamescript.dominoScripts[index].rank))
            {
                Parameters.dominoOccupationMap[gamescript.dominoScripts[index].rank] = this.PlayerIndex;
            }
            Sounds.sharedInstance.play_swoosh();
        }
    }

    public bool isTrayEmpty()
    {
        if (dominoList.Count > 0)
        {
            return false;
        }
        return true;
    }

    //This function is applicable when the turn is initiated.
    public void setForTurn()
    {
        // Lights the glow and shows the turn timer with the text Time left:40. This method sets
        // only that starting text.
        glow.SetActive(true);
        PlayerTurnTimer.gameObject.SetActive(true);
        PlayerTurnTimer.text = "Time left:40";
    }

    //This function is applicable when the user has ended his/her turn and the glow is to be removed from a particular user.
    public void setForNormal()
    {
        // Clears both turn flags and hides the turn visuals, ready for this seat's next turn.
        betIsSetForTurn = false;
        turnPlayed = false;
        glow.SetActive(false);
        PlayerTurnTimer.gameObject.SetActive(false);
        betIsSetForTurn = false;
    }

    public int getDominoCount()
    {
        return dominoList.Count;
    }

    public bool isBothQuarryEmpty()
    {
        // Both quarries count as empty when their two counts add up to zero or less.
        if (quarry1Script.getDominoCount() + quarry2Script.getDominoCount() <= 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// A bot whose vault covers the shared initialRiskAmount goes through riskButtonScript once. A
    /// poorer bot is marked confirmed with no risk, told so in a popup, and skipped after two
    /// seconds.
    /// </summary>
    public void takeInitialRisk() 
    {
        if (vaultAmount >= Parameters.initialRiskAmount)
        {
            // Once riskConfirmed is true, a further call with enough vault does nothing.
            if (!riskConfirmed)
            {
                riskButtonScript.SetInitialRisk();
            }
        }
        else
        {
            riskConfirmed = true;
            PlayerRiskAmount = 0;
            gamescript.popup_animation.OpenPopup (this.playername.text +" does not have enough money in vault.", false, 0.0f);
            gamescript.invokeNextTurn (2.0f);
        }
    }

    /// <summary>
    /// Each call either sends a shadow bet or else tries to play a domino, draw one or pass.
    /// </summary>
    public void playTurn() 
    {
        bool playTurn = false;
        // && binds tighter than ||, so this reads (tray of 3 or fewer && no bet && vault over
        // 1000) || no bet. Whenever no bet is set this turn, the roll below takes place.
        if (dominoList.Count <= 3 && !betIsSetForTurn && vaultAmount > 1000 || !betIsSetForTurn)
        {
            // Random.Range with int bounds gives 0 to 99, so roll >= 50 holds half the time.
            float roll = Random.Range(0, 100);
            if (roll >= 50.0f)
            {
                // Once the roll succeeds, the domino branch below is skipped for this call, even
                // if betAmount comes to 0 and no challenge is sent.
                playTurn = true;
                // Ten percent of the vault, truncated: a vault of 2345 gives 234, and any vault
                // under 10 gives 0.
                int betAmount = (int)( vaultAmount * 0.1f );
                if (betAmount > 0)
                {
                    // Each case challenges the three other seats and passes this seat's zero-based
                    // index, PlayerIndex - 1. betAmount is fixed before the calls, so every
                    // challenge this turn uses the same value even as the vault drops.
                    switch (this.PlayerIndex)
                    {
                        case 2: 
                            {
                                // Seat 1 is checked through its Vault member and the bot seats
                                // through vaultAmount. Each accepted challenge also takes the bet
                                // from this seat through the two-argument setShadowBetAmount.
                                if(gamescript.player1Script.Vault > betAmount)
                                {
                                    gamescript.player1Script.recieveBetChallenge( betAmount, 1);
                                }

                                if (gamescript.player3Script.vaultAmount > betAmount)
                                {
                                    gamescript.player3Script.recieveBetChallenge( betAmount, 1);
                                    
                                }

                                if (gamescript.player4Script.vaultAmount > betAmount)
                                {
                                    gamescript.player4Script.recieveBetChallenge( betAmount, 1);
                                }

                                // Set even when every seat refused, so no second challenge follows
                                // this turn.
                                betIsSetForTurn = true;
                                break; 
                            }
                        case 3:
                                {
                                    if (gamescript.player1Script.Vault > betAmount)
                                    {
                                        gamescript.player1Script.recieveBetChallenge( betAmount, 2);
                                    }

                                    if (gamescript.player2Script.vaultAmount > betAmount)
                                    {
                                        gamescript.player2Script.recieveBetChallenge( betAmount, 2);
                                    }

                                    if (gamescript.player4Script.vaultAmount > betAmount)
                                    {
                                        gamescript.player4Script.recieveBetChallenge( betAmount, 2);
                                    }

                                    betIsSetForTurn = true;
                                    break; 
                                }
                        case 4: 
                                {
                                    if (gamescript.player1Script.Vault > betAmount)
                                    {
                                        gamescript.player1Script.recieveBetChallenge( betAmount, 3);
                                    }

                                    if (gamescript.player2Script.vaultAmount > betAmount)
                                    {
                                        gamescript.player2Script.recieveBetChallenge( betAmount, 3);
                                    }

                                    if (gamescript.player3Script.vaultAmount > betAmount)
                                    {
                                        gamescript.player3Script.recieveBetChallenge( betAmount, 3);
                                    }

                                    betIsSetForTurn = true;
                                    break; 
                                }
                    }
                } 
            }
        }

        if (!playTurn)
        {
            // With no spinner on the table, this branch plays a double if the tray holds one.
            if (Parameters.TheSpinner == null && !turnPlayed)
            {
                // Doubles are collected and sorted by doubleDominoRankNumber, highest first, so
                // doubleScopeList[0] is the best. Ranks 2, 6 and 4 end up in the order 6, 4, 2.
                ArrayList doubleScopeList = new ArrayList();
                for (int i = 0; i < dominoList.Count; i++)
                {
                    if (((DominoScript)dominoList[i]).doubleDomino)
                        doubleScopeList.Add(((DominoScript)dominoList[i]));
                }

                DominoScript doubleScopeDomino = null;
                int doubleScopeLength = doubleScopeList.Count;

                //Bubble sorting the list of doublescopes according to doubleScopeRanknumber value in descending order
                for (int i = 0; i < doubleScopeLength; i++)
                {
                    for (int j = i + 1; j < doubleScopeLength; j++)
                    {
                        if (((DominoScript)doubleScopeList[i]).doubleDominoRankNumber
                            < ((DominoScript)doubleScopeList[j]).doubleDominoRankNumber)
                        {
                            object tempDomino = doubleScopeList[i];
                            doubleScopeList[i] = doubleScopeList[j];
                            doubleScopeList[j] = tempDomino;
                        }
                    }
                }

                //After the required double scope's are brought to the forefront we play the domino at the first index y[0]
                if (doubleScopeList.Count > 0)
                {
                    // pickedUpDomino is static shared state read by solutionForSpinner, and it is
                    // cleared again after the domino is placed.
                    Parameters.pickedUpDomino = (DominoScript)doubleScopeList[0];
                    //This function should destroy all previous solutionDominos after setting open scope flag value if any.
                    gamescript.solutionForSpinner();

                    // Targets are found by tag after solutionForSpinner runs, and one is picked at
                    // random.
                    GameObject[] solutionDominoGameObjects = GameObject.FindGameObjectsWithTag("SolutionDomino");
                    //This returns a solution domino, not a open scope domino.
                    if (solutionDominoGameObjects.Length > 0)
                    {
                        //Now retrieve a random solutionDomino from the list and put the pickedUpDomino at desired location
                        //by checking condition if solutionDomino has AttachedScopeRank value or ConnectDominoRank value.
                        GameObject solutionDominoObject = solutionDominoGameObjects[UnityEngine.Random.Range(0, solutionDominoGameObjects.Length)];
                        SolutionDomino solutionDomino = solutionDominoObject.GetComponent<SolutionDomino>();

                        // The domino is made visible and placed, then every solution object is
                        // destroyed before pickedUpDomino is cleared.
                        Parameters.pickedUpDomino.setVisible(3.0f);
                        Parameters.pickedUpDomino.placeThisDominoOnTable(solutionDomino, Parameters.pickedUpDomino);
                        gamescript.destroySolutionDominos();
                        Parameters.pickedUpDomino = null;
                    }
                }
                else if (!isBothQuarryEmpty())
                {
                    selectDomino_fromQuarry();
                    gamescript.destroySolutionDominos();
                }
                else if (!turnPlayed)
                {
                    gamescript.invokeNextTurn(1.5f);
                }
            }
            else
            {
                // A spinner exists: the bot first tries tray dominoes that futureDominoList names,
                // then any tray domino against every table domino.
                if (!turnPlayed)
                {
                    bool dominoPlayedflag = false;

                    // The nested loops stop at the first placement: the inner break ends the tray
                    // scan, and the flag check ends the outer one.
                    foreach (playnowscript.FutureDomino futureDominoScript in gamescript.futureDominoList)
                    {
                        foreach (DominoScript domino in dominoList)
                        {
                            if (domino == futureDominoScript.domino)
                            {
                                if (!dominoPlayedflag)
                                {
                                    Debug.Log("Future domino" + futureDominoScript.domino.gameObject.name + " found.");
                                    Parameters.pickedUpDomino = futureDominoScript.domino;
                                    // Only the recorded OpenEndedDomino checks scope here, so
                                    // every solution object comes from that one end.
                                    futureDominoScript.OpenEndedDomino.checkForScope(Parameters.pickedUpDomino);

                                    GameObject[] solutionDominoGameObjects = GameObject.FindGameObjectsWithTag("SolutionDomino");
                                    //This returns a solution domino, not a open scope domino.
                                    if (solutionDominoGameObjects.Length > 0)
                                    {
                                        //Now retrieve a random solutionDomino from the list and put the pickedUpDomino at desired location
                                        //by checking condition if solutionDomino has AttachedScopeRank value or ConnectDominoRank value.
                                        GameObject solutionDominoObject = solutionDominoGameObjects[UnityEngine.Random.Range(0, solutionDominoGameObjects.Length)];
                                        SolutionDomino solutionDomino = solutionDominoObject.GetComponent<SolutionDomino>();

                                        Parameters.pickedUpDomino.setVisible(3.0f);

                                        // z is set to -0.4 before the domino is placed on the
                                        // table.
                                        Parameters.pickedUpDomino.transform.position = new Vector3(Parameters.pickedUpDomino.transform.position.x, Parameters.pickedUpDomino.transform.position.y, -0.4f);
                                        Parameters.pickedUpDomino.placeThisDominoOnTable(solutionDomino, Parameters.pickedUpDomino);
                                        gamescript.destroySolutionDominos();
                                        Parameters.pickedUpDomino = null;

                                        dominoPlayedflag = true;
                                        break;
                                    }
                                }
                            }
                        }

                        if (dominoPlayedflag)
                        {
                            break;
                        }
                    }

                    if(!dominoPlayedflag)
                    {
                        // Tray dominoes are tried in tray order. For each one, every domino on the
                        // table checks scope, and the first tray domino that yields any solution
                        // object is placed.
                        for (int i = 0; i < dominoList.Count; i++)
                        {
                            Parameters.pickedUpDomino = (DominoScript)dominoList[i];
                            DominoScript[] tableDominos = gamescript.dominoScripts;
                            foreach (DominoScript dominoToCheckScope in tableDominos)
                            {
                                // Only dominoes marked OnTable are asked to check scope.
                                if (dominoToCheckScope.OnTable)
                                {
                                    dominoToCheckScope.checkForScope(Parameters.pickedUpDomino);
                                }
                            }

                            GameObject[] solutionDominoGameObjects = GameObject.FindGameObjectsWithTag("SolutionDomino");
                            //This returns a solution domino, not a open scope domino.
                            if (solutionDominoGameObjects.Length > 0)
                            {
                                //Now retrieve a random solutionDomino from the list and put the pickedUpDomino at desired location
                                //by checking condition if solutionDomino has AttachedScopeRank value or ConnectDominoRank value.
                                GameObject solutionDominoObject = solutionDominoGameObjects[UnityEngine.Random.Range(0, solutionDominoGameObjects.Length)];
                                SolutionDomino solutionDomino = solutionDominoObject.GetComponent<SolutionDomino>();

                                Parameters.pickedUpDomino.setVisible(3.0f);

                                Parameters.pickedUpDomino.transform.position = new Vector3(Parameters.pickedUpDomino.transform.position.x, Parameters.pickedUpDomino.transform.position.y, -0.4f);
                                Parameters.pickedUpDomino.placeThisDominoOnTable(solutionDomino, Parameters.pickedUpDomino);
                                gamescript.destroySolutionDominos();
                                Parameters.pickedUpDomino = null;
                                dominoPlayedflag = true;

                                break;
                            }
                        }
                    }
                    
                    //turnPlayed flag is used by the playnowscript to check if the turn has been played well to check.
                    if (!dominoPlayedflag)
                    {
                        //If the domino is not played, then we take new domino from Quarry pile 1 or 2.
                        if (!isBothQuarryEmpty())
                        {
                            // The drawn domino is not tried in this call. Solution objects left by
                            // the scope checks above are destroyed next.
                            selectDomino_fromQuarry();
                            gamescript.destroySolutionDominos();
                        }
                        else if (!turnPlayed)
                        {
                            gamescript.popup_animation.OpenPopup(playername.text + " needs to pass the turn.", false, 2.5f);
                            gamescript.invokeNextTurn(3.0f);
                        }
                    }
                }
            }
        }
    }

    // Update is called once per frame
    void Update () {
	
	}
}
