using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Indicates the state of the special tile.
/// </summary>
public enum SpecialTileActivationState
{
    Ready,  //  = Activation conditions are met, ready to fire (no timer or timer expired)
    NotReadyTimer, //  = Timer not expired but will activate
    NotReady    //  = Must do other stuff -- clear loc/clouds, etc 
}

/// <summary>
/// Special tile static class contains all functions that relate to 
/// the actual logic of a specific special tile. Each function should
/// handle a different special and follow the form outlined in the
/// GameTileSpecial class.
/// </summary>
public static class SpecialTileFuncs
{
    /// <summary>
    /// Visually the tiles spiral out away from the item until they disappear.
    /// </summary>
    /// <param name="_scatteringTiles"></param>
    /// <param name="_epicenter"></param>
    static void VisuallySwirlTiles( List<GameTileBase> _scatteringTiles, Vector3 _epicenter )
    {
        // The spiral path has 12 points per tile.
        const int numOfPathParts = 12;
        if ( _scatteringTiles.Count > 0 )
        {
            float radius = 36;
            float initialDeltaFalloff = 1f / numOfPathParts;
            Vector3 initialDir, tempVec;
            // diff becomes (0,0,-100) and, after normalizing, the unit -z axis, which is the axis
            // the tiles spiral around.
            Vector3 diff = _epicenter;
            diff.z -= 100;
            diff -= _epicenter;
            diff.Normalize( );

            foreach ( GameTileBase tile in _scatteringTiles )
            {
                Vector3[] tilePath = new Vector3[ numOfPathParts ];

                // Only copies animate. Each copy gets CallbackHelper so the oncomplete call has a
                // receiver, and its hazard timer is disabled.
                GameObject copy = ( GameObject )Object.Instantiate( tile.TileObject );
                copy.AddComponent<CallbackHelper>( );
                CallbackHelper.DestroyGameplayComponent( copy );
                initialDir = copy.transform.localPosition - _epicenter;
                initialDir.Normalize( );

                // Crossing with the -z axis turns the vector 90 degrees in the xy plane. With 12
                // points, the path makes three full turns.
                tempVec = Vector3.Cross( initialDir, diff );

                tilePath[ 0 ] = tempVec * radius + _epicenter;
                for ( int n = 1; n < numOfPathParts; ++n )
                {
                    tempVec = Vector3.Cross( tempVec, diff );
                    // The radius shrinks linearly: point 0 is at 36 and point n is at
                    // 36*(12-n)/12. For example, n=6 gives 18 and n=11 gives 3.
                    tilePath[ n ] = tempVec * ( ( radius * ( initialDeltaFalloff * ( numOfPathParts - n ) ) ) ) + _epicenter;
                }

                // After a 1 second delay, the copy moves for 1.5 seconds and then destroys itself.
                iTween.MoveTo( copy, iTween.Hash( "path",
                                                tilePath,
                                                "time",
                                                1.5f,
                                                "delay",
                                                1f,
                                                "easetype",
                                                iTween.EaseType.linear,
                                                "oncomplete",
                                                "DestroyMyGameObject",
                                                "oncompletetarget",
                                                copy ) );
            }
        }
    }

	/// <summary>
	/// Simulates some form of burning up - turned to ashes.
	/// </summary>
	/// <returns>default true</returns>
	/// <param name="_instigatingTile">_instigating tile.</param>
	/// <param name="_affectedTiles">_affected tiles.</param>
	public static bool BlueHeartEffect ( GameTileSpecial _instigatingTile, List<GameTileBase> _affectedTiles )
	{
		// The instigating tile must be a GameTileHazard, or the cast throws. For example,
		// HazardEffectNumber 2 gives "Activate2".
		GameTileHazard hazard = ( GameTileHazard )_instigatingTile;
		string animName = string.Format( "Activate{0}", hazard.HazardEffectNumber );
		bool hasEffectFinished = true;
		Vector2 indexToPass = new Vector2 ( -1, -1 );
		Vector3 localPos = _instigatingTile.TileObject.transform.localPosition;
		float effectTime = 0;

		// get animation duration
		effectTime = _instigatingTile.TileSprite.GetAnim( animName ).GetDuration(  );

		foreach ( GameTileBase tile in _affectedTiles )
		{
			// Each tile leaves the grid before it starts moving toward the heart.
			tile.MyPlayfield.RemoveTileFromGrid ( tile );
			tile.TileMoveTo( TileManipulatorEnum.SpecialTile, localPos, indexToPass, true, effectTime );
		}

		AudioManager.PlaySFX( AudioClipEnum.SFX_activate_blue_heart );

		// provide block from match logic
		return hasEffectFinished;
	}

    /// <summary>
    /// Moves a random adjacent tile onto this one. tile will be destroyed. 
	/// object will still be on the playfield
    /// </summary>
    /// <param name="_instigatingTile">thief teddy</param>
    /// <param name="_affectedTiles">the only list is itself.</param>
    public static bool ThiefTeddyEffect( GameTileSpecial _instigatingTile, List<GameTileBase> _affectedTiles )
    {
		GameTileHazard hazard = ( GameTileHazard )_instigatingTile;
		// Returns false when there is no neighbour to take, and true otherwise.
		bool hasEffectFinished = false;
		Vector3 tilesPosition = Vector3.zero;
		Vector2 indexToPass = new Vector2 ( -1, -1 );

		if ( _affectedTiles.Count > 0 )
		{
			bool isMatchStarter = true;
			string animName = string.Format( "Activate{0}", hazard.HazardEffectNumber );
			tilesPosition = _instigatingTile.TileObject.transform.position;
		
			hasEffectFinished = true;

			// The int Random.Range excludes its maximum, so any index from 0 to Count-1 can be
			// picked.
			int rand = Random.Range ( 0, _affectedTiles.Count );
			GameTileBase tile = _affectedTiles[ rand ];

			// play animation
			_instigatingTile.TileSprite.PlayAnim( animName );

			// Create the visual bit
			GameObject handObject = ( GameObject )Object.Instantiate( 
				PrefabLibrary.GetParticlePrefab( EffectEnum.ThiefTeddyHand ) );
			handObject.name = "Hand";
			// The hand sits 5 units lower on z than the teddy.
			tilesPosition.z -= 5;
			handObject.transform.position = tilesPosition;
			handObject.transform.parent = _instigatingTile.TileObject.transform;

			// calc the angle of the hand object
			tilesPosition = tile.TileObject.transform.localPosition - 
				_instigatingTile.TileObject.transform.localPosition;
			// The -90 turns the hand's +y axis toward the target. For example, a target straight
			// to the right gives -90 degrees.
			float angle = Mathf.Atan2( tilesPosition.y, tilesPosition.x ) * 
				Mathf.Rad2Deg - 90;
			handObject.transform.rotation = Quaternion.Euler(0,0,angle);

			// remove the tile from the grid but leave it on the playfield
			tile.MyPlayfield.RemoveTileFromGrid ( tile );

			// After 0.2 seconds, AddObjectAsChild is sent to the stolen tile with the hand. This
			// matches the tile's own 0.2 second move below.
			iTween.MoveTo( handObject, iTween.Hash(
				"position", tile.TileObject.transform.position,
				"time", 0.2f,
				"oncompletetarget", tile.TileObject,
				"oncomplete", "AddObjectAsChild",
				"oncompleteparams", handObject ) );
			
			// start tile moving towards position
			tile.TileMoveTo(TileManipulatorEnum.SpecialTile, 
				_instigatingTile.TileObject.transform.localPosition, 
				indexToPass, isMatchStarter, 0.2f);

			AudioManager.PlaySFX( AudioClipEnum.SFX_activate_thief_teddy );
		}

        return hasEffectFinished;
    }

    /// <summary>
    /// Sets the special tile effect function based on the special enum
    /// </summary>
    /// <returns>The special tile effect.</returns>
    public static GameTileSpecial.TileEffect SetSpecialTileEffect ( SpecialTileEnum _special )
    {
        // Returns null for specials without an effect function, such as StormCloud, which only has
        // a visual.
        GameTileSpecial.TileEffect temp = null;
        
        switch ( _special )
        {
        case SpecialTileEnum.ThiefTeddy:

            temp = new GameTileSpecial.TileEffect( ThiefTeddyEffect );

            break;
		case SpecialTileEnum.BlueHeart:

			temp = new GameTileSpecial.TileEffect( BlueHeartEffect );

			break;
        default:
            break;
        }

        return temp;
    }
}
