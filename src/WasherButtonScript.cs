/*
 * Handle dragged up and down along the washer while the game is in the WASHING state. Update does
 * its own hit testing. A left press converts the pointer to world space and starts a drag only if
 * it falls inside this renderer's bounds. Any pointer movement then moves the handle to the
 * pointer's y while checkLimit allows it, and releasing the button ends the drag.
 */
using UnityEngine;

public class WasherButtonScript : MonoBehaviour
{
    private bool mouseDown;
    public GameObject Washer;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 input = Input.mousePosition;
        if (Input.GetMouseButtonDown(0))
        {
            Logging.Log("MouseButton Down");
            input.z = (40.0F + transform.position.z);
            input = Camera.main.ScreenToWorldPoint(input);
            if (transform.GetComponent<Renderer>().bounds.Contains(input))
            {
                OnMouseDown();
            }
        }

        if (Mathf.Abs(Input.GetAxis("Mouse X")) > 0 || Mathf.Abs(Input.GetAxis("Mouse Y")) > 0)
        {
            OnMouseMove();
        }

        if (Input.GetMouseButtonUp(0))
        {
            Logging.Log("Mousebutton up");
            OnMouseUp();
        }
    }

    void OnMouseUp()
    {
        mouseDown = false;
    }

    void OnMouseDown()
    {
        // A press outside WASHING never starts a drag, so the handle stays put in other states.
        if (Parameters.currentGameState == Parameters.WASHING)
        {
            mouseDown = true;
        }
    }

    void OnMouseMove()
    {
        if (mouseDown)
        {
            Vector3 input = Input.mousePosition;
            input.z = (-40.0F) + transform.position.z;
            input = Camera.main.ScreenToWorldPoint(input);

            if (checkLimit(input.y))
                transform.position = new Vector3(transform.position.x, input.y, transform.position.z);
        }
    }

    /// <summary>
    /// Returns true only when the handle, centred on offset, fits inside the washer's vertical
    /// extent. For example, a washer at y 0 with height 4 and a handle of height 1 accepts offsets
    /// from -1.5 to 1.5.
    /// </summary>
    bool checkLimit(float offset)
    {
        if (Washer.transform.position.y + Washer.transform.GetComponent<Renderer>().bounds.size.y * .5 >= offset
                    + transform.GetComponent<Renderer>().bounds.size.y * .5f)
        {
            if (Washer.transform.position.y - Washer.transform.GetComponent<Renderer>().bounds.size.y * .5 <= offset - transform.GetComponent<Renderer>().bounds.size.y * .5f)
            {
                return true;
            }
        }

        return false;
    }
}
