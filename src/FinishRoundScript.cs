using UnityEngine;
using Parse;


public class FinishRoundScript : MonoBehaviour {

	bool mouseDown = false;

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
    }
		
    void OnMouseUp ()
    {
        if (mouseDown) {
				  	
			// A tournament round below 5, the last, continues to the next game; otherwise return to
			// game selection.
			if (Parameters.current_mode == (int)GameTypeKeys.TOURNAMENT && Parameters.getCurrentRoundNumber() < 5){
					Parameters.incrementRoundCounts ();
					Application.LoadLevel ("PlayNowGame");
				}else{
					Application.LoadLevel ("GameSelection");
				}	    			
        }

		// Cleared on every release so a later release without a press does nothing.
		mouseDown = false;
    }
		
    void OnMouseExit ()
	{
        mouseDown = false;
    }	
}
