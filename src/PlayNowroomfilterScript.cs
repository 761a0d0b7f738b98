/*
 * Button that opens the room filter popup: a press enlarges it by scaleFactor, and a release over
 * it loads the default theme, asks PopupManager to open RoomFilterPopup, restores its size and
 * sets the game mode to NORMAL. Leaving the button while pressed restores its size and cancels the
 * release.
 */
using UnityEngine;

public class PlayNowroomfilterScript : MonoBehaviour {

	private bool mouseDown;
	public GameObject RoomFilterPopup;
	public PopupOpener PopupManager;
	private bool scaled;
	private float scaleFactor = 1.25f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnMouseUp()
	{
		if (mouseDown) {

			ThemeManager.SharedInstance.LoadTheme (ThemeManager.DEFAULT_THEME);
			// The popup opens only when no other popup is open, but the theme and mode are set
			// either way.
			if(!PopupManager.anyPopupOpened()){
				PopupManager.openPopup(RoomFilterPopup.GetComponent<RoomFilterPopup>());
			}
			ThemeManager.SharedInstance.LoadTheme (ThemeManager.DEFAULT_THEME);
			if (scaled) {
				scaled = false;
				transform.localScale = new Vector3 (transform.localScale.x / scaleFactor, transform.localScale.y / scaleFactor, transform.localScale.z);
			}
			Parameters.current_mode = (int)GameTypeKeys.NORMAL;
		}
		mouseDown = false;
	}
	void OnMouseDown()
	{
		mouseDown = true;
		if (!scaled) {
			scaled = true;
			transform.localScale = new Vector3 (transform.localScale.x * scaleFactor, transform.localScale.y * scaleFactor, transform.localScale.z);
		}
		
	}
	void OnMouseExit()
	{
		if (mouseDown) {
			if (scaled) {
				scaled = false;
				transform.localScale = new Vector3 (transform.localScale.x / scaleFactor, transform.localScale.y / scaleFactor, transform.localScale.z);
			}
		}
		mouseDown = false;
	}
}
