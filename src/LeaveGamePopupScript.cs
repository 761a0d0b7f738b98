/*
 * Fills in the leave-game popup each time it is enabled. The title depends on whether
 * Parameters.current_mode is NORMAL or TOURNAMENT. The notice body, loaded from the
 * LeaveGameNoticeText text asset, is shown only when none of the four players' fireworks are
 * playing.
 */
using UnityEngine;

public class LeaveGamePopupScript : MonoBehaviour {
	
	public bool initialized = false;
	public TextMesh LeaveGameText;
	public TextMesh LeaveGameTitle;
	public playnowscript gameScript;
	public GameObject Blur;
	
	// Use this for initialization
	void Awake ()
	{
		initialized = true;
	}
	
	// Use this for initialization
	void Start ()
	{
	}
	
	void OnEnable(){
		// only show text when no player is celebrating.
		
		if (initialized && 
			gameScript.player1Script.FireWorks.isPlaying == false && 
			gameScript.player3Script.FireWorks.isPlaying == false &&
			gameScript.player2Script.FireWorks.isPlaying == false && 
			gameScript.player4Script.FireWorks.isPlaying == false){
				
			LeaveGameText.gameObject.SetActive(true);
			LeaveGameText.text = Resources.Load("LeaveGameNoticeText", typeof(TextAsset)).ToString();				
			if (Parameters.current_mode == (int)GameTypeKeys.NORMAL){
				LeaveGameTitle.text = "Do you want to leave game?";
			}else if (Parameters.current_mode == (int)GameTypeKeys.TOURNAMENT){				
				LeaveGameTitle.text = "Do you want to leave tournament?";
			}
		}else{
			// During a celebration the body is hidden but the title is still set; in any mode
			// other than NORMAL or TOURNAMENT, the title keeps its previous text.
			LeaveGameText.gameObject.SetActive(false);
			if (Parameters.current_mode == (int)GameTypeKeys.NORMAL){
				LeaveGameTitle.text = "Do you want to leave game?";
			}else if (Parameters.current_mode == (int)GameTypeKeys.TOURNAMENT){				
				LeaveGameTitle.text = "Do you want to leave tournament?";
			}
		}
		
	}
	
	// Update is called once per frame
	void Update ()
	{	
	}
	
}
