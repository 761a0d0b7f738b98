/*
 * Loads the Registration scene when a press that began on this object is released, unless the
 * curtain object is active.
 */
using UnityEngine;

public class RegisterButton : MonoBehaviour {
	private bool mouseDown;
	public GameObject curtain;
	void OnMouseDown()
    {
		mouseDown = true;
	}
	void OnMouseExit()
    {
		mouseDown = false;
	}
	void OnMouseUp()
    {
		if(mouseDown && !curtain.activeSelf)
        {
        	Application.LoadLevel("Registration");
		}
		mouseDown = false;
	}
}
