/*
 * Shows a prize's sprite and highlight text, then hides itself 3.5 seconds later.
 */
using UnityEngine;

public class PrizeHighlight : MonoBehaviour {
	
	public SpriteRenderer localSpriteRenderer;
	
	
	public TextMesh PrizeText;	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void setPrize (PrizeScript prize) {
		
				gameObject.SetActive (true);
				localSpriteRenderer.sprite = prize.gameObject.GetComponent<SpriteRenderer> ().sprite;
				PrizeText.text = prize.highlightText ();
				// Each call schedules its own hide by name, and earlier pending hides are not
				// cancelled.
				Invoke ("closeHighlight", 3.5f);
		}	
		
	public void closeHighlight ()
		{
				gameObject.SetActive (false);
		}

}
