/*
 * Slides a player selection panel in from past the left edge of the background and back out again,
 * with iTween doing the motion. Opening shows the confirm, decline and bet text and marks each of
 * players 2 to 4 whose bet is not yet set for the turn. Closing deactivates the panel once the
 * tween ends.
 */
using UnityEngine;
using System.Collections;

public class PlayerSelectionSlider : MonoBehaviour {

	public GameObject background;
	public GameObject ConfirmButton;
	public GameObject DeclineButton;
	public GameObject BetText;

	public playnowscript gameScript;

	public GameObject Player2Mark,Player3Mark,Player4Mark;
	public TextMesh Player2Name,Player3Name,Player4Name;

	// Use this for initialization
	void Start () {	
		// Start closes the panel, so it slides out and deactivates on the first run.
		closeSlider();
		Player2Name.text =  gameScript.player2Script.playername.text;
		Player3Name.text =  gameScript.player3Script.playername.text;
		Player4Name.text =  gameScript.player4Script.playername.text;
	}

	void OnEnable()
	{
		Player2Name.text =  gameScript.player2Script.playername.text;
		Player3Name.text =  gameScript.player3Script.playername.text;
		Player4Name.text =  gameScript.player4Script.playername.text;
	}

	// Update is called once per frame
	void Update () {		

	}

	public void openSlider()
	{
		ConfirmButton.SetActive(true);
		DeclineButton.SetActive(true);
		BetText.SetActive(true);	
		this.gameObject.SetActive(true);
		Player2Mark.SetActive(!gameScript.player2Script.betIsSetForTurn);
		Player3Mark.SetActive(!gameScript.player3Script.betIsSetForTurn);
		Player4Mark.SetActive(!gameScript.player4Script.betIsSetForTurn);
		// The panel snaps offscreen before the tween. Its center sits 0.75 of its width left of
		// the background's left edge, so its right edge is 0.25 of its width short of the
		// background.
		transform.position= new Vector3((background.transform.position.x-(background.GetComponent<Renderer>().bounds.size.x*0.5f))-(GetComponent<Renderer>().bounds.size.x*0.75f),transform.position.y,transform.position.z);
		System.Collections.Hashtable args = new System.Collections.Hashtable();		
		// The target puts the panel center half its width right of the background's left edge, so
		// the two left edges line up.
		args.Add("x",(background.transform.position.x-(background.GetComponent<Renderer>().bounds.size.x*0.5f))+(GetComponent<Renderer>().bounds.size.x*0.5f));
		args.Add("time",0.5f);
		iTween.MoveTo(this.gameObject,args);		
		
	}
	public void closeSlider()
	{
		System.Collections.Hashtable args = new System.Collections.Hashtable();		
		args.Add("x",(background.transform.position.x-(background.GetComponent<Renderer>().bounds.size.x*0.5f))-(GetComponent<Renderer>().bounds.size.x*0.75f));
		args.Add("time",0.5f);
		// iTween calls this method by name on the panel when the move ends, so renaming
		// oncompleteCallBack stops the panel from hiding.
		args.Add("oncomplete","oncompleteCallBack");
		iTween.MoveTo(this.gameObject,args);		
	}
	private void oncompleteCallBack()
	{
		this.gameObject.SetActive(false);
	}
}
