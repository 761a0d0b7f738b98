/*
 * Close button for the settings popup: a press enlarges it by scaleFactor, a release over it hides
 * SettingPopup and restores the size, and leaving it while pressed only restores the size.
 */
using UnityEngine;

public class SettingScriptClose : MonoBehaviour {

	private bool mouseDown;
	public GameObject SettingPopup;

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

			SettingPopup.SetActive(false);
			if (scaled) {
				scaled = false;
				transform.localScale = new Vector3 (transform.localScale.x / scaleFactor, transform.localScale.y / scaleFactor, transform.localScale.z);
			}
		}
		mouseDown = false;
	}
	void OnMouseDown()
	{
		mouseDown = true;
		// The scaled flag pairs each enlargement with exactly one shrink, so repeated presses
		// cannot keep growing the button; a width of 2 becomes 2.5 and then 2 again.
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
