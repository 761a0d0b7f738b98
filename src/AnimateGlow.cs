/*
 * Pulses the sprite's alpha down and up by 1/30 each frame during unpaused gameplay or initial
 * risking; otherwise alpha stays at 1.
 */
using UnityEngine;

public class AnimateGlow : MonoBehaviour {

	float AlphaOffset						= -1.0f/30.0f; 
	SpriteRenderer localSpriteRenderer;

	// Use this for initialization
	void Start () {
		localSpriteRenderer = this.GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
		if ( ((!Parameters.gameIsPaused) && (Parameters.currentGameState == Parameters.GAMEPLAY)) || (Parameters.currentGameState == Parameters.INITIAL_RISKING )){
			Color localColour = localSpriteRenderer.color;
			localColour.a+=AlphaOffset;

			// Alpha 1/30 steps to 0, the sign flips, and it lands on 2/30, so each bound turns
			// direction.
			if (localColour.a >=1 || localColour.a <= 0){
				AlphaOffset = -AlphaOffset;
				localColour.a+=2*AlphaOffset;
			}
			localSpriteRenderer.color = localColour;				
		}else{
			Color localColour = localSpriteRenderer.color;
			localColour.a= 1;
			localSpriteRenderer.color = localColour;				
		}
	}
}
