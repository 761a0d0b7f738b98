/*
 * Spins the prize wheel and pays the prize under the arrow when it stops.
 * spinnerButtonRotateSpinner sets a start angle and speed and raises the static
 * spinnerButtonPushed flag. Update then turns the wheel each frame, slowing it, until the rotation
 * budget runs out.
 */
using UnityEngine;
using System;
using Parse;
public class WheelOfFortune : MonoBehaviour {
	private int[] map=  new int[]{0,45,90,135,180,225,270,315};
	int[] SilverAngles= new int[] {45,135,225,};
	int[] moneyAngles= new int[] {0,90,180,270,315};
	private const float speedDespreciation=0.005f;
	public GameObject[] gameObjectMap;
	public int result;
	public float dR;
	private float numRotation;
	public bool playerHasSpinned;		
	public GameObject CloseButton;
	public static bool spinnerButtonPushed;
	public static bool allowedToSpin=false;
	public SpriteRenderer ArrowRenderer;	
	public SpinButton SpinButton;	
	// Use this for initialization
	void Start () {
	spinnerButtonPushed = false;	
	}
	
	// Update is called once per frame
	void Update () {
		if (spinnerButtonPushed) {
		// Each frame both dR and the budget shrink by 0.005, so a spin starting from 5 lasts about
		// 1000 frames.
		if( numRotation > 0 ){
				transform.Rotate( 0, 0, dR );
				if (dR > 0)
					dR = dR - speedDespreciation;
				else
					dR = dR + speedDespreciation;
				numRotation = numRotation - speedDespreciation;
		}
			else if(spinnerButtonPushed ){
				
				spinnerButtonPushed = false;
				CloseButton.SetActive(true);
			// Only the first segment whose sprite bounds overlap the arrow's pays out.
			foreach (GameObject go in gameObjectMap) {
				
				if(go.GetComponent<SpriteRenderer>().bounds.Intersects(ArrowRenderer.bounds)){
					
					    go.GetComponent<PrizeScript>().GivePrize();
						SpinButton.setCostForReSpin();
							break;
					
				}
					
				}
				
			}
			
		}

	}
	
	public void spinnerButtonRotateSpinner()
	{
		
		if(allowedToSpin){
		dR = .0f;	
		int angle=0;
		float roll =UnityEngine.Random.Range(0,1f);
		// About 30 percent of rolls start from a silver angle and the rest from a money angle; the
		// int Range excludes its upper bound.
		if (roll <0.3f) {
						 angle = SilverAngles[UnityEngine.Random.Range (0,SilverAngles.Length)];
				} else {
						angle= moneyAngles [UnityEngine.Random.Range (0, moneyAngles.Length)];
				}					
		
		float remaining=0;
		float spinSpeed=5;
		UnityEngine.Random.Range(1,5f);
		transform.rotation = Quaternion.Euler (new Vector3(0,0,angle));
		// With dR at 0, each pass subtracts 0.005, so remaining reaches about -5 after some 1000
		// passes, and dR becomes about +5 with a budget of 5.
		while( Math.Abs(remaining) < Math.Abs(spinSpeed)) {
			if(dR < 0){
				remaining = remaining +speedDespreciation ;
			} else {
				remaining = remaining - speedDespreciation;
			}
			transform.Rotate( 0, 0, remaining );
		}	
		
		dR= -remaining;	
		numRotation = Math.Abs(dR);
		Debug.Log("spinner is spinned at:"+dR);
		spinnerButtonPushed = true;
		allowedToSpin=false;
		MenuSoundScript.SharedInstance.play_whoosh ();
		}
	}
	
}
