/*
 * Same endless hand slide as the confirm helper, aimed at the parent decline button, with the game
 * paused and no popup.
 */
using UnityEngine;

public class DeclineButtonHelperScript : HandAnimationScript 
{
	private GameObject DeclineButton;
	public float time;
	private Vector3 StartPosition;
	private Vector3 EndPosition;

	// Use this for initialization
	void Start () 
	{
		DeclineButton = transform.parent.gameObject;
		// The slide runs from two button widths right of the button to half a width right, at the
		// same height as the button.
		StartPosition = new Vector3(DeclineButton.transform.position.x + DeclineButton.transform.GetComponent<Renderer>().bounds.size.x * 2, DeclineButton.transform.position.y, transform.position.z);
		EndPosition = new Vector3(DeclineButton.transform.position.x + DeclineButton.transform.GetComponent<Renderer>().bounds.size.x * 0.5f, DeclineButton.transform.position.y, transform.position.z);
		startAnimation();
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
		// Clearing the flag before restarting is what lets animateHand accept the next pass.
		animationGoingOn = false;
		startAnimation();
	}
}
