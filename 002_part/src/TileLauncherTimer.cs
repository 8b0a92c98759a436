using UnityEngine;

public class TileLauncherTimer : MonoBehaviour {
	
    private bool isActive;
    private float timeTillNextLaunch;
	
 	void Update() {
		if(isActive) {
			if(Puzzle.TileLauncher.ManuallyLaunch == false) {
	            timeTillNextLaunch -= Time.deltaTime;
				
				// Automatic launches happen every 3 seconds and only while manual launching is
				// off.
				if(timeTillNextLaunch <= 0) {
					Puzzle.PushTileFromLauncher();
					timeTillNextLaunch = 3.0f;
				}
	        }
		}
	}
	
	public void Init() {
		// The first launch happens 2 seconds after Init plus the 3 second countdown, 5 seconds in
		// all.
		Invoke("StartTimer", 2f);
	}
	
	public void PauseTimer(bool active) {
		isActive = active;
	}
	
	void StartTimer() {
		isActive = true;
		timeTillNextLaunch = 3.0f;
	}
}
