using UnityEngine;

/// <summary>
/// Closes the winner popup when the button is pressed and released over it.
/// </summary>
public class WinnerPopupCloseButton : MonoBehaviour
{
    public GameObject winnerPopup; 
    
    private bool mouseDown;         // is the mouse over the object?
    private bool scaled;            // have we been scaled?
    private float scaleFactor = 1.25f;    // hover upscale factor

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnMouseDown()
    {
        mouseDown = true;
        // The scaled flag guarantees the scale-up is applied at most once per press, and undone
        // exactly once.
        if (!scaled)
        {
            // scale up
            scaled = true;
            transform.localScale = new Vector3(transform.localScale.x * scaleFactor,
                transform.localScale.y * scaleFactor,
                transform.localScale.z);
        }
    }

    void OnMouseUp()
    {
        // if we release the mouse over the object
        if (mouseDown)
        {
            // reset size
            if (scaled)
            {
                scaled = false;
                transform.localScale = new Vector3(transform.localScale.x / scaleFactor,
                transform.localScale.y / scaleFactor,
                transform.localScale.z);
            }
            // The popup is only hidden if the press started on this button.
            winnerPopup.SetActive(false);
        }
        mouseDown = false;
    }

    void OnMouseExit()
    {
        // if we release the mouse when not over the object

        // reset size
        if (mouseDown && scaled)
        {
            scaled = false;
            transform.localScale = new Vector3(transform.localScale.x / scaleFactor,
            transform.localScale.y / scaleFactor,
            transform.localScale.z);
        }
        mouseDown = false;
    }
}
