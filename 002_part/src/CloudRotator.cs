/*
 * Resets the rotation of both side pieces and the text, mirrors the right side horizontally, and
 * moves the left side, text and button to new positions in one call.
 */
using UnityEngine;

public class CloudRotator : MonoBehaviour {
	
	public GameObject button;
	public GameObject leftSide;
	public GameObject rightSide;
	public GameObject text;
	
	public void RotateClouds() {
		
		Vector3 newScale = rightSide.transform.localScale;
		// Negating the x scale mirrors the sprite, so a second call flips it back. The +5 x shift
		// on the left side and the +5/−43 shift on the button add up again on each call.
		newScale.x *= -1;
		
		leftSide.transform.rotation = Quaternion.identity;
		rightSide.transform.rotation = Quaternion.identity;
		text.transform.rotation = Quaternion.identity;
		
		rightSide.transform.localScale = newScale;
		
		Vector3 vecTemp = leftSide.transform.localPosition;
		vecTemp.x = vecTemp.x + 5;
		vecTemp.y = -3;
		leftSide.transform.localPosition = vecTemp;
		
		vecTemp = text.transform.localPosition; ;
		vecTemp.y = -5;
		vecTemp.x = -2.5f;
		text.transform.localPosition = vecTemp;
		
		vecTemp = button.transform.localPosition;
		vecTemp.x = vecTemp.x + 5;
		vecTemp.y = vecTemp.y - 43;
		button.transform.localPosition = vecTemp;
	}
}
