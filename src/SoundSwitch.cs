/*
 * Makes a sprite button toggle sound on or off, keeping the choice in Parameters' sound flag and
 * showing OnSprite or OffSprite to match. Outside the GameSelection scene it also sets
 * Sounds.sharedInstance.SoundEnabled and pauses or plays each AudioSource on musicObject. In
 * GameSelection it changes only the stored flag and the sprite. A click counts only if the press
 * and release both happen on the collider.
 */
using UnityEngine;

public class SoundSwitch : MonoBehaviour {

	public Sprite OnSprite;
	public Sprite OffSprite;
	SpriteRenderer localSpriteRenderer;
	bool initialized = false;

	public GameObject musicObject;
	AudioSource[] ambient_loops;

	// Use this for initialization
	void Start () {
		localSpriteRenderer = GetComponent<SpriteRenderer> ();
		// OnEnable can first run before Start, when localSpriteRenderer is still unassigned, so
		// this flag makes that early call skip its work.
		initialized = true;
		OnEnable ();
		if (Application.loadedLevelName!="GameSelection") {
			// In GameSelection ambient_loops stays null, which the null check below guards
			// against.
			ambient_loops = musicObject.GetComponents<AudioSource> ();
		}
		
		if (!Parameters.getSoundFlag ()) {
			if (Application.loadedLevelName!="GameSelection") {
				Sounds.sharedInstance.SoundEnabled = false;
			}
			localSpriteRenderer.sprite = OffSprite;
			Parameters.setSoundFlag(false);
			if (ambient_loops != null) {
				foreach (AudioSource as_audio in ambient_loops) {
					as_audio.Pause ();
				}
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	bool mouseDown;

	/// <summary>
	/// Set on a press that starts on this collider; OnMouseExit clears it, so dragging off cancels
	/// the toggle.
	/// </summary>
	void OnMouseDown() {
		mouseDown = true;

	}

	void OnEnable() {
		if (initialized) {
			if (Parameters.getSoundFlag()) {
				localSpriteRenderer.sprite = OnSprite;
			} else {
				localSpriteRenderer.sprite = OffSprite;
			}
		}

	}

	void OnMouseUp() {
		if (mouseDown) {

			if (Application.loadedLevelName!="GameSelection") {
				
				// Toggles from the live Sounds state rather than from the stored flag.
				if (Sounds.sharedInstance.SoundEnabled) {
					Sounds.sharedInstance.SoundEnabled = false;
					localSpriteRenderer.sprite = OffSprite;
					Parameters.setSoundFlag(false);
					foreach (AudioSource as_audio in ambient_loops) {
						as_audio.Pause ();
					}
				} else {
					Sounds.sharedInstance.SoundEnabled = true;
					localSpriteRenderer.sprite = OnSprite;
					Parameters.setSoundFlag(true);
					foreach (AudioSource as_audio in ambient_loops) {
						as_audio.Play ();
					}				
				}
			} else {
				// Display sound parameter only
				if (Parameters.getSoundFlag()) {
					Parameters.setSoundFlag(false);
					localSpriteRenderer.sprite = OffSprite;
				} else {
					Parameters.setSoundFlag(true);
					localSpriteRenderer.sprite = OnSprite;
				}
			}
		}
		mouseDown = false;
	}

	void OnMouseExit() {
		mouseDown = false;
	}
}
