/*
 * Handles launcher touches in Story mode. A new touch launches a tile when launching is manual and
 * input is allowed, then plays the pressed animation. Moving or holding touches keep restarting a
 * short delayed check that stops any non-idle animation.
 */
using UnityEngine;
using System.Collections;

public class LauncherInputProcessor : MonoBehaviour 
{
	public void OnReceivedInput(FirebrandTouch touch) {
		
		// Input counts only in Story mode and only while this component is enabled.
		if(enabled && Puzzle.PuzzleMode == GamePuzzleModeEnum.Story) {
			if(touch.phase == FirebrandTouchPhase.Began && Puzzle.PuzzleInputEnabled && Puzzle.TileLauncher.ManuallyLaunch) {
				Puzzle.TileLauncher.HandleTileLaunch();
				gameObject.GetComponent<PackedSprite>().PlayAnim("Down");
			}
			
			if(touch.phase == FirebrandTouchPhase.Moved || touch.phase == FirebrandTouchPhase.Stationary) {
				// Stopping before starting leaves one pending check, so the animation stops only
				// about 0.05 s after touch reports stop.
				StopCoroutine("OnTouchUp");
				StartCoroutine("OnTouchUp");	
			}
		}
	}
	
	public IEnumerator OnTouchUp() {
		yield return new WaitForSeconds(.05f);
		
		if(gameObject.GetComponent<PackedSprite>().GetCurAnim().name != "Idle") {
			gameObject.GetComponent<PackedSprite>().StopAnim();	
		}
	}
	
	/// <summary>
	/// Plays the sprite's animation at index 1 when the timer-filled broadcast reaches this object.
	/// </summary>
	public void OnTimerFilled() {
		GetComponent<PackedSprite>().PlayAnim(1);
	}
}
