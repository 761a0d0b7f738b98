/*
 * Bonus chest that shakes while the player may spin the fortune wheel. Whenever the static
 * needToCheck flag is set, first by Start and later by closeChest, Update decides eligibility from
 * numOfDays, requiredDaysToShake and the boughtSpin field of Parameters.currentParseObject, and
 * sets WheelOfFortune.allowedToSpin to match. While shaking, every frame gives the chest a fresh
 * random tilt. A press released on the chest opens the bonus popup, shows the open sprite and
 * stops the shake.
 */
using UnityEngine;

public class ChestShake : MonoBehaviour {

    private bool shaking;
	// Amplitude of the shake. A larger value shakes the object harder.
    public float range = 2.5f;
    public bool Shaking
    {
        get { return shaking; }
        // Turning shaking off puts the rotation back to identity, because Update stops rewriting
        // it once shaking is false.
        set
        {
            shaking = value;
            if (shaking)
            {
            }
            else
            {
                transform.rotation = Quaternion.identity;
            }

        }
    }
    public Sprite chestOpen;
    public Sprite chestClosed;
    /// <summary>
    /// These static fields are shared by every chest and are only read again after needToCheck is
    /// set.
    /// </summary>
    public static float numOfDays;
    public static float requiredDaysToShake;
    public BonusPopupScript bonusPopup;
    public static bool needToCheck;
    public PopupOpener popupManager;
    public SpinButton spinButton;
    private SpriteRenderer localSpriteRenderer;
    private bool mouseDown;


    public void chestopen()
    {
        localSpriteRenderer.sprite = chestOpen;
    }

    public void chestclose()
    {
        localSpriteRenderer.sprite = chestClosed;
    }

	// Use this for initialization
	void Start () {
	localSpriteRenderer = GetComponent<SpriteRenderer>();
    needToCheck = true;
	}
	
	// Update is called once per frame
    void Update()
    {
        if (needToCheck)
        {
            needToCheck = false;
            Debug.Log("requiredDaysToShake:" + requiredDaysToShake);
            Debug.Log("numOfDays:" + numOfDays);
            // Passes, for example, with 3 required days and 3 days counted. A day count of 0 never
            // passes, even when 0 days are required.
            if (requiredDaysToShake <= numOfDays && numOfDays > 0)
            {
                Shaking = true;
                WheelOfFortune.allowedToSpin = true;
                spinButton.setAllowedForSpin();
            }
            else if (Parameters.currentParseObject.Get<bool>("boughtSpin"))
            {
                Shaking = true;
                WheelOfFortune.allowedToSpin = true;
                spinButton.setAllowedForSpin();
                spinButton.setReward();

            }
            else
            {
                // Shaking is left as it was; only spinning is turned off.
                WheelOfFortune.allowedToSpin = false;
            }
        }

        if (shaking)
        {
            transform.rotation = Quaternion.identity;
            // The tilt is a new angle about z each frame, within plus or minus range degrees, so
            // with 2.5 the chest jitters up to 2.5 degrees either way.
            float z = Random.Range(-range, range);
            transform.rotation = Quaternion.Euler(new Vector3(0, 0, z));
        }
    }

    void OnMouseDown()
    {
        mouseDown = true;
    }

	void OnMouseUp()
	{
        // The popup opens on every release after a press on the chest, whether it is shaking or
        // not.
        if (mouseDown)
        {
            popupManager.openPopup(this.bonusPopup);
            chestopen();
            // if shake mode true
            if (shaking)
            {
                // The shake stops only if one of the Update conditions still holds, checked here
                // without the positive day count. Only the day-based case logs an analytics event.
                if (numOfDays >= requiredDaysToShake)
                {
                    Shaking = false;
                    AnalyticTracker.sharedInstance.analytic.LogEvent("BonusPopupOpenEvent", "popup opened","Bonus Popup",0);
                }
                else if (Parameters.currentParseObject.Get<bool>("boughtSpin"))
                {
                    Shaking = false;
                    // no event for analytics
                }
            }
            else
            {
                // no else case to handle 
            }
        }
	}

    void OnMouseExit()
    {
        mouseDown = false;
    }

    /// <summary>
    /// The chest closes, and the next Update checks eligibility again.
    /// </summary>
    public void closeChest()
    {
        localSpriteRenderer.sprite = chestClosed;
        needToCheck = true;
    }
}
