/*
 * Makes a sprite act as a press-and-release button for the settings popup. A press grows it by
 * scaleFactor once. A release after that press opens SettingPopup, plays the click and restores
 * the size. Leaving the sprite mid-press restores the size and cancels the open.
 */
using UnityEngine;

public class GameSelectionSettingPopup : MonoBehaviour {

	public GameObject SettingPopup;
	public PopupOpener popupManager;

	private bool mouseDown;

	private bool scaled;
	private float scaleFactor = 1.25f;

	// Use this for initialization
	void Start () {

	}

	void Update () {
	}

	void OnMouseDown(){
		mouseDown = true;
		
		if(!scaled){
			scaled = true;
			transform.localScale = new Vector3(
				transform.localScale.x * scaleFactor,
				transform.localScale.y * scaleFactor,
				transform.localScale.z);
		}
	}
	
	void OnMouseUp(){
		if(mouseDown){
			popupManager.openPopup(
				this.SettingPopup.GetComponent<SettingPopup>());
			
			MenuSoundScript.SharedInstance.play_ButtonClick();
			
			if(scaled){
				scaled = false;
				transform.localScale = new Vector3(
					transform.localScale.x / scaleFactor,
					transform.localScale.y / scaleFactor,
					transform.localScale.z);
			}
		}
		// Cleared on every release, so a release with no matching press does nothing.
		mouseDown = false;
	}
	
	void OnMouseExit(){
		if((mouseDown)&&(scaled)){
			scaled = false;
			transform.localScale = new Vector3(
				transform.localScale.x / scaleFactor,
				transform.localScale.y / scaleFactor,
				transform.localScale.z);
		}
		mouseDown = false;
	}
}
