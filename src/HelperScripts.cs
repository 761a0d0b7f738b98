/*
 * Defines three helper components. On start, each opens a help popup whose text comes from a
 * Resources TextAsset, pauses the game through Parameters.gameIsPaused, and animates a hand
 * pointing at its parent button. The minus and plus helpers move the hand down from two renderer
 * heights above the button to half a height above it. The risk helper moves it from the button's
 * position to two renderer widths to the right. onAnimationFinished clears the inherited
 * animationGoingOn flag and calls startAnimation again, so each call restarts the hand from its
 * start point.
 */
using UnityEngine;

#region MinusButtonHelperScript
public class MinusButtonHelperScript : HandAnimationScript
{

	private GameObject MinusButton;

	public float time;

	private Vector3 StartPosition;

	private Vector3 EndPosition;

	public PopUpOpenAnimationScript msg_popup;

	// Use this for initialization
	void Start ()
	{

		// The helper must be a child of the button it points at, and that button needs a Renderer,
		// because the renderer's bounds size sets the path.
		MinusButton = transform.parent.gameObject;



		// Example: a button at y = 0 with a renderer height of 1 gives a start at y = 2 and an end
		// at y = 0.5, and the hand keeps its own z.
		StartPosition = new Vector3 (MinusButton.transform.position.x, MinusButton.transform.position.y + MinusButton.transform.GetComponent<Renderer> ().bounds.size.y * 2, transform.position.z);

		EndPosition = new Vector3 (MinusButton.transform.position.x, MinusButton.transform.position.y + MinusButton.transform.GetComponent<Renderer> ().bounds.size.y * 0.5f, transform.position.z);



		// Positions are computed only once here, so if the button later moves, the hand keeps its
		// old path.
		startAnimation ();


		// 도움말 팝업 열기
		msg_popup.OpenPopup (Resources.Load<TextAsset> ("MinusButtonHelperText").text, true, 0);
		
		// Pause the Game,  게임 일시정지 상태로 변경
		Parameters.gameIsPaused = true;


	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}


	/// <summary>
	/// The pause flag is set again at the start of every cycle, not only in Start.
	/// </summary>
	public void startAnimation ()
	{

		// 게임 일시 정지 상태로 변경
		Parameters.gameIsPaused = true;
		transform.position = StartPosition;
		animateHand (this.gameObject, StartPosition, EndPosition, time, iTween.EaseType.easeOutQuad);

	}

	/// <summary>
	/// Clears animationGoingOn first, then immediately begins the next cycle from StartPosition.
	/// </summary>
	public void onAnimationFinished ()
	{

		animationGoingOn = false;

		startAnimation ();

	}
}
#endregion


#region PlusButtonHelperScript
public class PlusButtonHelperScript : HandAnimationScript
{
	private GameObject PlusButton;
	
	public float time;
	
	private Vector3 StartPosition;
	
	private Vector3 EndPosition;
	
	public PopUpOpenAnimationScript msg_popup;
	
	// Use this for initialization
	void Start ()
	{
		
		PlusButton = transform.parent.gameObject;
		
		
		
		// Uses the same downward path as the minus helper: from two renderer heights above the
		// parent button to half a height above it.
		StartPosition = new Vector3 (PlusButton.transform.position.x, PlusButton.transform.position.y + PlusButton.transform.GetComponent<Renderer> ().bounds.size.y * 2, transform.position.z);
		
		EndPosition = new Vector3 (PlusButton.transform.position.x, PlusButton.transform.position.y + PlusButton.transform.GetComponent<Renderer> ().bounds.size.y * 0.5f, transform.position.z);
		
		
		
		startAnimation ();

		// help 팝업을 연다
		msg_popup.OpenPopup (Resources.Load<TextAsset> ("PlusButtonHelperText").text, true, 0);
		
		// 게임을 일시 정지 상태로 변경한다
		Parameters.gameIsPaused = true;
		
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	
	public void startAnimation ()
	{
		
		Parameters.gameIsPaused = true;
		transform.position = StartPosition;
		// easeOutQuad makes the hand slow as it nears the end point, over the inspector-set time.
		animateHand (this.gameObject, StartPosition, EndPosition, time, iTween.EaseType.easeOutQuad);
		
	}
	
	public void onAnimationFinished ()
	{
		
		animationGoingOn = false;
		
		startAnimation ();
		
	}
}
#endregion


#region RiskButtonHelper
public class RiskButtonHelper : HandAnimationScript
{

	
	private GameObject RiskButton;
	
	public float time;
	
	private Vector3 StartPosition;
	
	private Vector3 EndPosition;
	
	public PopUpOpenAnimationScript msg_popup;
	
	
	
	// Use this for initialization
	void Start ()
	{
		
		RiskButton = transform.parent.gameObject;
		
		
		
		// Uses a horizontal path instead. For example, a button at x = 0 with renderer width 1
		// sends the hand from x = 0 to x = 2.
		StartPosition = new Vector3 (RiskButton.transform.position.x, RiskButton.transform.position.y, transform.position.z);
		
		EndPosition = new Vector3 (RiskButton.transform.position.x + RiskButton.transform.GetComponent<Renderer> ().bounds.size.x * 2, RiskButton.transform.position.y, transform.position.z);
		
		
		startAnimation ();


		// 도움말 팝업 열기
		msg_popup.OpenPopup (Resources.Load<TextAsset> ("RiskButtonHelperText").text, true, 0);
		
		// Pause the Game,  게임 일시정지 상태로 변경
		Parameters.gameIsPaused = true;
		
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	
	public void startAnimation ()
	{
		
		
		Parameters.gameIsPaused = true;
		
		// Unlike the other two helpers, the path is recomputed every cycle, so the hand follows
		// the button if it has moved.
		StartPosition = new Vector3 (RiskButton.transform.position.x, RiskButton.transform.position.y, transform.position.z);
		
		EndPosition = new Vector3 (RiskButton.transform.position.x + RiskButton.transform.GetComponent<Renderer> ().bounds.size.x * 2, RiskButton.transform.position.y, transform.position.z);
		
		transform.position = StartPosition;
		
		animateHand (this.gameObject, StartPosition, EndPosition, time, iTween.EaseType.easeOutQuad);
		
	}
	
	public void onAnimationFinished ()
	{
		
		animationGoingOn = false;
		
		startAnimation ();
		
	}
}
#endregion
