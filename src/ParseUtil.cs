using UnityEngine;
using Parse;
using Facebook.MiniJSON;

/// <summary>
/// Every method here has an empty body, so attaching it has no effect.
/// </summary>
public class ParseUtil : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

		private void saveData (){

		}//saveData()...
}
