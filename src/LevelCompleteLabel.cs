/*
 * Slides a board in and out horizontally with iTween. showBoard moves it to targetTransform's x
 * over one second, then iTween calls oncompleteCallback, which schedules hideBoard five seconds
 * later to slide it back to originalTransform's x.
 */
using UnityEngine;
using System.Collections;

public class LevelCompleteLabel : MonoBehaviour {

    public Transform targetTransform;
    public Transform originalTransform;

    // Use this for initialization
    void Start()
    {
        transform.position = new Vector3(originalTransform.position.x, transform.position.y, transform.position.z);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void showBoard()
    {
        Hashtable parameters = new Hashtable();
        parameters.Add("x", targetTransform.position.x);
        parameters.Add("time", 1.0f);
        parameters.Add("easetype", iTween.EaseType.easeOutElastic);
        // iTween finds the callback by this string, so renaming oncompleteCallback stops the board
        // from hiding.
        parameters.Add("oncomplete", "oncompleteCallback");
        iTween.MoveTo(gameObject, parameters);
    }
    public void oncompleteCallback()
    {
        Invoke("hideBoard", 5f);
    }
    public void hideBoard()
    {
        Hashtable parameters = new Hashtable();
        parameters.Add("x", originalTransform.position.x);
        parameters.Add("time", 1.0f);
        parameters.Add("easetype", iTween.EaseType.easeInElastic);
        iTween.MoveTo(gameObject, parameters);
    }
}
