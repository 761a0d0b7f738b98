/*
 * Carries a points award to a player and adds it there. After the delay given to
 * invokeSendToTargetPlayer, the object tweens for 3.5 seconds to the player chosen by
 * TargetPlayerIndex. iTween then calls safeDestroy, which adds PointAmount to that player's
 * playerPoints and destroys the object.
 */
using UnityEngine;
using System.Collections;

public class SetSlidePointScript : MonoBehaviour {
	public Player1Script player1Script;
	public BotScript player2Script;
	public BotScript player3Script;
	public BotScript player4Script;
	int targetIndex;
	int pointAmount;
	public int TargetPlayerIndex
	{
		get
		{
			return targetIndex;
		}
		set
		{
			targetIndex=value;
		}
	}
	
	public int PointAmount
	{
		get
		{
			return pointAmount;
		}
		set
		{
			pointAmount=value;
		}
	}
	

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void safeDestroy()
	{
		// Index 0 is player one and 1 to 3 are the bots. Any other index adds nothing, but the
		// object is still destroyed.
		switch(TargetPlayerIndex)
		{
			case 0:
				player1Script.playerPoints+=pointAmount;
				break;
			case 1:
				player2Script.playerPoints+=pointAmount;
				break;
			case 2:
				player3Script.playerPoints+=pointAmount;	
				break;
			case 3:
				player4Script.playerPoints+=pointAmount;
				break;
		}
		Destroy(gameObject);
	}

	public void invokeSendToTargetPlayer(float time)
	{
		Invoke("sendToTargetPlayer",time);
	}
	private void sendToTargetPlayer ()
	{	
		Vector3 destination= Vector3.zero;	
		switch(TargetPlayerIndex)
		{
			case 0:
				destination=player1Script.transform.position;
				break;
			case 1:
				destination=player2Script.transform.position;
				break;
			case 2:	
				destination=player3Script.transform.position;
				break;
			case 3:
				destination=player4Script.transform.position;
				break;
		}		
		System.Collections.Hashtable args = new System.Collections.Hashtable();
		args.Add("x",destination.x);
		args.Add("y",destination.y);
		args.Add("time",3.5f);
		args.Add("oncomplete","safeDestroy");
		// Naming this game object as the target means safeDestroy is looked up on it when the
		// tween ends.
		args.Add("oncompletetarget",this.gameObject);
		iTween.MoveTo(this.gameObject,args);		
	}
}
