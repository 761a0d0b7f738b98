/*
 * Gives the same press feedback as the next button but has no scaled guard, so only the mouseDown
 * check keeps grow and shrink paired.
 */
using UnityEngine;

public class PasaHelpPrevButtonScript : MonoBehaviour 
{
	private const float scaleFactor = 1.25f;
	private bool mouseDown;

	void Start() 
	{

	}

	void Update() 
	{
	
	}

	void scaleUp()
	{
		// For example, a local scale of 1 becomes 1.25 on press and 1 again on release; z is never
		// changed.
		transform.localScale = new Vector3(transform.localScale.x * scaleFactor, transform.localScale.y * scaleFactor, transform.localScale.z);
	}
	
	void scaleDown()
	{
		transform.localScale = new Vector3(transform.localScale.x / scaleFactor, transform.localScale.y / scaleFactor, transform.localScale.z);
	}

	void OnMouseDown()
	{
		mouseDown = true;
		scaleUp();
	}
	
	void OnMouseUp()
	{
		if(mouseDown)
			scaleDown();
		
		mouseDown = false;
	}
	
	void OnMouseExit() 
	{
		if(mouseDown)
			scaleDown();
		
		mouseDown = false;
	}


}
