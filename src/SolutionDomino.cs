/*
 * Component that only stores data: a rank character, a parent DominoScript, a rotation value and
 * two link codes. Start caches the SpriteRenderer.
 */
using UnityEngine;

public class SolutionDomino : MonoBehaviour
{
    /// <summary>
    /// Intended values for parentDomino_link and newDomino_link; those fields are plain ints, so
    /// other values are not rejected.
    /// </summary>
    public const int TOBEJOINEDIN_UPPERLINK = 1;
    public const int TOBEJOINEDIN_LOWERLINK = 2;

    private char link;
    private DominoScript parentDomino;

    public float CmpRotation;

    private SpriteRenderer localSpriteRenderer;

    public char linkedrank
    {
        get
        {
            return link;
        }
        set
        {
            link = value;
        }
    }

    public DominoScript ParentDomino
    {
        get
        {
            return parentDomino;
        }
        set
        {
            parentDomino = value;
        }
    }
    public int parentDomino_link;
    public int newDomino_link;
    // Use this for initialization
    void Start()
    {
        localSpriteRenderer = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
    }
}
