using UnityEngine;

public class SettingScript : MonoBehaviour {

	public GameObject SettingPopup;

	private bool mouseDown = false;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}



	/// <summary>
	/// Opens the popup only when the press began on this object; mouseDown clears on every release
	/// so a drag-in never counts.
	/// </summary>
	void OnMouseUp() {
		if (mouseDown) {
			SettingPopup.SetActive(true);
		}
		mouseDown = false;
	}
	
	void OnMouseDown() {
		mouseDown = true;
	}

	/// <summary>
	/// Leaving the object cancels the pending press.
	/// </summary>
	void OnMouseExit() {
		if (mouseDown) {
		}
		mouseDown = false;
	}

}
