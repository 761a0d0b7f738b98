/*
 * Shows the connection notice loaded from the Connection text resource and acts as a retry button.
 * Update hit-tests the mouse itself each frame against the renderer bounds and calls the three
 * mouse handlers. Press enlarges the button, and exit or release shrinks it. A release after a
 * press hides the parent object and asks loginScript to check the connection again.
 */
using UnityEngine;

public class TryAgainConnection : MonoBehaviour {
	
	public TextMesh ConnectionNotice;
	public Login loginScript;
	bool mouseDown = false;
	private float scaleFactor = 1.25f;
	// Use this for initialization
	void Start () {
		ConnectionNotice.text = Resources.Load<TextAsset>("Connection").text;
	}
	void Update()
	{
		
		if(gameObject.activeSelf)
		{
			// The depth passed to ScreenToWorldPoint is the button's z minus the camera's z. That
			// puts the point on the button's plane: with the camera at z -10 and the button at 0,
			// the depth is 10.
			if(Input.GetMouseButtonDown(0) && transform.GetComponent<Renderer>().bounds.Contains(Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,-Camera.main.transform.position.z + transform.position.z))))
			{
				OnMouseDown();
			}	
			// Exit is tested only on frames where the mouse moved, and it shrinks the button only
			// if a press is still pending.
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
			// Hiding the parent removes the whole notice before the check runs, and Update stops
			// here while it is inactive.
			this.transform.parent.gameObject.SetActive(false);
			loginScript.checkConnectionPure();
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
