/*
 * Animates a lobby gold award. init stores the amount, and Deliver shows the dust and quantity,
 * then moves this object over 8 seconds to TargetDestination's x and y; iTween calls Delivered by
 * name when the move finishes.
 */
using UnityEngine;
using System.Collections;

public class GoldDeliveryLobby : MonoBehaviour {
	
	public static GoldDeliveryLobby SharedInstance;
	public GameObject TargetDestination;
	public TextMesh goldDeliveryText;
	public ParticleSystem GoldDust;
	public int Quantity;
	
	void Awake ()
	{
		if (SharedInstance == null){
			SharedInstance = this;
		}
	}

	// Use this for initialization
	void Start ()
	{    
  
	}
	
	// Update is called once per frame
	void Update ()
	{	  
	}
	
	public void init(int quantity){
	
		Quantity = quantity;
		
	}
	
	void Delivered(){
		
		// Destroys every object with this tag except SharedInstance's, the first instance
		// registered in Awake; that can include this one when it is a later copy.
		GameObject[] gos = GameObject.FindGameObjectsWithTag(transform.tag);	
		foreach(GameObject go in gos) {
			if (SharedInstance.gameObject != go){
				Destroy(go);	
			}								
		}	
	}
	
	public	void Deliver(){
		
		GoldDust.Play();
		goldDeliveryText.text = Quantity + " Gold.";
		
		Hashtable MoveGoldTo = new Hashtable(); 
		MoveGoldTo.Add("x",TargetDestination.transform.position.x); 
		MoveGoldTo.Add("y",TargetDestination.transform.position.y); 		
		MoveGoldTo.Add("time",8f); 
		MoveGoldTo.Add("oncomplete", "Delivered");
			
		MoveGoldTo.Add("oncompletetarget", gameObject);
		iTween.MoveTo(gameObject,MoveGoldTo);					
		
	}
	
}
