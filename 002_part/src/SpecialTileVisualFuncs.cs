using UnityEngine;

/// <summary>
/// Special tile visual funcs is a class containing static functions
/// that create the visuals for the Special Tiles. These are fed to
/// the Special tile enabled by the delegate.
/// </summary>
public static class SpecialTileVisualFuncs
{
    #region Local Attributes
    /// <summary>
    /// ThiefTeddyVisual sets this to 0.8 on every call, and the value is shared static state.
    /// </summary>
    public static float placeHolderTime = 0.5f;
    #endregion Local Attributes

    #region Hazard Visual Functions

	/// <summary>
	/// Blues the heart visual.
	/// </summary>
	/// <returns>The heart visual.</returns>
	/// <param name="_effectOwner">_effect owner.</param>
	public static float BlueHeartVisual( GameTileSpecial _effectOwner )
	{	
		// Same naming as the effect functions. For example, HazardEffectNumber 2 gives
		// "Activate2".
		string tempString = string.Format( "Activate{0}", ( ( GameTileHazard )_effectOwner ).HazardEffectNumber );
		GameObject tempGameObj = ( GameObject )Object.Instantiate( 
			PrefabLibrary.GetParticlePrefab( EffectEnum.BlueHeartSuction ) );
		Vector3 pos = _effectOwner.TileObject.transform.localPosition;

		// rename this temp gameobject and parent it to the gamestage world
		tempGameObj.transform.parent = GameManager.GetGameStageParentObject( 
			GameStageParentObjectEnum.PuzzleParentObject ).transform;
		// The tile's local position is reused as a local position under PuzzleParentObject, 5
		// units lower on z.
		tempGameObj.transform.localPosition = _effectOwner.TileObject.transform.localPosition + 
			new Vector3( 0, 0, -5 );

		// The tile is pushed to z-10, below the suction effect at z-5.
		pos.z -= 10;
		_effectOwner.TileObject.transform.localPosition = pos;

		// Play Animation
		_effectOwner.TileSprite.PlayAnim( tempString );

		// set anim call backs to set hazards to dead
		_effectOwner.TileSprite.SetAnimCompleteDelegate( KillHazard );

		// use the animation to calculate total time
		float time = _effectOwner.TileSprite.GetAnim( tempString ).GetDuration( ) + 
			_effectOwner.TileSprite.GetAnim( "Death" ).GetDuration( );

		return time;
	}

	/// <summary>
	/// Thiefs the teddy visual. Plays the warning audio and returns the placeholder time.
	/// </summary>
	/// <returns>The teddy visual.</returns>
	/// <param name="_effectOwner">_effect owner.</param>
	public static float ThiefTeddyVisual( GameTileSpecial _effectOwner )
    {
		// make some warning noise of some kind
		AudioManager.PlaySFX( AudioClipEnum.SFX_warning_thief_teddy );
		placeHolderTime = 0.8f;

		return placeHolderTime;
    }

    /// <summary>
    /// Storms the cloud visual.
    /// </summary>
    /// <returns>The cloud visual.</returns>
    /// <param name="_effectOwner">_effect owner.</param>
    public static float StormCloudVisual(GameTileSpecial _effectOwner)
    {

		GameTileHazard hazard = ( GameTileHazard )_effectOwner;
		float outAnimationTime = 0;

		// Only effect number 1 is a tornado. Every other number gives lightning.
		if ( hazard.HazardEffectNumber == 1 )
		{
			// it's a tornado
			outAnimationTime = TornadoVisual( _effectOwner );
		}
		else
		{
			// it's lightning
			outAnimationTime = LightningVisual( _effectOwner );
		}

		return outAnimationTime;
    }
	#endregion Hazard Visual Functions
	
	#region Visual Function Getters

    /// <summary>
    /// Sets the visual function.
    /// </summary>
    /// <returns>The visual function.</returns>
    /// <param name="_special">_special.</param>
    public static GameTileSpecial.SpecialEffectVisual SetVisualFunction ( SpecialTileEnum _special )
    {
        // Returns null for specials that have no visual.
        GameTileSpecial.SpecialEffectVisual temp = null;
        
        switch ( _special )
        {
		case SpecialTileEnum.ThiefTeddy:

			temp = new GameTileSpecial.SpecialEffectVisual( ThiefTeddyVisual );

			break;
		case SpecialTileEnum.BlueHeart:

			temp = new GameTileSpecial.SpecialEffectVisual( BlueHeartVisual );

			break;
        case SpecialTileEnum.StormCloud:

            temp = new GameTileSpecial.SpecialEffectVisual( StormCloudVisual );

            break;
        default:
            break;
        }
        
        return temp;
    }

    #endregion Visual Function Getters
    
    #region Helper Functions

    /// <summary>
    /// Kills the hazard.
    /// </summary>
    /// <param name="_sprite">_sprite.</param>
    public static void KillHazard( SpriteBase _sprite )
    {
        // Runs as the anim-complete delegate and plays Death on the sprite whose animation ended.
        _sprite.PlayAnim( "Death" );
    }
	
    /// <summary>
    /// Tornadoes the visual.
    /// </summary>
    /// <returns>The visual.</returns>
    /// <param name="_effectOwner">_effect owner.</param>
    static float TornadoVisual(GameTileSpecial _effectOwner)
    {
        // This is a fixed 3 seconds, not read from an animation.
        float outTime = 3f;
        GameObject tempObj;

        _effectOwner.TileSprite.PlayAnim("Death");

        tempObj = ( GameObject )Object.Instantiate( PrefabLibrary.GetParticlePrefab( 
			EffectEnum.Tornado ) );

        tempObj.transform.parent = _effectOwner.TileObject.transform;
        // Parented to the tile so it follows it, placed 5 units up and scaled by 3.
        tempObj.transform.localPosition = new Vector3 ( 0, 5, 0 );
        tempObj.transform.localScale = Vector3.one * 3f;

        return outTime;
    }

    /// <summary>
    /// Lightnings the visual.
    /// </summary>
    /// <returns>The visual.</returns>
    /// <param name="_effectOwner">_effect owner.</param>
    static float LightningVisual(GameTileSpecial _effectOwner)
    {
        GameObject tempObj;
        float outTime = 0;

        const int numToCreate = 2;
        const float sizeScaler = 0.2f;
        const float posScaler = 0.5f;
        // The loop runs twice, with offset 1 for the right strike and then -1 for the left strike.
        int i = numToCreate;
        int offset = 1;

        _effectOwner.TileSprite.PlayAnim( "Death" );

        while( i-- > 0 )
        {
            tempObj = ( GameObject )Object.Instantiate( 
				PrefabLibrary.GetParticlePrefab( EffectEnum.LightningStrike ) );
            tempObj.name = "LightningStrike";

            // positions and give scaling to light and create playing sounds per item.
            PackedSprite sprite = tempObj.GetComponent< PackedSprite >( );
            // Both strikes come from the same prefab, so the last duration read serves for both.
            outTime = sprite.GetAnim(  "LightningStrike" ).GetDuration(  );
            tempObj.transform.parent = _effectOwner.TileObject.transform;

            float vecXVal;

            if ( offset == 1 )
            {
                // The right strike uses the number of columns to the tile's right. For example,
                // grid width 8 at column 2 gives 5, while the left strike would give 2*0.9=1.8.
                vecXVal = ( ( Puzzle.PlayField.GridSize.x - _effectOwner.CurrentIndex.x ) - 1 );
            }
            else
            {
                vecXVal = ( _effectOwner.CurrentIndex.x * 0.9f );
            }

            Vector3 posOffset, posDir;

            posDir = Vector3.zero;
            posOffset = Vector3.zero;
            // The offset is 24 units times offset, divided by the tile's x scale. For example, a
            // tile scale of 2 gives a local 12.
            posOffset.x += ( 6f * offset + 36f * offset * 0.5f ) * ( 1 / _effectOwner.TileObject.transform.localScale.x );
            posDir = Vector3.zero;
            // The shift is 18 units per column. For example, vecXVal 5 gives 90, negated for the
            // left strike.
            posDir.x += 36f * offset * ( posScaler * vecXVal );

            tempObj.transform.localPosition = posOffset;

            Vector3 scale = tempObj.transform.localScale;
            // Width scales by 0.2 per column and is mirrored for the left strike. Height is scaled
            // to 0.7.
            scale.x *= sizeScaler * vecXVal;
            posOffset = scale;
            posOffset.x = 0;
            scale.x *= offset;
            scale.y *= 0.7f;
            tempObj.transform.localScale = scale;

            // A time of 0 applies the shift at once rather than animating it.
            iTween.MoveBy( tempObj, iTween.Hash( "amount", posDir, "time", 0, 
				"easetype", iTween.EaseType.linear ) );

            offset *= -1;
        }

        return outTime;
    }
    #endregion Helper Functions
}
