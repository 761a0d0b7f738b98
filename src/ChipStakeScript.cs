/*
 * A chip showing a bet value that can fly to the object tagged "gamepot" while fading out, both
 * over two seconds. When the move finishes, iTween calls safeDestroy, which adds the chip's value
 * to the pot total. The first instance to wake becomes sharedInstance and is never moved or
 * destroyed.
 */
using UnityEngine;
using System.Collections;

public class ChipStakeScript : MonoBehaviour {
	private GameObject gamepot;
	public TextMesh BetText;
	int betValue;
	public SpriteRenderer localSpriteRenderer;
	public static ChipStakeScript sharedInstance;
	#region Getters/Setters
		public int BetValue
		{
			get{ return betValue;}
			set{ betValue = value;} 
		}
		
	#endregion
	// Use this for initialization
	void Awake() 
	{
		if(sharedInstance == null)
		sharedInstance = this;
		gamepot = GameObject.FindWithTag("gamepot");
	}
	
	public void init(int betVal, Sprite chipSprite)
	{
		betValue = betVal;
		localSpriteRenderer.sprite = chipSprite;
		BetText.text = "$" + Parameters.WesternNumber(betVal);
	}
	
	
	void onEnable()
	{
	}
	
	public void safeDestroy()
	{
		Parameters.GamePotAmount += betValue;
		// The shared instance still adds its value to the pot but stays alive.
		if(this != sharedInstance)
		{
			
			Destroy(gameObject);
		}
	}
	// Update is called once per frame
	void Update () {
	}
	
	public void moveToPot()
	{
		
		// Zero-value chips stay where they are, so nothing reaches the pot for them.
		if(betValue > 0 && this != sharedInstance)
		{
		   Hashtable moveArgs = new Hashtable(); 
		moveArgs.Add("x", gamepot.transform.position.x);
		moveArgs.Add("y", gamepot.transform.position.y);
		moveArgs.Add("time", 2.0f);
		moveArgs.Add("oncomplete", "safeDestroy");
        moveArgs.Add("easetype", iTween.EaseType.easeInQuint);
		iTween.MoveTo(gameObject, moveArgs);
		
		Hashtable fadeArgs = new Hashtable();
        fadeArgs.Add("a", 0.0f);
        fadeArgs.Add("time", 2.0f);
        fadeArgs.Add("easetype", iTween.EaseType.easeInQuint);
        iTween.ColorTo(gameObject, fadeArgs);
		}
	}
	
}
