using UnityEngine;

/// <summary>
/// Statistics tab button; the sprites and panels given here are not used by the handlers.
/// </summary>
public class StatisticsScriptButton : MonoBehaviour {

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
		// The renderer is read once at start and is not used after that.
		buttonSpriteRenderer = GetComponent<SpriteRenderer> ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnMouseUp()
	{
		if (mouseDown) {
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
		mouseDown = false;
	}

}
