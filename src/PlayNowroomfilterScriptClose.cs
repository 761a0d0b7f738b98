using UnityEngine;

/// <summary>
/// Closes the room filter by turning its object off; it keeps no state of its own.
/// </summary>
public class PlayNowroomfilterScriptClose : MonoBehaviour {

	private bool mouseDown;
	public GameObject RoomFilterPopup;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnMouseUp()
	{
		// Only a press that started on this button can close the popup.
		if (mouseDown) {

			RoomFilterPopup.SetActive(false);
		}
		mouseDown = false;
	}
	void OnMouseDown()
	{
		mouseDown = true;
		
	}
	void OnMouseExit()
	{
		if (mouseDown) {
		}
		mouseDown = false;
	}
}
