/*
 * Shows an incoming shadow bet with its sender and amount and counts down a decision timer, hiding
 * itself when time runs out. The popup can be dragged with the mouse, and it returns to its first
 * position each time it is enabled.
 */
using UnityEngine;

public class ShadowBetPopupScript : MonoBehaviour {	
	public TextMesh FromText,AmountText,Decisiontimer;
	public int popupTimeDuration;
	float timer;
	Vector3 originalPosition;
	bool initialized=false;
	// Use this for initialization
	void Start () {	
		timer=popupTimeDuration;
		
	}

	public Vector3 OriginalPosition
	{
		set
		{
			originalPosition=value;
		}
	}
	
	void OnEnable()
	{
		if(!initialized)
		{
			// The first enable records the start position, and each later enable resets to it,
			// undoing any drag. The OriginalPosition setter replaces that position.
			originalPosition=transform.position;
			initialized=true;
		}
		
		transform.position=originalPosition;
	}

	// Update is called once per frame
	void Update () {	
		if(this.gameObject.activeSelf)
		{
			timer-=Time.deltaTime;
			// The cast drops the fraction, so 4.7 seconds left shows as 4.
			Decisiontimer.text="Decision Timer:"+(int)timer;	
			if(timer<=0)
			{
				this.gameObject.SetActive(false);
			}
		}
		
	}

	public void showPopup(string fromPlayer,int amount)
	{
		FromText.text="From:"+fromPlayer;
		AmountText.text="Bet Amount:$"+Parameters.WesternNumber(amount);	
		this.gameObject.SetActive(true);
		// The timer is reset here because OnEnable does not touch it.
		timer=popupTimeDuration;
		Decisiontimer.text="Decision Timer:"+timer;
	}	

	public Vector3 getMousePosition ()
	{
			Vector3 mouseCoords = Vector3.zero;
			mouseCoords = Input.mousePosition;
			mouseCoords.z = 40 + transform.position.z;
			mouseCoords = Camera.main.ScreenToWorldPoint(mouseCoords);
			return mouseCoords;
	}

	bool mouseDown=false;
	void OnMouseDown()
	{
		mouseDown=true;
	}

	void OnMouseDrag()
	{
		if(mouseDown)
		{
			transform.position=getMousePosition();
		}
	}

	void OnMouseExit()
	{
		mouseDown=false;
	}
	
	void OnMouseUp()
	{
		mouseDown=false;
	}
}
