using UnityEngine;

public class AnalyticTracker : MonoBehaviour  {
	public static AnalyticTracker sharedInstance;
	public GoogleAnalyticsV3 analytic;

	void Awake(){
		// Only the first instance is kept as the shared one; later ones never replace it.
		if(sharedInstance == null){
			sharedInstance = this;
		}
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
