using UnityEngine;

public class GameHelperDoubleDominoScript : MonoBehaviour {
	
	public string rank;	
	SpriteRenderer localSpriteRenderer;

	// Use this for initialization
	void Start ()
	{    
		localSpriteRenderer = GetComponent<SpriteRenderer>();
			
		// The sprite is chosen by rank from the current theme, so rank must be set before Start.
		localSpriteRenderer.sprite = ThemeManager.SharedInstance.getPasaSprite(rank);
	}
	
	// Update is called once per frame
	void Update ()
	{	
		
	}
}
