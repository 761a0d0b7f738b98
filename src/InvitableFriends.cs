/*
 * Keeps the Facebook ids of the user's invitable friends in one object that survives scene loads,
 * reached through SharedInstance. GameSelectionScript starts the fetch while the list is null, and
 * InviteFBFriends reads the list to build invite batches.
 */
using System.Collections.Generic;
using Facebook.MiniJSON;
using UnityEngine;

public class InvitableFriends : MonoBehaviour 
{
	public static InvitableFriends SharedInstance;
	
	private List<string> invitable_friendIds;
	public List<string> Invitable_friends{
		set{invitable_friendIds = value;}
		get{return invitable_friendIds;}
	}
	
	void Awake(){
		DontDestroyOnLoad (gameObject);
		
		SharedInstance = this;
	}
	
	void Start () {
		invitable_friendIds = null;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void initializeFriendIDs(){
		if(FB.IsLoggedIn) {
			FB.API("me/invitable_friends", 
				Facebook.HttpMethod.GET,
				handle_invitableFriendsResponse
			);
		}
	}
	
	/// <summary>
	/// On success the list is replaced with each data entry's id; on error it keeps its previous
	/// value, which may be null.
	/// </summary>
	private void handle_invitableFriendsResponse(FBResult result){
		//Check if there is a result.Error
		if(result.Error == null){
			Dictionary<string, object> jsonDict = Json.Deserialize (result.Text) as Dictionary<string, object>;
			List<object> friendEntries = (List<object>)jsonDict["data"];
			invitable_friendIds = new List<string>();
			
			foreach(object dataObj in friendEntries){
				Dictionary<string,object> friendEntry = ( Dictionary<string,object>)dataObj;
				invitable_friendIds.Add(friendEntry["id"].ToString());
			}
		}
	}
}
