/*
 * A press-and-release share button. Pressing enlarges the sprite by scaleFactor in x and y.
 * Releasing over the object restores the size and posts a Facebook link share whose caption
 * includes Tweet.wonAmount, then logs the result text. Leaving the object while pressed restores
 * the size and clears mouseDown, so a later release shares nothing.
 */
using UnityEngine;
using Facebook;

public class FbShareButtonScript : MonoBehaviour
{		
    bool scaled = false;
    float scaleFactor = 1.25f;
    bool mouseDown = false;

    private static FacebookDelegate s_shareDelegate;
		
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
			
        // The scaled flag stops repeated presses from compounding: a scale of 1.0 becomes 1.25,
        // and dividing by 1.25 on release returns it to 1.0, while z is never changed.
        if (!scaled) {

            transform.localScale = new Vector3 (transform.localScale.x * scaleFactor, transform.localScale.y * scaleFactor, transform.localScale.z);
            scaled = true;

        } 
    }

    void OnMouseUp ()
    {
        if (mouseDown) {					
    			
            if (scaled) {
                scaled = false;
                transform.localScale = new Vector3 (transform.localScale.x / scaleFactor, transform.localScale.y / scaleFactor, transform.localScale.z);
            }
            		
            FB.ShareLink ("https://apps.facebook.com/" + FB.AppId, 
                       "I won $" + Tweet.wonAmount +" in a round." + "#pasa #casino", 
                       "After playing you will not almost put this down.", 
                       "https://share-images.example/widetitle.png",
                          delegate(FBResult result) {
							Debug.Log (result.Text);
                        });
        }
        mouseDown = false;
    }

    void OnMouseExit ()
    {
        if (mouseDown) {
    					
            if (scaled) {
                scaled = false;
                transform.localScale = new Vector3 (transform.localScale.x / scaleFactor, transform.localScale.y / scaleFactor, transform.localScale.z);
            }
            mouseDown = false;		
        }
    }
	
	
}
