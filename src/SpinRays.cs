using UnityEngine;

public class SpinRays : MonoBehaviour {
	public float speed;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Turns by speed degrees each frame, so the visible rate follows the frame rate.
		transform.Rotate (new Vector3 (0, 0, speed));
	}
}
