using UnityEngine;

public class RainbowTimer : MonoBehaviour {
	private float levelTime;
	private float inverseLevelTime;
	private Vector2 offsetVec;
	private float cutoffValue;
	private float currentTime;
	private bool isActivated;
	
	public float CutoffValue {
		get{return cutoffValue;}
	}
 
 	/// <summary>
 	/// The cutoff is the fraction of level time used, e.g. 30 seconds into a 60 second level gives
 	/// 0.5. Starting at 0.9999 shows the timer as nearly full.
 	/// </summary>
 	void Start() {
		levelTime = Puzzle.TimeToCompletePuzzle;
		inverseLevelTime = 1 / levelTime;
		
		cutoffValue = .9999f;
		
		isActivated = false;
	}
	
	public void UpdateCutoffManually(float _delta) {
		cutoffValue += _delta;
	}
	
	void Update() {
		if(isActivated) {
			cutoffValue = Puzzle.GetPuzzleTime() * inverseLevelTime;
		}
		
		// The cutoff is clamped to at least 0.02, so the shader never receives a smaller value.
		if(cutoffValue < .02f) {
			cutoffValue = .02f;
		}
		
		renderer.material.SetFloat("_Cutoff", cutoffValue);

		// Passing 1 means the time has run out; the loss fires once because the object is
		// destroyed.
		if(cutoffValue > 1f) {			
			Puzzle.OnLoss();
			Destroy(gameObject);
		}
	}
	
	/// <summary>
	/// Resets the cutoff.
	/// </summary>
	/// <param name='isEnabled'>
	///  For when resetting the timer for a new level. Should be set to false, or else for some reason the next level won't run.
	/// </param>
	public void ResetCutoff(bool isEnabled) {
		// Writes the shader value right away instead of waiting for the next Update.
		cutoffValue = .02f;
		renderer.material.SetFloat("_Cutoff", .02f);
		
		this.enabled = isEnabled;
	}
	
	public void SetActivation(bool _isActive) {
		isActivated = _isActive;
	}
}
