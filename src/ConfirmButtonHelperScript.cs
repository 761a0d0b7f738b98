/*
 * Slides a hand pointer toward its parent confirm button in an endless loop, and opens a help
 * popup and pauses the game when it starts. startAnimation and onAnimationFinished restart each
 * other through the base class's iTween callback.
 */
using UnityEngine;

public class ConfirmButtonHelperScript : HandAnimationScript 
{
	private GameObject ConfirmButton;
	public float time;
	private Vector3 StartPosition;
	private Vector3 EndPosition;
	public PopUpOpenAnimationScript msg_popup;

	// Use this for initialization
	void Start () 
	{
		ConfirmButton = transform.parent.gameObject;
		// The start point is two button widths right of the button's position and the end point is
		// half a width right. For a button at x=0 with width 2, the hand moves from x=4 to x=1,
		// and z stays the hand's own.
		StartPosition = new Vector3(ConfirmButton.transform.position.x + ConfirmButton.transform.GetComponent<Renderer>().bounds.size.x * 2, ConfirmButton.transform.position.y, transform.position.z);
		EndPosition = new Vector3(ConfirmButton.transform.position.x + ConfirmButton.transform.GetComponent<Renderer>().bounds.size.x * 0.5f, ConfirmButton.transform.position.y, transform.position.z);
		
		startAnimation();
		msg_popup.OpenPopup( Resources.Load<TextAsset>("ConfirmButtonHelperText").text, true, 0.0f );
		Parameters.gameIsPaused = true;
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void startAnimation()
	{
		Parameters.gameIsPaused = true;

		transform.position = StartPosition;

		animateHand(gameObject, StartPosition, EndPosition, time, iTween.EaseType.easeOutQuad);
	}
	
	public void onAnimationFinished()
	{
		// animateHand does nothing while animationGoingOn is true, so the flag must be cleared
		// first or the loop would stop after one pass.
		animationGoingOn = false;
		startAnimation();
	}
}
