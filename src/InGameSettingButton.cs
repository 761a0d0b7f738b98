/*
 * In-game button that opens the settings popup through gameScript.OpenPopup_safely. While pressed,
 * it enlarges its x and y by scaleFactor as feedback.
 */
using UnityEngine;

public class InGameSettingButton : MonoBehaviour {

    bool mouseDown = false;
    bool scaled = false;
    public playnowscript gameScript;
    float scaleFactor = 1.25f;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnMouseDown()
    {
        mouseDown = true;

        if (!scaled)
        {
            scaled = true;

            transform.localScale = new Vector3(transform.localScale.x * scaleFactor, transform.localScale.y * scaleFactor, transform.localScale.z);
        }
    }

    void OnMouseUp()
    {
        if (mouseDown)
        {
            // The click sound plays and the size is restored before the popup opens; scaled
            // ensures one division for each multiplication, so 1.0 goes to 1.25 and back to 1.0.
            Sounds.sharedInstance.play_buttonClick();
            if (scaled)
            {
                scaled = false;
                transform.localScale = new Vector3(transform.localScale.x / scaleFactor, transform.localScale.y / scaleFactor, transform.localScale.z);
            }

            gameScript.OpenPopup_safely(Popup_Animation.SETTING_POPUP);
        }

        mouseDown = false;
    }

    void OnMouseExit()
    {
        // Dragging off restores the size and clears mouseDown, so releasing elsewhere does not
        // open the popup.
        if (mouseDown && scaled)
        {
            scaled = false;
            transform.localScale = new Vector3(transform.localScale.x / scaleFactor, transform.localScale.y / scaleFactor, transform.localScale.z);
        }

        mouseDown = false;

    }
}
