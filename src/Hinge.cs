using UnityEngine;

/// <summary>
/// Keeps its transform pinned to the start position and plays a tick on each collision.
/// </summary>
public class Hinge : MonoBehaviour {
	
	public HingeJoint2D hinge;
	public Rigidbody2D localRigidbody;
	private Vector2 initialPosition ;
	public Vector3 position;
	// Use this for initialization
	void Start () {
		position = transform.position;
	}
	
	void OnCollisionEnter2D(Collision2D collider)
	{
				MenuSoundScript.SharedInstance.play_WheelTick ();
	}
	
	// Update is called once per frame
	void Update () {

	}
	void FixedUpdate()
	{
		// Re-pinned every physics step so collisions cannot push it away.
		transform.position = position;
	}
}
