/*
 * Turns a dial about z in two phases. FillTimer adds 75 degrees per second from startPercent until
 * endPercent is passed. After that, Update maps elapsed puzzle time onto 0 to −startPercent and
 * signals a loss once that range is exceeded.
 */
using UnityEngine;

public class TimerRotationScript : MonoBehaviour 
{	
	public float percentComplete;
	public bool isUpdating;
	public float endPercent;
	public float startPercent = 180.0f;
	
	private const float fillUpRate = 75f;
	
	public void Start() {
		percentComplete = startPercent;
	}
	
	public void FillTimer()
	{
		percentComplete += Time.deltaTime * fillUpRate;
		UpdateRotation();

		if(percentComplete > endPercent) {
			isUpdating = true;
		}
	}
	
	public void UpdateRotation()
	{
		Quaternion newRotation = gameObject.transform.localRotation;
		newRotation.eulerAngles = new Vector3(newRotation.eulerAngles.x, newRotation.eulerAngles.y, percentComplete);
		gameObject.transform.localRotation = newRotation;
	}
	
	public void CalcPercentageComplete() 
	{
		// Example: with startPercent 180, 30 of 60 seconds gives −90, and past 60 seconds the
		// value drops below −180.
		percentComplete = ((Puzzle.GetPuzzleTime()/Puzzle.TimeToCompletePuzzle)*(-startPercent));   
	}
	
	void Update() {
		if(isUpdating) {
			CalcPercentageComplete();
			if(percentComplete < -startPercent) {
				isUpdating = false;
				Puzzle.OnLoss();
			}
			UpdateRotation();
		}
	}
}
