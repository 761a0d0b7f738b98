/*
 * Animates a gold award toward the gold counter. init stores the amount, and Deliver plays the
 * dust effect, labels the quantity and starts an 8-second iTween move of this object to
 * goldScript's x and y position.
 */
using UnityEngine;
using System.Collections;

public class GoldDelivery : MonoBehaviour {
	
	public static GoldDelivery SharedInstance;
	public GoldScript goldScript;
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
		
		// With no current Parse object, the counter text is left unchanged, but the cleanup below
		// still runs.
		if (Parameters.currentParseObject != null){		
			goldScript.GoldText.text = ":" + Parameters.currentParseObject.Get<int>("Gold");								
		}
		
					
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
		MoveGoldTo.Add("x",goldScript.gameObject.transform.position.x); 
		MoveGoldTo.Add("y",goldScript.gameObject.transform.position.y); 		
		MoveGoldTo.Add("time",8f); 
		// iTween calls this method by name on oncompletetarget, so the string must match Delivered
		// exactly.
		MoveGoldTo.Add("oncomplete", "Delivered");
			
		MoveGoldTo.Add("oncompletetarget", gameObject);
		iTween.MoveTo(gameObject,MoveGoldTo);					
		
	}
	
}
