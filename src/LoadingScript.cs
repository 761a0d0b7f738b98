using UnityEngine;

public class LoadingScript : MonoBehaviour {
	
	public TextMesh LoadingText;
	
	// Use this for initialization
	void Start () {
		Application.LoadLevelAsync("PlayNowGame");

		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
}
