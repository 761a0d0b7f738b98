/*
 * The first time this runs, it types the PasaHelp1 text into a TextMesh one character every timer
 * seconds. It reveals allTheDoublePasa once 180 characters are shown and seedOrderObject when the
 * text is complete. The static pasaGameHelpShown then makes later loads show the full text and
 * both objects at once.
 */
using UnityEngine;

public class DominoHelpTextScript : MonoBehaviour 
{
	TextMesh localTextMesh;
	string helperText;
	public GameObject allTheDoublePasa, seedOrderObject;
	public float timer;
	public static bool pasaGameHelpShown = false;
		

	void Start () 
	{
		localTextMesh = GetComponent<TextMesh>();

		if ( !pasaGameHelpShown )
		{
			localTextMesh.text = string.Empty;
			helperText = Resources.Load<TextAsset>("PasaHelp1").text;
			// Each textWriter call schedules the next one, so typing continues until the whole
			// text is shown.
			Invoke("textWriter", timer);

			allTheDoublePasa.SetActive(false);
			seedOrderObject.SetActive(false);
		}
		else
		{
			localTextMesh.text = Resources.Load<TextAsset>("PasaHelp1").text;
			allTheDoublePasa.SetActive(true);
			seedOrderObject.SetActive(true);
		}
	}
	
	void textWriter()
	{
		if( localTextMesh.text.Length < helperText.Length )
		{
			// This triggers when exactly 180 characters are already shown, just before the 181st
			// is appended.
			if(localTextMesh.text.Length == 180)
			{
				allTheDoublePasa.SetActive(true);
			}
			localTextMesh.text += helperText[localTextMesh.text.Length];
				
			Invoke("textWriter", timer);
		}
		else
		{
			seedOrderObject.SetActive(true);
			pasaGameHelpShown = true;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
