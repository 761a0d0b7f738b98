using UnityEngine;

/// <summary>
/// Shows or hides this popup by activating its own object.
/// </summary>
public class FacebookLoginPopup : PopupUtil
{
	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {
	}
    public override void closePopup()
    {
        gameObject.SetActive(false);
    }

    public override void openPopup()
    {
        this.gameObject.SetActive(true);
    }
}
