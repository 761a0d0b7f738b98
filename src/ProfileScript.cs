using UnityEngine;

/// <summary>
/// Opens the profile popup, but only when no other popup is open.
/// </summary>
public class ProfileScript : MonoBehaviour {
	public PopupOpener popupManager;
	private bool mouseDown;
	public ProfilePopup Profile;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnMouseUp()
	{
		if (mouseDown) {
			if(!popupManager.anyPopupOpened()){
				popupManager.openPopup(Profile);
			}
		}
		mouseDown = false;
	}
	void OnMouseDown()
	{
		mouseDown = true;

	}
	/// <summary>
	/// Leaving the button cancels the press, so a release afterwards does nothing.
	/// </summary>
	void OnMouseExit()
	{
		if (mouseDown) {
		}
		mouseDown = false;
	}

}
