/*
 * Hides the selection box and sizes it to one grid cell of the solution image. It is placed at the
 * image's lower-left cell, or at fixed values on 4:3 screens.
 */
using UnityEngine;

public class SelectionBox : MonoBehaviour {
	void Start() {
		GameObject matchImageObj = GameObject.Find("SolutionImage");
		
		gameObject.transform.localScale = matchImageObj.transform.localScale / Puzzle.PlayField.GridSize.x;
		gameObject.active = false;
		
		// Example: an image at x 0 with scale 100 and a 10-cell grid gives a box scale of 10 and
		// an x of 0 − (50 − 5) = −45. That is the first cell's centre when the image is
		// centre-pivoted.
		Vector3 offset = matchImageObj.transform.localPosition - (matchImageObj.transform.localScale/2 - gameObject.transform.localScale/2);
		
		if(Globals.GetCurrentScreenRatio() == AspectRatioEnum.Aspect4by3) {
			gameObject.transform.localScale = gameObject.transform.localScale * .82f;
			offset.x = -125.0f;
			offset.y = -1.0f;
		}
		offset.z = -5.0f;
		gameObject.transform.localPosition = offset;
	}
}
