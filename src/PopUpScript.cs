/*
 * Slides a message banner against the top edge of a background object with iTween. initializePopUp
 * scales the banner, sets its font size and parks it above the background. showPopUp moves it just
 * inside that edge and starts a 7-second timer, after which Update slides it back out. While
 * nextTurnFlag is set, showPopUp does nothing.
 */
using UnityEngine;

public class PopUpScript : MonoBehaviour {

	bool hd;

	public GameObject background;
	public TextMesh popupmsgText;

	float scaleX;
	float scaleY;

	bool needToHide;
	float hideTimer;


	public float fontSize ;

	public bool nextTurnFlag;

	public float scaleFactor;

	// Use this for initialization
	void Start () {
	
	}
	 
	public void setNeedToHide(bool flag){
		needToHide = flag;
	}

	public void initializePopUp(){
		if (Screen.width >= 2048) {
			hd=true ;
		} else {
			hd = false;
		}

		if (hd) {
			scaleX = (float)Screen.width/2048;
			scaleY = (float)Screen.height/1536;
		} else {
			scaleX = (float)Screen.width/1024;
			scaleY = (float)Screen.height/768;
			
		}


		float width;
		float height;

		width = Screen.width;
		height = Screen.height;

		transform.localScale = new Vector3(scaleFactor,scaleFactor,transform.localScale.z);

		popupmsgText.fontSize = (int)fontSize;


		// Parks the popup two of its own heights above the background's top edge.
		float posEndY = background.transform.position.y + background.transform.GetComponent<Renderer>().bounds.size.y*0.5f + transform.GetComponent<Renderer>().bounds.size.y*2f;

		transform.position = new Vector3(0,posEndY,transform.position.z);
	}

	// Update is called once per frame
	void Update () {
		if (hideTimer > 0) {
			hideTimer -= Time.deltaTime;

			if (hideTimer <= 0){
				if (needToHide){
					hidePopUp();
						// Within this class, nextTurnFlag is cleared only here, after a timed
						// hide.
						if (nextTurnFlag){
						nextTurnFlag = false;
					}
				}
			}
		}
	}

	public void setNextTurnFlag(){
		nextTurnFlag = true;
	}
	public void showPopUp(string message , float time){

		if (!nextTurnFlag) {
						needToHide = true;
						hideTimer = 7f;

						popupmsgText.text = message;

						// Target is the background's top edge minus half the popup's height. The
						// time argument sets the slide duration; the one-argument overload uses 5
						// seconds.
						float posEndY = background.transform.position.y + background.transform.GetComponent<Renderer>().bounds.size.y * 0.5f - transform.GetComponent<Renderer>().bounds.size.y * 0.5f;

						iTween.MoveTo(gameObject,new Vector3(0,posEndY,transform.position.z),time);
				}
	}

	public void showPopUp(string message){

		if (!nextTurnFlag) {
			needToHide = true;
			hideTimer = 7f;
			
			popupmsgText.text = message;
			
			float posEndY = background.transform.position.y + background.transform.GetComponent<Renderer>().bounds.size.y * 0.5f - transform.GetComponent<Renderer>().bounds.size.y * 0.5f;
			
			iTween.MoveTo(gameObject,new Vector3(0,posEndY,transform.position.z),5f);
		}
	}


	public void hidePopUp(){
		// Ends with the popup's center 0.6 of its height above the background's top, just clear of
		// it.
		float posEndY = background.transform.position.y + background.transform.GetComponent<Renderer>().bounds.size.y*0.5f + transform.GetComponent<Renderer>().bounds.size.y*0.6f;
		
		iTween.MoveTo(gameObject,new Vector3(0,posEndY,transform.position.z),5f);
	}
	 
}
