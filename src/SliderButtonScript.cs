/*
 * Lets the user drag a slider handle along SliderFiller on the x axis. A press sets mouseDown,
 * leaving the handle while pressed sets mouseExited, and OnMouseDrag moves the handle only when
 * both flags are set, jumping it to the pointer's x clamped to the filler. Update clears both
 * flags on any left-button release and clears mouseExited once the pointer is back over the
 * handle, so the handle stops moving after it catches up.
 */
using UnityEngine;

public class SliderButtonScript : MonoBehaviour {


	public Transform SliderFiller;

	private bool mouseDown;
	private bool mouseExited;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if (Input.GetMouseButtonUp (0)) {
			mouseDown = false;
			mouseExited = false;
		}
		checkMousePositionOnButton ();
	}
	void OnMouseUp()
	{
		if (mouseDown) {
		}
		mouseDown = false;
		mouseExited = false;
	}
	void OnMouseDown()
	{
		mouseDown = true;

	}
	bool checkBounding(float newXPosition){
		// True only strictly between the filler's left and right edges; a filler centred at 0 and
		// 10 wide accepts positions between -5 and 5.
		if ((newXPosition > (SliderFiller.transform.position.x - SliderFiller.transform.GetComponent<Renderer>().bounds.size.x*.5f )) && 
		    (newXPosition < (SliderFiller.transform.position.x + SliderFiller.transform.GetComponent<Renderer>().bounds.size.x*.5f ))) {
			return true;
		}
		return false;

	}
	/// <summary>
	/// Returns the filler edge on the side given by direction, moved inward by half the handle's
	/// width; in that example, a handle 2 wide gives 4 or -4.
	/// </summary>
	float getLastPossiblePosition(int direction){
		if (direction == 1) {
			return (SliderFiller.transform.position.x + SliderFiller.transform.GetComponent<Renderer> ().bounds.size.x * .5f-this.transform.GetComponent<Renderer> ().bounds.size.x*.5f);
		}else{
			return (SliderFiller.transform.position.x - SliderFiller.transform.GetComponent<Renderer> ().bounds.size.x * .5f+this.transform.GetComponent<Renderer> ().bounds.size.x*.5f);
		}
	}
	void OnMouseDrag()
	{
		if (mouseDown && mouseExited) {
			float charMove;
			int direction;
			if(getMousePosition().x >= this.transform.position.x){
				direction = 1;
			}else{
				direction = -1;
			}
			// Only the horizontal gap to the pointer is the move, so the handle lands under it.
			charMove = Mathf.Abs(getMousePosition().x - this.transform.position.x);
			float movedPosition = charMove*direction;
			float lastPosition = this.transform.position.x +movedPosition;
			if(!checkBounding(lastPosition)){
				lastPosition = getLastPossiblePosition(direction);
			}

			this.transform.position = new Vector3(lastPosition,this.transform.position.y,this.transform.position.z);
		}
	}
	void checkMousePositionOnButton(){
		if(this.transform.GetComponent<Renderer>().bounds.Contains(getMousePosition())){
			mouseExited = false;
		}
	}
	void OnMouseExit()
	{
		if (mouseDown) {
			mouseExited = true;
		}
	}

	public Vector3 getMousePosition(bool localPosition =false,int  t =0)
	{
		Vector3 temp = Vector3.zero;
		temp = Input.mousePosition;
		temp.z = 40f + this.transform.position.z;
		temp = Camera.main.ScreenToWorldPoint(temp);
		if (localPosition) {
			temp = this.transform.InverseTransformPoint(temp);
		}		
		return temp;
	}



}
