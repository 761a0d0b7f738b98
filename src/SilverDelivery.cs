/*
 * Animates a delivered amount of silver flying to the silver script's object over 8 seconds, with
 * a dust effect and a label. When the tween ends, Delivered updates the progress bar if a current
 * parse object is set. It then destroys every object with this object's tag except the shared
 * instance.
 */
using UnityEngine;
using System.Collections;

public class SilverDelivery : MonoBehaviour {
	public static SilverDelivery SharedInstance;
	public SilverScript silverScript;
	public TextMesh SilverDeliveryText;
	public ParticleSystem SilverDust;
	public int Quantity;
	void Awake()
	{
		if (SharedInstance == null)
		{
			SharedInstance=this;
		}
	}
	// Use this for initialization
	void Start () {		
	}	
	// Update is called once per frame
	void Update () {		
	}

	public void init(int quantity)
	{		
		Quantity=quantity;
	}

	void Delivered()
	{	
		if(Parameters.currentParseObject!=null)
		{
			silverScript.UpdateProgressBar();
		}
		// tag is this object's own tag, so every copy carrying it is found here.
		GameObject[] allSilveryDelivery= GameObject.FindGameObjectsWithTag(tag);

		foreach( GameObject sd in allSilveryDelivery)
		{
			if(SharedInstance.gameObject!=sd)
			Destroy(sd);
		}
	}
	public void Deliver()
	{		
		SilverDust.Play();	
		SilverDeliveryText.text=Quantity+" Silver.";
		System.Collections.Hashtable args = new System.Collections.Hashtable();		
		args.Add("x",silverScript.gameObject.transform.position.x);
		args.Add("y",silverScript.gameObject.transform.position.y);
		args.Add("time",8.0f);
		args.Add("oncomplete","Delivered");
		args.Add("oncompletetarget",this.gameObject);
		iTween.MoveTo(this.gameObject,args);		
	}
}
