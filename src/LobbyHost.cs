/*
 * Shows a random tip through the popup two seconds after start and then every sixty seconds,
 * because each tip call schedules the next one with Invoke.
 */
using UnityEngine;

public class LobbyHost : MonoBehaviour {
	public PopUpOpenAnimationScript popup;
	
	private readonly string[] tips = new string[] { "Tip: You can earn gold by winning streaight three round.", 
		"Tip: You can earn gold by winning the tournaments.", 
		"Tip: You can earn gold by completing the level.",
		"Tip: You can earn silver card winning the Bet against any player.",
		"Tip: You can earn silver card by winning a round.",
		"Tip: By upgrading the Level you get higher rewards in daily bonus.",
		"Tip: Silver cards are meant to track your progress in a level.",
		"Tip: With Gold you can convert into money chips.",
		"Tip: You can track your statistics by tapping the player box below."};
	
	
	private int lastTipIndex = -1;
	
	
	// Use this for initialization
	void Start () {
		Invoke("tip", 2f); 
	}
	
	private void tip(){
		
		// Draws again until the index differs from the last one, so no tip appears twice in a row;
		// Range's upper bound is exclusive, so every tip can be chosen.
		int tipIndex = 0;
		do{
			tipIndex = UnityEngine.Random.Range(0,tips.Length);
		}while(tipIndex==lastTipIndex);
		
		lastTipIndex = tipIndex;
		
		popup.OpenPopup(tips[tipIndex],false,58);
		Invoke("tip", 60f); 
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
