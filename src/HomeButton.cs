/*
 * Drives a home button that grows 1.25 times while pressed. When released after a press on it, the
 * button plays a click sound, shrinks back and asks playnowscript to open the go-to-home popup
 * through OpenPopup_safely.
 */
using UnityEngine;

public class HomeButton : MonoBehaviour
{
	
	
	private bool mousePressed;

	public playnowscript gameScript;
	
	bool mouseDown;
	
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	void OnMouseDown ()
	{

		mouseDown = true;
		// This class has no scaled flag, so mouseDown alone ensures each enlargement is undone by
		// exactly one divide, either in OnMouseUp or in OnMouseExit.
		this.transform.localScale = new Vector3 (this.transform.localScale.x * scaleFactor, this.transform.localScale.y * scaleFactor, this.transform.localScale.z);
		
	}
	
	void OnMouseUp ()
	{

		if(mouseDown){
		
		Sounds.sharedInstance.play_buttonClick();
			
		this.transform.localScale = new Vector3 (this.transform.localScale.x / scaleFactor, this.transform.localScale.y / scaleFactor, this.transform.localScale.z);
		
		gameScript.OpenPopup_safely (Parameters.GOTOHOME_POPUP);
			
		}

		mouseDown = false;
	}
	/// <summary>
	/// Example: a scale of 2 becomes 2.5 on press, then 2.5 / 1.25 = 2 on release.
	/// </summary>
	private float scaleFactor = 1.25f;
	/// <summary>
	/// Leaving while held shrinks the button back and clears mouseDown, so the later release opens
	/// no popup.
	/// </summary>
	void OnMouseExit ()
	{
		if(mouseDown){
			this.transform.localScale = new Vector3 (this.transform.localScale.x / scaleFactor, this.transform.localScale.y / scaleFactor, this.transform.localScale.z);
			
		}
		mouseDown = false;
	}
	
}
