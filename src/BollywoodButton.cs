/*
 * Lobby button that, for a press that starts and ends on it while the LoungeLock object is
 * inactive, loads the Bollywood theme, stores the entry vault amount, switches to tournament mode
 * and opens the room filter popup. OnMouseDown arms the press and enlarges the button.
 * OnMouseExit, and any left-button release seen in Update, disarm it and restore the size stored
 * in Start.
 */
using UnityEngine;

public class BollywoodButton : MonoBehaviour {
    public RoomFilterPopup RoomFilter;
    public PopupOpener PopupManager;
    const float scaleFactor = 1.25f;
    private bool scaled = false;
    public GameObject LoungeLock;
    private float scaledX;
    private float scaledY;
    private float unscaledX;
    private float unscaledY; 
    private bool mouseDown = false;

    void Start()
    {
        // Sizes are captured once, so a starting scale of 2 gives 2.5 while pressed.
        scaledX = transform.localScale.x * scaleFactor;
        scaledY = transform.localScale.y * scaleFactor;
        unscaledX = transform.localScale.x;
        unscaledY = transform.localScale.y;
    }

    // Update is called once per frame
    void Update()
    { 
        if (Input.GetMouseButtonUp(0))
        {
            mouseDown = false;
            scaled = false;
            transform.localScale = new Vector3(unscaledX, unscaledY, transform.localScale.z);
        }
    }

    void OnMouseUp()
    {
        if (mouseDown)
        {
            ThemeManager.SharedInstance.LoadTheme(ThemeManager.BOLLYWOOD_THEME);
            // Shrinks back only if the press enlarged it, so a release never scales past the
            // starting size.
            if (scaled)
            {
                scaled = false;
                transform.localScale = new Vector3(unscaledX, unscaledY, transform.localScale.z);
            }
            // Vault and mode are set on every armed release, even when the popup below is not
            // opened.
            Player1Script.entryTimeVault = Parameters.GlobalVaultAmount;
            Parameters.current_mode = (int)GameTypeKeys.TOURNAMENT;

            //if no popup is already opened
            if (!PopupManager.anyPopupOpened())
            {
                PopupManager.openPopup(RoomFilter.GetComponent<RoomFilterPopup>());
            }

            MenuSoundScript.SharedInstance.play_ButtonClick();
        }

        mouseDown = false;
    }

    void OnMouseDown()
    {
        // While the lock object is active the press is ignored: it is neither armed nor enlarged,
        // so the release does nothing.
        if (!LoungeLock.activeSelf)
        {
            mouseDown = true;
            if (!scaled)
            {
                scaled = true;
                transform.localScale = new Vector3(scaledX, scaledY, transform.localScale.z);
            }

        }
    }

    void OnMouseExit()
    {
        // Dragging off a pressed button drops the press, so releasing elsewhere loads nothing.
        if (mouseDown && scaled)
        {
            scaled = false;
            transform.localScale = new Vector3(unscaledX, unscaledY, transform.localScale.z);
        }

        mouseDown = false;

    }

}
