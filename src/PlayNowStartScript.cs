/*
 * Play button of the pay-in screen: a press enlarges it by scaleFactor, and a release over it
 * plays a click and restores its size. When the slider's pay-in is at least 1000, the release also
 * takes that amount from the stored global vault and loads the Loading scene. Leaving the button
 * while pressed clears mouseDown, so the later release does nothing.
 */
using UnityEngine;

public class PlayNowStartScript : MonoBehaviour {

	private bool mouseDown;
	private bool mousePressed;
	private bool scaled;
	private float scaleFactor = 1.25f;
	public GameSelectionScript gameSelectionScript;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnMouseUp()
	{
		if (mouseDown) {

			mousePressed = false;
			MenuSoundScript.SharedInstance.play_ButtonClick();
			if (scaled) {
				scaled = false;
				transform.localScale = new Vector3 (transform.localScale.x / scaleFactor, transform.localScale.y / scaleFactor, transform.localScale.z);
			}
			// The cast truncates, so a slider value of 1500.9 pays in 1500; below 1000 the amount
			// is still stored but nothing else happens.
			Parameters.initialPayInAmount = (int)gameSelectionScript.SliderValue;

			if(Parameters.initialPayInAmount>=1000){
				Parameters.currentParseObject["globalVault"] = Parameters.currentParseObject.Get<int>("globalVault") - Parameters.initialPayInAmount;
				Parameters.GlobalVaultAmount = Parameters.currentParseObject.Get<int>("globalVault");
				Parameters.setInGameVault(Parameters.initialPayInAmount);
				Parameters.noOfRounds = 1;
				Application.LoadLevel ("Loading");
			}

		}
		mouseDown = false;
	}
	void OnMouseDown()
	{
		mouseDown = true;

		if (!scaled) {
			transform.localScale = new Vector3 (transform.localScale.x * scaleFactor, transform.localScale.y * scaleFactor, transform.localScale.z);
			scaled = true;
		}
		
	}
	void OnMouseExit()
	{
		if (mouseDown) {
			if (scaled) {
				transform.localScale = new Vector3 (transform.localScale.x / scaleFactor, transform.localScale.y / scaleFactor, transform.localScale.z);
				scaled = false;
			}
		}
		mouseDown = false;
	}
}
