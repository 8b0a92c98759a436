/*
 * Toggles the global audio mute flag each time a touch on this object ends.
 */
using UnityEngine;

public class AudioInputProcessor : MonoBehaviour 
{
	public void OnReceivedInput(FirebrandTouch touch) {
		
		if(touch.phase == FirebrandTouchPhase.Ended) { 	
			AudioManager.Muted = !AudioManager.Muted;	
		}
	}
}
