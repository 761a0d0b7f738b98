using UnityEngine;

/// <summary>
/// Closes the profile popup straight away, without going through PopupOpener.
/// </summary>
public class ProfileScriptClose : MonoBehaviour {

	private bool mouseDown;
	public GameObject ProfilePopup;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnMouseUp()
	{
		if (mouseDown) {
			// Only turns the object off; no popup close method is called.
			ProfilePopup.SetActive(false);
		}
		mouseDown = false;
	}
	void OnMouseDown()
	{
		mouseDown = true;

	}
	void OnMouseExit()
	{
		if (mouseDown) {
		}
		mouseDown = false;
	}
}
