using UnityEngine;

/// <summary>
/// Room filter popup that resets the buy-in slider each time it opens.
/// </summary>
public class RoomFilterPopup : PopupUtil {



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
		// Needs an object called "background" with a GameSelectionScript on it in the scene.
		GameSelectionScript gameSelectionScript = GameObject.Find ("background").GetComponent<GameSelectionScript>();
			// The slider goes back to 0 so an earlier buy-in is not carried into this one.
			gameSelectionScript.SliderValue = 0.0f;
			gameObject.SetActive (true);
	}
}
