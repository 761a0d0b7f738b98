/*
 * Shows level and silver-card progress, recomputed each time the object is enabled or
 * updateProgress is called.
 */
using UnityEngine;

public class LevelProgress : MonoBehaviour {

	public TextMesh CurrentLevelText;
	public TextMesh NextLevelText;
	public TextMesh CompletedText;

	// Use this for initialization
	void Start () {
	
	}

	void OnEnable(){
		Debug.Log ("LevelProgress OnEnable callled and Tag is:" + transform.gameObject.tag);
		int currentLevel = Parameters.currentParseObject.Get<int> ("userLevel");
		// LevelPoints must have an entry at currentLevel + 1.
		float maxCardPoints = Player1Script.LevelPoints[currentLevel + 1];
		float nextLevelPoints = Player1Script.LevelPoints[currentLevel + 1];
		float silver = Parameters.currentParseObject.Get<int>("Silver");

		CurrentLevelText.text = "Current\nLevel:" + currentLevel;
		CompletedText.text = "You have ("+silver+"/"+nextLevelPoints+") Silver Cards.";
		// The bar's x scale is silver over the next level's points: 30 of 120 gives 0.25, and zero
		// silver gives 0.
		transform.localScale = new Vector3(
			silver > 0 ? 1.0f * (silver / maxCardPoints) : 0.0f,
			transform.localScale.y,
			transform.localScale.z
			);
	}

	public void updateProgress(){
		OnEnable();
	}

	// Update is called once per frame
	void Update () {
	
	}
}
