using UnityEngine;

public class WheelTicker : MonoBehaviour {

	public WheelTicker()
		{
		}
	/// <summary>
	/// Plays the tick sound on every 2D collision with this object.
	/// </summary>
	void OnCollisionEnter2D(Collision2D collision)
	{
		MenuSoundScript.SharedInstance.play_WheelTick ();
	}	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
			
	}
}
