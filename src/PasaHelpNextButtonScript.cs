/*
 * Grows the button by 1.25 on press and restores it on release, or when the pointer leaves while
 * pressed. The scaled flag makes each multiply and divide happen at most once in turn, so the size
 * cannot drift.
 */
using UnityEngine;

public class PasaHelpNextButtonScript : MonoBehaviour 
{
	private const float scaleFactor = 1.25f;
	private bool scaled;
	private bool mouseDown;

	void Start() 
	{
	
	}

	void Update() 
	{
	
	}

	void scaleUp()
	{
		if(!scaled)
		{
			scaled = true;
			transform.localScale = new Vector3(transform.localScale.x * scaleFactor, transform.localScale.y * scaleFactor, transform.localScale.z);
		}
	}

	void scaleDown()
	{
		if(scaled)
		{
			scaled = false;
			transform.localScale = new Vector3(transform.localScale.x / scaleFactor, transform.localScale.y / scaleFactor, transform.localScale.z);
		}
	}

	void OnMouseDown()
	{
		mouseDown = true;
		scaleUp();
	}

	void OnMouseUp()
	{
		// A release without a preceding press on this button leaves the scale unchanged.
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
