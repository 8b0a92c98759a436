/*
 * Starts the game timer on the first began touch while enabled, then disables itself.
 */
using UnityEngine;

public class TimerStartInputProcessor : MonoBehaviour {
	public void OnReceivedInput(FirebrandTouch touch) {
		
		if(enabled) {
			if(touch.phase == FirebrandTouchPhase.Began) {
				Puzzle.StartGameTimer();
				enabled = false;
			}
		}
	}
}
