/*
 * Once Init is called, waits the configured first delay, then pushes a tile from the launcher
 * every configured interval. The countdown halts while launching is manual or the timer is
 * inactive.
 */
using UnityEngine;

public class TileLauncherTimer : MonoBehaviour {
	
    private bool isActive;
    private float timeTillNextLaunch;
	
 	void Update() {
		if(isActive) {
			if(Puzzle.TileLauncher.ManuallyLaunch == false) {
	            timeTillNextLaunch -= Time.deltaTime;
				
				if(timeTillNextLaunch <= 0) {
					Puzzle.PushTileFromLauncher();
					timeTillNextLaunch = DesignConfigValues.intervalBetweenTileLaunches;
				}
	        }
		}
	}
	
	public void Init() {
		Invoke("StartTimer", DesignConfigValues.timeUntilFirstTileLaunch);
	}
	
	/// <summary>
	/// Passing true resumes the countdown and false halts it; the remaining time is kept either
	/// way.
	/// </summary>
	public void PauseTimer(bool active) {
		isActive = active;
	}
	
	void StartTimer() {
		isActive = true;
		timeTillNextLaunch = DesignConfigValues.intervalBetweenTileLaunches;
	}
}
