/*
 * Moves a share of the pot to a player and credits that player's vault when it arrives.
 * TransferChips takes chipAmount out of the game pot at once and tweens the object to the player
 * chosen by PlayerIndex. iTween then calls Destroy_safely, which adds the chips to that player and
 * destroys the copy. The first instance to run Awake becomes sharedInstance and is never moved or
 * destroyed by these methods.
 */
using UnityEngine;
using System.Collections;

public class PotDistributionScript : MonoBehaviour {	
	public static PotDistributionScript sharedInstance;
	public TextMesh CaptionText;
	public playnowscript gamescript;
	int playerIndex;
	int chipAmount;	

	public TextMesh AmountText;	

	void Awake()
	{
		if(sharedInstance==null)
		{
			sharedInstance=this;
		}
	}
	
	public string Caption
	{
		set
		{			
			CaptionText.text=value;
		}
	}

	public int PlayerIndex
	{
		get{return playerIndex;}
		set{playerIndex=value;}
	}

	
	public void setTheChipAmountText(string input)
	{
		AmountText.text= input;
	}

	
	public int ChipAmount
	{
		get{ return chipAmount;}
		set
		{
			chipAmount=value;
			// Setting the amount also updates the label with a dollar sign and the WesternNumber
			// formatting.
			AmountText.text="$"+Parameters.WesternNumber(value  );
		}
	}
	
	// Use this for initialization
	void Start () {		
	}
	
	// Update is called once per frame
	void Update () {
		
	}	
	

	void Destroy_safely()
	{		
		// Index 0 credits player one's Vault property and 1 to 3 credit the bots' vaultAmount; any
		// other index credits nothing.
		switch(PlayerIndex)
		{
			case 0:
				gamescript.player1Script.Vault+=chipAmount;
				Sounds.sharedInstance.play_chipSounds();
				break;
			case 1:
				gamescript.player2Script.vaultAmount+=chipAmount;
				Sounds.sharedInstance.play_chipSounds();
				break;
			case 2:
				gamescript.player3Script.vaultAmount+=chipAmount;			
				Sounds.sharedInstance.play_chipSounds();
				break;
			case 3:
				gamescript.player4Script.vaultAmount+=chipAmount;				
				Sounds.sharedInstance.play_chipSounds();
				break;
		}
		if(this!=sharedInstance)
		Destroy(this.gameObject);		
	}

	public void TransferChips(float time=2)
	{
		// A zero or negative amount, or the shared instance, skips the tween. The amount is
		// cleared and Destroy_safely runs at once, adding zero.
		if(chipAmount>0 && this!=sharedInstance)
		{
			transform.position= new Vector3(transform.position.x,transform.position.y,-25);
			// The pot is debited when the move starts, but the vault is credited only when the
			// tween ends. For `time` seconds the chips are counted in neither.
			Parameters.GamePotAmount-=chipAmount;		
			Vector3 destinationPosition= Vector3.zero;	
			switch(PlayerIndex)
			{
				case 0:
					destinationPosition=gamescript.player1Script.transform.position;
					break;
				case 1:
					destinationPosition=gamescript.player2Script.transform.position;
					break;
				case 2:	
					destinationPosition=gamescript.player3Script.transform.position;
					break;
				case 3:
					destinationPosition=gamescript.player4Script.transform.position;
					break;
			}
			System.Collections.Hashtable args = new System.Collections.Hashtable();
			args.Add("x",destinationPosition.x);
			args.Add("y",destinationPosition.y);
			args.Add("time",time);
			args.Add("oncomplete","Destroy_safely");						
			iTween.MoveTo(this.gameObject,args);		
		}
		else
		{
			chipAmount=0;		
			Destroy_safely();
		}
		
	}
}
