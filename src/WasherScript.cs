/*
 * Scatters the dominoes under DominoGroup each time something enters this washer's trigger during
 * WASHING. After enough scatters it switches the game to DRAWING_DOMINO and fades the washer out.
 */
using UnityEngine;

public class WasherScript : MonoBehaviour
{
    public GameObject DominoGroup;
    GameObject[] Dominos;
    int washCounter;
    int washCounterLimit;

    // Use this for initialization
    void Start()
    {
        Transform[] Childrens = DominoGroup.GetComponentsInChildren<Transform>();

        int j = 0;
        // GetComponentsInChildren returns DominoGroup's own transform first, so it is skipped;
        // deeper descendants are included too.
        Dominos = new GameObject[Childrens.Length - 1];
        for (int i = 1; i < Childrens.Length; i++)
        {
            Dominos[j] = Childrens[i].gameObject;
            j++;
        }

        // Integer Random.Range excludes the maximum, so the limit is 3 to 5. With the <= test
        // below, that allows 4 to 6 scatters before the state changes.
        washCounterLimit = Random.Range(3, 6);
        washCounter = 0;
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (Parameters.currentGameState == Parameters.WASHING)
        {
            if (washCounter <= washCounterLimit)
            {
                washCounter++;
                Logging.Log("OnEnterCollider2D callback");
                foreach (var domino in Dominos)
                {
                    // Each domino moves to a random x and y within 3 units of the origin, keeping
                    // its z, and turns to a random z angle. Each tween takes a random time of up
                    // to 2 seconds.
                    iTween.MoveTo(domino, new Vector3(Random.Range(-3.0f, 3.0f), Random.Range(-3.0f, 3.0f), domino.transform.position.z), Random.Range(0f, 2f));
                    iTween.RotateTo(domino, new Vector3(0f, 0f, Random.Range(0.0f, 360.0f)), Random.Range(0f, 2f));
                }
            }
            else
            {
                Parameters.currentGameState = Parameters.DRAWING_DOMINO;
                iTween.FadeTo(this.transform.gameObject, 0f, 2f);
            }
        }
    }
}
