using UnityEngine;
public class Login_network_okbutton : MonoBehaviour {
	
	bool mouseDown = false;
	public Login loginScript;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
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
		// Reloads the Login scene, but only while the network-lost notice is showing and the press
		// began here.
		if (mouseDown && GameServer.network_lost_showing)
		{
			Application.LoadLevel("Login");
		}
		mouseDown = false;
	}
}
