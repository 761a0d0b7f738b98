/*
 * Confirm button that zooms to 2.5 while pressed and hides its parent popup, at scale 2, when
 * released over it or on any left-button release seen in Update.
 */
using UnityEngine;

public class DriverPopupConfirm : MonoBehaviour {
	/// <summary>
	/// The rest scale is the fixed value 2, not the one set on the transform.
	/// </summary>
	const float initScale = 2f;
	private float ZoomScale = initScale * 1.25f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetMouseButtonUp(0))
        {
            transform.localScale = new Vector3(initScale, initScale, transform.localScale.z);
            this.transform.parent.gameObject.SetActive(false);
        }
	}
    void OnMouseDown()
    {
        transform.localScale = new Vector3(ZoomScale, ZoomScale, transform.localScale.z);
    }
    void OnMouseUpAsButton()
    {
        transform.localScale = new Vector3(initScale, initScale, transform.localScale.z);
		this.transform.parent.gameObject.SetActive(false);
    }

    
}
