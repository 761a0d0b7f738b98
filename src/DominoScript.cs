/*
 * Represents one domino tile in a Unity scene: its two halves with their ranks and link slots, its
 * face and back sprites, its owner index, and the tweens that move it between quarry, tray and
 * table. While a tile is held, checkForScope on a table tile instantiates placement targets from
 * the scene's sample domino, each recording which half of the parent and which half of the held
 * tile match. makeSolutionDominoList then gathers those targets by tag. Update on the held tile
 * fades them by distance and, on release near one, links both tiles through makeDominoLink, tweens
 * the tile onto the target and destroys every target. Turn, spinner and held-tile state is shared
 * through the static Parameters class and the background object's playnowscript.
 */
using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// Properties of Dominoes.
/// </summary>
public class DominoScript : MonoBehaviour
{
	/// <summary>
	/// The birth place value, we should restore the dominoes to this position if pickedup domino does not has any place to be linked.
	/// </summary>
	private Transform birthPlaceValue;

	/// <summary>
	/// The is on table, tells whether this is on table or not.
	/// If this has been added to any of the links the it will set to true.
	/// </summary>
	private bool isOnTable = false;

	/// <summary>
	/// Z angle in degrees that setTargetRotation applies once the rotate tween started by the float
	/// overload of setTargetTransition completes. The tween's own end rotation is then overwritten,
	/// so this value, not the target transform's angle, becomes the final rotation.
	/// </summary>
	public float TargetRotation {
		get {
			return targetRotation;
		}
		set {
			targetRotation = value;
		}
	}

	private int branchIndex = -1;

	public int BranchIndex {
		get {
			return branchIndex;
		}
		set {
			branchIndex = value;
		}
	}

	/// <summary>
	/// Every setTargetTransition* method overwrites this with the transform it animates toward, and
	/// DropDominoToBirthPlace animates back to it, so a tile's home is always its most recent
	/// animation target. DropDominoToBirthPlace reads this transform's position and sprite, so
	/// before a drop it must be set and must carry a SpriteRenderer with a sprite.
	/// </summary>
	public Transform BirthPlace {
		get {
			return birthPlaceValue;
		}
		set {
			this.birthPlaceValue = value;
		}
	}

	/// <summary>
	/// Set true when the tile lands on the table, by Update's drop and by placeThisDominoOnTable.
	/// OnMouseDrag pans only when the pressed tile has this flag, and then moves every tile that
	/// has it, so the table tiles travel together.
	/// </summary>
	public bool OnTable {
		get {
			return isOnTable;
		}
		set {
			isOnTable = value;
		}
	}

	/// <summary>
	/// Wraps isSpinner. When it is true, checkForScope hands placement to the spinner routine, and
	/// makeDominoLink takes its spinner branch if the tile is also a double. Start reads it to size
	/// each half's link array, so setting it before Start gives two slots per half; setting it
	/// later does not resize the arrays.
	/// </summary>
	public bool Spinner {
		get {
			return isSpinner;
		}
		set {
			isSpinner = value;
		}
	}

	/// <summary>
	/// The is spinner, telss whether this Domino is Spinner or not.
	/// If a double domino is playd in the beginning of the game the all the link position should be accomdated to the domino
	/// which is not double.
	/// </summary>
	private bool isSpinner = false;

	/// <summary>
	/// The rank of the Dominoes. as in 00, 11, 22, 33....
	/// </summary>
	public string rank;

	/// <summary>
	/// The lower half.
	/// </summary>
	public HalfDomino LowerHalf;

	/// <summary>
	/// The upper half.
	/// </summary>
	public HalfDomino UpperHalf;

	/// <summary>
	/// The double domino.
	/// </summary>
	public bool doubleDomino;

	/// <summary>
	/// The lower domino attached.
	/// </summary>
	public DominoScript LowerDominoAttached;

	/// <summary>
	/// The upper domino attached.
	/// </summary>
	public DominoScript upperDominoAttached;

	/// <summary>
	/// The index of the user.
	/// </summary>
	int userIndex = 0;

	/// <summary>
	/// The local sample domino sprite renderer.
	/// we need it to fade this out and make it transparent when the mouse is hovered.
	/// </summary>
	SpriteRenderer localSampleDominoSpriteRenderer;

	/// <summary>
	/// The sample solution domino.
	/// it is possible solution and we make a copy of it and put it on the table.
	/// </summary>
	GameObject sampleSolutionDomino;
	
	/// <summary>
	/// The target rotation value.
	/// </summary>
	private float targetRotation;

	/// <summary>
	/// The local sprite renderer.
	/// </summary>
	
	SpriteRenderer localSpriteRenderer;

	/// <summary>
	/// The upside cover.
	/// </summary>
	public Sprite upside;

	/// <summary>
	/// The downside cover.
	/// </summary>
	public Sprite downside;

	/// <summary>
	/// The sprite renderer.
	/// </summary>
	SpriteRenderer spriteRenderer;

	/// <summary>
	/// The gamescript.
	/// </summary>
	playnowscript gamescript;

	/// <summary>
	/// The flag that show whether the mouse is pressed on it or not.
	/// </summary>
	private bool mouseDown = false;

	/// <summary>
	/// The mouse down flag for drag.
	/// </summary>
	private bool mouseDownFlagForDrag = false;

	/// <summary>
	/// The doubleDominoRankNumber indicates the rank of the double domino, such as 00, 11, 22 etc ***
	/// </summary>
	public int doubleDominoRankNumber;

	/// <summary>
	/// Half codes shared with SolutionDomino's parentDomino_link and newDomino_link and passed as
	/// the upperOrLower argument. getSolutionDominoTransform also compares its third argument
	/// against the bare literals 1 and 2, so these values must stay 1 and 2 for the two to agree.
	/// </summary>
	const int UPPER_MATCHED = 1;
	const int LOWER_MATCHED = 2;

	/// <summary>
	/// The mousedown position.
	/// we are checking whether the finger is in a steady position or not
	/// when it moves more than a micro amount we do not place this domino.
	/// </summary>
	private Vector3 mousedownPosition = Vector3.zero;

	/// <summary>
	/// The all solution dominos.
	/// </summary>
	ArrayList allSolutionDominos;

	/// <summary>
	/// The UP_ROATION indicates zero degree rotation.
	/// Defines the possible rotations fro dominoes to their links ( Upper Or Lower ).
	/// </summary>
	public static readonly Quaternion UP_ROATION = Quaternion.Euler (0, 0, 0);

	/// <summary>
	/// The down roation.
	/// </summary>
	public static readonly Quaternion DOWN_ROATION = Quaternion.Euler (0, 0, 180);

	/// <summary>
	/// The LEF roation meand 90 degrees towards right side.
	/// </summary>
	public static readonly Quaternion LEFT_ROATION = Quaternion.Euler (0, 0, 90);

	/// <summary>
	/// The RIGH roation means -90 degrees towards left side.
	/// </summary>
	public static readonly Quaternion RIGHT_ROATION = Quaternion.Euler (0, 0, 270);

	/// <summary>
	/// Sets the user index.
	/// user index tells to whom this domino belongs ( such as 1, 2, 3, 4 )
	/// </summary>
	/// <param name="val">Value.</param>
	public void setUserIndex(int val)
	{
		// OnMouseUp writes currentTurnCounter + 1 here, so a tile drawn on turn 0 gets 1.
		// OnMouseDown and OnMouseUp require -1 before a click can draw the tile, and
		// setTargetTransitionForQuarry requires -1 before it rescales. Values above 1 make the
		// tray transitions fade the tile out. Start resets the value to 0, overwriting anything
		// set before it.
		userIndex = val;
	}

	/// <summary>
	/// Gets the user index.
	/// </summary>
	/// <returns>The user index.</returns>
	public int getUserIndex()
	{
		return userIndex;
	}
	
	/// <summary>
	/// Upper the linked domino list length.
	/// Tells the number of linked dominoes of the uppwe half
	/// </summary>
	/// <returns>if no links present then returns 0.</returns>
	public int upperLinkedDominoListLength() {
		// Counts non-null slots rather than returning the array length, because the array is
		// pre-sized: one slot for an ordinary half, two for a spinner. A spinner half holding one
		// link, {tile, null}, therefore gives 1. It needs the array built by Start or swapped in
		// when the tile becomes the spinner.
		int count = 0;
		for (int i = 0; i < UpperHalf.linkedDominoList.Length; i++) {
			if (UpperHalf.linkedDominoList [i] != null) {
				count = count + 1;
			}
		}
		return count;		
	}
	
	/// <summary>
	/// Lowerlinkeds the length of the domino list.
	/// Tells the number of linked dominoes of the lower half
	/// </summary>
	/// <returns>The ower linked domino list length.</returns>
	public int LowerlinkedDominoListLength() {
		// Lower-half twin of the upper count, with the same 0 to 2 range. checkForScope, the
		// spinner routine, isDominoOpenEnded and the common-domino scoring all branch on these two
		// counts.
		int count = 0;
		for (int i = 0; i < LowerHalf.linkedDominoList.Length; i++) {
			if (LowerHalf.linkedDominoList [i] != null) {
				count = count + 1;
			}
		}
		return count;		
	}

	/// <summary>
	/// Is the dominoe OpenEnded ??
	/// it means that a single dominoe is OpenEnded if it has not been linked from both ends.
	/// </summary>
	/// <returns>The dominoe open ended.</returns>
	public bool isDominoOpenEnded() {
		// True only when at least one half has no link at all. A spinner with one link on each
		// half returns false even though each half still has a free second slot, because only a
		// zero count makes a half open.
		bool openEnded = false;
		if (upperLinkedDominoListLength()==0 || LowerlinkedDominoListLength()==0) {
			openEnded = true;
		}
		return openEnded;
	}

	/// <summary>
	/// Gets the solution domino transform for spinner.
	/// </summary>
	private void getSolutionDominoTransformForSpinner() {
		// Offers targets around the spinner. When Parameters.isSpinnerClosed() is true, targets go
		// vertically, below for the lower half and above for the upper, and only for a half that
		// already holds exactly one link, so its second slot is offered. Otherwise they go
		// sideways, left for the lower half and right for the upper, for a half with no link. Each
		// half is checked on its own, so one call can create up to two targets.
		if (Parameters.isSpinnerClosed () == true) {
			if (LowerlinkedDominoListLength () == 1) {
				// Offsets by half this tile's height plus half the sample's height so the two
				// edges touch. Example: a spinner at y = 0 with bounds height 2 and sample height
				// 1 gives y = 0 - 1 - 0.5 = -1.5. Renderer bounds are world-aligned boxes, so for
				// a turned spinner this is its on-screen vertical extent.
				Vector3 solutionTransform = new Vector3(this.transform.position.x, this.transform.position.y-(this.GetComponent<Renderer> ().bounds.size.y*0.5f)-(sampleSolutionDomino.transform.GetComponent<Renderer> ().bounds.size.y*0.5f), this.transform.position.z);
				GameObject tempGameObject = null;
				// The lower side is matched against LowerHalf, as the upper side is against UpperHalf.
				if (Parameters.pickedUpDomino.LowerHalf.rankPortaion == this.LowerHalf.rankPortaion) {
					// The held tile's rotation depends on which of its halves matches: its lower
					// half gives DOWN and its upper half gives UP. The two cases mirror each
					// other, and newDomino_link records which of the held tile's halves will be
					// linked.
					tempGameObject=(GameObject)Instantiate (sampleSolutionDomino, solutionTransform, DominoScript.DOWN_ROATION);
					SolutionDomino tempScript = tempGameObject.GetComponent<SolutionDomino> ();
					tempScript.parentDomino_link = LOWER_MATCHED;
					tempScript.newDomino_link = LOWER_MATCHED;
				} else if (Parameters.pickedUpDomino.UpperHalf.rankPortaion == this.LowerHalf.rankPortaion) {
					tempGameObject=(GameObject)Instantiate (sampleSolutionDomino, solutionTransform, DominoScript.UP_ROATION);
					SolutionDomino tempScript = tempGameObject.GetComponent<SolutionDomino> ();
					tempScript.parentDomino_link = LOWER_MATCHED;
					tempScript.newDomino_link = UPPER_MATCHED;
				}       
				
				// If neither half of the held tile carries the spinner's lower rank, no target is
				// made and tempGameObject stays null. Otherwise the matched rank and the parent
				// are filled in for whichever case ran.
				if (tempGameObject != null) {
					SolutionDomino tempScript = tempGameObject.GetComponent<SolutionDomino> ();
					tempScript.linkedrank = this.LowerHalf.rankPortaion;
					tempScript.ParentDomino = this;
				}
			}

			if (upperLinkedDominoListLength () == 1) {
				// Mirror of the lower case: the target sits above, at y plus the same sum of half
				// heights, so with the sizes above it lands at 0 + 1 + 0.5 = 1.5.
				Vector3 solutionTransform = new Vector3(this.transform.position.x, this.transform.position.y+(this.transform.GetComponent<Renderer> ().bounds.size.y*0.5f)+(sampleSolutionDomino.transform.GetComponent<Renderer> ().bounds.size.y*0.5f), this.transform.position.z);
				GameObject tempGameObject = null;
				if (Parameters.pickedUpDomino.LowerHalf.rankPortaion == this.UpperHalf.rankPortaion) {
					tempGameObject=(GameObject)Instantiate (sampleSolutionDomino, solutionTransform, DominoScript.UP_ROATION);

					SolutionDomino tempScript = tempGameObject.GetComponent<SolutionDomino> ();
					tempScript.parentDomino_link = UPPER_MATCHED;
					tempScript.newDomino_link = LOWER_MATCHED;
				} else if (Parameters.pickedUpDomino.UpperHalf.rankPortaion == this.UpperHalf.rankPortaion) {
					tempGameObject=(GameObject)Instantiate (sampleSolutionDomino, solutionTransform, DominoScript.DOWN_ROATION);
					
					SolutionDomino tempScript = tempGameObject.GetComponent<SolutionDomino> ();
					tempScript.parentDomino_link = UPPER_MATCHED;
					tempScript.newDomino_link = UPPER_MATCHED;
				}
				
				if (tempGameObject != null) {
					SolutionDomino tempScript = tempGameObject.GetComponent<SolutionDomino> ();
					tempScript.linkedrank = this.UpperHalf.rankPortaion;
					tempScript.ParentDomino = this;
				}
			}
		} else {
			if (LowerlinkedDominoListLength () == 0) {
				// The sideways offset mixes axes: it uses this tile's width (bounds x) but the
				// sample's height (bounds y), because the target is turned a quarter turn (LEFT or
				// RIGHT) and its length then lies along x. Example: a spinner at x = 0 with width
				// 1 and sample height 2 gives x = 0 - 0.5 - 1 = -1.5.
				Vector3 solutionTransform = new Vector3(this.transform.position.x-(this.transform.GetComponent<Renderer> ().bounds.size.x*0.5f)-(sampleSolutionDomino.transform.GetComponent<Renderer> ().bounds.size.y*0.5f), this.transform.position.y, this.transform.position.z);
				GameObject tempGameObject = null;
				if (Parameters.pickedUpDomino.LowerHalf.rankPortaion == this.LowerHalf.rankPortaion) {
					tempGameObject=(GameObject)Instantiate (sampleSolutionDomino, solutionTransform, DominoScript.LEFT_ROATION);

					SolutionDomino tempScript = tempGameObject.GetComponent<SolutionDomino> ();
					tempScript.parentDomino_link = LOWER_MATCHED;
					tempScript.newDomino_link = LOWER_MATCHED;
				} else if (Parameters.pickedUpDomino.UpperHalf.rankPortaion == this.LowerHalf.rankPortaion) {
					tempGameObject=(GameObject)Instantiate (sampleSolutionDomino, solutionTransform, DominoScript.RIGHT_ROATION);
					
					SolutionDomino tempScript = tempGameObject.GetComponent<SolutionDomino> ();
					tempScript.parentDomino_link = LOWER_MATCHED;
					tempScript.newDomino_link = UPPER_MATCHED;
				}       
				
				if (tempGameObject != null) {
					SolutionDomino tempScript = tempGameObject.GetComponent<SolutionDomino> ();
					tempScript.linkedrank = this.LowerHalf.rankPortaion;
					tempScript.ParentDomino = this;
				}
			}
			
			if (upperLinkedDominoListLength () == 0) {
				// The upper-half target goes on the right, at x plus the same sum (+1.5 for the
				// sizes above). The held tile's rotation again flips with which of its halves
				// matches.
				Vector3 solutionTransform = new Vector3(this.transform.position.x+(this.transform.GetComponent<Renderer> ().bounds.size.x*0.5f)+(sampleSolutionDomino.transform.GetComponent<Renderer> ().bounds.size.y*0.5f), this.transform.position.y, this.transform.position.z);
				GameObject tempGameObject = null;
				if (Parameters.pickedUpDomino.LowerHalf.rankPortaion == this.UpperHalf.rankPortaion) {
					tempGameObject=(GameObject)Instantiate (sampleSolutionDomino, solutionTransform, DominoScript.RIGHT_ROATION);
					SolutionDomino tempScript = tempGameObject.GetComponent<SolutionDomino> ();
					tempScript.parentDomino_link = UPPER_MATCHED;
					tempScript.newDomino_link = LOWER_MATCHED;
				} else if (Parameters.pickedUpDomino.UpperHalf.rankPortaion == this.UpperHalf.rankPortaion) {
					tempGameObject=(GameObject)Instantiate (sampleSolutionDomino, solutionTransform, DominoScript.LEFT_ROATION);
					
					SolutionDomino tempScript = tempGameObject.GetComponent<SolutionDomino> ();
					tempScript.parentDomino_link = UPPER_MATCHED;
					tempScript.newDomino_link = UPPER_MATCHED;
				}
				
				if (tempGameObject != null) {
					SolutionDomino tempScript = tempGameObject.GetComponent<SolutionDomino> ();
					tempScript.linkedrank = this.UpperHalf.rankPortaion;
					tempScript.ParentDomino = this;
				}
			}
		}
	}

	/// <summary>
	/// Gets the solution domino transform for double domino.
	/// </summary>
	/// <param name="isPickedUpDominoUpperOrLower">Is picked up domino upper or lower.</param>
	private void getSolutionDominoTransformForDoubleDomino(int isPickedUpDominoUpperOrLower){ //isPickedUpDominoUpperOrLower=1 means picked up domino match the upper half
		// Handles a double that is not the spinner. Both halves share one rank, so only
		// UpperHalf's rank and link count are tested, and a target is offered only while the upper
		// half is unlinked. The target's position follows this tile's current rotation, compared
		// against the four rotation constants. If the rotation equals none of them, for example
		// partway through a rotate tween, no target is instantiated.
		ArrayList list = new ArrayList();
		if (upperLinkedDominoListLength () == 0) {
			// Default right-hand position; every rotation branch below replaces it before it is
			// used.
			Vector3 solutionTransform = new Vector3 (this.transform.position.x + (this.transform.GetComponent<Renderer> ().bounds.size.x * 0.5f) + (sampleSolutionDomino.transform.GetComponent<Renderer> ().bounds.size.y * 0.5f), this.transform.position.y, this.transform.position.z);
			GameObject tempGameObject = null;
			// A double lies across the line, so its open side is perpendicular to its own long
			// axis. Turned LEFT it continues upward, RIGHT downward, UP to the right and DOWN to
			// the left.
			if (LEFT_ROATION == this.transform.rotation) {
				// The vertical gap uses half this tile's world-aligned height plus half the
				// sample's height. Example: a double at y = 0 whose on-screen height is 1, with
				// sample height 2, gives y = 0.5 + 1 = 1.5.
				solutionTransform = new Vector3(this.transform.position.x, this.transform.position.y+(this.transform.GetComponent<Renderer> ().bounds.size.y*0.5f)+(sampleSolutionDomino.transform.GetComponent<Renderer> ().bounds.size.y*0.5f), this.transform.position.z);
				if (Parameters.pickedUpDomino.LowerHalf.rankPortaion == this.UpperHalf.rankPortaion) {
					// A match on the held tile's lower half gives UP and a match on its upper half
					// gives DOWN. The RIGHT case below swaps these because its target lies on the
					// opposite side.
					tempGameObject=(GameObject)Instantiate (sampleSolutionDomino, solutionTransform, DominoScript.UP_ROATION);
					SolutionDomino tempScript = tempGameObject.GetComponent<SolutionDomino> ();
					tempScript.parentDomino_link = UPPER_MATCHED;
					tempScript.newDomino_link = LOWER_MATCHED;
				} else if (Parameters.pickedUpDomino.UpperHalf.rankPortaion == this.UpperHalf.rankPortaion) {
					tempGameObject=(GameObject)Instantiate (sampleSolutionDomino, solutionTransform, DominoScript.DOWN_ROATION);
					
					SolutionDomino tempScript = tempGameObject.GetComponent<SolutionDomino> ();
					tempScript.parentDomino_link = UPPER_MATCHED;
					tempScript.newDomino_link = UPPER_MATCHED;
				}
			} else if (RIGHT_ROATION == this.transform.rotation) {
				solutionTransform = new Vector3(this.transform.position.x, this.transform.position.y-(this.transform.GetComponent<Renderer> ().bounds.size.y*0.5f)-(sampleSolutionDomino.transform.GetComponent<Renderer> ().bounds.size.y*0.5f), this.transform.position.z);
				if (Parameters.pickedUpDomino.LowerHalf.rankPortaion == this.UpperHalf.rankPortaion) {
					tempGameObject=(GameObject)Instantiate (sampleSolutionDomino, solutionTransform, DominoScript.DOWN_ROATION);
					SolutionDomino tempScript = tempGameObject.GetComponent<SolutionDomino> ();
					tempScript.parentDomino_link = UPPER_MATCHED;
					tempScript.newDomino_link = LOWER_MATCHED;
				} else if (Parameters.pickedUpDomino.UpperHalf.rankPortaion == this.UpperHalf.rankPortaion) {
					tempGameObject=(GameObject)Instantiate (sampleSolutionDomino, solutionTransform, DominoScript.UP_ROATION);
					
					SolutionDomino tempScript = tempGameObject.GetComponent<SolutionDomino> ();
					tempScript.parentDomino_link = UPPER_MATCHED;
					tempScript.newDomino_link = UPPER_MATCHED;
				}
			} else if (UP_ROATION == this.transform.rotation) {
				// The sideways cases use half this tile's width plus half the sample's height,
				// since the target is turned RIGHT or LEFT and lies lengthwise along x.
				solutionTransform = new Vector3(this.transform.position.x+(this.transform.GetComponent<Renderer> ().bounds.size.x*0.5f)+(sampleSolutionDomino.transform.GetComponent<Renderer> ().bounds.size.y*0.5f), this.transform.position.y, this.transform.position.z);
				if (Parameters.pickedUpDomino.LowerHalf.rankPortaion == this.UpperHalf.rankPortaion) {
					tempGameObject=(GameObject)Instantiate (sampleSolutionDomino, solutionTransform, DominoScript.RIGHT_ROATION);
					SolutionDomino tempScript = tempGameObject.GetComponent<SolutionDomino> ();
					tempScript.parentDomino_link = UPPER_MATCHED;
					tempScript.newDomino_link = LOWER_MATCHED;
				} else if (Parameters.pickedUpDomino.UpperHalf.rankPortaion == this.UpperHalf.rankPortaion) {
					tempGameObject=(GameObject)Instantiate (sampleSolutionDomino, solutionTransform, DominoScript.LEFT_ROATION);
					
					SolutionDomino tempScript = tempGameObject.GetComponent<SolutionDomino> ();
					tempScript.parentDomino_link = UPPER_MATCHED;
					tempScript.newDomino_link = UPPER_MATCHED;
				}
			} else if (DOWN_ROATION == this.transform.rotation) {
				solutionTransform = new Vector3(this.transform.position.x-(this.transform.GetComponent<Renderer> ().bounds.size.x*0.5f)-(sampleSolutionDomino.transform.GetComponent<Renderer> ().bounds.size.y*0.5f), this.transform.position.y, this.transform.position.z);
				if (Parameters.pickedUpDomino.LowerHalf.rankPortaion == this.UpperHalf.rankPortaion) {
					tempGameObject=(GameObject)Instantiate (sampleSolutionDomino, solutionTransform, DominoScript.LEFT_ROATION);
					SolutionDomino tempScript = tempGameObject.GetComponent<SolutionDomino> ();
					tempScript.parentDomino_link = UPPER_MATCHED;
					tempScript.newDomino_link = LOWER_MATCHED;
				} else if (Parameters.pickedUpDomino.UpperHalf.rankPortaion == this.UpperHalf.rankPortaion) {
					tempGameObject=(GameObject)Instantiate (sampleSolutionDomino, solutionTransform, DominoScript.RIGHT_ROATION);
					
					SolutionDomino tempScript = tempGameObject.GetComponent<SolutionDomino> ();
					tempScript.parentDomino_link = UPPER_MATCHED;
					tempScript.newDomino_link = UPPER_MATCHED;
				}
			}      
			
			// Filled in only when a target was made, that is when the held tile has a half equal
			// to the double's rank.
			if (tempGameObject != null) {
				SolutionDomino tempScript = tempGameObject.GetComponent<SolutionDomino> ();
				tempScript.linkedrank = this.UpperHalf.rankPortaion;
				tempScript.ParentDomino = this;
			}
		}
	}

	/// <summary>
	/// Gets the solution domino transform.
	/// in here we update all the solution list with possible domino placements
	/// </summary>
	/// <returns>The solution domino transform.</returns>
	/// <param name="upperOrLower">Upper or lower.</param>
	/// <param name="isPickedUpDOminoDouble">If set to <c>true</c> is picked up domino double.</param>
	/// <param name="isPickedUpDominoUpperOrLower">Is picked up domino upper or lower.</param>
	GameObject getSolutionDominoTransform (int upperOrLower, bool isPickedUpDOminoDouble, int isPickedUpDominoUpperOrLower) {
		// Builds the target for an ordinary parent at the end named by upperOrLower. A held double
		// is laid across the line: its offset uses the sample's width and it is turned a quarter
		// turn from the parent. A held non-double continues lengthwise using the sample's height,
		// and its rotation flips with isPickedUpDominoUpperOrLower. The parent's upper half is its
		// local +y end: UP puts it on top, DOWN at the bottom, LEFT (+90°) on the left, RIGHT on
		// the right. Returns null when the rotation matches no constant or upperOrLower is neither
		// code.
		ArrayList list = new ArrayList();
		GameObject tempGameObject = null;
		if (isPickedUpDOminoDouble == true) {
			if(LEFT_ROATION==this.transform.rotation){
				if(upperOrLower==UPPER_MATCHED){
					// A parent turned LEFT lies horizontally, so the double stands upright (DOWN,
					// 180°) beyond its left end. Example: a parent at x = 0 with width 2 and
					// sample width 1 gives x = 0 - 1 - 0.5 = -1.5. In every double case
					// newDomino_link is LOWER, since both halves of a double carry the same rank.
					Vector3 solutionTransform = new Vector3 (this.transform.position.x-(this.transform.GetComponent<Renderer> ().bounds.size.x*0.5f)-(sampleSolutionDomino.transform.GetComponent<Renderer> ().bounds.size.x*0.5f), this.transform.position.y, this.transform.position.z);
					tempGameObject=(GameObject)Instantiate (sampleSolutionDomino, solutionTransform, DominoScript.DOWN_ROATION);
					SolutionDomino tempScript = tempGameObject.GetComponent<SolutionDomino> ();
					tempScript.parentDomino_link = UPPER_MATCHED;
					tempScript.newDomino_link = LOWER_MATCHED;
					tempScript.linkedrank = this.UpperHalf.rankPortaion;
					tempScript.ParentDomino = this;										
				}else if(upperOrLower==LOWER_MATCHED){
					// The lower end is on the opposite side, at +x, and the double stands UP
					// instead.
					Vector3 solutionTransform = new Vector3 (this.transform.position.x+(this.transform.GetComponent<Renderer> ().bounds.size.x*0.5f)+(sampleSolutionDomino.transform.GetComponent<Renderer> ().bounds.size.x*0.5f), this.transform.position.y, this.transform.position.z);
					tempGameObject=(GameObject)Instantiate (sampleSolutionDomino, solutionTransform, DominoScript.UP_ROATION);
					SolutionDomino tempScript = tempGameObject.GetComponent<SolutionDomino> ();
					tempScript.linkedrank = this.LowerHalf.rankPortaion;
					tempScript.parentDomino_link = LOWER_MATCHED;
					tempScript.newDomino_link = LOWER_MATCHED;
					tempScript.ParentDomino = this;					
				}
			}else if(RIGHT_ROATION==this.transform.rotation){
				if(upperOrLower==UPPER_MATCHED){
					Vector3 solutionTransform = new Vector3 (this.transform.position.x+(this.transform.GetComponent<Renderer> ().bounds.size.x*0.5f)+(sampleSolutionDomino.transform.GetComponent<Renderer> ().bounds.size.x*0.5f), this.transform.position.y, this.transform.position.z);
					tempGameObject=(GameObject)Instantiate (sampleSolutionDomino, solutionTransform, DominoScript.UP_ROATION);
					SolutionDomino tempScript = tempGameObject.GetComponent<SolutionDomino> ();
					tempScript.parentDomino_link = UPPER_MATCHED;
					tempScript.newDomino_link = LOWER_MATCHED;
					tempScript.linkedrank = this.UpperHalf.rankPortaion;
					tempScript.ParentDomino = this;
				}else if(upperOrLower==LOWER_MATCHED){
					Vector3 solutionTransform = new Vector3 (this.transform.position.x-(this.transform.GetComponent<Renderer> ().bounds.size.x*0.5f)-(sampleSolutionDomino.transform.GetComponent<Renderer> ().bounds.size.x*0.5f), this.transform.position.y, this.transform.position.z);
					tempGameObject=(GameObject)Instantiate (sampleSolutionDomino, solutionTransform, DominoScript.DOWN_ROATION);
					SolutionDomino tempScript = tempGameObject.GetComponent<SolutionDomino> ();
					tempScript.linkedrank = this.LowerHalf.rankPortaion;
					tempScript.parentDomino_link = LOWER_MATCHED;
					tempScript.newDomino_link = LOWER_MATCHED;
					tempScript.ParentDomino = this;
				}								
			}else if(UP_ROATION==this.transform.rotation){
				if(upperOrLower==UPPER_MATCHED){
					// An upright (UP) parent makes the double turn LEFT, so its width runs along
					// y; that is why the sample's bounds x is added to y. Example: a parent at y =
					// 0 with height 2 and sample width 1 gives y = 1 + 0.5 = 1.5.
					Vector3 solutionTransform = new Vector3 (this.transform.position.x, this.transform.position.y+(this.transform.GetComponent<Renderer> ().bounds.size.y*0.5f)+(sampleSolutionDomino.transform.GetComponent<Renderer> ().bounds.size.x*0.5f), this.transform.position.z);
					tempGameObject=(GameObject)Instantiate (sampleSolutionDomino, solutionTransform, DominoScript.LEFT_ROATION);
					SolutionDomino tempScript = tempGameObject.GetComponent<SolutionDomino> ();
					tempScript.parentDomino_link = UPPER_MATCHED;
					tempScript.newDomino_link = LOWER_MATCHED;
					tempScript.linkedrank = this.UpperHalf.rankPortaion;
					tempScript.ParentDomino = this;
				}else if(upperOrLower==LOWER_MATCHED){
					Vector3 solutionTransform = new Vector3 (this.transform.position.x, this.transform.position.y-(this.transform.GetComponent<Renderer> ().bounds.size.y*0.5f)-(sampleSolutionDomino.transform.GetComponent<Renderer> ().bounds.size.x*0.5f), this.transform.position.z);
					// The lower end is below, with the double turned RIGHT.
					tempGameObject=(GameObject)Instantiate (sampleSolutionDomino, solutionTransform, DominoScript.RIGHT_ROATION);
					SolutionDomino tempScript = tempGameObject.GetComponent<SolutionDomino> ();
					tempScript.parentDomino_link = LOWER_MATCHED;
					tempScript.newDomino_link = LOWER_MATCHED;
					tempScript.linkedrank = this.LowerHalf.rankPortaion;
					tempScript.ParentDomino = this;
				}								
			}else if(DOWN_ROATION==this.transform.rotation){
				if(upperOrLower==UPPER_MATCHED){
					// A DOWN parent has its upper end at the bottom, so the upper target goes
					// below and the lower target goes above.
					Vector3 solutionTransform = new Vector3 (this.transform.position.x, this.transform.position.y-(this.transform.GetComponent<Renderer> ().bounds.size.y*0.5f)-(sampleSolutionDomino.transform.GetComponent<Renderer> ().bounds.size.x*0.5f), this.transform.position.z);
					tempGameObject=(GameObject)Instantiate (sampleSolutionDomino, solutionTransform, DominoScript.RIGHT_ROATION);
					SolutionDomino tempScript = tempGameObject.GetComponent<SolutionDomino> ();
					tempScript.parentDomino_link = UPPER_MATCHED;
					tempScript.newDomino_link = LOWER_MATCHED;
					tempScript.linkedrank = this.UpperHalf.rankPortaion;
					tempScript.ParentDomino = this;
				}else if(upperOrLower==LOWER_MATCHED){
					Vector3 solutionTransform = new Vector3 (this.transform.position.x, this.transform.position.y+(this.transform.GetComponent<Renderer> ().bounds.size.y*0.5f)+(sampleSolutionDomino.transform.GetComponent<Renderer> ().bounds.size.x*0.5f), this.transform.position.z);
					tempGameObject=(GameObject)Instantiate (sampleSolutionDomino, solutionTransform, DominoScript.LEFT_ROATION);
					SolutionDomino tempScript = tempGameObject.GetComponent<SolutionDomino> ();
					tempScript.parentDomino_link = LOWER_MATCHED;
					tempScript.newDomino_link = LOWER_MATCHED;
					tempScript.linkedrank = this.LowerHalf.rankPortaion;
					tempScript.ParentDomino = this;
				}								
			} 
		} else {
			// Lengthwise placement. isPickedUpDominoUpperOrLower = 1 (the held tile matched with
			// its upper half) and 2 (with its lower half) choose opposite rotations, and
			// newDomino_link is set to UPPER or LOWER to match. The argument must be 1 or 2; no
			// other value instantiates a target.
			if (UP_ROATION == this.transform.rotation) {
				if (upperOrLower == UPPER_MATCHED) {
					// Example: a parent UP at y = 0 with height 2 and sample height 2 gives y = 1
					// + 1 = 2. When the held tile's upper half matches, the target is turned DOWN
					// so that half faces down toward this tile's upper end.
					Vector3 solutionTransform = new Vector3 (this.transform.position.x, this.transform.position.y + (this.transform.GetComponent<Renderer> ().bounds.size.y * 0.5f) + (sampleSolutionDomino.transform.GetComponent<Renderer> ().bounds.size.y * 0.5f), this.transform.position.z);
					if (isPickedUpDominoUpperOrLower == 1) {
						tempGameObject = (GameObject)Instantiate (sampleSolutionDomino, solutionTransform, DominoScript.DOWN_ROATION);
					} else if (isPickedUpDominoUpperOrLower == 2) {
						tempGameObject = (GameObject)Instantiate (sampleSolutionDomino, solutionTransform, DominoScript.UP_ROATION);
					}
					SolutionDomino tempScript = tempGameObject.GetComponent<SolutionDomino> ();
					tempScript.parentDomino_link = UPPER_MATCHED;
					if (isPickedUpDominoUpperOrLower == 2) {
						tempScript.newDomino_link = LOWER_MATCHED;
					} else {
						tempScript.newDomino_link = UPPER_MATCHED;
					}
					tempScript.linkedrank = this.UpperHalf.rankPortaion;
					tempScript.ParentDomino = this;
				} else if (upperOrLower == LOWER_MATCHED) {
					// The lower end is below. When the held tile's upper half matches, the target
					// stays UP, so that half faces up toward this tile.
					Vector3 solutionTransform = new Vector3 (this.transform.position.x, this.transform.position.y - (this.transform.GetComponent<Renderer> ().bounds.size.y * 0.5f) - (sampleSolutionDomino.transform.GetComponent<Renderer> ().bounds.size.y * 0.5f), this.transform.position.z);
					if (isPickedUpDominoUpperOrLower == 1) {
						tempGameObject = (GameObject)Instantiate (sampleSolutionDomino, solutionTransform, DominoScript.UP_ROATION);
					} else if (isPickedUpDominoUpperOrLower == 2) {
						tempGameObject = (GameObject)Instantiate (sampleSolutionDomino, solutionTransform, DominoScript.DOWN_ROATION);
					}
					SolutionDomino tempScript = tempGameObject.GetComponent<SolutionDomino> ();
					tempScript.parentDomino_link = LOWER_MATCHED;
					if (isPickedUpDominoUpperOrLower == 2) {
						tempScript.newDomino_link = LOWER_MATCHED;
					} else {
						tempScript.newDomino_link = UPPER_MATCHED;
					}
					tempScript.linkedrank = this.LowerHalf.rankPortaion;
					tempScript.ParentDomino = this;
				}
			} else if (DOWN_ROATION == this.transform.rotation) {
				if (upperOrLower == UPPER_MATCHED) {
					Vector3 solutionTransform = new Vector3 (this.transform.position.x, this.transform.position.y - (this.transform.GetComponent<Renderer> ().bounds.size.y * 0.5f) - (sampleSolutionDomino.transform.GetComponent<Renderer> ().bounds.size.y * 0.5f), this.transform.position.z);
					if (isPickedUpDominoUpperOrLower == 1) {
						tempGameObject = (GameObject)Instantiate (sampleSolutionDomino, solutionTransform, DominoScript.UP_ROATION);
					} else if (isPickedUpDominoUpperOrLower == 2) {
						tempGameObject = (GameObject)Instantiate (sampleSolutionDomino, solutionTransform, DominoScript.DOWN_ROATION);
					}
					SolutionDomino tempScript = tempGameObject.GetComponent<SolutionDomino> ();
					// This tile's rotation is DOWN, so its upper half points down. The offset is
					// taken downward, and linkedrank is set from UpperHalf.
					tempScript.linkedrank = this.UpperHalf.rankPortaion;
					tempScript.parentDomino_link = UPPER_MATCHED;
					if (isPickedUpDominoUpperOrLower == 2) {
						tempScript.newDomino_link = LOWER_MATCHED;
					} else {
						tempScript.newDomino_link = UPPER_MATCHED;
					}
					tempScript.ParentDomino = this;
				} else if (upperOrLower == LOWER_MATCHED) {
					// A DOWN parent's lower end is on top, so the lower target goes above with the
					// rotations swapped from the UP case.
					Vector3 solutionTransform = new Vector3 (this.transform.position.x, this.transform.position.y + (this.transform.GetComponent<Renderer> ().bounds.size.y * 0.5f) + (sampleSolutionDomino.transform.GetComponent<Renderer> ().bounds.size.y * 0.5f), this.transform.position.z);
					if (isPickedUpDominoUpperOrLower == 1) {
						tempGameObject = (GameObject)Instantiate (sampleSolutionDomino, solutionTransform, DominoScript.DOWN_ROATION);
					} else if (isPickedUpDominoUpperOrLower == 2) {
						tempGameObject = (GameObject)Instantiate (sampleSolutionDomino, solutionTransform, DominoScript.UP_ROATION);
					}
					SolutionDomino tempScript = tempGameObject.GetComponent<SolutionDomino> ();
					
					tempScript.parentDomino_link = LOWER_MATCHED;
					if (isPickedUpDominoUpperOrLower == 2) {
						tempScript.newDomino_link = LOWER_MATCHED;
					} else {
						tempScript.newDomino_link = UPPER_MATCHED;
					}
					tempScript.linkedrank = this.LowerHalf.rankPortaion;
					tempScript.ParentDomino = this;
				}
			} else if (LEFT_ROATION == this.transform.rotation) {
				if (upperOrLower == UPPER_MATCHED) {
					// A LEFT parent has its upper end on the left. The offset adds this tile's
					// world-aligned width, which is its length since it is turned, to half the
					// sample's height. When the held tile's upper half matches, the target is
					// turned RIGHT, which carries that half to +x, facing this tile.
					Vector3 solutionTransform = new Vector3 (this.transform.position.x - (this.transform.GetComponent<Renderer> ().bounds.size.x * 0.5f) - (sampleSolutionDomino.transform.GetComponent<Renderer> ().bounds.size.y * 0.5f), this.transform.position.y, this.transform.position.z);
					if (isPickedUpDominoUpperOrLower == 1) {
						tempGameObject = (GameObject)Instantiate (sampleSolutionDomino, solutionTransform, DominoScript.RIGHT_ROATION);
					} else if (isPickedUpDominoUpperOrLower == 2) {
						tempGameObject = (GameObject)Instantiate (sampleSolutionDomino, solutionTransform, DominoScript.LEFT_ROATION);
					}
					SolutionDomino tempScript = tempGameObject.GetComponent<SolutionDomino> ();
					
					tempScript.parentDomino_link = UPPER_MATCHED;
					if (isPickedUpDominoUpperOrLower == 2) {
						tempScript.newDomino_link = LOWER_MATCHED;
					} else {
						tempScript.newDomino_link = UPPER_MATCHED;
					}
					tempScript.linkedrank = this.UpperHalf.rankPortaion;
					tempScript.ParentDomino = this;
				} else if (upperOrLower == LOWER_MATCHED) {
					// The lower end is on the right. When the held tile's upper half matches, the
					// target is turned LEFT so that half points left toward this tile.
					Vector3 solutionTransform = new Vector3 (this.transform.position.x + (this.transform.GetComponent<Renderer> ().bounds.size.x * 0.5f) + (sampleSolutionDomino.transform.GetComponent<Renderer> ().bounds.size.y * 0.5f), this.transform.position.y, this.transform.position.z);
					if (isPickedUpDominoUpperOrLower == 1) {
						tempGameObject = (GameObject)Instantiate (sampleSolutionDomino, solutionTransform, DominoScript.LEFT_ROATION);
					} else if (isPickedUpDominoUpperOrLower == 2) {
						tempGameObject = (GameObject)Instantiate (sampleSolutionDomino, solutionTransform, DominoScript.RIGHT_ROATION);
					}
					SolutionDomino tempScript = tempGameObject.GetComponent<SolutionDomino> ();
					
					tempScript.parentDomino_link = LOWER_MATCHED;
					if (isPickedUpDominoUpperOrLower == 2) {
						tempScript.newDomino_link = LOWER_MATCHED;
					} else {
						tempScript.newDomino_link = UPPER_MATCHED;
					}
					tempScript.linkedrank = this.LowerHalf.rankPortaion;
					tempScript.ParentDomino = this;
				}
			} else if (RIGHT_ROATION == this.transform.rotation) {
				if (upperOrLower == UPPER_MATCHED) {
					// A RIGHT parent mirrors LEFT: the upper end is on the right and the lower end
					// on the left, with the target rotations swapped.
					Vector3 solutionTransform = new Vector3 (this.transform.position.x + (this.transform.GetComponent<Renderer> ().bounds.size.x * 0.5f) + (sampleSolutionDomino.transform.GetComponent<Renderer> ().bounds.size.y * 0.5f), this.transform.position.y, this.transform.position.z);
					if (isPickedUpDominoUpperOrLower == 1) {
						tempGameObject = (GameObject)Instantiate (sampleSolutionDomino, solutionTransform, DominoScript.LEFT_ROATION);
					} else if (isPickedUpDominoUpperOrLower == 2) {
						tempGameObject = (GameObject)Instantiate (sampleSolutionDomino, solutionTransform, DominoScript.RIGHT_ROATION);
					}
					SolutionDomino tempScript = tempGameObject.GetComponent<SolutionDomino> ();
					
					tempScript.parentDomino_link = UPPER_MATCHED;
					if (isPickedUpDominoUpperOrLower == 2) {
						tempScript.newDomino_link = LOWER_MATCHED;
					} else {
						tempScript.newDomino_link = UPPER_MATCHED;
					}
					tempScript.linkedrank = this.UpperHalf.rankPortaion;
					tempScript.ParentDomino = this;
				} else if (upperOrLower == LOWER_MATCHED) {
					Vector3 solutionTransform = new Vector3 (this.transform.position.x - (this.transform.GetComponent<Renderer> ().bounds.size.x * 0.5f) - (sampleSolutionDomino.transform.GetComponent<Renderer> ().bounds.size.y * 0.5f), this.transform.position.y, this.transform.position.z);
					if (isPickedUpDominoUpperOrLower == 1) {
						tempGameObject = (GameObject)Instantiate (sampleSolutionDomino, solutionTransform, DominoScript.RIGHT_ROATION);
					} else if (isPickedUpDominoUpperOrLower == 2) {
						tempGameObject = (GameObject)Instantiate (sampleSolutionDomino, solutionTransform, DominoScript.LEFT_ROATION);
					}
					SolutionDomino tempScript = tempGameObject.GetComponent<SolutionDomino> ();
					
					tempScript.parentDomino_link = LOWER_MATCHED;
					if (isPickedUpDominoUpperOrLower == 2) {
						tempScript.newDomino_link = LOWER_MATCHED;
					} else {
						tempScript.newDomino_link = UPPER_MATCHED;
					}
					tempScript.linkedrank = this.LowerHalf.rankPortaion;
					tempScript.ParentDomino = this;
				}
			}
		}
		return tempGameObject;
	}

	//1 upper and 2 lower
	public void checkForScope(DominoScript pickedUpDomino) {
		//1 upper and 2 lower
		if (isSpinner == false && doubleDomino == false) {
			//it checks whether the lower half is matched with the picked up domino or not
			GameObject tempGameObject=null;
			// For an ordinary tile the lower half is tried first. If it matches and is free, the
			// upper half is skipped, so at most one target is made per call. Example: this tile
			// "25" (lower 2, upper 5) and held tile "52" (lower 5, upper 2), both ends free. The
			// lower 2 equals the held upper 2, so only a lower-end target with code UPPER is made,
			// although the upper 5 would also match.
			bool lowerHalfPlaced = false;
			if (LowerHalf.rankPortaion == pickedUpDomino.LowerHalf.rankPortaion
				|| LowerHalf.rankPortaion == pickedUpDomino.UpperHalf.rankPortaion) {
				// Counts never go below zero, so this tests for an empty half. If the lower end
				// matches but is taken, lowerHalfPlaced stays false and the upper end is still
				// tried.
				if (LowerlinkedDominoListLength () <= 0) {
					if (LowerHalf.rankPortaion == pickedUpDomino.LowerHalf.rankPortaion) {
						// When both halves of the held tile match, as with a double, the first
						// test wins and LOWER is passed. The double branch of
						// getSolutionDominoTransform does not read this argument.
						tempGameObject = getSolutionDominoTransform(LOWER_MATCHED, pickedUpDomino.doubleDomino, LOWER_MATCHED);
					} else if (LowerHalf.rankPortaion == pickedUpDomino.UpperHalf.rankPortaion) {
						tempGameObject = getSolutionDominoTransform(LOWER_MATCHED, pickedUpDomino.doubleDomino, UPPER_MATCHED);
					}
					lowerHalfPlaced = true;
				}
			}
			
			if (lowerHalfPlaced == false && (UpperHalf.rankPortaion == pickedUpDomino.LowerHalf.rankPortaion
				|| UpperHalf.rankPortaion == pickedUpDomino.UpperHalf.rankPortaion)) {
				if (upperLinkedDominoListLength () <= 0) {
					if (UpperHalf.rankPortaion == pickedUpDomino.LowerHalf.rankPortaion) {
						tempGameObject = getSolutionDominoTransform(UPPER_MATCHED, pickedUpDomino.doubleDomino, LOWER_MATCHED);
					} else if (UpperHalf.rankPortaion == pickedUpDomino.UpperHalf.rankPortaion) {
						tempGameObject = getSolutionDominoTransform(UPPER_MATCHED, pickedUpDomino.doubleDomino, UPPER_MATCHED);
					}
				}
			}
		} else if (doubleDomino == true && isSpinner == false) {
			// A non-spinner double compares only its UpperHalf rank, since its two halves are
			// equal.
			if (UpperHalf.rankPortaion == pickedUpDomino.LowerHalf.rankPortaion) {
				getSolutionDominoTransformForDoubleDomino (LOWER_MATCHED);
			} else if (UpperHalf.rankPortaion == pickedUpDomino.UpperHalf.rankPortaion) {
				getSolutionDominoTransformForDoubleDomino (UPPER_MATCHED);
			}
		} else {
			//otherwise this domino is the spinner
			getSolutionDominoTransformForSpinner ();
		}
	}
	public Transform[] matchDomino(DominoScript	pickedUpDomino){
		Transform[] trans=null;
		return trans;
	}
	// Use this for initialization
	void Start ()
	{
		// Loads the back (upside) and face (downside) sprites from the theme. It then finds the
		// scene object tagged "background" for playnowscript and the sample target, and builds
		// both halves. localSpriteRenderer and spriteRenderer are the same component, so the face
		// sprite set first is immediately replaced by the back. Every tile therefore starts
		// face-down until showRank is called.
		upside=ThemeManager.SharedInstance.getPasaBackSprite();
		
		downside=ThemeManager.SharedInstance.getPasaSprite(rank);
		
		localSpriteRenderer = GetComponent<SpriteRenderer> ();
		
		localSpriteRenderer.sprite=downside;
		
		this.allSolutionDominos = new ArrayList ();
		
		gamescript = GameObject.FindGameObjectWithTag ("background").GetComponent<playnowscript> ();
		
		// Every target is instantiated from this object, and the placement methods read its
		// renderer bounds, so it needs a Renderer.
		this.sampleSolutionDomino = gamescript.sampleDomino;
		
		localSampleDominoSpriteRenderer = sampleSolutionDomino.GetComponent<SpriteRenderer>();
		
		// Overwrites any owner set before Start; a tile can be drawn only after something sets
		// this to -1.
		this.userIndex = 0;
		
		spriteRenderer= this.GetComponent<SpriteRenderer> ();
		
		spriteRenderer.sprite=upside;
		// rank needs at least two characters; equal characters mark a double, so "33" gives true
		// and "35" gives false.
		if (this.rank [0] == rank [1]) {
			this.doubleDomino = true;
		} else {
			this.doubleDomino=false;
		}



		// Fresh halves replace any assigned in the inspector. The first character becomes the
		// lower half and the second the upper, so "35" has lower 3 and upper 5.
		this.LowerHalf = new HalfDomino ();
		this.LowerHalf.rankPortaion = rank [ 0 ];
		this.LowerHalf.setScoreValue();
		

		// isSpinner is false here unless it was set through Spinner beforehand, so tiles normally
		// start with one slot per half. The tile placed first later gets two-slot link arrays
		// swapped in, while its solutions arrays keep their size.
		if (this.isSpinner == true) {
			this.LowerHalf.linkedDominoList = new DominoScript[2];
			this.LowerHalf.solutions = new GameObject[2];
		} else {
			this.LowerHalf.linkedDominoList = new DominoScript[1];
			this.LowerHalf.solutions = new GameObject[1];
		}
		// The count methods treat null as an empty slot, so every slot starts null.
		for (int i=0; i<this.LowerHalf.linkedDominoList.Length; i++) {
			this.LowerHalf.linkedDominoList [i] = null;
		}
		
		this.UpperHalf = new HalfDomino ();
		this.UpperHalf.rankPortaion = rank [ 1 ];
		this.UpperHalf.setScoreValue();

		if (this.isSpinner == true) {
			this.UpperHalf.linkedDominoList = new DominoScript[2];
			this.UpperHalf.solutions = new GameObject[2];
		} else {
			this.UpperHalf.linkedDominoList = new DominoScript[1];
			this.UpperHalf.solutions = new GameObject[1];	
		}
		
		for (int i=0; i<this.UpperHalf.linkedDominoList.Length; i++) {
			this.UpperHalf.linkedDominoList [i] = null;
		}
		
		// Keeps x and y but fixes the depth at -0.5; the transitions later set their own z values
		// (-0.4, -3.6, or shifts of 0.5).
		this.gameObject.transform.position = new Vector3 (this.transform.position.x, this.transform.position.y, -0.5f);

	}

	/// <summary>
	/// Makes the solution domino list.
	/// Whenever a domino is picked up this method is called and the using the placement logic it puts the solution ( sample domino ) dominoes on
	/// specific position so that user can drop the selected domino on them.
	/// </summary>
	public void makeSolutionDominoList(){
		// Collects every object tagged "SolutionDomino" in the scene, whichever tile created it.
		// It therefore has to run after checkForScope has made the targets and before Update can
		// fade or accept them. The previous list is replaced, not destroyed.
		GameObject[] temp = GameObject.FindGameObjectsWithTag("SolutionDomino");
		this.allSolutionDominos = new ArrayList ();
		for(int i=0;i<temp.Length;i++){
			this.allSolutionDominos.Add(temp [i]);	
		}
	}

	/// <summary>
	/// Clears the solution domino list.
	/// </summary>
	public void clearSolutionDominoList(){
		// Drops only the references; the target objects stay in the scene.
		this.allSolutionDominos= new ArrayList ();
	}

	/// <summary>
	/// Deletes the solution list.
	/// removes all the solution dominoes off the table
	/// </summary>
	public void deleteSolutionList(){
		// Unity's Destroy takes effect at the end of the frame, so the targets can still be found
		// by tag until then.
		foreach(GameObject item in this.allSolutionDominos){
			Destroy (item);
		}
		this.clearSolutionDominoList ();
	}

	/// <summary>
	/// Gets the score value for double domino.
	/// Score value for double is sum of both halves.
	/// </summary>
	/// <returns>The score value for double domino.</returns>
	public int getScoreValueForDoubleDomino() {
		// Both halves count regardless of links; for example, halves scoring 4 and 4 give 8.
		return UpperHalf.scoreValue + LowerHalf.scoreValue;
	}

	/// <summary>
	/// Gets the score value for common domino.
	/// </summary>
	/// <returns>The score value for common domino.</returns>
	public int getScoreValueForCommonDomino() {
		// Example: with the upper half linked and a free lower half scoring 3, the result is 3;
		// with both halves linked it is 0.
		int score = 0;
		// Each open half scores, so a lone tile counts both its halves.
		if(upperLinkedDominoListLength()==0){
			score += UpperHalf.scoreValue;
		}
		if(LowerlinkedDominoListLength()==0){
			score += LowerHalf.scoreValue;
		}
		return score;
	}

	/// <summary>
	/// Raises the mouse up event.
	/// </summary>
	void OnMouseUp(){
		// Draws a quarry tile into player one's tray. This happens only with nothing held, on turn
		// 0, for a tile whose userIndex is -1, and only if the press also started on this tile
		// (mouseDown set by OnMouseDown).
		if ( Parameters.pickedUpDomino == null && Parameters.currentTurnCounter==0 && this.userIndex==-1) {
			if(this.mouseDown==true){
				Transform targetTransform=null;
				// The owner is set before a tray slot is known, so even if none comes back the
				// tile is no longer -1 and ignores further clicks.
				this.setUserIndex(Parameters.currentTurnCounter+1);
				switch(Parameters.currentTurnCounter){
				case 0:{
					// The tray slot comes from player1Script, and the tile joins that player's
					// dominoList at once, before the tween runs.
					targetTransform=gamescript.player1Script.getTargetTrayDomioTransform();
					gamescript.player1Script.dominoList.Add(this);
				}
				break;
				case 1:{
					targetTransform=gamescript.player2Script.StoneIcon[gamescript.player2Script.dominoList.Count].gameObject.transform;
					gamescript.player2Script.dominoList.Add(this);
				}
				break;
				case 2:{
					targetTransform=gamescript.player3Script.StoneIcon[gamescript.player3Script.dominoList.Count].gameObject.transform;
					gamescript.player3Script.dominoList.Add(this);
				}
				break;
				case 3:{
					targetTransform=gamescript.player4Script.StoneIcon[gamescript.player4Script.dominoList.Count].gameObject.transform;
					gamescript.player4Script.dominoList.Add(this);
				}
				break;
				}
				
				
				if(targetTransform!=null){
					// Both quarries are asked to remove the tile, which is then shown face-up and
					// tweened into the slot over 1.5 s. With owner 1 it stays visible, because
					// only owners above 1 fade out. The occupation map is updated only for a rank
					// already present as a key; no key is added.
					gamescript.player1Script.pulledFromQuarry=true;
					
					gamescript.quarryScript1.removeFromQuarry(this);
					gamescript.quarryScript2.removeFromQuarry(this);
					
					this.setUserIndex(Parameters.currentTurnCounter+1);
					this.setTargetTransitionFromQuarry(targetTransform, 1.5f);
					this.showRank();
					if(Parameters.dominoOccupationMap.ContainsKey(this.rank)){
						Parameters.dominoOccupationMap[this.rank]=(Parameters.currentTurnCounter+1);
					}
					
					if( gamescript.playPasaHelper.activeSelf ){
						
						gamescript.playPasaHelper.SetActive(false);
					}
					
				}
				
			}
		}
		// Reset on every release, whatever happened above, so a drag ends and an old press cannot
		// draw a tile on a later release.
		this.mouseDown = false;
		this.mouseDownFlagForDrag = false;
		
	}

	/// <summary>
	/// Raises the mouse drag event.
	/// </summary>
	void OnMouseDrag(){
		// Pans the whole table when a tile already on it is dragged. It pauses the player-one
		// helper animation, and does nothing in any frame where any tile still carries an iTween
		// component, so panning never competes with a running tween.
		if (this.mouseDownFlagForDrag == true && isOnTable==true) {
			if (gamescript.Player1HelperScript.AnimationGoingOn) {
				gamescript.Player1HelperScript.pauseForDominoAdjustment ();
			}
			bool someAni = false;
			foreach (DominoScript item in gamescript.dominoScripts) {
				someAni = item.gameObject.GetComponent<iTween> () != null;
				if (someAni == true) {
					break;
				}
			}
			if (someAni == false) {
				// The offset is computed from the last pointer position, then the reference is
				// moved up. The first frame measures from the pointer's press, set in OnMouseDown.
				Vector3 differnceVal = this.getMousePosition (false) - this.mousedownPosition;
				differnceVal.z = 0;
				this.mousedownPosition = this.getMousePosition (false);
				// Every table tile moves by the same step, this one included. Example: the pointer
				// goes from (1, 1) to (1.5, 0.8), so each tile moves by (0.5, -0.2) with its depth
				// unchanged.
				foreach (DominoScript item in gamescript.dominoScripts) {
					if (item.OnTable == true) {
						item.transform.position += differnceVal;
					}
				}
			}
		}
	}
	void OnMouseDown(){
		this.mouseDownFlagForDrag = true;
		// The press point is recorded on every press because OnMouseDrag measures from it.
		// mouseDown is set only under the same conditions OnMouseUp requires before it draws.
		this.mousedownPosition = this.getMousePosition (false);
		if ( Parameters.pickedUpDomino == null && Parameters.currentTurnCounter==0 && this.userIndex==-1) {
			this.mouseDown=true;
		}
	}

	/// <summary>
	/// Update this instance.
	/// checking the distance form solution dominoes and the pickedup domino, the solution domino which is getting closer
	/// is given full opacity while other of them become opacity zero.
	/// </summary>
	void Update ()
	{
		// Runs on every tile but acts only on the held tile, and only while its target list is
		// non-empty. Targets farther away than this tile's bounds diagonal get alpha 0.5 and
		// nearer ones alpha 1. Example: bounds of 1 × 2 give a threshold of √5 ≈ 2.24, so a target
		// 3 away fades and one 2 away is opaque.
		if (allSolutionDominos != null && 
		    allSolutionDominos.Count>0) {
			foreach (GameObject item in allSolutionDominos) {
				SpriteRenderer itemRenderer = item.GetComponent<SpriteRenderer> ();
				if (Parameters.pickedUpDomino != null &&
						Parameters.pickedUpDomino == this) {
					float distance = Vector2.Distance (new Vector2 (this.transform.position.x, this.transform.position.y), new Vector2 (item.transform.position.x, item.transform.position.y));
					//distance is greater than the squarerooot of (h*h)+(w*w) just go for it and makes is faded
					if (distance > Mathf.Sqrt (Mathf.Pow (this.transform.GetComponent<Renderer> ().bounds.size.x, 2) + Mathf.Pow (this.transform.GetComponent<Renderer> ().bounds.size.y, 2))) {
						Color temp = itemRenderer.color;
						temp.a = 0.5f;
						itemRenderer.color = temp;
						
					} else {	//distance is less than the squarerooot of (h*h)+(w*w) make it opaque
						Color temp = itemRenderer.color;
						temp.a = 1f;
						itemRenderer.color = temp;
						// The drop happens here, on the frame mouse button 0 is released, only on
						// turn 0, onto the first opaque target in list order.
						if (Input.GetMouseButtonUp (0) == true && Parameters.currentTurnCounter == 0) {
							SolutionDomino solutionScript = item.GetComponent<SolutionDomino> ();
							this.OnTable = true;
							// The first tile placed becomes the spinner and gets two slots per
							// half; the arrays are replaced, not extended.
							if (Parameters.TheSpinner == null)
							{
								Parameters.TheSpinner = this;
								isSpinner = true;
								this.UpperHalf.linkedDominoList = new DominoScript[2];
								this.LowerHalf.linkedDominoList = new DominoScript[2];
							}
							// A target without a parent links nothing. Otherwise the link is
							// recorded both ways: the parent stores this tile on the half named by
							// parentDomino_link, and this tile stores the parent on the half named
							// by newDomino_link.
							if (solutionScript.ParentDomino != null) {
								solutionScript.ParentDomino.makeDominoLink (solutionScript, Parameters.pickedUpDomino, solutionScript.parentDomino_link);
								Parameters.pickedUpDomino.makeDominoLink (solutionScript, solutionScript.ParentDomino, solutionScript.newDomino_link);
							}

							// The depth is set to -0.4 before the move; the int overload then
							// tweens z to -3.6.
							this.transform.position = new Vector3 (this.transform.position.x, this.transform.position.y, -0.4f);
							
							// The literal 1 is an int, so the int overload runs: a 1-second eased
							// move, turn bookkeeping, and a completion callback that starts the
							// next turn. Passing 1f would select the float overload, which treats
							// the number as a depth.
							this.setTargetTransition(item.transform, 1);
							
							// The foreach keeps going over the old list after this reassigns the
							// field. The remaining items fail the held-tile check because the held
							// tile is cleared below.
							this.deleteSolutionList();
							
							if (Parameters.currentTurnCounter == 0) {
								gamescript.player1Script.removeDominoFromTray (Parameters.pickedUpDomino);
							}
							// Clearing the held tile stops this Update from handling any further
							// targets.
							Parameters.pickedUpDomino = null;

						}
					}
				}
			}
		}
	}

	//alway u should call thi with solution script and ur picked up domino
	/// <summary>
	/// Places the this domino on table.
	/// </summary>
	/// <param name="solutoinScript">Solutoin script.</param>
	/// <param name="newDomino">New domino.</param>
	public void placeThisDominoOnTable( SolutionDomino solutoinScript, DominoScript newDomino ) {
		// Shows the tile's face, marks it on the table, and links the target's parent and
		// newDomino both ways. It then tweens this tile onto the target and destroys every target.
		// The tray removal here covers turns 1 to 3 only.
		this.showRank ();
		this.OnTable = true;
		// When no spinner exists yet, newDomino is recorded as the spinner, and this tile's halves
		// get two link slots each.
		if (Parameters.TheSpinner == null) {
			Parameters.TheSpinner = newDomino;

			Parameters.TheSpinner.isSpinner = true;
			this.UpperHalf.linkedDominoList = new DominoScript[2];
			this.LowerHalf.linkedDominoList = new DominoScript[2];
		}

		if (solutoinScript.ParentDomino != null) {
			solutoinScript.ParentDomino.makeDominoLink (solutoinScript, newDomino, solutoinScript.parentDomino_link);
			newDomino.makeDominoLink (solutoinScript, solutoinScript.ParentDomino, solutoinScript.newDomino_link);
		}

		// 3 is an int literal, so the int overload runs with a 3-second move, sets the current
		// player's turnPlayed and triggers the next turn on completion.
		this.setTargetTransition (solutoinScript.gameObject.transform, 3);
		
		this.deleteSolutionList();

		switch (Parameters.currentTurnCounter) {
		case 1:
			gamescript.player2Script.removeDominoFromTray (newDomino);
			break;
		case 2:
			gamescript.player3Script.removeDominoFromTray (newDomino);
			break;
		case 3:
			gamescript.player4Script.removeDominoFromTray (newDomino);
			break;
		}
	}

	/// <summary>
	/// Makes the domino link.
	/// as soon as a domino is placed on table it creates a link with the solution domino on which the domino is placed
	/// and after that the solution domino object is destroyed, thats why the domino and the solution domino could not have links simultaneously.
	/// </summary>
	/// <param name="solutionScript">Solution script.</param>
	/// <param name="domino">Domino.</param>
	/// <param name="linkPreference">Link preference.</param>
	public void makeDominoLink (SolutionDomino solutionScript, DominoScript domino, int linkPreference) {
		// In every branch, LOWER_MATCHED adds to the lower half and UPPER_MATCHED to the upper;
		// any other code adds nothing. Only ordinary tiles check the count first. Even then, a
		// count below 2 on a full one-slot half adds nothing, because the add methods stop when no
		// slot is null.
		if (doubleDomino == true) {
			if (isSpinner == true) {
				if (Parameters.isSpinnerClosed () == true) {
					if (linkPreference == LOWER_MATCHED) {
						addDominoLinkToLowerHalf (domino);
						Logging.WriteToLogFile ( "Linked:" + this.gameObject.name + " & " + domino.gameObject.name );
					}
					
					if (linkPreference == UPPER_MATCHED) {
						addDominoLinkToUpperHalf (domino);
						Logging.WriteToLogFile ( "Linked:" + this.gameObject.name + " & " + domino.gameObject.name );
					}
				} else {
					if (linkPreference == LOWER_MATCHED) {
						addDominoLinkToLowerHalf (domino);
						Logging.WriteToLogFile ( "Linked:" + this.gameObject.name + " & " + domino.gameObject.name );
					} else if (linkPreference == UPPER_MATCHED) {
						addDominoLinkToUpperHalf (domino);
						Logging.WriteToLogFile ( "Linked:" + this.gameObject.name + " & " + domino.gameObject.name );
					}
				}
			} else {
				if (linkPreference == LOWER_MATCHED) {
					addDominoLinkToLowerHalf (domino);
					Logging.WriteToLogFile ( "Linked:" + this.gameObject.name + " & " + domino.gameObject.name );
				} else if (linkPreference == UPPER_MATCHED) {
					addDominoLinkToUpperHalf (domino);
					Logging.WriteToLogFile ( "Linked:" + this.gameObject.name + " & " + domino.gameObject.name );
				}
			}
		} else {
			
			if (LowerlinkedDominoListLength () < 2 && linkPreference == LOWER_MATCHED) {
				addDominoLinkToLowerHalf (domino);
				Logging.WriteToLogFile ( "Linked:" + this.gameObject.name + " & " + domino.gameObject.name );
			}
			if (upperLinkedDominoListLength () < 2 && linkPreference == UPPER_MATCHED) {
				addDominoLinkToUpperHalf (domino);
				Logging.WriteToLogFile ( "Linked:" + this.gameObject.name + " & " + domino.gameObject.name );
			}
		}
	}

	/// <summary>
	/// Adds the domino link to upper half.
	/// </summary>
	/// <param name="domino">Domino.</param>
	public void addDominoLinkToUpperHalf(DominoScript domino){
		// Fills the first null slot. A full half is left unchanged without error, and nothing
		// prevents the same tile from being stored twice if this is called twice.
		for (int i=0; i<this.UpperHalf.linkedDominoList.Length; i++) {
			if (this.UpperHalf.linkedDominoList [i] == null) {
				this.UpperHalf.linkedDominoList [i] = domino;
				break;
			}
		}
	}

	/// <summary>
	/// Adds the domino link to lower half.
	/// </summary>
	/// <param name="domino">Domino.</param>
	public void addDominoLinkToLowerHalf(DominoScript domino){
		// The same first-free-slot rule, applied to the lower half.
		for (int i=0; i<this.LowerHalf.linkedDominoList.Length; i++) {
			if (this.LowerHalf.linkedDominoList [i] == null) {
				this.LowerHalf.linkedDominoList [i] = domino;
				break;
			}
		}
	}

	/// <summary>
	/// Shows the rank.
	/// </summary>
	public void showRank(){
		// Requires spriteRenderer, which Start assigns.
		spriteRenderer.sprite=downside;
	}

	/// <summary>
	/// Hides the rank.
	/// </summary>
	public void hideRank(){
		// Switches to the back sprite loaded in Start.
		spriteRenderer.sprite=upside;
	}

	/// <summary>
	/// Sets the target transition for tray movement.
	/// Transits the position of a domino to a desired position ( on target transform )
	/// </summary>
	/// <param name="targetTransform">Target transform.</param>
	public void setTargetTransitionForTrayMovement(Transform targetTransform){
		// Moves the tile into a tray slot over 0.5 s. The new scale is a ratio of displayed sizes,
		// each being sprite bounds (unrotated) times lossyScale. Example: a slot sprite 1 wide at
		// lossy scale 0.5 displays 0.5; this sprite, 1 wide at lossy scale 1 with local scale 1,
		// becomes local scale 0.5. The target needs a SpriteRenderer with a sprite.
		this.BirthPlace = targetTransform;
		float time=0.5f;
		

		float originalWidth = targetTransform.gameObject.GetComponent<SpriteRenderer>().sprite.bounds.size.x*targetTransform.lossyScale.x;
		float originalHeight= targetTransform.gameObject.GetComponent<SpriteRenderer>().sprite.bounds.size.y*targetTransform.lossyScale.y;
		
		float newWidth = this.transform.gameObject.GetComponent<SpriteRenderer>().sprite.bounds.size.x*this.transform.lossyScale.x;
		float newHeight= this.transform.gameObject.GetComponent<SpriteRenderer>().sprite.bounds.size.y*this.transform.lossyScale.y;
		Hashtable scaleHash = new Hashtable ();
		scaleHash.Add ("x",this.transform.localScale.x*(originalWidth/newWidth));
		scaleHash.Add ("y",this.transform.localScale.y*(originalHeight/newHeight));
		scaleHash.Add ("time", time);
		iTween.ScaleTo (this.gameObject, scaleHash);
		
		// Rotation tweens to the slot's Euler angles; the move sets only x and y, so the depth is
		// unchanged.
		Hashtable rotateHash = new Hashtable ();
		rotateHash.Add ("x", targetTransform.eulerAngles.x);
		rotateHash.Add ("y", targetTransform.eulerAngles.y);
		rotateHash.Add ("z", targetTransform.eulerAngles.z );
		rotateHash.Add ("time", time);
		
		iTween.RotateTo (this.gameObject, rotateHash);
		
		Hashtable moveHastable = new Hashtable ();
		moveHastable.Add ("x", targetTransform.position.x);
		moveHastable.Add ("y", targetTransform.position.y);
		moveHastable.Add ("time", time);
		
		iTween.MoveTo (this.gameObject, moveHastable);
	}

	/// <summary>
	/// Sets the target transition.
	/// taminate a movement or transition 
	/// </summary>
	/// <param name="targetTransform">Target transform.</param>
	/// <param name="zPosition">Z position.</param>
	public void setTargetTransition(Transform targetTransform, float zPosition){
		// Tweens the scale straight to the target's localScale over 0.45 s, not to a ratio of
		// displayed sizes. The depth is set at once to zPosition, and since the move carries only
		// x and y, that depth holds.
		this.BirthPlace = targetTransform;
		float time=0.45f;
		Hashtable scaleHash = new Hashtable ();
		scaleHash.Add ("x",targetTransform.localScale.x);
		scaleHash.Add ("y",targetTransform.localScale.y);
		scaleHash.Add ("time", time);
		iTween.ScaleTo (this.gameObject, scaleHash);
		
		Hashtable rotateHash = new Hashtable ();
		rotateHash.Add ("x", targetTransform.eulerAngles.x);
		rotateHash.Add ("y", targetTransform.eulerAngles.y);
		rotateHash.Add ("z", targetTransform.eulerAngles.z );
		rotateHash.Add ("time", time);
		// iTween calls setTargetRotation on this object when the rotation ends, replacing the
		// tweened rotation with TargetRotation.
		rotateHash.Add ("oncomplete","setTargetRotation");
		iTween.RotateTo (this.gameObject, rotateHash);
		
		Hashtable moveHastable = new Hashtable ();
		moveHastable.Add ("x", targetTransform.position.x);
		moveHastable.Add ("y", targetTransform.position.y);
		
		this.transform.position = new Vector3(this.transform.position.x,this.transform.position.y,zPosition);
		
		moveHastable.Add ("time", time);
		
		iTween.MoveTo (this.gameObject, moveHastable);
	}

	/// <summary>
	/// Sets the target rotation.
	/// </summary>
	private void setTargetRotation(){
		// Only z survives and the x and y angles become 0. Example: TargetRotation 270 gives the
		// same rotation as RIGHT_ROATION.
		this.transform.rotation = Quaternion.Euler (new Vector3 (0, 0, TargetRotation));
		Logging.Log ("Rotation is set to:" + TargetRotation);
	}

	/// <summary>
	/// Sets the target transition from quarry.
	/// </summary>
	/// <param name="targetTransform">Target transform.</param>
	/// <param name="time">Time.</param>
	public void setTargetTransitionFromQuarry(Transform targetTransform, float time){
		// Moves a drawn tile into a tray slot over time seconds, using the same displayed-size
		// ratio as the tray move. The depth drops by 0.5 at once and stays there, because the move
		// carries only x and y.
		this.BirthPlace = targetTransform;
		
		float originalWidth = targetTransform.gameObject.GetComponent<SpriteRenderer>().sprite.bounds.size.x*targetTransform.lossyScale.x;
		float originalHeight= targetTransform.gameObject.GetComponent<SpriteRenderer>().sprite.bounds.size.y*targetTransform.lossyScale.y;
		
		float newWidth = this.transform.gameObject.GetComponent<SpriteRenderer>().sprite.bounds.size.x*this.transform.lossyScale.x;
		float newHeight= this.transform.gameObject.GetComponent<SpriteRenderer>().sprite.bounds.size.y*this.transform.lossyScale.y;
		Hashtable scaleHash = new Hashtable ();
		scaleHash.Add ("x",this.transform.localScale.x*(originalWidth/newWidth));
		scaleHash.Add ("y",this.transform.localScale.y*(originalHeight/newHeight));
		scaleHash.Add ("time", time);
		iTween.ScaleTo (this.gameObject, scaleHash);
		
		Hashtable rotateHash = new Hashtable ();
		rotateHash.Add ("x", targetTransform.eulerAngles.x);
		rotateHash.Add ("y", targetTransform.eulerAngles.y);
		rotateHash.Add ("z", targetTransform.eulerAngles.z );
		rotateHash.Add ("time", time);
		
		iTween.RotateTo (this.gameObject, rotateHash);
		
		Hashtable moveHastable = new Hashtable ();
		moveHastable.Add ("x", targetTransform.position.x);
		moveHastable.Add ("y", targetTransform.position.y);
		this.transform.position=new Vector3(this.transform.position.x,this.transform.position.y,this.transform.position.z-0.5f);
		moveHastable.Add ("time", time);
		// Owners above 1 fade out over 3 s while moving; owner 1 stays visible.
		if (userIndex > 1) {
			setInvisible(3.0f);
		}
		
		iTween.MoveTo (this.gameObject, moveHastable);
	}

	/// <summary>
	/// Sets the target transition.
	/// </summary>
	/// <param name="targetTransform">Target transform.</param>
	/// <param name="time">Time.</param>
	public void setTargetTransition(Transform targetTransform, int time){
		// Table placement: time is in whole seconds and both tweens ease in with easeInQuint. The
		// rotation snaps to the target's immediately, the scale goes to the target's localScale,
		// and z tweens to -3.6. When the move completes, iTween calls
		// dominoTransitionFinishedCallback.
		this.BirthPlace = targetTransform;
		Hashtable scaleHash = new Hashtable ();
		scaleHash.Add ("x",targetTransform.localScale.x);
		scaleHash.Add ("y",targetTransform.localScale.y);
		scaleHash.Add ("time", time);
		scaleHash.Add ("easetype", iTween.EaseType.easeInQuint);
		
		iTween.ScaleTo (this.gameObject, scaleHash);
		transform.rotation=targetTransform.rotation;
		Hashtable moveHastable = new Hashtable ();
		moveHastable.Add ("x", targetTransform.position.x);
		moveHastable.Add ("y", targetTransform.position.y);
		moveHastable.Add ("z", (-3.6f));
		moveHastable.Add ("time", time);
		moveHastable.Add ("oncomplete","dominoTransitionFinishedCallback");
		moveHastable.Add ("easetype", iTween.EaseType.easeInQuint);
		iTween.MoveTo (this.gameObject, moveHastable);
		
		// The current player's turnPlayed is set when the move starts, not when it ends; on turn 0
		// the risk display is also hidden.
		switch (Parameters.currentTurnCounter) {
		case 0:{
			gamescript.player1Script.turnPlayed = true;
			gamescript.hideTheRiskStuff();
		}
			break;
		case 1:{
			gamescript.player2Script.turnPlayed = true;
		}
			break;
		case 2:{
			gamescript.player3Script.turnPlayed = true;
		}
			break;
		case 3:{
			gamescript.player4Script.turnPlayed = true;
		}
			break;
		}
	}

	/// <summary>
	/// Dominoes the transition finished callback.
	/// </summary>
	public void dominoTransitionFinishedCallback(){
		// Schedules the next turn 2.5 s out, plays the clank, and updates the score of whichever
		// player's turn counter is current when the move ends.
		gamescript.invokeNextTurn (2.5f);

		Sounds.sharedInstance.play_dominoClank();

		switch (Parameters.currentTurnCounter) {
		case 0:
			gamescript.player1Script.setScore ();
			break;
		case 1:
			gamescript.player2Script.setScore ();
			break;
		case 2:
			gamescript.player3Script.setScore();
			break;
		case 3:
			gamescript.player4Script.setScore ();
			break;
		}

		//here we are checking that has any player shed the last domino in his hands.
		//if so then he is declared as a winner.
		if (Parameters.currentGameState == Parameters.GAMEPLAY && gamescript.player1Script.dominoList.Count <= 0) {
			// lastSetSlider holds the 0-based player index, so player one is 0. Each later test
			// re-reads currentGameState. If prepareForSetAndSlide moves the game out of GAMEPLAY,
			// only the first empty hand in player order is handled; if not, the last empty hand
			// sets the index.
			gamescript.prepareForSetAndSlide ();
			WinnerPopupScript.lastSetSlider=0;
		}
		if (Parameters.currentGameState == Parameters.GAMEPLAY && gamescript.player2Script.dominoList.Count <= 0) {
			gamescript.prepareForSetAndSlide ();
			WinnerPopupScript.lastSetSlider=1;
		}
		if (Parameters.currentGameState == Parameters.GAMEPLAY && gamescript.player3Script.dominoList.Count <= 0) {
			gamescript.prepareForSetAndSlide ();
			WinnerPopupScript.lastSetSlider=2;
		}
		if (Parameters.currentGameState == Parameters.GAMEPLAY && gamescript.player4Script.dominoList.Count <= 0) {
			gamescript.prepareForSetAndSlide ();
			WinnerPopupScript.lastSetSlider=3;
		}

    }

	/// <summary>
	/// Sets the target transition.
	/// </summary>
	/// <param name="targetTransform">Target transform.</param>
	public void setTargetTransition(Transform targetTransform){
		// Tweens to a tray-sized slot over 0.3 s using the displayed-size ratio. The z target is
		// read before the depth jumps: from z = -0.5 the tile jumps to -1.0 and then tweens to
		// -0.45. Owners above 1 fade out over 3 s.
		this.BirthPlace = targetTransform;
		float time=0.3f;
		Hashtable scaleHash = new Hashtable ();
		float originalWidth = targetTransform.gameObject.GetComponent<SpriteRenderer>().sprite.bounds.size.x*targetTransform.lossyScale.x;
		float originalHeight= targetTransform.gameObject.GetComponent<SpriteRenderer>().sprite.bounds.size.y*targetTransform.lossyScale.y;

		float newWidth = this.transform.gameObject.GetComponent<SpriteRenderer>().sprite.bounds.size.x*this.transform.lossyScale.x;
		float newHeight= this.transform.gameObject.GetComponent<SpriteRenderer>().sprite.bounds.size.y*this.transform.lossyScale.y;

		scaleHash.Add ("x",this.transform.localScale.x*(originalWidth/newWidth));
		scaleHash.Add ("y",this.transform.localScale.y*(originalHeight/newHeight));
		scaleHash.Add ("time", time);
		iTween.ScaleTo (this.gameObject, scaleHash);
		
		Hashtable rotateHash = new Hashtable ();
		rotateHash.Add ("x", targetTransform.eulerAngles.x);
		rotateHash.Add ("y", targetTransform.eulerAngles.y);
		rotateHash.Add ("z", targetTransform.eulerAngles.z );
		rotateHash.Add ("time", time);
		
		iTween.RotateTo (this.gameObject, rotateHash);
		
		Hashtable moveHastable = new Hashtable ();
		moveHastable.Add ("x", targetTransform.position.x);
		moveHastable.Add ("y", targetTransform.position.y);
		moveHastable.Add ("z", this.transform.position.z+0.05f);
		this.transform.position=new Vector3(this.transform.position.x,this.transform.position.y,this.transform.position.z-0.5f);
		moveHastable.Add ("time", time);
		iTween.MoveTo (this.gameObject, moveHastable);
		
		if (userIndex > 1) {
			setInvisible(3.0f);
		}
	}

	/// <summary>
	/// Dominoes the transition finished callback for quarry.
	/// starts dissolving the domino
	/// </summary>
	public void dominoTransitionFinishedCallbackForQuarry(){
		// Fades the tile out with the default 3 s.
		setInvisible ();
	}
	
	/// <summary>
	/// Sets the visible.
	/// </summary>
	/// <param name="time">Time.</param>
	public void setVisible(float time=3.0f){
		// Re-activates the object, then tweens its colour from the current value to alpha 1 over
		// time seconds. iTween passes each step to onupdateCallBack, which writes it to the
		// SpriteRenderer; setVisibleComplete runs at the end and does nothing.
		this.gameObject.SetActive (true);
		
		Color fromColor = this.gameObject.GetComponent<SpriteRenderer>().color;
		Color toColor =fromColor;
		toColor.a=1;
		Hashtable hashColor = new Hashtable();
		hashColor.Add("from",fromColor);
		hashColor.Add("to",toColor);
		hashColor.Add("time",time);
		hashColor.Add("onupdate","onupdateCallBack");
		hashColor.Add("onupdatetarget",this.gameObject);
		
		hashColor.Add("oncomplete","setVisibleComplete");
		
		hashColor.Add("oncompletetarget",this.gameObject);
		iTween.ValueTo(this.gameObject,hashColor);
	}
	//this function is called with animation uupdate
	/// <summary>
	/// Raises the update call back event.
	/// animates the domino fading.
	/// </summary>
	/// <param name="colorUpdate">Color update.</param>
	private void onupdateCallBack(Color colorUpdate){
		// Receives each interpolated colour; only alpha changes, since from and to share the same
		// RGB.
		this.gameObject.GetComponent<SpriteRenderer>().color=colorUpdate;
	}
	private void setVisibleComplete(){
	}

	/// <summary>
	/// Sets the invisible
	/// </summary>
	/// <param name="time">Time.</param>
	public void setInvisible(float time=3.0f){
		// The same colour tween down to alpha 0. The object stays active, only invisible, and
		// setVisible brings it back.
		Color fromColor = this.gameObject.GetComponent<SpriteRenderer>().color;
		Color toColor =fromColor;
		toColor.a=0;
		Hashtable hashColor = new Hashtable();
		hashColor.Add("from",fromColor);
		hashColor.Add("to",toColor);
		hashColor.Add("time",time);
		hashColor.Add("onupdate","onupdateCallBack");
		hashColor.Add("onupdatetarget",this.gameObject);
		
		hashColor.Add("oncomplete","setVisibleComplete");
		
		hashColor.Add("oncompletetarget",this.gameObject);
		iTween.ValueTo(this.gameObject,hashColor);
	}

	/// <summary>
	/// Sets the target transition for quarry.
	/// </summary>
	/// <param name="targetTransform">Target transform.</param>
	public void setTargetTransitionForQuarry(Transform targetTransform){
		// Moves a tile to a quarry position over 1 s, rescaling only when userIndex is -1; an
		// owned tile keeps its scale. The depth drops by 0.5 at once, and the move leaves z alone.
		this.BirthPlace = targetTransform;
		float time=1.0f;
		
		float originalWidth = targetTransform.gameObject.GetComponent<SpriteRenderer>().sprite.bounds.size.x*targetTransform.lossyScale.x;
		float originalHeight= targetTransform.gameObject.GetComponent<SpriteRenderer>().sprite.bounds.size.y*targetTransform.lossyScale.y;
		
		float newWidth = this.transform.gameObject.GetComponent<SpriteRenderer>().sprite.bounds.size.x*this.transform.lossyScale.x;
		float newHeight= this.transform.gameObject.GetComponent<SpriteRenderer>().sprite.bounds.size.y*this.transform.lossyScale.y;
		
		if (userIndex == -1) {
			Hashtable scaleHash = new Hashtable ();
			scaleHash.Add ("x", this.transform.localScale.x * (originalWidth / newWidth));
			scaleHash.Add ("y", this.transform.localScale.y * (originalHeight / newHeight));
			scaleHash.Add ("time", time);
			iTween.ScaleTo (this.gameObject, scaleHash);
		}

		Hashtable rotateHash = new Hashtable ();
		rotateHash.Add ("x", targetTransform.eulerAngles.x);
		rotateHash.Add ("y", targetTransform.eulerAngles.y);
		rotateHash.Add ("z", targetTransform.eulerAngles.z );
		rotateHash.Add ("time", time);
		
		iTween.RotateTo (this.gameObject, rotateHash);
		
		Hashtable moveHastable = new Hashtable ();
		moveHastable.Add ("x", targetTransform.position.x);
		moveHastable.Add ("y", targetTransform.position.y);
		this.transform.position=new Vector3(this.transform.position.x,this.transform.position.y,this.transform.position.z-0.5f);
		moveHastable.Add ("time", time);
		
		iTween.MoveTo (this.gameObject, moveHastable);
	}

	/// <summary>
	/// Gets the mouse position.
	/// </summary>
	/// <returns>The mouse position.</returns>
	/// <param name="localPosition">If set to <c>true</c> local position.</param>
	public Vector3 getMousePosition( bool localPosition = false )
	{
		// Converts the pointer to world space at a screen depth of 40 plus the tile's z, for
		// example 39.5 for z = -0.5. Camera.main must exist. With localPosition true, the point is
		// expressed in this tile's local space.
		Vector3 position = Vector3.zero;
		position = Input.mousePosition;
		position.z = 40 + this.transform.position.z;

		position = Camera.main.ScreenToWorldPoint(position);
		
		
		if ( localPosition )
		{
			position = transform.InverseTransformPoint( position );
		}
		
		return position;
	}

	/// <summary>
	/// Takes the domino from birth place.
	/// </summary>
	public void TakeDominoFromBirthPlace(){
		// Lifts the tile to the pointer, one unit lower in z, and enlarges it by 1.2. Repeated
		// calls compound (1.2 × 1.2 = 1.44); DropDominoToBirthPlace rescales to the birth slot's
		// displayed size.
		Vector3 temp = this.getMousePosition (false);
		temp = new Vector3 (temp.x, temp.y, temp.z - 1.0f);
		this.transform.position = temp;
		this.transform.localScale = new Vector3 (this.transform.localScale.x * 1.2f, this.transform.localScale.y * 1.2f, this.transform.localScale.z);
	}

	/// <summary>
	/// Drops the domino to birth place.
	/// </summary>
	public void DropDominoToBirthPlace(){
		// Returns the tile to BirthPlace over 1 s and rescales it to the slot's displayed size;
		// rotation and depth are left as they are.
		Hashtable transitionHash = new Hashtable ();
		transitionHash.Add ("x", this.birthPlaceValue.position.x);
		transitionHash.Add ("y", this.birthPlaceValue.position.y);
		transitionHash.Add ("time", 1.0f);

		iTween.MoveTo (this.gameObject, transitionHash);

		float originalWidth = this.birthPlaceValue.gameObject.GetComponent<SpriteRenderer>().sprite.bounds.size.x*this.birthPlaceValue.lossyScale.x;
		float originalHeight= this.birthPlaceValue.gameObject.GetComponent<SpriteRenderer>().sprite.bounds.size.y*this.birthPlaceValue.lossyScale.y;
		
		float newWidth = this.transform.gameObject.GetComponent<SpriteRenderer>().sprite.bounds.size.x*this.transform.lossyScale.x;
		float newHeight= this.transform.gameObject.GetComponent<SpriteRenderer>().sprite.bounds.size.y*this.transform.lossyScale.y;
		Hashtable scaleHash = new Hashtable ();
		scaleHash.Add ("x", this.transform.localScale.x * (originalWidth / newWidth));
		scaleHash.Add ("y", this.transform.localScale.y * (originalHeight / newHeight));
		scaleHash.Add ("time", 1.0f);
		iTween.ScaleTo (this.gameObject, scaleHash);
	}

	/// <summary>
	/// Moves the domino.
	/// </summary>
	public void moveDomino(){
		// Follows the pointer exactly, depth included, as getMousePosition computes it.
		this.transform.position = getMousePosition (false);
	}

	/// <summary>
	/// Gets the orientation.
	/// </summary>
	/// <returns>The orientation.</returns>
	public float getOrientation(){
		return 0;
	}
}
