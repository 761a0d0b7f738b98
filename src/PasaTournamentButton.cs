/*
 * Makes the tournament sprite a button that opens the room filter popup. Both sizes are cached
 * once in Start and assigned absolutely, so repeated presses cannot compound the scale. Update
 * also restores the normal size on any left-button release anywhere. Presses do nothing while
 * LoungeLock is shown.
 */
using UnityEngine;

public class PasaTournamentButton : MonoBehaviour {
	public GameObject RoomFilterPopup;
	public PopupOpener PopupManager;
	public GameObject LoungeLock;

	private bool scaled;

	private float scaledX;
	private float scaledY;
	private float unscaledX;
	private float unscaledY;
	private bool mouseDown;
	
	private float scaleFactor = 1.25f;
	void Start () {
		scaledX = transform.localScale.x * scaleFactor;
		scaledY = transform.localScale.y * scaleFactor;
		unscaledX = transform.localScale.x;
		unscaledY = transform.localScale.y;
	}
	
	void Update () {
		if(Input.GetMouseButtonUp(0)){
			mouseDown = false;
			scaled = false;
			transform.localScale = new Vector3(
				unscaledX,
				unscaledY,
				transform.localScale.z
				);
		}
	}
	
	void OnMouseUp(){
		if(mouseDown){
			// On release the button loads the Hollywood theme, records the current global vault as
			// the entry amount and sets tournament mode. It opens the popup only when no other
			// popup is open.
			ThemeManager.SharedInstance.LoadTheme(ThemeManager.HOLLYWOOD_THEME);
			
			if(scaled){
				scaled = false;
				transform.localScale = new Vector3(
					unscaledX,
					unscaledY,
					transform.localScale.z
				);
			}

			Player1Script.entryTimeVault = Parameters.GlobalVaultAmount;
			Parameters.current_mode = (int)GameTypeKeys.TOURNAMENT;
			if(!PopupManager.anyPopupOpened()){
				PopupManager.openPopup(this.RoomFilterPopup.GetComponent<RoomFilterPopup>());
			}
			MenuSoundScript.SharedInstance.play_ButtonClick();
		}
		mouseDown = false;
	}

	void OnMouseDown(){
		if(!LoungeLock.activeSelf) {
			mouseDown = true;
			
			if(!scaled){
				scaled = true;
				transform.localScale = new Vector3(
					scaledX,
					scaledY,
					transform.localScale.z
				);
			}
		}
	}

	void OnMouseExit(){
		if((mouseDown)&&(scaled)){
			scaled = false;
			transform.localScale = new Vector3(
				unscaledX,
				unscaledY,
				transform.localScale.z
				);
		}
		mouseDown = false;
	}

}
