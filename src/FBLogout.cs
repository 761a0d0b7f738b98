/*
 * Logout button that grows by 10 percent while pressed. When released over it with Facebook logged
 * in, it logs out, stores -1 under loginType and loads the Login scene. Any left-button release
 * restores the size captured in Start.
 */
using UnityEngine;
using Facebook;

public class FBLogout : MonoBehaviour {
    private Vector3 initScale;
    private Vector3 hoverScale;
	// Use this for initialization
	void Start () {
        initScale = new Vector3(transform.localScale.x, transform.localScale.y, transform.localScale.z);
        hoverScale = new Vector3(transform.localScale.x * 1.1f, transform.localScale.y * 1.1f, transform.localScale.z);
	}
	
	// Update is called once per frame
	void Update () {

        if (Input.GetMouseButtonUp(0))
        {
            transform.localScale = initScale;
        }
	}

    void OnMouseDown()
    {
        transform.localScale = hoverScale;
    }

    void OnMouseExit()
    {
    }

    void OnMouseUpAsButton()
    {
        transform.localScale = initScale;
        if (FB.IsLoggedIn)
        {
            FB.LogOut();
            PlayerPrefs.SetInt("loginType", -1);
            Application.LoadLevel("Login");
        }

    }

   
}
