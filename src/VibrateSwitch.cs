/*
 * Toggle button for vibration that shows an on or off sprite taken from the stored flag.
 */
using UnityEngine;

public class VibrateSwitch : MonoBehaviour {

	public Sprite OnSprite;
	public Sprite OffSprite;
	private SpriteRenderer localSpriteRenderer;
	private bool initialized;
	bool mouseDown;
	// Use this for initialization
	void Start () {
		localSpriteRenderer = GetComponent<SpriteRenderer> ();
		// OnEnable runs before Start on first activation, so the initialized guard skips it until
		// the renderer is cached, and Start then calls it once to set the sprite.
		initialized = true;
		OnEnable ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnMouseDown ()
	{
		mouseDown = true;	
	}
	
	void OnEnable ()
	{
		if (initialized) {
			if (Parameters.getVibrateFlag ()) {
				localSpriteRenderer.sprite = OnSprite;
			} else {
				localSpriteRenderer.sprite = OffSprite;
			}
		}
	}
	
	
	void OnMouseUp ()
	{
		if (mouseDown) {
			// Outside the GameSelection scene the live Sounds setting is toggled and the flag
			// saved; in that scene only the stored flag is flipped.
			if (Application.loadedLevelName != "GameSelection") {
				if (Sounds.sharedInstance.VibrateEnabled) {
					Sounds.sharedInstance.VibrateEnabled = false;
					localSpriteRenderer.sprite = OffSprite;
					Parameters.setVibrateFlag (false);
				} else {
					Sounds.sharedInstance.VibrateEnabled = true;
					localSpriteRenderer.sprite = OnSprite;
					Parameters.setVibrateFlag (true);
				}
			} else {
				if (Parameters.getVibrateFlag ()) {
					Parameters.setVibrateFlag (false);
					localSpriteRenderer.sprite = OffSprite;
				} else {
					Parameters.setVibrateFlag (true);
					localSpriteRenderer.sprite = OnSprite;
				}
			}	
		}			
		mouseDown = false;
	}

	void OnMouseExit ()
	{
		if (mouseDown) {
		}
		mouseDown = false;
	}
}
