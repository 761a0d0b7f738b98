/*
 * Trophies tab button: a release over it after a press shows Trophies_bg, hides Statistic_bg and
 * Achievement_bg and switches its own sprite to Trophies_Red_button.
 */
using UnityEngine;

public class TrophiesScriptButton : MonoBehaviour {

	private bool mouseDown;

	private SpriteRenderer buttonSpriteRenderer;
	public GameObject Statistic_bg;
	public Sprite Statistic_black_button;
	public Sprite Statistic_Red_button;
	public GameObject Achievement_bg;
	public Sprite Achievement_black_button;
	public Sprite Achievement_Red_button;
	public GameObject Trophies_bg;
	public Sprite Trophies_black_button;
	public Sprite Trophies_Red_button;

	// Use this for initialization
	void Start () {
		// The renderer is cached here, so a SpriteRenderer must already be on this object before
		// the first click.
		buttonSpriteRenderer = GetComponent<SpriteRenderer> ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnMouseUp()
	{
		if (mouseDown) {
			Trophies_bg.SetActive(true);
			Statistic_bg.SetActive(false);
			Achievement_bg.SetActive(false);
			buttonSpriteRenderer.sprite = Trophies_Red_button;
		}
		mouseDown = false;
	}
	void OnMouseDown()
	{
		mouseDown = true;
	}
	void OnMouseExit()
	{
		if (mouseDown) {
		}
		// Clearing the flag on exit means a release after dragging off the button changes no
		// panels.
		mouseDown = false;
	}
}
