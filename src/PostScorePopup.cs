using UnityEngine;

/// <summary>
/// Score popup that opens and closes only by turning its own object on and off.
/// </summary>
public class PostScorePopup : PopupUtil {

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
	}

}
