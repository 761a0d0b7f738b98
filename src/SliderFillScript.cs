/*
 * Each frame multiplies the fill's x scale by the button's x offset divided by the fill's rendered
 * width, so the width comes to match the offset: an offset of 3, a width of 6 and a scale of 2
 * give a scale of 1 and a width of 3.
 */
using UnityEngine;

public class SliderFillScript : MonoBehaviour {
	
	
	public Transform SliderButton;
	public Transform SliderHolder;

	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

		float fillX  = SliderButton.transform.position.x - this.transform.position.x;
		float holderSize = this.transform.GetComponent<Renderer>().bounds.size.x;

		float xScale = fillX / holderSize;
		
		this.transform.localScale = new Vector3 (xScale*this.transform.localScale.x, this.transform.localScale.y, this.transform.localScale.z);
	}
}
