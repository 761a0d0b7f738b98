/*
 * A button that grows by 1.25 while pressed. On release it plays a click, restores its scale, and
 * asks gameScript to open the score card popup. Moving off the button before release restores the
 * scale and cancels the open.
 */
using UnityEngine;

public class ScoreCardButton : MonoBehaviour {

	public playnowscript gameScript;
	bool mouseDown;
	bool scaled;
	float scaleFactor = 1.25f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnMouseDown(){
		mouseDown = true;
		// The scaled flag stops repeated presses from compounding, and dividing by the same factor
		// restores the size, e.g. 0.8 to 1.0 and back.
		if (!scaled) {
						scaled = true;
						transform.localScale = new Vector3(transform.localScale.x * scaleFactor, transform.localScale.y * scaleFactor, transform.localScale.z);
				}
	}

	void OnMouseUp(){
		if (mouseDown) {
			Sounds.sharedInstance.play_buttonClick();
			if (scaled) {
				scaled = false;
				transform.localScale = new Vector3 (transform.localScale.x / scaleFactor, transform.localScale.y / scaleFactor, transform.localScale.z);
			}
			gameScript.OpenPopup_safely (Parameters.SCORECARD_POPUP);
		}

		mouseDown = false;
	}

	void OnMouseExit() {
		if (mouseDown) {
						if (scaled) {
								scaled = false;
								transform.localScale = new Vector3 (transform.localScale.x / scaleFactor, transform.localScale.y / scaleFactor, transform.localScale.z);
						}
				}
		
		mouseDown = false;
				
	}
}
