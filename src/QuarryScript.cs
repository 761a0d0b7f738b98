/*
 * Keeps the quarry, the dominoes drawn from the game's full set that wait in fixed slots. A draw
 * picks a random free domino, marks it InQuarry in the shared occupation map, sends it to the next
 * slot and adds it to the list. getDomino and removeFromQuarry take dominoes back out of the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class QuarryScript : MonoBehaviour {	
	public const int InQuarry=-1;
	public Transform [] dominoPlace;
	public List<DominoScript> dominoList;
	public playnowscript gamescript;
	// Use this for initialization
	void Start () {	
		dominoList=new List<DominoScript>();
	}
	
	// Update is called once per frame
	void Update () {		
		
	}	

	public void selectDomino_drawingDominoState()
	{
		int dominoCount = gamescript.dominoScripts.Length;
		if(dominoCount>0)
		{
			int dominoIndex=0;
			// The loop retries until it lands on a rank whose map entry is 0. It never ends if no
			// domino is free, and the indexer throws if a rank is missing from the map.
			do
			{
				dominoIndex = Random.Range(0,dominoCount);
			}while(Parameters.dominoOccupationMap[gamescript.dominoScripts[dominoIndex].rank]!=0);
			gamescript.dominoScripts[dominoIndex].setUserIndex(QuarryScript.InQuarry);
			// The slot index is the current list count, so dominoPlace needs at least as many
			// slots as dominoes drawn.
			gamescript.dominoScripts[dominoIndex].setTargetTransitionForQuarry(dominoPlace[dominoList.Count]);			

			dominoList.Add(gamescript.dominoScripts[dominoIndex]);
			if(Parameters.dominoOccupationMap.ContainsKey(gamescript.dominoScripts[dominoIndex].rank))
			{				
				Parameters.dominoOccupationMap[gamescript.dominoScripts[dominoIndex].rank]=QuarryScript.InQuarry;
			}
			Sounds.sharedInstance.play_swoosh();
		}
	}

	public void removeFromQuarry(DominoScript dominoObject)
	{	
		try
		{			
			for(int i=0;i<dominoList.Count;i++)
			{	
				DominoScript dr = dominoList[i];
				if(dominoObject==dr)
				{
					dominoList.RemoveAt(i);
					break;
				}
			}
		}
		catch(System.Exception e)
		{
			Debug.LogException(e);
		}
	}

	public void hideAllDominos()
	{
		for (int i = 0; i < dominoList.Count; i++)
		{		
			DominoScript ds = dominoList[i];			
			ds.gameObject.SetActive(false);			
		}
	}

	public DominoScript getDomino()
	{	
		DominoScript ds = null;
		// Takes and removes the first domino, or returns null when the list is empty.
		for(int i=0;i<dominoList.Count;i++)
		{
			ds=dominoList[i];
			dominoList.RemoveAt(i);			
			break;
		}		
		Debug.Log(this.gameObject.name+":DominoList:"+dominoList.Count);
		return ds;
	}	

	public int getDominoCount()
	{
		return dominoList.Count;
	}
}
