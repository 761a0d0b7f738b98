/*
 * Cancel button of the leave-game prompt: a completed click restores the button's size and
 * deactivates its parent object, which closes the prompt and keeps the game running.
 */
using UnityEngine;

public class LeaveGameReject : MonoBehaviour {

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
						
			// Deactivating the parent also hides this button, so the size is restored first;
			// otherwise the button would reappear enlarged the next time the prompt opens.
			transform.parent.gameObject.SetActive(false);
		}
		
		mouseDown = false;
    }
		
    void OnMouseExit ()
	{
        if (mouseDown){
			
			if (scaled){
				scaled = false;				
				transform.localScale = new Vector3(transform.localScale.x/scaleFactor, transform.localScale.y/scaleFactor, transform.localScale.z);
			}						
        }
		
		mouseDown = false;
    }
	
}
