/*
 * Toggles the shared Parameters.helpIsEnabled flag and tints the sprite with the enabled or
 * disabled color, both at Start and after each completed click.
 */
using UnityEngine;

public class HelpButtonScript : MonoBehaviour
{
	SpriteRenderer localSpriteRenderer;
	public Color colorOfEnabledHelp;
	public Color colorOfDisabledHelp;
	
	bool mouseDown = false;
	
	// Use this for initialization
	void Start ()
	{ 	
		localSpriteRenderer = GetComponent<SpriteRenderer>();
		
		if (Parameters.helpIsEnabled){
			localSpriteRenderer.color = colorOfEnabledHelp;			
		}else{
			localSpriteRenderer.color = colorOfDisabledHelp;			
		}
	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	void OnMouseDown ()
	{
		mouseDown = true;     		
    }
		
    void OnMouseUp ()
	{
        // A click counts only when press and release both land on this object; OnMouseExit clears
        // mouseDown, so dragging off cancels the toggle.
        if (mouseDown) {										    			
			if(Parameters.helpIsEnabled) {
				Parameters.helpIsEnabled = false;					
				localSpriteRenderer.color = colorOfDisabledHelp;				
			}
			else {
				Parameters.helpIsEnabled = true;					
				localSpriteRenderer.color = colorOfEnabledHelp;								
			}			
        }

		mouseDown = false;
    }
		
    void OnMouseExit ()
	{
        mouseDown = false;
    }	
			
}
