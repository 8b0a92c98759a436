using UnityEngine;

//Represents a generic single-tile lifelyer

public class GameTileHazardExecutionTimer : MonoBehaviour
{
	public bool isTimerActive;
	public float lifeTime;
	public float timeTillExectution;
	
	private float warningTime;
	private string[] warningAnimNames;
	private int[] warningTimeSoundDelays;
	private bool isInWarningState;

	private GameTileHazard owningHazardTile;
	private bool loopWarning;

	//Properties
	public bool LoopWarning { set { loopWarning = value; } }
	private int HazardFXNum()
	{ return owningHazardTile.HazardEffectNumber-1; }
	

	// Update is called once per frame
	void Update()
	{
		//Update Hazard State
		if (isTimerActive)
		{
			//Update Time.
			timeTillExectution -= Puzzle.GameTimer.DeltaTime;

			//Effect Timer Check
			if (timeTillExectution < warningTime && !isInWarningState)
			{
				EnterWarningState();
			}

			//Timer Done Check
			if (timeTillExectution < 0f && owningHazardTile.CurrentRegion == PuzzleRegionEnum.Playfield)
			{
				isTimerActive = false;
				
				// Only looping warnings need stopping; one-shot clips end on their own.
				if (loopWarning) 
				{
					owningHazardTile.StopWarningSound();
				}
				
				Puzzle.AddHazardTileToActiveHazardsQueue(owningHazardTile);
			}
		}
	}

	private void EnterWarningState()
	{
		//Update the sprite animation, because we are in danger now...
		isInWarningState = true;
		
		// Animation name and sound delay are picked by the current effect number, so both arrays
		// must cover it.
		owningHazardTile.TileSprite.PlayAnim(warningAnimNames[HazardFXNum()]);

		//Fire off the hazard warning sound
		owningHazardTile.PlayWarningSound(loopWarning, warningTimeSoundDelays[HazardFXNum()]);
	}

	//Used when you want to link a hazard back to its parent on creation 
	//This ensures that our timer has a valid lifetime, and can interact with our parent tile.
	public void SetFactorySettings(float _lifeTime, GameTileHazard _owningHazardTile, int _numActivateTypes, int[] _warningSoundDelays)
	{
		owningHazardTile = _owningHazardTile;
		warningAnimNames = new string[_numActivateTypes];

		for (int count = 0; count < _numActivateTypes; ++count)
		{
			// Forms map to animations "Warning1", "Warning2", and so on, which the sprite must
			// define.
			warningAnimNames[count] = string.Format("Warning{0}", count+1);
		}

		lifeTime = _lifeTime;
		warningTimeSoundDelays = new int[_numActivateTypes];
		for (int count = 0; count < warningTimeSoundDelays.Length; ++count)
		{
			warningTimeSoundDelays[count] = _warningSoundDelays[count];
	
		}

		if (owningHazardTile.TileSprite == null)
		{
			Debug.LogError("Sprite does not exist for " + _owningHazardTile.TileObject.name);
		}
	}

	public void ResetHazardTimerToFactorySettings()
	{
		isTimerActive = false;
		isInWarningState = false;
		owningHazardTile.StopWarningSound();
	}

	public void ActivateHazardTimer()
	{
		// Random.Range with int bounds excludes the max, so randNum runs from 0 to the number of
		// forms minus one.
		int randNum = Random.Range(0, warningAnimNames.Length);
		
		timeTillExectution = lifeTime;
		isTimerActive = true;
		isInWarningState = false;
		// The warning begins when the remaining time drops under the warning animation's length,
		// so it ends as the hazard fires.
		warningTime = (owningHazardTile.TileSprite.GetAnim(warningAnimNames[randNum])).GetDuration();

		owningHazardTile.HazardEffectNumber = randNum + 1;
		owningHazardTile.SetTilesToAffect();



	}
}
