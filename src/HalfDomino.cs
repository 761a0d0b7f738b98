/*
 * Holds one half of a domino, scored as the numeric value of its rank character.
 */
using UnityEngine;

public class HalfDomino {
	
	public char rankPortaion;
	public DominoScript[] linkedDominoList;
	public GameObject[] solutions;
	public int scoreValue;
	
	public void setScoreValue()
	{
		scoreValue = System.Convert.ToInt32 (rankPortaion.ToString());
	}
}
