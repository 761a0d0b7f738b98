/*
 * Confirm button that asks Facebook for publish_actions permission and hides its parent popup at
 * once, without waiting for the result. The callback only logs success or the error.
 */
using UnityEngine;
using Facebook;

public class ConfirmPublishPermission : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnMouseUpAsButton()
	{
		FB.LogInWithPublishPermissions ("publish_actions", new FacebookDelegate(Publish_LoginCallback));
		this.transform.parent.gameObject.SetActive (false);
	}
	private void Publish_LoginCallback(FBResult result)
	{
		Util.Log ("LoginCallback");
		if(result.Error == null)
		{
			if(FB.IsLoggedIn)
			{
				Debug.Log("fb user is Loggedin with publish done.");
			}
		}
		else
		{
			Debug.Log ("Could not login,Error:" + result.Error.ToString());
		}
	}
	
}
