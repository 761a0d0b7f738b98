using UnityEngine;

public class waiting_loop : MonoBehaviour {
	
	public Login loginScript;
	bool increasing;
	public float speed;
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		RotateLeft();
	}
	void RotateLeft()
	{
		// Turns by speed degrees each frame, so the rate follows the frame rate.
		transform.Rotate(Vector3.forward * speed);
	}
}
