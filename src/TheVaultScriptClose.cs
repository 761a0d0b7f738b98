using UnityEngine;

/// <summary>
/// Closes the vault popup by turning it off directly.
/// </summary>
public class TheVaultScriptClose : MonoBehaviour {
	
	private bool mouseDown;
	public GameObject TheVaultPopup;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void OnMouseUp()
	{
		if (mouseDown) {
			
			TheVaultPopup.SetActive(false);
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
