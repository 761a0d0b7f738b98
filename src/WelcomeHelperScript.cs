using UnityEngine;

/// <summary>
/// Pauses play as soon as the welcome helper appears.
/// </summary>
public class WelcomeHelperScript : MonoBehaviour
{

	void Start ()
	{

		Parameters.gameIsPaused = true;

	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
