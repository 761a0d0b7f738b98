/*
 * Closes all popups through the popup manager when a press that began on this object is released
 * over it, unless the wheel is spinning; leaving the object cancels the press.
 */
using UnityEngine;

public class BonusPopupCloseButton : MonoBehaviour {
	
	public GameObject BonusPopup;
	public PopupOpener PopupManager;
	bool mouseDown;

	// Use this for initialization
	void Start () {
		


	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnMouseUp() {
		if (mouseDown && !WheelOfFortune.spinnerButtonPushed) {
						PopupManager.closeAllPopup (null);
				}		
		mouseDown = false;
	}
	
	void OnMouseDown() {
				mouseDown = true;		 
		}

	void OnMouseExit ()
	{
		if (mouseDown) {
		
		}
		mouseDown = false;
	}
}
