/*
 * Share button that grows while pressed and, when released over itself, opens a Twitter intent
 * whose message quotes the static wonAmount. Web builds pass the URL to the page's JavaScript
 * function tweet through Application.ExternalCall. Other platforms open it with
 * Application.OpenURL.
 */
using UnityEngine;

public class Tweet : MonoBehaviour
{
    private const string TWITTER_ADDRESS = "http://twitter.com/intent/tweet";
    private const string TWEET_LANGUAGE = "en";

    /// <summary>
    /// Static and read at release, so the amount shared is whatever it holds at that moment.
    /// </summary>
    public static int wonAmount = 0;

    private bool mouseDown;         // is the mouse over the object?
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
        // A press scales x and y up by 1.25; release or exit divides by the same factor, so the
        // size returns to what it was.
        mouseDown = true;
        transform.localScale = new Vector3(transform.localScale.x * scaleFactor,
            transform.localScale.y * scaleFactor,
            transform.localScale.z);
    }

    void OnMouseUp()
    {
        if (mouseDown)
        {
            transform.localScale = new Vector3(transform.localScale.x / scaleFactor,
            transform.localScale.y / scaleFactor,
            transform.localScale.z);

            if (Application.platform == RuntimePlatform.WindowsWebPlayer ||
                Application.platform == RuntimePlatform.OSXWebPlayer || Application.platform == RuntimePlatform.WebGLPlayer)
            {

                // The message and the language are URL-escaped separately and appended as the text
                // and lang query parameters.
                string tweetShareLink = TWITTER_ADDRESS + "?text=" + WWW.EscapeURL("I won $" + Tweet.wonAmount + " in pasa casino game.Come lets play! #pasa #casino") + "&lang=" +
                    WWW.EscapeURL(TWEET_LANGUAGE);
                Application.ExternalCall("tweet",tweetShareLink);

            }
            else
            {
                Application.OpenURL(TWITTER_ADDRESS + "?text=" + WWW.EscapeURL("I won $" + Tweet.wonAmount + " in pasa casino game.Come lets play! #pasa #casino") + "&lang=" +
                    WWW.EscapeURL(TWEET_LANGUAGE));
            }
        }
        mouseDown = false;
    }

    /// <summary>
    /// Leaving while pressed restores the size and clears mouseDown, so a later release does not
    /// share.
    /// </summary>
    void OnMouseExit()
    {
        // if we release the mouse when not over the object

        // reset size
        if (mouseDown)
        {
            transform.localScale = new Vector3(transform.localScale.x / scaleFactor,
            transform.localScale.y / scaleFactor,
            transform.localScale.z);
        }
        mouseDown = false;
    }
}
