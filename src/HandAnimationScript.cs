/*
 * Base for the helper hand scripts. animateHand starts one iTween move of an object to a target x
 * and y and names onAnimationFinished on that object as the completion callback. The protected
 * animationGoingOn flag ignores further calls until a subclass clears it, as the subclasses'
 * onAnimationFinished methods and PlayPasaHelp's OnDisable do.
 */
using System.Collections;
using UnityEngine;

public class HandAnimationScript : MonoBehaviour {

	protected bool animationGoingOn;
	public bool AnimationGoingOn
	{
		get
		{
			return animationGoingOn;
		}
	}
	void Start () 
	{
		animationGoingOn = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	protected void animateHand(GameObject handObject, Vector3 sourcePosition, Vector3 destinationPosition, float time = 1.0f, iTween.EaseType easeType = iTween.EaseType.easeOutQuad)
	{
		if(!animationGoingOn)
		{
			// Set before MoveTo starts, so repeated calls within the same move are ignored.
			animationGoingOn = true;
			handObject.transform.position = sourcePosition;
			Hashtable moveArgs = new Hashtable();
			moveArgs.Add("x",destinationPosition.x);
			moveArgs.Add("y",destinationPosition.y);
			moveArgs.Add("time",time);
			// iTween calls this method by name on handObject, so each subclass must define a
			// public onAnimationFinished.
			moveArgs.Add("oncomplete","onAnimationFinished");
			moveArgs.Add ("oncompletetarget", handObject);
			moveArgs.Add ("easetype", easeType);
			iTween.MoveTo(handObject,moveArgs);
		}
	}
}
