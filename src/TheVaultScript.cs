/*
 * Vault button that also implements PopupUtil by showing or hiding its own object; a release after
 * a press asks popupManager to open TheVaultPopup when no popup is open.
 */
using UnityEngine;

public class TheVaultScript : PopupUtil {

	public GameObject TheVaultPopup;
	public PopupOpener popupManager;
	private bool mouseDown;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public override void closePopup ()
	{
		gameObject.SetActive (false);
	}

	public override void openPopup ()
	{
		gameObject.SetActive (true);
	}

	void OnMouseUp()
	{
		if (mouseDown) {
			if(!popupManager.anyPopupOpened()){
				popupManager.openPopup(TheVaultPopup.GetComponent<TheVaultPopupScript>());
			}
		}
		mouseDown = false;
	}
	void OnMouseDown()
	{
		// Presses are ignored while the vault popup is active.
		if (!TheVaultPopup.activeSelf) {
						mouseDown = true;
		}
	}
	void OnMouseExit()
	{
		if (mouseDown) {
		}
		mouseDown = false;
	}
}
