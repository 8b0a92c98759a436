using UnityEngine;


public class RainbowTimerStartup : MonoBehaviour 
{
	private TimerRotationScript attachedTimer;
	private TimerStartInputProcessor timerStart;
	private LauncherInputProcessor launcherInput;
	
	private bool bStart;
	
	void Start() 
	{
		bStart = false;
		attachedTimer = gameObject.GetComponent<TimerRotationScript>();
		// Only Story mode holds back input until the timer has filled.
		if(Puzzle.PuzzleMode == GamePuzzleModeEnum.Story) {
			GameObject go = GameObject.Find("Launcher");
			timerStart = go.GetComponent<TimerStartInputProcessor>();
			launcherInput = go.GetComponent<LauncherInputProcessor>();
			
			if(timerStart == null) {
				Debug.LogError("RainbowTimerStartup could not find the timer input starter!");
			}
			else {
				timerStart.enabled = false;
			}
			
			if(launcherInput == null) {
				Debug.LogError("RainbowTimerStartup could not find the launcher input!");
			}
			else {
				launcherInput.enabled = false;
			}
		
			// A puzzle restored from saved data skips the fill animation: the timer is pushed just
			// past its end value and play starts at once.
			if(Puzzle.PuzzleLoadedFromData) {
				attachedTimer.percentComplete = attachedTimer.endPercent + .001f;
				OnTimerReady();
		
				attachedTimer.UpdateRotation();
			}
		}
	}
	
	void Update() 
	{
		// if bool flag is true update the Timer rotation for initial load
		// until it reaches a certain point, if so, stop the Timer update
		if(bStart == true && !PauseManager.IsPaused()) {
			attachedTimer.FillTimer();
			if(attachedTimer.percentComplete > attachedTimer.endPercent) {
                OnTimerReady();
			}
		}
	}
	
	/// <summary>
	/// Turns on both inputs, stops the fill sound, notifies the GUI objects with OnTimerFilled, and
	/// then disables itself so this runs once.
	/// </summary>
	private void OnTimerReady() 
	{
		// init the puzzle start here, such as activating player control and signifying 
		// the beginning of game play
		if(timerStart)
			timerStart.enabled = true;
		
		if(launcherInput)
			launcherInput.enabled = true;
		
		AudioManager.StopSFX(AudioClipEnum.SFX_timer_fill);
		GameManager.GetGameStageParentObject(GameStageParentObjectEnum.GuiParentObject).BroadcastMessage("OnTimerFilled", SendMessageOptions.DontRequireReceiver);

		enabled = false;
	}
	
	void OnLoadEffectComplete() {
		// The fill does not start while the match help screen is open.
		if(GameObject.Find("MatchHelpGUI") == null)
		{
			bStart = true;
			AudioManager.PlaySFX(AudioClipEnum.SFX_timer_fill, 0, true);
		}
	}
}
