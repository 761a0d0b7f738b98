/*
 * Confirm button of the leave-game prompt: a completed click restores the enlarged pressed size
 * and loads the GameSelection scene, which leaves the current game.
 */
using UnityEngine;

public class LeaveGameAccept : MonoBehaviour {

	bool mouseDown = false;
	bool scaled = false;
	float scaleFactor = 1.25f;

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
		
		if (!scaled){
			scaled = true;
			
			transform.localScale = new Vector3(transform.localScale.x*scaleFactor, transform.localScale.y*scaleFactor, transform.localScale.z);
		}
    } 
	
    void OnMouseUp ()
    {
		if (mouseDown){
			
			if (scaled){
				scaled = false;				
				transform.localScale = new Vector3(transform.localScale.x/scaleFactor, transform.localScale.y/scaleFactor, transform.localScale.z);
			}
						
			Application.LoadLevel("GameSelection");
		}
		
		mouseDown = false;
    }
		
    void OnMouseExit ()
	{
        // Leaving while pressed shrinks the button back and clears mouseDown, so a release
        // elsewhere does not leave the game; scaled prevents shrinking twice.
        if (mouseDown){
			
			if (scaled){
				scaled = false;				
				transform.localScale = new Vector3(transform.localScale.x/scaleFactor, transform.localScale.y/scaleFactor, transform.localScale.z);
			}						
        }
		
		mouseDown = false;
    }
	
}
