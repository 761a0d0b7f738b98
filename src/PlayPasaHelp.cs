/*
 * Shows a hand that demonstrates a move to the local player in the Pasa domino game. On enable, if
 * the player has not yet played, OnEnable picks a start and end point: the highest-ranked double
 * moved onto a SolutionDomino slot when there is no spinner, the first hand domino that yields a
 * slot when there is one, and a quarry domino as a last resort. The hand then loops between the
 * two points through the base class's callback. If no pair is found, the object disables itself
 * and forces a pass on turn 0. pauseForDominoAdjustment stops the hand during a drag, and Update
 * reruns OnEnable on release.
 */
using UnityEngine;
using System.Collections;

public class PlayPasaHelp : HandAnimationScript 
{
	public playnowscript gameScript;
	public float time;
	private Vector3 StartPosition;
	private Vector3 EndPosition;
	private bool mouseDownOnDomino;

	void OnEnable()
	{
		if(!gameScript.player1Script.turnPlayed)
		{
			// A zero vector means no position has been chosen. The check before startAnimation
			// needs both vectors to be non-zero.
			StartPosition = new Vector3(Vector3.zero.x, Vector3.zero.y, Vector3.zero.z);
			EndPosition = new Vector3(Vector3.zero.x, Vector3.zero.y, Vector3.zero.z);
			
			// A suggestion is computed only on turn 0 with nothing picked up. Otherwise both
			// points stay zero and the final else just disables the object.
			if( Parameters.pickedUpDomino == null && Parameters.currentTurnCounter == 0 )
			{
				// if NOT spinner game
				if ( Parameters.TheSpinner == null && !gameScript.player1Script.turnPlayed )
				{
					ArrayList doubleDominos = new ArrayList();
					for(int i=0;i<gameScript.player1Script.dominoList.Count;i++)
					{
						if(((DominoScript)gameScript.player1Script.dominoList[i]).doubleDomino)
						{
							doubleDominos.Add(gameScript.player1Script.dominoList[i]);
						}
					}

					// strongest double first
					for(int i=0;i<doubleDominos.Count;i++)
					{
						for(int j=i+1;j<doubleDominos.Count;j++)
						{
							if(((DominoScript)doubleDominos[i]).doubleDominoRankNumber < ((DominoScript)doubleDominos[j]).doubleDominoRankNumber)
							{
								object temp = doubleDominos[i];
								doubleDominos[i] = doubleDominos[j];
								doubleDominos[j] = temp;
							}
						}
					}

					if (doubleDominos.Count > 0)
					{
						Parameters.pickedUpDomino = (DominoScript)doubleDominos[0];

						StartPosition = new Vector3(Parameters.pickedUpDomino.transform.position.x, Parameters.pickedUpDomino.transform.position.y, Parameters.pickedUpDomino.transform.position.z);
						
						gameScript.solutionForSpinner();
						
						GameObject[] go = GameObject.FindGameObjectsWithTag("SolutionDomino");

						// If no SolutionDomino exists, EndPosition stays zero and no animation
						// starts.
						if(go.Length > 0)
						{
							// Integer Random.Range excludes the upper bound, so any index from 0
							// to Length-1 can be chosen.
							GameObject solutionDomino =go[Random.Range(0, go.Length)];
							EndPosition = new Vector3(solutionDomino.transform.position.x, solutionDomino.transform.position.y, solutionDomino.transform.position.z);
							transform.rotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, 0.0f));
						}
					}
				}
				// if spinner game
				else if (!gameScript.player1Script.turnPlayed)
				{
					bool solutionFound = false;

					for(int i=0;i<gameScript.player1Script.dominoList.Count;i++)
					{
						// Hand dominoes are tried in order, and the first one that leaves any
						// SolutionDomino in the scene is used.
						Parameters.pickedUpDomino = (DominoScript)gameScript.player1Script.dominoList[i];
						
						int rCount =gameScript.dominoScripts.Length;
						for(int j=0;j<rCount;j++)
						{
							if(gameScript.dominoScripts[j].OnTable)
							{
								gameScript.dominoScripts[j].checkForScope(Parameters.pickedUpDomino);
							}
						}

						GameObject[] go = GameObject.FindGameObjectsWithTag("SolutionDomino");
						if(go.Length > 0 )
						{
							StartPosition = new Vector3(Parameters.pickedUpDomino.transform.position.x, Parameters.pickedUpDomino.transform.position.y, Parameters.pickedUpDomino.transform.position.z);

							GameObject solutionDomino =go[Random.Range(0, go.Length)];
							EndPosition = new Vector3(solutionDomino.transform.position.x, solutionDomino.transform.position.y, solutionDomino.transform.position.z);
							transform.rotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, 0.0f));
							Parameters.pickedUpDomino = null;
							solutionFound = true;
							break;
						}
					}
					
					// The quarry fallback runs only when no hand domino worked and at least one
					// quarry still has dominoes.
					if(!solutionFound && !isBothQuarryEmpty())
					{				
						selectDomino_fromQuarry();
						gameScript.destroySolutionDominos();
					}
				}
			}
			// Runs on every path, so pickedUpDomino is null and destroySolutionDominos has been
			// called before the hand moves or the object disables.
			Parameters.pickedUpDomino = null;
			gameScript.destroySolutionDominos();

			if(StartPosition != Vector3.zero && EndPosition != Vector3.zero)
			{
				startAnimation();
			}
			else
			{			
				if(Parameters.currentTurnCounter==0)	// if there is a problem in selecting a domino in Pasa game turn 0
				{
					// With no suggestion on turn 0, the player is made to pass: a 2.5-second popup
					// is shown and the next turn is invoked after 3 seconds.
					gameScript.player1Script.needToPassTurn = true;
					gameScript.popup_animation.OpenPopup(gameScript.player1Script.playername.text + " needs to pass the turn.", false, 2.5f);
					gameScript.popup_animation.CheckPassTurnCondition=true;
					gameScript.invokeNextTurn(3.0f);
					
					gameObject.SetActive(false);
				}
				else
				{
					gameObject.SetActive(false);
				}
			}
		}
	}

	void OnDisable()
	{
		// Removing the iTween component stops the current move. Clearing the flag lets animateHand
		// start again later.
		Destroy(GetComponent<iTween>());
		animationGoingOn =false;
	}
	// Use this for initialization
	void Start () 
	{
	
	}
	/// <summary>
	/// Stops the hand and parks it at StartPosition while a domino is dragged. Update reruns
	/// OnEnable on the next left-button release to recompute the hint.
	/// </summary>
	public void pauseForDominoAdjustment()
	{
		mouseDownOnDomino = true;
		OnDisable();
		transform.position = StartPosition;
	}
	
	public void startAnimation()	
	{
		transform.position = StartPosition;

		animateHand(gameObject, StartPosition, EndPosition, time, iTween.EaseType.easeInOutQuad);
	}

	public void onAnimationFinished()
	{
		animationGoingOn = false;
		// The flag must be cleared first, since animateHand ignores calls while it is set.
		startAnimation();
	}

	public void selectDomino_fromQuarry()
	{
		DominoScript quarryDomino = null;

		if(gameScript.quarryScript1.getDominoCount()>0 && gameScript.quarryScript2.getDominoCount()>0)
		{	
			// randomly select a domino
			int n =Random.Range(0,100);
			
			// With both quarries non-empty, n from 51 to 99 (49 values) picks quarry 1 and n from
			// 0 to 50 (51 values) picks quarry 2.
			if ( n > 50 )
			{
				quarryDomino = gameScript.quarryScript1.getDomino();
			}
			else
			{
				quarryDomino = gameScript.quarryScript2.getDomino();
			}			
		}
		else if(gameScript.quarryScript1.getDominoCount()>0)
		{
			quarryDomino = gameScript.quarryScript1.getDomino();
		}
		else if(gameScript.quarryScript2.getDominoCount()>0)
		{
			quarryDomino = gameScript.quarryScript2.getDomino();
		}

		if (quarryDomino != null )
		{
			// The hand starts two of its own heights above the quarry domino, moves down onto it,
			// and is turned 180 degrees about z.
			StartPosition = new Vector3(quarryDomino.transform.position.x, quarryDomino.transform.position.y + transform.GetComponent<Renderer>().bounds.size.y * 2.0f, quarryDomino.transform.position.z);
			EndPosition = new Vector3(quarryDomino.transform.position.x, quarryDomino.transform.position.y, quarryDomino.transform.position.z);					
			transform.rotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, -180.0f));
		}
	}
	
	public bool isBothQuarryEmpty()
	{
		// Uses the sum of both quarry counts, so the result is true only when the combined count
		// is zero or less.
		if(gameScript.quarryScript1.getDominoCount() + gameScript.quarryScript2.getDominoCount() <= 0)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	
	void Update()
	{
		// GetMouseButtonUp(0) is true only on the frame the left button is released, so OnEnable
		// reruns once per drag.
		if(mouseDownOnDomino && Input.GetMouseButtonUp(0))
		{
			mouseDownOnDomino = false;
			OnEnable();
		}
	}
}
