using UnityEngine;

/// <summary>
/// Achievements tab button: a tap shows the achievements panel, hides the other two and turns the button red.
/// </summary>
public class AchievementsScriptButton : MonoBehaviour {
    public GameObject Statistic_bg;
    public Sprite Statistic_black_button;
    public Sprite Statistic_Red_button;
    public GameObject Achievement_bg;
    public Sprite Achievement_black_button;
    public Sprite Achievement_Red_button;
    public GameObject Trophies_bg;
    public Sprite Trophies_black_button;
    public Sprite Trophies_Red_button;
    private SpriteRenderer buttonSpriteRenderer;
    private bool mouseDown;

	// Use this for initialization
	void Start () {
        buttonSpriteRenderer = this.GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update () {


	}

    /// <summary>
    /// Buttons act only when press and release both land on the button.
    /// </summary>
    void OnMouseUp()
    {
        if (mouseDown){
            Achievement_bg.SetActive(true);
            Statistic_bg.SetActive(false);
            Trophies_bg.SetActive(false);
            buttonSpriteRenderer.sprite = Achievement_Red_button;
        }
        mouseDown = false;
    }

    void OnMouseDown()
    {
        mouseDown = true;
    }

    void OnMouseExit()
    {
        if (mouseDown)
        {
        }
        mouseDown = false;
    }
}
