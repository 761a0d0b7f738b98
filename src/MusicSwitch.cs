/*
 * Toggles background music from a clickable sprite, showing the on or off image to match the flag
 * stored through Parameters. A click counts only when the press and the release both land on this
 * sprite. Outside the "GameSelection" scene the toggle follows Sounds and saves the flag; inside
 * it, the stored flag drives GameBGMusic.
 */
using UnityEngine;

public class MusicSwitch : MonoBehaviour {

	public Sprite OnSprite;//on img
	public Sprite OffSprite;//off img
	private SpriteRenderer localSpriteRenderer;
	private bool initialized;
	private bool mouseDown;//only when mousedown and mouseup at some same sprite is valid
	// Use this for initialization
	void Start () {
		localSpriteRenderer = GetComponent<SpriteRenderer> ();
		initialized = true;
		// The first OnEnable runs before Start, while the renderer is not yet cached, so the
		// initialized guard skips it and Start runs it here.
		OnEnable ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnMouseDown(){
		mouseDown = true;
	}

	void OnEnable(){
		if (initialized) {
			if(Parameters.getMusicFlag()){
				localSpriteRenderer.sprite = OnSprite;
			}else{
				localSpriteRenderer.sprite = OffSprite;
			}
		}
	}
	
	void OnMouseUp(){
		if (mouseDown){
			if(Application.loadedLevelName != "GameSelection"){
				if(Sounds.sharedInstance.MusicEnabled){
					Sounds.sharedInstance.MusicEnabled = false;
					localSpriteRenderer.sprite = OffSprite;
					Parameters.setMusicFlag(false);
				}else{
					Sounds.sharedInstance.MusicEnabled = true;
					localSpriteRenderer.sprite = OnSprite;
					Parameters.setMusicFlag(true);
				}
			}else{
				if(Parameters.getMusicFlag()){
					Parameters.setMusicFlag(false);
					localSpriteRenderer.sprite = OffSprite;
					GameBGMusic.ShareInstance.stopMusic();
				}else{
					Parameters.setMusicFlag(true);
					localSpriteRenderer.sprite = OnSprite;
					GameBGMusic.ShareInstance.startMusic();
				}
			}
		}
		mouseDown = false;
	}

	void OnMouseExit(){
		if (mouseDown){
		}
		// Leaving the sprite cancels the press, so a release elsewhere changes nothing.
		mouseDown = false;
	}
}
