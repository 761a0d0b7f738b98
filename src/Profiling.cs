using UnityEngine;

/// <summary>
/// Has no behaviour; attaching it only adds an empty component.
/// </summary>
public class Profiling : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () { 
	
	}
}
