/*
 * When TransitoryLoadingText exists, this object is flattened and then scales back to its original
 * size over 1 second, after a 2 second delay.
 */
using UnityEngine;
public class TitleSetupScript : MonoBehaviour {
	
	void Start () {
		Vector3 origScale = gameObject.transform.localScale; //original scale
		GameObject loadingText = GameObject.Find("TransitoryLoadingText");
		
		if (loadingText != null) 
		{ 	// for between menus transitions
			iTween.ScaleTo(
					gameObject, iTween.Hash(
					    "scale", origScale,
						"delay", 2f,
						"time", 1f ));

			gameObject.transform.localScale = new Vector3(0,0,1);
		}
	}
}
