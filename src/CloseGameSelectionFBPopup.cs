/*
 * Close button for the Facebook game-selection popup. Pressing it enlarges it by 1.25, and
 * releasing over it hides the popup and restores its size. Update restores the size and clears the
 * state on any left-button release, so a press dragged off the button just shrinks back.
 */
using UnityEngine;

public class CloseGameSelectionFBPopup : MonoBehaviour
{
    const float scaleFactor = 1.25f;
    private float scaledX;
    private float scaledY;
    private float unscaledX;
    private float unscaledY; 
    private bool scaled = false;
    public GameObject facebookGameselectionPopup;
    private bool mouseDown = false;
    
    void Start()
    {
        // Sizes are read once in Start; later changes to the transform's scale are not picked up.
        scaledX = transform.localScale.x * scaleFactor;
        scaledY = transform.localScale.y * scaleFactor;
        unscaledX = transform.localScale.x;
        unscaledY = transform.localScale.y;
    }
    
    void Update()
    { 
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
        // The popup is hidden only while scaled still holds the mark set by OnMouseDown.
        if (scaled)
        {
            facebookGameselectionPopup.SetActive(false);
            scaled = false;
            transform.localScale = new Vector3(unscaledX, unscaledY, transform.localScale.z);
        }
    }
}
