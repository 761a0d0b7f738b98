/*
 * Holds one friend's leaderboard entry (id, name, score text and profile picture) and fetches the
 * picture through the Facebook Graph API. LoadPicture asks for the picture's URL by ID, then
 * LoadPictureEnumerator downloads it with WWW and stores the texture. Download failures call
 * LoadPicture again until the attempt counter stops them. The first instance to wake becomes
 * SharedInstance; later ones leave it unchanged.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FriendsScorePackage : MonoBehaviour {
    
	public static FriendsScorePackage SharedInstance;
	private Texture2D profilePic;
	private string score;
	private string id;
	private string name;
	// Picture loads made: the first and at most three more after failures; then the picture is left empty.
	private int pictureLoads;

	public FriendsScorePackage()
	{
	}
	void Awake()
	{
		if(SharedInstance == null)
		{
			SharedInstance = this;
		}
		
	}

	void Start()
	{
	
	}

	void Update()
	{
	
	}

	public Texture2D ProfilePic
	{
		get { return profilePic; }
		set { profilePic = value; }
	}
	public string Score
	{
		get { return score; }
		set { score = value; }
	}

	public string ID
	{
		get { return id; }
		set { id = value; }
	}

	public string Name
	{
		get { return name; }
		set { name = value; }
	}
	public IEnumerator LoadPictureEnumerator(string url)
	{  
		WWW www = new WWW (url);
			yield return www;

		// Every failure path asks for the URL again, at most three times, so a broken picture does
		// not keep looping.
		try{
			Texture2D texture = www.texture;
			if(texture == null)
			{
				LoadPicture();
			}
			else
			{
				ProfilePic = texture;
				if(ProfilePic == null)
				{
					LoadPicture();
				}
			}
		}
		catch(System.Exception ex)
		{
			Debug.LogException(ex);
			LoadPicture();
		}
		finally
		{
			// Runs on success, failure and exception alike, after the texture has been read.
			www.Dispose();
		}
	}

	public void LoadPicture()
	{
		// The count is compared before it is incremented: values 0 to 3 continue, and the fifth
		// call sees 4 and returns.
		if(pictureLoads++ > 3)
			return;
		Debug.Log ("LoadPicture called");
		// redirect=false makes the Graph API answer with JSON holding the URL rather than the
		// image, which Util.DeserializePictureURLString then extracts.
		string query = ID + "/picture?g&width=64&height=64&redirect=false";
		FB.API (query, Facebook.HttpMethod.GET, delegate(FBResult result) {
			// An API error ends the chain here with no retry; only download failures try again.
			if(result.Error != null)
			{
				Util.LogError(result.Error);
				Debug.Log("Load Picture Result:" + result.Error);
				return;
			}
			Debug.Log("+++++++++++++++++++++++++++");
			Debug.Log("The Result Text:" + result.Text); 
			Debug.Log("+++++++++++++++++++++++++++");
			string url = Util.DeserializePictureURLString(result.Text);
			StartCoroutine(LoadPictureEnumerator(url));
			
			return;});
		
	}


	/// <summary>
	/// Follows the same rule as the download: a null texture asks for the picture again.
	/// </summary>
	private void MyPictureCallback(Texture2D texture)
	{
		if(texture == null)
		{
			LoadPicture();
			return;
		}
		ProfilePic = texture;
		Debug.Log ("Profile picture loaded");
	}
}
