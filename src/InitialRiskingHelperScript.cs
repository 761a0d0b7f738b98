using UnityEngine;

/// <summary>
/// This component has no behaviour. It only marks its object.
/// </summary>
public class InitialRiskingHelperScript : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
