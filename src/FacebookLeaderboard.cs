using UnityEngine;
using Facebook;
using Parse;

/// <summary>
/// Empty behaviour; it only pulls in the Facebook and Parse namespaces.
/// </summary>
public class FacebookLeaderboard : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
