using UnityEngine;

/// <summary>
/// Base class for popups that PopupOpener can open and close.
/// </summary>
public abstract class PopupUtil : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	public abstract void closePopup();
	public abstract void openPopup();


}
