/*
 * A button that grows by 1.25 when pressed. On release it hides the help popup, unpauses the game,
 * saves the pasa_domino_help flag and turns dominoHelpIsEnabled off.
 */
using UnityEngine;

public class DominoPopupCloseButtonScript : MonoBehaviour 
{
	bool mouseDown;
	private float scaleFactor = 1.25f;

	public GameObject PasaHelperPopup;


	void Start() 
	{
	
	}

	void Update() 
	{
	
	}

	void OnMouseDown()
	{
		mouseDown = true;
		transform.localScale = new Vector3(transform.localScale.x * scaleFactor, transform.localScale.y * scaleFactor, transform.localScale.z);
	}

	void OnMouseUp()
	{
		if(mouseDown)
		{
			transform.localScale = new Vector3(transform.localScale.x / scaleFactor, transform.localScale.y / scaleFactor, transform.localScale.z);
			PasaHelperPopup.SetActive(false);
			// These steps run only when press and release both happen on this button.
			Parameters.gameIsPaused=false;
			Parameters.saveFlag("pasa_domino_help");
			Parameters.dominoHelpIsEnabled = false;

		}
		mouseDown = false;
	}
	
	void OnMouseExit() 
	{
		// Dragging off while pressed only shrinks the button back; the later release then does
		// nothing because mouseDown is false.
		if(mouseDown)
		{
			transform.localScale = new Vector3(transform.localScale.x / scaleFactor, transform.localScale.y / scaleFactor, transform.localScale.z);
		}
		mouseDown = false;
	}
}
