/*
 * Shows the update notice loaded from the Update text resource and acts as a button that opens the
 * app's store page. Update does its own hit-testing each frame, calling the down, exit and up
 * handlers from mouse input against the renderer bounds. Press scales x and y by 1.25, for example
 * 2 to 2.5, and exit or release divides back. A release after a press opens the store page.
 */
using UnityEngine;

public class UpdateAppScript : MonoBehaviour {

	public TextMesh UpdateAppNotice;
	bool mouseDown = false;
	private float scaleFactor = 1.25f;
	// Use this for initialization
	void Start () {
		UpdateAppNotice.text = Resources.Load<TextAsset>("Update").text;
	}
	void Update()
	{
		
		if(gameObject.activeSelf)
		{
			// Depth is the button's z minus the camera's z, so the converted point lies in the
			// button's plane and the bounds test compares like with like.
			if(Input.GetMouseButtonDown(0) && transform.GetComponent<Renderer>().bounds.Contains(Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,-Camera.main.transform.position.z + transform.position.z))))
			{
				OnMouseDown();
			}	
			if(Mathf.Abs(Input.GetAxis("Mouse X")) > 0 || Mathf.Abs(Input.GetAxis("Mouse Y")) > 0)
			{
				Vector3 pos = Input.mousePosition;
				pos = Camera.main.ScreenToWorldPoint(new Vector3(pos.x,pos.y,-Camera.main.transform.position.z + transform.position.z));
				if(!transform.GetComponent<Renderer>().bounds.Contains(pos))
				{
					OnMouseExit();
				}
				
			}
			if(Input.GetMouseButtonUp(0))
			{
				OnMouseUp();	
			}
		}
		
	}
	void OnMouseDown()
	{
		mouseDown = true;
		transform.localScale = new Vector3(scaleFactor * transform.localScale.x, 
		                                   scaleFactor * transform.localScale.y,
		                                   transform.localScale.z);
	}
	void OnMouseUp()
	{		
		if(mouseDown)
		{
			transform.localScale = new Vector3(transform.localScale.x/scaleFactor, 
			                                   transform.localScale.y/scaleFactor,
			                                   transform.localScale.z);
			// Only Android and iPhone builds open a page. On any other platform, a release only
			// restores the scale.
			if(Application.platform == RuntimePlatform.Android)
			{
				Application.OpenURL("https://play.google.com/store/apps/details?id=GOOGLE_PLAY_APP_ID");
            }
            else if(Application.platform == RuntimePlatform.IPhonePlayer)
			{
				Application.OpenURL ("https://itunes.apple.com/us/app/pasa/idAPP_STORE_ID");
			}
		}
		mouseDown = false;
	}
	void OnMouseExit()
	{		
		if(mouseDown)
		{
			transform.localScale = new Vector3(transform.localScale.x/scaleFactor, 
			                                   transform.localScale.y/scaleFactor,
			                                   transform.localScale.z);
		}
		mouseDown = false;
	}
}
