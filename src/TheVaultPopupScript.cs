using UnityEngine;

/// <summary>
/// Vault popup that also turns on its scroll content when it opens.
/// </summary>
public class TheVaultPopupScript : PopupUtil {

	public GameObject Scroll;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public override void closePopup ()
	{
		gameObject.SetActive (false);
	}
	
	public override void openPopup ()
	{
		gameObject.SetActive (true);
		// The scroll object is turned on every time the popup opens.
		Scroll.SetActive (true);
	}
}
