/*
 * Facebook login button on the game-selection screen. Pressing it enlarges it by 1.25, and
 * releasing over it sets Login.needToLoginForFB and loads the Login scene. Any left-button release
 * in Update restores the size captured in Start and clears the press state.
 */
using UnityEngine;

public class GameSelectionFBLogin : MonoBehaviour {
    const float scaleFactor = 1.25f;
    private float scaledX;
    private float scaledY;
    private float unscaledX;
    private float unscaledY;
    private bool scaled = false;
    private bool mouseDown = false;

	// Use this for initialization
	void Start () {
        scaledX = transform.localScale.x * scaleFactor;
        scaledY = transform.localScale.y * scaleFactor;
        unscaledX = transform.localScale.x;
        unscaledY = transform.localScale.y;
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetMouseButtonUp(0))
        {
            mouseDown = false;
            scaled = false;
            transform.localScale = new Vector3(unscaledX, unscaledY, transform.localScale.z);
        }
	}
    void OnMouseDown()
    {
        mouseDown = true;
        if (!scaled)
        {
            scaled = true;
            transform.localScale = new Vector3(scaledX, scaledY, transform.localScale.z);
        }
    }

    void OnMouseUpAsButton()
    {
        mouseDown = false;
        if (scaled)
        {
            // This is a static field, so the flag is still set after the scene loads.
            Login.needToLoginForFB = true;
            Application.LoadLevel("Login");
            scaled = false;
            // The scale is restored after LoadLevel is called; the scene change is not applied
            // until later in the frame.
            transform.localScale = new Vector3(unscaledX, unscaledY, transform.localScale.z);
        }
    }
}
