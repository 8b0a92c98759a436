using UnityEngine;
using System.Collections.Generic;
public class GameTileHazard : GameTileSpecial
{
	public enum HazardReturnEnum
	{
		None = 0,
		Dies,
		ReturnsToPen,
		Continues
	}

	//Hazards begin as no-op, they become a type by by activating one of their forms
	private HazardReturnEnum lifeOnEffectComplete;
	private int hazardEffectNumber;
	private AudioClipEnum[] warningClips; 
	

	public GameTileHazard(SpecialTileEnum _specialType,
			TileEffect _effectFunc,
			SpecialEffectVisual _visEffectFunc,
			SpecialTileDeckManager.TileFamilyEnum _family,
			AudioClipEnum _warningClip)
		:
		base(_specialType, 
			_effectFunc, 
			_visEffectFunc, 
			TileTypeEnum.Hazard,
			_family)
	 {
		type = TileTypeEnum.Hazard;
		// Only slot 0 is filled; slot 1 stays at the enum default unless SetWarningClips replaces
		// the array.
		warningClips = new AudioClipEnum[2];
		warningClips[0] = _warningClip;
		 
	}	

	public GameTileHazard(GameTileBase.GameTileSaveData _tileData)
		: base(_tileData)
	{

	}

	/// <summary>
	/// Types not listed return None, which HandleTileLifeAfterEffect treats like Continues.
	/// </summary>
	public static HazardReturnEnum FindLifeAfterCompletion(SpecialTileEnum _inSpecialType)
	{
		HazardReturnEnum returnValue = HazardReturnEnum.None;

		switch (_inSpecialType)
		{
			case SpecialTileEnum.ThiefTeddy:
			{
				returnValue = HazardReturnEnum.Continues;
				break;
			}
			case SpecialTileEnum.BlueHeart:
			case SpecialTileEnum.StormCloud:
			{
				returnValue = HazardReturnEnum.Dies;
				break;
			}
			default:
			{
				break;
			}
		}
		return returnValue;
	}
	
	//Property
	public AudioClipEnum WarningClipEnum
	{
		get
		{
			// Valid only after a form is chosen; with HazardEffectNumber 0 this indexes -1 and
			// throws.
			return warningClips[hazardEffectNumber-1];
		}
	}

	public HazardReturnEnum LifeOnEffectComplete
	{
		get { return lifeOnEffectComplete; }
	}

	public int HazardEffectNumber 
	{
		get { return hazardEffectNumber; }
		set { hazardEffectNumber = value; }
	}

	public void SetWarningClips(AudioClipEnum[] _clips)
	{
		warningClips = new AudioClipEnum[_clips.Length];
		for (int count = 0; count < _clips.Length; ++count)
		{
			warningClips[count] = _clips[count];
		}
	}

	public void PlayWarningSound(bool _loop, int _delay)
	{
		//We don't want to repeat warning clips if we are not in the playfield, because it is very possible to spend a 
		//significant amount of time with tiles in the queue
		if (warningClips[hazardEffectNumber - 1] != AudioClipEnum.None && currentRegion == PuzzleRegionEnum.Playfield)
		{
			AudioManager.PlaySFX(warningClips[hazardEffectNumber - 1], (ulong)_delay,  false, _loop);
		}
	}

	public void StopWarningSound()
	{
		//Stop playing a warning sound if we are changing locations
		if (hazardEffectNumber > 0)
		{
			if (warningClips[hazardEffectNumber - 1] != AudioClipEnum.None)
			{
				AudioManager.StopSFX(warningClips[hazardEffectNumber - 1]);
			}
		}
	}

	//Configuration
	public void SetHazardData(float _timeTillActivation, int _numActivationTypes, bool _loopWarning, int[] _delays)
	{
		tileObject.GetComponent<GameTileHazardExecutionTimer>()
			.SetFactorySettings(_timeTillActivation, this, _numActivationTypes, _delays);
		 tileObject.GetComponent<GameTileHazardExecutionTimer>().LoopWarning = _loopWarning;
		// Must run after construction so specialTileType is set.
		lifeOnEffectComplete = FindLifeAfterCompletion(specialTileType);
	}

	//-----------------------------------------------------
	//Overrides

	public override void OnEnterPlayfield()
	{  
		base.OnEnterPlayfield();

		// Each entry into the playfield restarts the countdown and picks a new warning form.
		tileObject.GetComponent<GameTileHazardExecutionTimer>().ActivateHazardTimer();
		BeginIdleAnimation();
	}

	public override void OnExitPlayfield()
	{
		//Stop playing a warning sound if we are leaving the playfield
		StopWarningSound();
	}

	public override void OnEnterHoldingPen()
	{
		// Reset the timer before the base pen logic so no warning sound carries into the pen.
		tileObject.GetComponent<GameTileHazardExecutionTimer>().ResetHazardTimerToFactorySettings();
		base.OnEnterHoldingPen();
	}

	public override void OnReset()
	{
		int count = tileObject.transform.GetChildCount();
		List<Transform> parts = new List<Transform>(count);
		Transform childTransform;
		// Children are collected first, then detached and destroyed, so the loop does not walk a
		// list that is changing.
		for (int index = 0; index < count; ++index)
		{
			childTransform = tileObject.transform.GetChild(index);
			if (childTransform.name != "TileSprite")
			{
				parts.Add(childTransform);
			}
		}

		//Destroy all of the particles attached to the tiles first.
        for (int particleIndex = 0; particleIndex < parts.Count; ++particleIndex)
		{
			// Detaching now keeps the tile's child count correct this frame, since Destroy is
			// deferred.
			parts[particleIndex].parent = null;
            UnityEngine.Object.Destroy(parts[particleIndex].gameObject);
		}

		tileObject.GetComponent<GameTileHazardExecutionTimer>().ActivateHazardTimer();

		BeginIdleAnimation();

		base.OnReset();
	}
	
	//-----------------------------------------------------
	//Specials

	//Sets the affected tiles based on which FX we are using
	public void SetTilesToAffect()
	{
		

		if (hazardEffectNumber == 1)
		{
			tilesToAffect = AffectedTilesEnum.Adjacent;
		}
		else if (hazardEffectNumber == 2)
		{
			//Currently not in use...
			tilesToAffect = AffectedTilesEnum.ColinearHorizontal;
		}
		 
	}

	public override void OnMoveComplete(bool _bShrink)
	{
		base.OnMoveComplete(_bShrink);
	}

	public override void HandleTileLifeAfterEffect()
	{
		//Remove the tile that just completed from the game.
		switch (lifeOnEffectComplete)
		{
			case HazardReturnEnum.Continues:
			{
				//Do Nothing
				break;
			}
			case HazardReturnEnum.Dies:
			{
				MyPlayfield.RemoveTileFromGrid(this);
				break;
			}
		}
	}
}
