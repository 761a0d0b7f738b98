/*
 * Blinks the light by fading its alpha with iTween. setNeedBlink starts a 0.3-second fade up; its
 * completion starts a 1-second fade down, and the two completions alternate while needBlinking is
 * true. unsetNeedBlink only clears the flag, so the running fade finishes, then LightsOff fades to
 * transparent over 1 second.
 */
using UnityEngine;
using System.Collections;

public class RedLightScript : MonoBehaviour {
	private SpriteRenderer localSpriteRenderer;


	private bool needBlinking;

	public void setNeedBlink(){

		needBlinking = true;
		blinkUp ();

	}
	public void unsetNeedBlink(){
	
		needBlinking = false;
		
	}

	// Use this for initialization
	void Start () {
		localSpriteRenderer = GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void blinkUp(){
		Hashtable options = new Hashtable();
		options.Add("a", 1.0f);
		options.Add("time", 0.3f);
		options.Add("oncomplete","blinkUpComplete");

		iTween.ColorTo(gameObject,options);
	}

	private void blinkDown(){
		
		Hashtable options = new Hashtable();
		options.Add("a", 0.0f);
		options.Add("time", 1.0f);
		options.Add("oncomplete","blinkDownComplete");
		iTween.ColorTo(gameObject,options);
	}


	/// <summary>
	/// iTween calls blinkUpComplete and blinkDownComplete by name from the oncomplete options, so
	/// renaming either one ends the loop.
	/// </summary>
	public void blinkUpComplete(){

		if(needBlinking){
			blinkDown ();

		}else{
			LightsOff();
		}
	}
	public void blinkDownComplete(){
		
		if(needBlinking){
			blinkUp ();
		}else{
			LightsOff();
		}
	}

	private void LightsOn(){
		Hashtable options = new Hashtable();
		options.Add("a", 1.0f);
		options.Add("time", 1.0f);
		iTween.ColorTo(gameObject,options);
	}

	private void LightsOff(){
		Hashtable options = new Hashtable();
		options.Add("a", 0.0f);
		options.Add("time", 1.0f);
		iTween.ColorTo(gameObject,options);
	}
}
