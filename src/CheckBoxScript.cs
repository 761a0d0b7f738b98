/*
 * A toggle checkbox that flips its sprite on a click that both starts and ends on it. Checking is
 * refused when the stake plus the bet would exceed player 1's vault. In that case a tooltip is
 * shown at full opacity and faded out over four seconds by an iTween value tween, whose update and
 * complete callbacks come back to this object. Start and OnEnable both reset the box to unchecked.
 */
using UnityEngine;
using System.Collections;

public class CheckBoxScript : MonoBehaviour {
	public Sprite uncheckedSprite, checkedSprite;
	private SpriteRenderer localSpriteRenderer;
	public bool isChecked;
	public TextMesh checkBoxname;
	public TextMesh ToolTip;
	public playnowscript gamescript;
	
	//full screen touch detection
	private bool mouseDown ;
	
	
	#region Methods

	public void FlashToolTip()
	{
		
		ToolTip.gameObject.SetActive(true);
		// Stopping any running tween on the tooltip first lets a repeated refusal restart the fade
		// from full opacity instead of running two tweens at once.
		iTween.Stop(ToolTip.gameObject);
		
		Color currentColor = ToolTip.color;
		
		Color fromColor = new Color(currentColor.r, currentColor.g, currentColor.b, 1.0f);
		Color toColor = new Color(currentColor.r, currentColor.g, currentColor.b, 0.0f);
		
		
		currentColor.a = 1.0f;
		ToolTip.color = currentColor;
		
		
		Hashtable ht = new Hashtable();
		
		
		ht.Add("from", fromColor);
		ht.Add("to", toColor);
		ht.Add("time", 4.0f);
		ht.Add("easetype", iTween.EaseType.easeInQuint);      
		ht.Add("onupdate", "ToolTipTweenOnUpdate");
     	// Both callbacks target this object, not the tooltip, because their handlers are defined
     	// here.
     	ht.Add("onupdatetarget", gameObject);
     	ht.Add("oncomplete", "ToolTipTweenComplete");
     	ht.Add("oncompletetarget", gameObject);
        
		iTween.ValueTo(ToolTip.gameObject, ht);
		
	}
	
	private void ToolTipTweenComplete()
	{
		ToolTip.gameObject.SetActive(false);

	}
	
	
	private void ToolTipTweenOnUpdate(Color newColorValue)
	{
	  ToolTip.color = newColorValue;
	}
	
	
	#endregion
	
	#region Getter & Setter

    public string PlayerName
    {
		get
		{
			
				return checkBoxname.text;
			
		}

		set
		{

				checkBoxname.text = value;
			
		}

	}
	
	#endregion
	
    // Use this for initialization
	void Start () {
	
		localSpriteRenderer = this.GetComponent<SpriteRenderer>();
		
		//start out unchecked
		isChecked = false;
		localSpriteRenderer.sprite = uncheckedSprite;
		
		ToolTip.gameObject.SetActive(false);
	
	}
	
	void OnEnable() 
	{
		
	   
		// localSpriteRenderer is set only in Start, so on the first enable, before Start, this
		// reset is skipped and Start does it instead.
		if(localSpriteRenderer != null)
		{
		  isChecked = false;
		  localSpriteRenderer.sprite = uncheckedSprite;
		}
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnMouseDown() 
	{
		
		mouseDown=true;
		
	}
	

	void OnMouseUp()
	{
		if(mouseDown)
		{
			Sounds.sharedInstance.play_buttonClick();
		if (isChecked)
		{
		  isChecked = false;
		  localSpriteRenderer.sprite= uncheckedSprite;
		}
		else
		{
			
			// For example, a stake of 50 plus a bet of 100 against a vault of 120 refuses the
			// check and flashes the tooltip.
			if(RiskButtonScript.stakeAmount + RiskButtonScript.betAmount > gamescript.player1Script.Vault)
			{
				
				FlashToolTip();
				
			}else
			{
				
				isChecked=true;
				localSpriteRenderer.sprite=checkedSprite;
				
			}
		}
		}
		mouseDown=false;
		
	}
	
	/// <summary>
	/// Dragging off the box clears the pending press, so the release does nothing.
	/// </summary>
	void OnMouseExit()
	{
		mouseDown =false;
		
	}
}
