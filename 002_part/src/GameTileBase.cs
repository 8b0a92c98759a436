/* File: GameTileBase.cs
 * Purpose: Base class from which all tiles are created from.  Allows an abstraction of functionality of tiles
 * to allow easier implementation of different tiles and behaviours. 
 */
using UnityEngine;

public abstract class GameTileBase {
    /********  DATA MEMBERS  ********/
    protected TileTypeEnum type;
    protected Playfield myPlayfield;
    protected PuzzleRegionEnum currentRegion;
    protected Vector2 currentIndex;
    protected TileManipulatorEnum currentManipulator;
    //graphics handle
    protected GameObject tileObject;

    //move and rotate while these are false
    protected bool tileAcceptingInput;

	/********  PROPERTIES  ********/
	// PUBLIC
	public TileTypeEnum Type
	{
		get
		{
			return type;
		}
	}

	public PuzzleRegionEnum CurrentRegion
	{
		get
		{
			return currentRegion;
		}
		set
		{
			currentRegion = value;
		}
	}

	public Vector2 CurrentIndex
	{
		get
		{
			return currentIndex;
		}
		set
		{
			currentIndex = value;
		}
	}

	public Playfield MyPlayfield
	{
		get
		{
			return myPlayfield;
		}
		set
		{
			myPlayfield = value;
		}
	}

	public GameObject TileObject
	{
		get
		{
			return tileObject;
		}
		set
		{
			tileObject = value;
		}
	}

	public TileManipulatorEnum CurrentManipulator
	{
		get
		{
			return currentManipulator;
		}
		set
		{
			currentManipulator = value;
		}
	}

	/********  METHODS  ********/
	/// INITIALIZATION
	/*
	 * returns a new object of the appropriate type of the specific tile character
	 * Parameter: TileTypeEnum _tileType
	 *            _tileType
	 *				what kind of tile are we creating?
	 */
	public GameTileBase(TileTypeEnum _tileType)
	{
		//default tile states
		myPlayfield = null;

		type = _tileType;
		currentRegion = PuzzleRegionEnum.None;
		currentManipulator = TileManipulatorEnum.None;

		currentIndex = Vector2.zero;

		//standard tile setup
		tileObject = Object.Instantiate(
			PrefabLibrary.GetGameTilePrefab(_tileType),
			Vector3.zero,
			Quaternion.LookRotation(Vector3.up)) as GameObject;

		tileAcceptingInput = true;

		//tile setup
		SetupTileObject();		
	}

	/*
	 * Specific constructor for loading from a backup of a puzzle.
	 * Parameter: GameTileBase.GameTileSaveData _tileData
	 *			  _tileData
	 *				connection to our class's serializable data class, requires indexes to be read from file,
	 *				not stored directly on game objects
	 */
	public GameTileBase(GameTileSaveData _tileData)
	{
		//default tile states
		myPlayfield = null;
		
		type = _tileData.Type;
		currentRegion = _tileData.Region;
		currentManipulator = TileManipulatorEnum.None;
		
		currentIndex.x = _tileData.XIndex;
		currentIndex.y = _tileData.YIndex;

		//standard tile setup
		tileObject = Object.Instantiate(
			PrefabLibrary.GetGameTilePrefab(type),
			Vector3.zero,
			Quaternion.LookRotation(Vector3.up)) as GameObject;

		tileAcceptingInput = true;

		//tile setup
		SetupTileObject();		
	}

	/// ABSTRACTION FACILITATORS
	/*
	 * called in initialization, handles prefab adjustments for variable tile design
	 */
	protected void SetupTileObject() {
		Vector3 gridSize = new Vector3(Puzzle.PuzzleGridTileSideLength,Puzzle.PuzzleGridTileSideLength,Puzzle.PuzzleGridTileSideLength);
				
		// The prefab must carry both components, or setup fails; they are linked back to this tile
		// so tween and input callbacks reach it.
		tileObject.GetComponent<GameTileInputProcessor>().gameTile = this;
		tileObject.GetComponent<GameTileBaseITweenBehavior>().ControlledTile = this;

		tileObject.tag = "GameTiles";
		tileObject.layer = LayerMask.NameToLayer("GameTiles");
		tileObject.transform.localScale = gridSize;
	}

	/*
	 * Called by the puzzle to update a tile's objects & player input to effects
	 * needed to show it's entering the launch area
	 */
	public virtual void OnEnterLaunchArea()
	{
		currentRegion = PuzzleRegionEnum.LaunchArea;
		tileObject.SetActiveRecursively(true);
	}

	/*
	 * Called by the puzzle to turn off effects needed to show and process
	 * the effects needed when the tile is exiting the playfield.  This will usually
	 * be accompanied immediately with a call to OnEnterLaunchArea, so here to
	 * force derived classes to set the effects appropriately
	 */
	public virtual void OnExitPlayfield()
	{
	}

	/*
	 * Called by the puzzle to turn on effects needed to set and process
	 * the effects needed when the tile is entering the playfield.
	 */
	public virtual void OnEnterPlayfield()
	{
		currentRegion = PuzzleRegionEnum.Playfield;
		myPlayfield = Puzzle.PlayField;
		tileObject.SetActiveRecursively(true);
	}

	public virtual void OnReset()
	{
	}

	/*
	 * Called by the puzzle to update a tile's object states when it's put into the pen.
	 */
	public virtual void OnEnterHoldingPen()
	{
		currentRegion = PuzzleRegionEnum.HoldingPen;
		tileObject.SetActiveRecursively(false);
	}

	/*
	 * Each tile type may need a different prelaunch procedure activated
	 * when this tile is preparing to be thrown by the launch sequence.
	 */
	public virtual void Prelaunch()
	{
	}

	/*
	 * Tile input.  Takes a moves request, and must determine whatever response is available to the 
	 * player for this move request, adjusts states accordingly, plays animations and sounds, and 
	 * then either changes it's manipulator or returns false with no state or animation change at all.
	 */
	public virtual bool ReceiveMoveInput(DirectionEnum _inDirection)
	{
		bool bMoveHappened = false;

		if(tileAcceptingInput)
		{
			switch(currentRegion)
			{
				case PuzzleRegionEnum.HoldingPen:
				{
					//check if the playfield has space to take in the flung tile
					Vector3 toLocation;
					bool toTrapDoor;
					// From the pen, the playfield is queried directly because myPlayfield stays
					// null until OnEnterPlayfield.
					if(Puzzle.PlayField.ExecuteTileMove(this, _inDirection, out toLocation,out toTrapDoor))
					{
						//move the tile in that direction
						TileMoveTo(TileManipulatorEnum.Launcher, toLocation, currentIndex, toTrapDoor);

						bMoveHappened = true;
					}
				break;
				}

				case PuzzleRegionEnum.Playfield:
				{
					Vector3 toLocation;
					bool toTrapDoor;
					if(myPlayfield.ExecuteTileMove(this, _inDirection, out toLocation,out toTrapDoor))
					{
						//move the tile in that direction
						TileMoveTo(TileManipulatorEnum.Human, toLocation, currentIndex, toTrapDoor);
						
						// A human move into a trap door does not report a move as having happened.
						if(!toTrapDoor){
							bMoveHappened = true;
						}
					}
					else
					{
						//refuse the move request
						OnRefusedMove(_inDirection);
					}
				break;
				}

				default:
				{
					//refuse the move request
					OnRefusedMove(_inDirection);
				break;
				}
			}	//end switch
			
			
		}
		
		return bMoveHappened;
	}

	/*
	 * Ends a tile's movement, animations and adjusts it's current manipulator, waiting input
	 * and state to match.  On the surface this is relatively simple, but most specific
	 * tiles will need an overload designed for particular use.
	 */
	public virtual void OnMoveComplete(bool _bShrink)
	{
		AudioManager.StopSFX(AudioClipEnum.SFX_tile_slide);//stop play tile moving sound
		// The tile shrinks to nothing over 1.5 s, then the tween behaviour's
		// OnTileRemovedFromPlayfield decides whether it returns to the pen or is destroyed.
		if(_bShrink)//if the tile is falling throug a trapdoor
		{
			AudioManager.PlaySFX(AudioClipEnum.SFX_tile_trapdoor);//play trapdoor sound
			iTween.ScaleTo(tileObject, iTween.Hash( 
					"scale", 				Vector3.zero,
					"time",					1.5f,
					"oncompletetarget",		tileObject,
					"oncomplete",			"OnTileRemovedFromPlayfield"));
		}
		else if(currentManipulator == TileManipulatorEnum.Human)
		{
			//play landing sound
			AudioManager.PlaySFX(AudioClipEnum.SFX_tile_ding, 0, true);
		}

		// Human moves end the turn through the puzzle; other manipulators instead reopen input
		// closed in TileMoveTo.
		if(currentManipulator == TileManipulatorEnum.Human)
		{
			//Tell the puzzle that we are done with our human initialized turn
			Puzzle.OnTileEndsMoving(this);
		}
		else
		{
			tileAcceptingInput = true;//accept input after lying around for a sec
		}

		// Reset last so the checks above still see who moved the tile.
		currentManipulator = TileManipulatorEnum.None;//once move is complete return to noone in control position
	}

	/*
	 * called when a tile receives a move request that it refuses, most tiles will shake a 
	 * little to let the designer and player know they are declining the move
	 */
	public virtual void OnRefusedMove(DirectionEnum _refusedDirection)
	{
		// Marking the refusal as human lets the puzzle treat it like a player move.
		currentManipulator = TileManipulatorEnum.Human;
	}	
	
	public virtual void RemoveTileFromPlay()

	{
		DestroyThisTile();
	}

	public virtual GameTileSaveData CreateTileSaveData()
	{
		return new GameTileSaveData(this);
	}


	/// ABSTRACTION HELPERS
	/*
	 * Parameter: TileManipulatorEnum _manipulator
	 * 			  the player of the game by default
	 * Parameter: Vector3 _toLocation
	 *			  a real world position
	 * Parameter: Vector2 _toIndex
	 *			  a grid index
	 */
	public void TileMoveTo(TileManipulatorEnum _manipulator, Vector3 _toLocation, Vector2 _toIndex, bool _toTrapDoor)
	{
		// No delay; the tween starts at once.
		TileMoveTo(_manipulator, _toLocation, _toIndex, _toTrapDoor, 0f);
	}

	public void TileMoveTo(TileManipulatorEnum _manipulator, Vector3 _toLocation, Vector2 _toIndex, bool _toTrapDoor, float _delay)
	{
		currentManipulator = _manipulator;//save who is moving the tile
		
		if(currentManipulator == TileManipulatorEnum.Human)
		{
			//message the puzzle to begin listening to input stream
			Puzzle.OnTileBeginsMoving(this);

			//if the player is moving the tile, play the tile move sfx
			AudioManager.PlaySFX(AudioClipEnum.SFX_tile_slide, 0, true);
		}
		else
		{
			tileAcceptingInput = false;//stop accepting input
		}

		// The index is updated at tween start, not on arrival, so the grid sees the tile at its
		// destination during the move.
		currentIndex = _toIndex;//if we are tracking indexes we will need to update that too
		iTween.MoveTo(tileObject, iTween.Hash(
			"position",				_toLocation,
			"speed",				DesignConfigValues.tileMoveSpeed,
			"easetype",				iTween.EaseType.linear,
			"oncompletetarget",		TileObject,
			"oncomplete",			"BehaviorOnMoveComplete",
			"islocal",				true,
			"delay",				_delay,
			"oncompleteparams" ,	_toTrapDoor));//onMoveComplete returns, allowing input to be valid again
	}

	/*
	 * Adjusts transforms and manipulators for the delicate dance of returning to pen
	 */
	public void ReturnToHoldingPen()
	{
		Launcher launcher = Puzzle.TileLauncher;
		// Without a launcher nothing is reset and the tile stays where it was.
		if(launcher != null)
		{
			Vector3 tempScale;
			tempScale.x = tempScale.y = tempScale.z = Puzzle.PuzzleGridTileSideLength;
			// Undoes the trap-door shrink, which scaled the tile to zero.
			tileObject.transform.localScale = tempScale;
			tileObject.transform.localPosition = GameObject.Find("LauncherLocation").transform.position;
			launcher.AddTileToHoldingPen(this);
		}
	}

	private void DestroyThisTile()
	{
		Object.Destroy(tileObject);
	}

	[System.Serializable]//tells unity & the .net VM that this class can be serialized from this point forward (we need this to write tiles to file)
	public class GameTileSaveData
	{
		protected TileTypeEnum type;
		protected string name;
		protected int xIndex;
		protected int yIndex;
		protected PuzzleRegionEnum region;

		/// <summary>
		/// Indexes are cast to int, so fractional grid positions are truncated when saved.
		/// </summary>
		public GameTileSaveData(GameTileBase _tile)
		{
			type = _tile.Type;
			name = _tile.TileObject.name;
			xIndex = (int)_tile.CurrentIndex.x;
			yIndex = (int)_tile.CurrentIndex.y;
			region = _tile.CurrentRegion;
		}
		
		public TileTypeEnum Type
		{
			get
			{
				return type;
			}
		}
		
		public string Name
		{
			get
			{
				return name;
			}
		}
		
		public int XIndex
		{
			get
			{
				return xIndex;
			}
		}
		
		public int YIndex
		{
			get
			{
				return yIndex;
			}
		}
		
		public PuzzleRegionEnum Region
		{
			get
			{
				return region;
			}
		}

		public void WriteDebug()
		{
			Debug.Log("Tile: " + name);
			Debug.Log(type);
			Debug.Log(xIndex + "," + yIndex);
			Debug.Log(region);
		}
	}
}
