#region usings
using System;
using System.Collections.Generic;
using UnityEngine;
#endregion

public partial class Playfield {
	
	#region private variables
	private GameTileBase[,] tileGrid;
	// Gets the playfield dimensions
	
	private Vector2 gridSize;
	// The amount of tiles currently on the playfield
	int tilesOnPlayfield;
	// True if the player has won a level
	bool bWin;
	
	// the location of the vacant tile on the board (begins as null for non-classic modes)
	private Vector2 missingClassicTile;
	
	/// <summary>
	/// The position of the selection box before the screen is aligned to 4:3
	/// </summary>
	private Vector3 selectionBoxOriginalPosition;
	
	/// <summary>
	/// The size of the selection tile that appears behind a tile being mouse overed.
	/// </summary>
	private static Vector3 selectionTileSize = new Vector3(46.0f, 46.0f, 1.0f);
	
	/// <summary>
	/// Where to hide the selection tile when it is not active
	/// </summary>
	private Vector3 selectionTileHidden = new Vector3( 0.0f, 0.0f, -5000.0f );
	
	/// <summary>
	/// Classic mode board needs to be offset one tile for this functionality.
	/// </summary>
	private static float tileGridOffsetForClassicMode = 2.0f;
	#endregion
	
	#region public variables
	/// <summary>
	/// GridSize does not have a setter, because we believe it should only be set at the beginning of the level
	/// </summary>
	/// <value>
	/// The size of the grid.
	/// </value>
	public Vector2 GridSize
	{
		get
		{
		 	return gridSize;	
		}
	}
	
	/// <summary>
	/// True if the player has won the level.  Used to prevent a big pile of tiles from being matched
	/// </summary>
	/// <value>
	/// true if b win; otherwise, false.
	/// </value>
	public bool BWin
	{
		get
		{
			return bWin;
		}
	}
	
	public GameObject selectionBox;
	public GameObject selectionTile;
	
	#endregion

	#region public functions
	/// <summary>
	/// Constructor
	/// </summary>
	/// <param name="_myPuzzle">
	/// A <see cref="Puzzle"/>
	/// </param>
	/// <param name="grid">
	/// Where <see cref="Vector2"/> is the Playfield size
	/// </param>
	public Playfield(Puzzle _myPuzzle, Vector2 _gridSize)
	{
		//Remember the gridSize and initialize the tileGrid array one larger in Y direction if in Story mode.
		gridSize = _gridSize;
		
		if( GamePuzzleModeEnum.Story == Puzzle.PuzzleMode ) gridSize.y += 1;
		
		// In Story mode gridSize.y was already raised by one, so the array gets an extra row
		// above the visible board. Every loop bounded by gridSize.y therefore also visits that
		// row.
		tileGrid = new GameTileBase[(int)gridSize.x,(int)gridSize.y];
		bWin = false;		
		
		if( Puzzle.PuzzleMode == GamePuzzleModeEnum.Classic) {
			GameObject displayTextObj = GameObject.Find("ScoreText");
			TextMesh displayText = displayTextObj.GetComponent<TextMesh>();
			// Classic mode starts with the vacant square in the top-right cell. For a 4x4 board
			// that is (3,3); ScrambleTiles walks the gap outward from here.
			missingClassicTile = new Vector2( (int)gridSize.x-1, (int)gridSize.y-1);
			if(displayText == null) {
				Debug.Log("Could not find " + displayTextObj.name + "'s text mesh");
				displayTextObj.AddComponent<TextMesh>();
			}
		}
		else {
			tilesOnPlayfield = 0;
		}
		
		//Find the selectionBox GameObject
		selectionBox = GameObject.Find("SelectionBox");
		selectionBoxOriginalPosition = selectionBox.transform.position;
		
		//Find selectionTile GameObject 
		selectionTile = GameObject.Find("SelectionTile");
		selectionTile.transform.localScale = selectionTileSize;
		selectionTile.SetActiveRecursively(false);
		
		if( Globals.GetCurrentScreenRatio() == AspectRatioEnum.Aspect4by3 ) {

			selectionBoxOriginalPosition = new Vector3(-126.0f, -1.0f, -10.0f);
			
			// Put in the upgrades and solutionImage on the correct slot for 4:3 aspect and fix 
			GameObject PuzzleSolutionGUI = GameObject.Find("PuzzleSolutionGUI");
			PuzzleSolutionGUI.transform.localScale = new Vector3( PuzzleSolutionGUI.transform.localScale.x * 0.8f, PuzzleSolutionGUI.transform.localScale.y * 0.8f, PuzzleSolutionGUI.transform.localScale.z );
			Vector3 puzzleSolutionGUIPosition = PuzzleSolutionGUI.transform.localPosition;
			puzzleSolutionGUIPosition.x += PuzzleSolutionGUI.transform.localPosition.x * 0.2f + 5.0f;
			PuzzleSolutionGUI.transform.localPosition = puzzleSolutionGUIPosition;
			
			// For 4:3 aspect Classic mode, we need to move the solution image GUI down a tad because we cannot stretch the HUD vertically
			if( GameManager.CurrentGameMode == GamePuzzleModeEnum.Classic ) {
				
				selectionBoxOriginalPosition.y += 29.0f;
				
				GameObject solutionImage = GameObject.Find( "SolutionImage" );
				GameObject solutionFrame = GameObject.Find( "Frame" );
				solutionImage.transform.localPosition += new Vector3(0.0f, 35.0f, 0.0f);
				solutionFrame.transform.localPosition += new Vector3(0.0f, 35.0f, 0.0f);
				
				GameObject scoreTextHeader = GameObject.Find( "ScoreTextHeader" );
				GameObject scoreText = GameObject.Find( "ScoreText" );
				scoreTextHeader.transform.localPosition += new Vector3(0.0f, 17.5f, 0.0f);
				scoreText.transform.localPosition += new Vector3(0.0f, 17.5f, 0.0f);
			}
		}
	}
	
	/// <summary>
	/// Places a tile in a Playfield grid.
	/// </summary>
	/// <param name="_currentTile">
	/// A <see cref="GameTileBase"/> which is the tile reference to load
	/// </param>
	public void SetupClasicModeTiles(GameTileStandard _currentTile) {
		
		// Load the location of the playfield
		Vector3 tmp = GameObject.Find("LauncherLocation").transform.position;
		
		tileGrid[(int)_currentTile.ProperIndex.x, (int)_currentTile.ProperIndex.y] = _currentTile;
		_currentTile.CurrentIndex = _currentTile.ProperIndex;
		
		//Put the tile in its final location on the playfield
		tmp.x = GameObject.Find("LauncherLocation").transform.position.x + (_currentTile.CurrentIndex.x * Puzzle.PuzzleGridTileSideLength) + Puzzle.PuzzleGridTileSideLength;
		tmp.y = ( Puzzle.PuzzleGridTileSideLength * _currentTile.CurrentIndex.y ) - GameObject.Find("LauncherLocation").transform.position.y + tileGridOffsetForClassicMode;
		tmp.z = 0.0f;
		_currentTile.TileObject.transform.localPosition = tmp;
		AddTileToGrid(_currentTile, _currentTile.CurrentIndex);
		
		// The scramble begins only once the tile just left of the vacant cell on its row has been
		// placed. Tiles must be set up in an order that ends with that cell, or part of the board
		// is still null when ScrambleTiles reads its neighbours.
		if (_currentTile.CurrentIndex.x == missingClassicTile.x-1 ) {
			if (_currentTile.CurrentIndex.y == missingClassicTile.y ) {
				ScrambleTiles(_currentTile);
			}	
		}
	}
	/// <summary>
	/// Scramble the tiles for Classic mode
	/// </summary>
	public void ScrambleTiles(GameTileBase _currentTile) {
		
		string strSwapsToMakeInClassicModePropertyName = "SwapsToMakeInClassicMode" + Puzzle.CurrentLevelAsString;
		// The swap count comes from the level config under a key built from the level name. A
		// level with no such entry makes the dictionary lookup throw.
		int tilesToSwap = (int)DesignConfigValues.levelConfigValuesDictionary[strSwapsToMakeInClassicModePropertyName];
		
		int randomTileLoc;
		
		Vector3 tmp = Vector3.zero;
		Vector2 tmp2 = Vector2.zero;
		
		List<Vector2> listOfNeighboringTiles = new List<Vector2>();
		
		// No tile has moved yet, so the first pick is never skipped.
		GameTileBase previouslyMovedTile = null;
		
		// Each pass slides one real neighbour into the gap, so the board stays solvable. When the
		// neighbour picked is the tile that just moved, i is decremented and the pass is retried,
		// so the loop runs until tilesToSwap real moves have been made.
		for (int i=0;i<tilesToSwap;i++) {
			// Store the neightbors of the missing tiel in a vetor2 variable so we can pick random ones to swap
			if (missingClassicTile.x+1 < gridSize.x) listOfNeighboringTiles.Add( new Vector2( missingClassicTile.x+1, missingClassicTile.y ) );
			
			// Neighbours are collected only when they are inside the board, so the list always
			// holds between two and four entries.
			if (missingClassicTile.x-1 >= 0) listOfNeighboringTiles.Add( new Vector2( missingClassicTile.x-1, missingClassicTile.y ) );
			
			if (missingClassicTile.y+1 < gridSize.y) listOfNeighboringTiles.Add( new Vector2( missingClassicTile.x, missingClassicTile.y+1 ) );
			
			if (missingClassicTile.y-1 >= 0) listOfNeighboringTiles.Add( new Vector2( missingClassicTile.x, missingClassicTile.y-1 ) );
			
			// Randomly pick the neighbors and then set the location
			randomTileLoc = UnityEngine.Random.Range( 0, listOfNeighboringTiles.Count );
			
			// Put all the information in tmp2
			tmp2.x = listOfNeighboringTiles[randomTileLoc].x;
			tmp2.y = listOfNeighboringTiles[randomTileLoc].y;
			
			// tmp2 is now the current tile
			_currentTile = tileGrid[(int)tmp2.x, (int)tmp2.y];
			
			// Skip the tile that was just moved so it is not moved straight back
			if( _currentTile != previouslyMovedTile ) {
				
				// The tile is remembered before the move so the next pass will not pick it again
				// and simply undo this swap.
				previouslyMovedTile = _currentTile;
				
				// move to selected current tile
				MoveTileInGrid(_currentTile, missingClassicTile);
				
				// Set the missing classic tile to be where the dereferenced tile is
				missingClassicTile.x = tmp2.x;
				// MoveTileInGrid has just set missingClassicTile to the tile's destination. That
				// destination is the old gap, so the gap is set again here to the cell the tile
				// left.
				missingClassicTile.y = tmp2.y;
				
				// Put the tile in the correct spot starting with the launcher location (off-screen)
				tmp.x = GameObject.Find("LauncherLocation").transform.position.x + (_currentTile.CurrentIndex.x * Puzzle.PuzzleGridTileSideLength) + Puzzle.PuzzleGridTileSideLength;
				// Same cell-to-scene mapping as in SetupClasicModeTiles: 36 units per cell, x
				// shifted one cell right of the launcher. For example, index (2,1) gives x =
				// launcher.x + 108.
				tmp.y = ( Puzzle.PuzzleGridTileSideLength * _currentTile.CurrentIndex.y ) - GameObject.Find("LauncherLocation").transform.position.y + tileGridOffsetForClassicMode;
				
				_currentTile.TileObject.transform.localPosition = tmp;
				
			} else i--; // The tile was invalid, so we will retry the process
			
			// Clear the listOfNeighboringTiles
			listOfNeighboringTiles.Clear();
			
		}
	}
	
	/// <summary>
	/// Adds a tile to the grid of the playfield.  This function instantly places the tile
	/// </summary>
	/// <param name="_addedTile">
	/// A <see cref="GameTileBase"/> which is the tile that was added to the playfield
	/// </param>
	/// <param name="_gridPosition">
	/// A <see cref="Vector2"/> which is the location where the tile was added
	/// </param>
	public void AddTileToGrid(GameTileBase _addedTile, Vector2 _gridPosition)
	{	
		//Put the tile in the grid of the playfield
		tileGrid[(int)_gridPosition.x, (int)_gridPosition.y] = _addedTile;
		
		// The Amount of Tiles on the playfield has increased by one
		tilesOnPlayfield += 1;
		
		//Move the tile to the location on the playfield.
		_addedTile.OnEnterPlayfield();	
		
		// Record the index that the tile believes it is located at
		_addedTile.CurrentIndex = _gridPosition;
		
		// Remember which playfield it is currently on
		_addedTile.MyPlayfield = this;
		
	}
	
	/// <summary>
	/// Removes the tile from grid.  This function also instantly removes the tile visually (no ticking out trap door)
	/// </summary>
	/// <param name="_removedTile">
	/// A <see cref="GameTileBase"/>
	/// </param>
	public void RemoveTileFromGrid( GameTileBase _removedTile )
	{
		// currently selected tile and selection box are no longer removed, as the selection box is always present.
		RemoveTileHighlight();
		
		// Erase the grid position that the tile was originally on from the grid
		Vector2 gridPosition = _removedTile.CurrentIndex;
		// The tile's own CurrentIndex is used to clear the cell, so it must still match the grid
		// at this point. It is reset to (-1,-1) only further down.
		tileGrid[(int)gridPosition.x, (int)gridPosition.y] = null;
		
		// Decrement the amount of tiles on the playfield
		tilesOnPlayfield -= 1;
		
		//Remove the tile from the playfield
		_removedTile.OnExitPlayfield();
		
		//Clear the CurrentRegion variable of tile that was exitted
		_removedTile.CurrentRegion = PuzzleRegionEnum.None;
		
		//Set the index to an invalid position
		_removedTile.CurrentIndex = new Vector2(-1,-1);
		
		// Release the reference to the playfield
		_removedTile.MyPlayfield = null;
	}
	
	/// <summary>
	/// Disables the timers for all hazard tiles (use at the end of levels).
	/// </summary>
	public void DisableAllHazardTimers() {
		
		// Cycle through all the tiles looking for hazard tiles
		for( int x = 0; x < gridSize.x; ++x ) {
			for( int y = 0; y < gridSize.y; ++y ) {
				
				if( tileGrid[x, y] != null && tileGrid[x, y].Type == TileTypeEnum.Hazard ) {
					tileGrid[x, y].TileObject.GetComponent<GameTileHazardExecutionTimer>().ResetHazardTimerToFactorySettings();
				}
				
			}
		}
		
	}
	
	/// <summary>
	/// Moves a tile within the Playfield grid.  This function instantly moves the tile visually (no moving to new position)
	/// </summary>
	/// <param name="_movedTile">
	/// A <see cref="GameTileBase"/> which is the tile being moved
	/// </param>
	/// <param name="_newPosition">
	/// A <see cref="Vector2"/> which is the position where the tile is being moved to
	/// </param>
	public void MoveTileInGrid( GameTileBase _movedTile, Vector2 _newPosition )
	{
		//Record the index of the tile being moved
		Vector2 oldIndex = _movedTile.CurrentIndex;
		
		//Write the moved tile to its new position
		tileGrid[(int)_newPosition.x, (int)_newPosition.y] = _movedTile;
		
		//Clear the index of the moved tile
		tileGrid[(int)oldIndex.x, (int)oldIndex.y] = null;
		
		//Update the CurrentIndex variable of the tile being moved
		_movedTile.CurrentIndex = _newPosition;
		
		// Remember the new position
		if(Puzzle.PuzzleMode == GamePuzzleModeEnum.Classic) {
			// In Classic mode this records the moved tile's destination. Callers that track the
			// gap rely on the value written here.
			missingClassicTile = _newPosition;
		}
	}
	
	/// <summary>
	/// Executes the movement of a selected tile to the place it currently occupies
	/// </summary>
	/// <param name="_selectedTile">
	/// A <see cref="GameTileBase"/> The selected tile object
	/// </param>
	/// <param name="_direction">
	/// A <see cref="DirectionEnum"/> The direction to be tested against
	/// </param>
	/// <param name="_visualTileScenePos">
	/// A <see cref="Vector3"/> A destination of the tile scene position
	/// </param>
	/// <param name="_exitingTrapDoor">
	/// A <see cref="System.Boolean"/>
	/// </param>
	/// <returns>
	/// A <see cref="System.Boolean"/>
	/// </returns>
	public bool ExecuteTileMove( GameTileBase _selectedTile, DirectionEnum _direction, out Vector3 _visualTileScenePos, out bool _exitingTrapDoor ) {
		
		bool tileMove = false;
		Vector2 beginningIndex = _selectedTile.CurrentIndex;
		_exitingTrapDoor = false;
		_visualTileScenePos = Vector3.zero;
		
		// Get the destination and exiting trap door bool which moves as far as the selected tile can and passes back exiting trap door if relevant
		Vector2 destinationIndex;
		if( CanTileMove(beginningIndex, _direction, out destinationIndex, out _exitingTrapDoor) ) {
			
			tileMove = true;
						
			// The scene target is the index change scaled by 36 units per cell and added to the
			// current position. Two cells to the right gives +72 on x.
			_visualTileScenePos = (Vector3)(destinationIndex-beginningIndex) * DesignConfigValues.tileGridMoveDistance + _selectedTile.TileObject.transform.localPosition;

			// If puzzle is Story then execute instant tile move
			if( GamePuzzleModeEnum.Story == Puzzle.PuzzleMode ) {
				// An index of -1 on x means the tile is not on the grid yet. RemoveTileFromGrid
				// and ResetPlayfield both leave tiles at (-1,-1).
				bool isNewTile = _selectedTile.CurrentIndex.x == -1.0f;
				
				// A new tile can be added, an existing tile can leave through a trap door, or an
				// existing tile can be repositioned. A new tile that would exit straight away
				// changes nothing in the grid.
				if(isNewTile && !_exitingTrapDoor) {
					AddTileToGrid(_selectedTile, destinationIndex);
				}
				else if(_exitingTrapDoor && !isNewTile) {
					RemoveTileFromGrid(_selectedTile);
										
					// tile out trap achievements
					if( _selectedTile.Type == TileTypeEnum.Hazard ) {
						OpenFeintGameLogicManager.UnlockAchievement( OpenFeintAchievementEnum.HazardOutTrap );
					}
					// The counter is incremented before it is read, so the achievement unlocks on
					// the 100th exit and is asked for again on every later one.
					GameSaveManager.IncrementTilesOutTrapCount(  );
					if( GameSaveManager.GetTileOutTrapCount() >= 100 ) {
						OpenFeintGameLogicManager.UnlockAchievement( OpenFeintAchievementEnum.ManyTilesOutTrap );
					}
				}
				else if(!isNewTile && !_exitingTrapDoor) { // tile is existing, but we need to update its position
					MoveTileInGrid(_selectedTile, destinationIndex);
				}
			}
			else { // puzzle is classic: move the tile, count the move and start the timer
				MoveTileInGrid(_selectedTile, destinationIndex);
				// In Classic mode each successful slide counts one point. The first move also
				// starts the timer.
				Puzzle.AdjustScore(1);
				Puzzle.StartGameTimer();
			}
			
		} // if CanTileMove
		
		return tileMove;
	}
		
	/// <summary>
	/// Tests to see if a tile is allowed to move in response to a direction player was swiping in
	/// </summary>
	/// <param name="_beginningIndex">
	/// A <see cref="Vector2"/> the index of tile being tested
	/// </param>
	/// <param name="_direction">
	/// A <see cref="DirectionEnum"/> The direction to be tested against
	/// </param>
	/// <param name="_destinationIndex">
	/// A <see cref="Vector2"/> The resulting index of how far the tile can move
	/// </param>
	/// <returns>
	/// A <see cref="System.Boolean"/> - true if the tile moved at all
	/// </returns>
	private bool CanTileMove(Vector2 _beginningIndex, DirectionEnum _direction, out Vector2 _destinationIndex, out bool _exitingTrapDoor) {
		
		bool tileMove = false;
		Vector2 vecIncrement = Globals.Vec2FromDirectionEnum(_direction);
		bool foundDestination = true;
		_destinationIndex = _beginningIndex;
		_exitingTrapDoor = false;
		
		// The tile steps one cell at a time until it meets the edge of the board or an occupied
		// cell. The destination is then stepped back one cell, unless the step off the board goes
		// through an open trap door.
		while (foundDestination) {
			
			_destinationIndex = _destinationIndex + vecIncrement; // get next tile
			
			// test if the next tile is beyond boundaries or occupied
			if( _destinationIndex.x < 0.0f || _destinationIndex.y < 0.0f || _destinationIndex.x >= gridSize.x || _destinationIndex.y >= gridSize.y || tileGrid[(int)_destinationIndex.x, (int)_destinationIndex.y] != null ) {
				foundDestination = false;
				// if the next tile is off the board, test if it is off the board AND on a tile out there
				if( _destinationIndex.x < 0.0f || _destinationIndex.y < 0.0f || _destinationIndex.x >= gridSize.x || _destinationIndex.y >= gridSize.y ) {
					
					if( GamePuzzleModeEnum.Story == Puzzle.PuzzleMode ) {
						// Only the one cell just past the edge reaches here, so the translation
						// only ever sees -1 or gridSize on one axis.
						Vector2 borderIndex = TranslateTileGridIndexToTrapDoorIndex( _destinationIndex );
						_exitingTrapDoor = TrapDoorManager.IsBorderAnOpenTrapDoor( borderIndex );
					}
					
					if(false == _exitingTrapDoor) {
						_destinationIndex = _destinationIndex - vecIncrement; // found destination, so make this the last successfully identified tile
					}
				}
				else {
					_destinationIndex = _destinationIndex - vecIncrement; // found destination, so make this the last successfully identified tile
				}
			}
			
		} // while
		
		// determine if the tile ended up in a different position than its starting position... if so, the tile moved
		if( _destinationIndex != _beginningIndex ) {
			tileMove = true;
		}
		
		return tileMove;
	}
		
	/// <summary>
	/// Collapse all the tiles on the playfield when the "star" is scored in Classic Mode
	/// </summary>
	public float CollapseAllTilesOnPlayfield()
	{
		float delayTime = 0.0f;
		float dropDistance = 300f;
		GameTileBase currentTile;
		Vector3 moveToTilePos;
		int tilesFound;
		
		for (int row = 0; row < gridSize.y; row++) {
			tilesFound = 0;
			for (int column = 0; column < gridSize.x; column++) {

				currentTile = tileGrid[column, row];
				
				if (currentTile != null)
				{
					tilesFound++;
					Vector3[] path = new Vector3[2];
					
					//Starting coordinates
					moveToTilePos = currentTile.TileObject.transform.position;
					// Tiles are spread sideways around a centre 1.5 columns in, which is the
					// middle of a 4-wide board. Column 0 moves -27 and column 3 moves +27.
					moveToTilePos.x += (column - 1.5f) * 36.0f * 0.5f;
					moveToTilePos.y += 36.0f;
					
					path[0] = moveToTilePos;
					//Middle coordinates (this will move the object up on the screen)
					moveToTilePos.x *= 2.0f;
					// The second point of the path drops the tile by dropDistance - 36 = 264 units
					// below the start.
					moveToTilePos.y -= (dropDistance - 36.0f);
					path[1] = moveToTilePos;
					
					iTween.MoveTo(currentTile.TileObject, iTween.Hash("path", path, "time", 1.5f, "easetype", iTween.EaseType.linear, "delay", delayTime));
				}
				
			}
			// Each row that holds any tiles starts 0.5 s after the previous one. The value
			// returned adds the 1.5 s tween, so with 4 occupied rows it is 1.5 + 2.0 = 3.5 s.
			if (tilesFound > 0) delayTime += 0.5f;
		}
		return delayTime + 1.5f;
	}
	
	/// <summary>
	/// Checks for playfield completion inluding adding score and displaying scoring Firebrand3dText
	/// </summary>
	/// <param name="_scoreSpawnLoc">
	/// Where the new score will be spawned
	/// </param>
	/// <returns>
	/// True if the level has been completed
	/// </returns>
	public bool CheckForPlayFieldCompletion(Vector3 _scoreSpawnLoc) {
		
		bool playFieldComplete = CheckForPlayFieldCompletion();
		
		if( playFieldComplete ) {
			if( GamePuzzleModeEnum.Story == Puzzle.PuzzleMode ) {
				Puzzle.ITextManager.AddIncidentalFloatingText( String.Format("+{0}", DesignConfigValues.onPuzzleComplete), _scoreSpawnLoc, Vector3.up * 36.0f, 1.0f, ( 3.0f * Firebrand3dText.UniversalFontScale ), 0.0f );
			}
		}
		
		return playFieldComplete;
	}
	
	/// <summary>
	/// Checks for playfield completion by iterating over the entire grid and determining whether or not each tile is in its proper location
	/// </summary>
	/// <returns>
	/// True if the level has been completed
	/// </returns>
	public bool CheckForPlayFieldCompletion() {
		// Maintain a count of how many tiles are in the correct location
		int tilesInCorrectPlace = 0;
			
		bWin = false;
		
		// Check every tile to see if it is not null and if it is standard, and then if it is in the proper position, increment the number of tiles that are proplerly playset
		for(int x = 0; x < (int)gridSize.x; ++x) {
			// Both loops and expectedWinNumber use gridSize.x, so the check assumes a square
			// board. The extra Story row is never scanned.
			for(int y = 0; y < (int)gridSize.x; ++y) {
				
				if(tileGrid[x, y] != null) {
				
					if(tileGrid[x, y].Type == TileTypeEnum.Picture) {
						
						GameTileStandard testedTile = (GameTileStandard)tileGrid[x, y];
						
						if(testedTile.CurrentIndex == testedTile.ProperIndex)
							tilesInCorrectPlace += 1;
						
						else {
							bWin = false;
							// break leaves only the inner loop, so scanning goes on with the next
							// column. The count still cannot reach the target, because tiles that
							// are out of place are never counted.
							break;
						}
					} // tile is standard
			
				} // if not null
				else {
					bWin = false;
					// An empty cell also ends the column. In Classic mode this is why the vacant
					// cell must be the last one scanned in its column for a win to count.
					break;
				}
			
			} // for
		
		} // for
		
		// Dermine the expected number of tiles in the proper position to consider the level won
		int expectedWinNumber = (int)(gridSize.x * gridSize.x);
		
		// In classic mode, we have one more square than we will have tiles
		if( Puzzle.PuzzleMode  == GamePuzzleModeEnum.Classic ) {
			// A 4x4 Classic board wins with 15 tiles in place, because one cell is always empty.
			expectedWinNumber -= 1;
		}
		
		// Perform win check
		if( tilesInCorrectPlace == expectedWinNumber ) {
			bWin = true;
			
			// Disassociate selectionTile with the playfield to prevent it from being moved along with the collapse of the tiles on a win
			selectionTile.transform.parent = GameManager.GetGameStageParentObject( GameStageParentObjectEnum.PuzzleParentObject ).transform;
			Puzzle.CheckForPuzzleCompletion();
		}
		
		return bWin;
	}
	
	/// <summary>
	/// Resets the playfield.
	/// </summary>
	public void ResetPlayfield()
	{
		// Reset the tiles by setting their position and animation state and nulling them on the playfield
		for (int row = 0; row < gridSize.x; ++row) {
			for (int column = 0; column < gridSize.y; ++column) {
				if ( tileGrid[row, column] != null ) {
					GameTileBase t = tileGrid[row, column];
					tileGrid[row, column] = null;
					// Tiles are parked at the launcher with index (-1,-1). ExecuteTileMove treats
					// that index as a new tile.
					t.TileObject.transform.position = GameObject.Find("LauncherLocation").transform.position;
					t.CurrentIndex = new Vector2(-1,-1);
					t.ReturnToHoldingPen();
					t = null;
				}
			}
		}
		
		// Reset the tiles on board counter
		tilesOnPlayfield = 0;
		
		// Reset the win condition
		bWin = false;
	}
	
	/// <summary>
	/// Sets the position of the up arrow on the solution image for the puzzle mode
	/// </summary>
	/// <param name="_solutionIndex">
	/// A <see cref="Vector2"/> that is the index of the solution to place an up arrow on
	/// </param>
	public void UpdateSolutionImage(Vector2 _solutionIndex)
	{
		// Move the selectionBox to the proper position in the solution grid if it is not null
		if(selectionBox) {
			// Each solution cell is one selectionBox scale step from the stored origin. That
			// origin is replaced for 4:3 screens in the constructor.
			Vector3 tmp = new Vector3( selectionBoxOriginalPosition.x + ( selectionBox.transform.localScale.x * _solutionIndex.x ),
												selectionBoxOriginalPosition.y + ( selectionBox.transform.localScale.y * _solutionIndex.y ),
												-5.0f
											);
			selectionBox.transform.localPosition = tmp;
		}
	}
	
	/// <summary>
	/// Updates the solution image based on where a touch has interacted with a tile.  Additionally the tile selection square is updated
	/// </summary>
	/// <param name="_tile">
	/// A <see cref="GameTileBase"/> that the player has touched
	/// </param>
	/// <param name="_touchPhase">
	/// A <see cref="FirebrandTouchPhase"/> The movement state of the touch
	/// </param>
	public void UpdateSolutionTilePosition(GameTileBase _tile, FirebrandTouchPhase _touchPhase) {
		// Update the highlight in the playfield
		UpdateTileSelectionHighlight(_tile, _touchPhase);
		// Update the highlight in the solution grid
		UpdateSolutionHighlight(_tile, _touchPhase);
	}
	
	/// <summary>
	/// Udates the selection highlight in the playfield, updating it when touched
	/// </summary>
	/// <param name="_tile">
	/// A <see cref="GameTileBase"/> being touched
	/// </param>
	/// <param name="_touchPhase">
	/// A <see cref="FirebrandTouchPhase"/></param>
	void UpdateTileSelectionHighlight(GameTileBase _tile, FirebrandTouchPhase _touchPhase) {
		// The highlight is hidden when the touch ends or leaves, and also for any tile outside the
		// playfield region.
		if(_touchPhase == FirebrandTouchPhase.Ended || _touchPhase == FirebrandTouchPhase.Exited || _tile.CurrentRegion != PuzzleRegionEnum.Playfield) {
			RemoveTileHighlight();
		}
		else if( _touchPhase == FirebrandTouchPhase.Began || _touchPhase == FirebrandTouchPhase.Entered ) {
			// No highlight appears after a win, so it does not show over tiles that are
			// collapsing.
			if(	bWin == false ) {
				Vector3 tmp = _tile.TileObject.transform.position;
				tmp.z -= 3.0f;
				selectionTile.SetActiveRecursively(true);
				selectionTile.transform.position = tmp;
			}
		}
	}

	/// <summary>
	/// Removes the selection tile highlight behind a tile in the tile grid when touched
	/// </summary>
	public void RemoveTileHighlight() {
		// Hiding is done by moving the highlight far back on z, not by deactivating it.
		selectionTile.transform.position = selectionTileHidden;
	}
	
	/// <summary>
	/// Updates the selection highlight in the solution grid, placing a highlight on top of a tile in the solution grid on certain touch phases and removing the highlight on others
	/// </summary>
	/// <param name="_tile">
	/// A <see cref="GameTileBase"/> tile being touched
	/// </param>
	/// <param name="_touchPhase">
	/// A <see cref="FirebrandTouchPhase"/> that holds the current phase of a touch
	/// </param>
	private void UpdateSolutionHighlight(GameTileBase _tile, FirebrandTouchPhase _touchPhase) {

		// Touch has just begun, move highlight on top of tile in solution grid
		bool turnOnSelectionBox = false;
		if(selectionBox) {
			if( _tile != null && _tile.CurrentRegion == PuzzleRegionEnum.Playfield )
			{
				switch( _touchPhase ) {
				case FirebrandTouchPhase.Began:
					if( _tile.Type == TileTypeEnum.Picture ) {
						GameTileStandard trackedStandardTile = (GameTileStandard)_tile;
						UpdateSolutionImage(trackedStandardTile.ProperIndex);
						turnOnSelectionBox = true;
					}
					break;
				case FirebrandTouchPhase.Ended:
					turnOnSelectionBox = false;
					break;
				}
			}
			// The box turns on only when a standard tile in the playfield is touched with Began.
			// Every other phase, and any other tile, turns it off.
			selectionBox.SetActiveRecursively(turnOnSelectionBox);
		}
	}
	
    /// <summary>
	/// Plays the collision visual for tiles when they collide and Match, or don't match
	/// </summary>
	/// <param name="_isGoodTouch">
	/// A <see cref="System.Boolean"/>
	/// </param>
	/// <param name="_position">
	/// A <see cref="Vector3"/>
	/// </param>
	protected void PlayCollisionVisual(bool _isGoodTouch, Vector3 _position) {
		GameObject guiOverlayParent = GameObject.Find("GuiOverlayParent");
		GameObject particlePrefab;
		GameObject effectObject = null;
		particlePrefab = PrefabLibrary.GetParticlePrefab(EffectEnum.GoodSpecialCollide); // the good special collide particles are always used
		effectObject = (GameObject)GameObject.Instantiate(particlePrefab, Vector3.zero, Quaternion.identity);
		effectObject.transform.parent = guiOverlayParent.transform;
		effectObject.transform.localPosition = _position;
	}
	
	/// <summary>
	/// Handles the tile to tile collision.
	/// </summary>
	/// <param name="_colliderTile">
	/// A <see cref="GameTileSpecial"/>
	/// </param>
	/// <param name="_collidedAgainst">
	/// A <see cref="GameTileSpecial"/>
	/// </param>
	/// <param name="_createdTile">
	/// A <see cref="SpecialTileEnum"/>
	/// </param>
	/// <param name="_isPositive">
	/// A <see cref="System.Boolean"/>
	/// </param>
	/// <param name="_scoreMod">
	/// A <see cref="System.Int32"/>
	/// </param>
	public void HandleTileToTileCollision( GameTileSpecial _colliderTile, GameTileSpecial _collidedAgainst, SpecialTileEnum _createdTile, bool _isPositive, int _scoreMod )
	{
		int scoreAdd = 0;
		int tileMultiplier = 1;
		
		// since the special was used to create a new tile, we can now get rid of the highlight associated with the current tile
		RemoveTileHighlight();		
		
		// Only perform this with the player as Manipulator
		if( _colliderTile.CurrentManipulator == TileManipulatorEnum.Human ) {
			int tileLevel = 1;
			Vector2 collidedAgainstIndex = _collidedAgainst.CurrentIndex;
			Vector3 replacementLocation = _collidedAgainst.TileObject.transform.localPosition;
			Vector3 scenePosition = _colliderTile.TileObject.transform.localPosition + 0.5f * ( _collidedAgainst.TileObject.transform.localPosition - _colliderTile.TileObject.transform.localPosition );
			
			// Set the new tile to be of at least level 2 if both of the special tiles are the same 
			if( _colliderTile.SpecialTileType == _collidedAgainst.SpecialTileType ) {
				// Two same-type tiles merge into a tile of their combined level, for example 1 + 2
				// gives level 3. If either one is already level 3 or more, the pair is refused
				// before any score or removal.
				tileLevel = _colliderTile.TileLevel + _collidedAgainst.TileLevel;
			
				// If either of the tiles is of level three, we do not allow them to collide with one another
				if( _collidedAgainst.TileLevel >= DesignConfigValues.tileMaxLevel || _colliderTile.TileLevel >= DesignConfigValues.tileMaxLevel ) {
					AudioManager.PlaySFX(AudioClipEnum.SFX_tile_donk);
					return;
				}
			}
			
			// Mark the tile as having been sucessfully paired (used for star count in Classic mode)
			if( _colliderTile.SpecialTileType != _createdTile && _isPositive ) {
				_colliderTile.HasBeenProperlyPaired = true;
				_collidedAgainst.HasBeenProperlyPaired = true;
			}
			
			// Determine the score to add
			tileMultiplier = _colliderTile.TileLevel * _collidedAgainst.TileLevel;
			if( _colliderTile.SpecialTileType == SpecialTileEnum.Ginger || _colliderTile.SpecialTileType == SpecialTileEnum.Milk ) {
				// Classic mode requires a different method of multiplication of score
				int toShift = _colliderTile.TileLevel + _collidedAgainst.TileLevel - 2;
				scoreAdd = _scoreMod << toShift;		
			}
			else {
				scoreAdd = _scoreMod * tileMultiplier;
			}
			
			GameSaveManager.IncrementTileMatchCount(  );
			if( GameSaveManager.GetTileMatchCount() >= 100 ) {
				OpenFeintGameLogicManager.UnlockAchievement( OpenFeintAchievementEnum.ManyTileMatches );
			}
			OpenFeintGameLogicManager.UnlockAchievement( OpenFeintAchievementEnum.FirstMatch );
			if( _colliderTile.Type == TileTypeEnum.Hazard || _collidedAgainst.Type == TileTypeEnum.Hazard ) {
				OpenFeintGameLogicManager.UnlockAchievement( OpenFeintAchievementEnum.HazardCleared );
			}
			
			// Add score, spawn the floating text GameObject, and play the floating text's defined sound is there is one
			if( scoreAdd != 0 ) {
				int totalTime;
				float textDuration = 3.0f;
				Vector3 fTextSpawnOffset = Vector3.zero;
				fTextSpawnOffset.y = 36.0f;
				// The floating text rises only 12 units instead of 36 when the two tiles sit near
				// the top rows.
				if( _colliderTile.CurrentIndex.y + _collidedAgainst.CurrentIndex.y - 1.0f > gridSize.y ) {
					fTextSpawnOffset.y = fTextSpawnOffset.y / 3;
				}
				String inputText = String.Format("+{0}", scoreAdd);
				Puzzle.AdjustScore(scoreAdd, out totalTime);
				Puzzle.ITextManager.AddIncidentalFloatingText( inputText, new Vector3( scenePosition.x, scenePosition.y, scenePosition.z - 10.0f ), fTextSpawnOffset, 1.0f, ( textDuration * Firebrand3dText.UniversalFontScale ), 0.0f );
				
				if(totalTime > 0) {
					GameObject timeBonusObject = (GameObject)GameObject.Instantiate( PrefabLibrary.GetParticlePrefab(EffectEnum.TimeBonus) ); // fancy transform bonus animation when you match specials
					timeBonusObject.transform.position = scenePosition;
					timeBonusObject.renderer.enabled = false;
					iTween.MoveBy(timeBonusObject, iTween.Hash("amount", fTextSpawnOffset, "delay", 0.5f, "time", 1.0f, "oncompletetarget", timeBonusObject, "oncomplete", "DestroyMyGameObject", "onstarttarget", timeBonusObject, "onstart", "ShowWithSound", "onstartparams", AudioClipEnum.SFX_special_match));
				}
			}
			
			// Remove this tile from the playfield
			RemoveTileFromGrid(_colliderTile);
			// Both tiles leave the grid before the new tile is placed. Otherwise the placement
			// would collide with the tile still held in collidedAgainstIndex.
			_colliderTile.RemoveTileFromPlay();			
			
			// Remove the tile being collided with also
			RemoveTileFromGrid(_collidedAgainst);
			_collidedAgainst.RemoveTileFromPlay();
			
			// Create tile object
			GameTileBase tmp = Puzzle.TileFactory.CreateSpecialTile(_createdTile, tileLevel);
			// The factory may return null, which means the match creates no tile. Only the normal
			// match sound is played then.
			if( tmp != null ) {
				tileLevel = ((GameTileSpecial)tmp).TileLevel;
				// Place the tile in the new location of the dereferened tile
				AddTileToGrid(tmp, collidedAgainstIndex);
				tmp.TileObject.transform.localPosition = replacementLocation;
				AudioManager.PlaySFX(AudioClipEnum.SFX_special_match);
			}
			else {
				AudioManager.PlaySFX(AudioClipEnum.SFX_normal_match);
			}
			
			PlayCollisionVisual(_isPositive, scenePosition);
		} // IF TileManipulatorEnum = Human;
	}

	/// <summary>
	/// Returns a list of affected tiles by the hazard
	/// </summary>
	/// <param name="_hazardTileIndex">
	/// A <see cref="Vector2"/> index of the hazard tile that we're calculating against
	/// </param>
	/// <param name="_toEffect">
	/// A <see cref="AffectedTilesEnum"/> determines which selections to affect
	/// </param>
	/// <returns>
	/// A <see cref="List<GameTileBase>"/> of tiles affected by the relevant hazard
	/// </returns>
	public List<GameTileBase> GetAffectedTilesForHazard(Vector2 _hazardTileIndex, AffectedTilesEnum _toEffect) {
		
		List<GameTileBase> affectedTiles = null;

		switch( _toEffect ) {
		case AffectedTilesEnum.Adjacent:
			affectedTiles = GetAdjacentTiles(_hazardTileIndex);
			break;
		case AffectedTilesEnum.ColinearHorizontal:
			affectedTiles = GetHorizontallyColinearTiles(_hazardTileIndex);
			break;
		default:
			Debug.LogError( "Hazard tile at " + _hazardTileIndex + " contains invalid AffectedTilesEnum " + _toEffect );
			break;
		}

		return affectedTiles;
	}

	/// <summary>
	/// Gets the adjacent tiles.
	/// </summary>
	/// <returns>
	/// The adjacent tiles.
	/// </returns>
	/// <param name='tileIndex'>
	/// Tile index for what tile is being inspected for affect
	/// </param>
	public List<GameTileBase> GetAdjacentTiles(Vector2 _tileIndex) {
		
		List<GameTileBase> adjacentTiles = null;
		
		// exit the function if we are working with an invalid index
		if( _tileIndex.x >= 0 ) {
		// These nested checks leave the result null when the index is off the board, so callers
		// must handle null.
		if( _tileIndex.x < GridSize.x ) {
		if( _tileIndex.y >= 0 ) {
		if( _tileIndex.y < GridSize.y ) {
			
			adjacentTiles = new List<GameTileBase>();
			Vector2 indexAdjacencyMin;
			Vector2 indexAdjacencyMax;
			GetMinAndMaxAdjacencies( _tileIndex, out indexAdjacencyMin, out indexAdjacencyMax );
			for( int y = (int)indexAdjacencyMin.y; y <= (int)indexAdjacencyMax.y; ++y ) {
				for( int x = (int)indexAdjacencyMin.x; x <= (int)indexAdjacencyMax.x; ++x ) {
					if( tileGrid[x, y] != null ) {
						adjacentTiles.Add( tileGrid[x, y] );
					}
				}
			}
			// now that all the tiles within the rectangle of perceived adjacency have been added, I strike down the tile that the search originated from
			adjacentTiles.Remove( tileGrid[(int)_tileIndex.x, (int)_tileIndex.y] );
			
		}}}}
		
		return adjacentTiles;
	}

	private void GetMinAndMaxAdjacencies(Vector2 _tileIndex, out Vector2 _indexMin, out Vector2 _indexMax) {
		// the rectangle of adjacency is the tile and its neighbours, kept inside the grid
		_indexMin = new Vector2( Mathf.Max( _tileIndex.x - 1, 0 ), Mathf.Max( _tileIndex.y - 1, 0 ) );
		_indexMax = new Vector2( Mathf.Min( _tileIndex.x + 1, gridSize.x - 1 ), Mathf.Min( _tileIndex.y + 1, gridSize.y - 1 ) );
	}

	public List<GameTileBase> GetHorizontallyColinearTiles(Vector2 _tileIndex) {
		Vector2 minTileIndex = _tileIndex;
		Vector2 maxTileIndex = _tileIndex;
		List<GameTileBase> horizontallyColinearTiles = null;
		
		// exit the function if we are working with an invalid index
		if( _tileIndex.x >= 0 ) {
		if( _tileIndex.x < GridSize.x ) {
		if( _tileIndex.y >= 0 ) {
		if( _tileIndex.y < GridSize.y ) {
			
			horizontallyColinearTiles = new List<GameTileBase>();
			// choose the extremes of the row to seek horizontal colinearity
			minTileIndex.x = 0;
			maxTileIndex.x = gridSize.x - 1;
			// The row comes from the y of the index; both index copies hold the same y.
			int rowToTest = (int)maxTileIndex.y;
			for( int x = (int)minTileIndex.x; x <= (int)maxTileIndex.x; ++x ) {
				if( tileGrid[x, rowToTest] != null ) {
					horizontallyColinearTiles.Add( tileGrid[x, rowToTest] );
				}
			}
			// now that all the tiles within the rectangle of perceived colinearity have been added, I strike down the tile that the search originated from
			horizontallyColinearTiles.Remove( tileGrid[(int)_tileIndex.x, (int)_tileIndex.y] );
			
		}}}}
		
		return horizontallyColinearTiles;
	}
	
	/// <summary>
	/// Determines if the provided tile index is on the playfield
	/// </summary>
	/// <param name="_testedIndex">
	/// A <see cref="Vector2"/> tile index to test
	/// </param>
	/// <returns>
	/// A <see cref="System.Boolean"/>, true if the index is valid
	/// </returns>
	public bool IsIndexOnPlayfield(Vector2 _testedIndex) {
		// Because coordinates are floats, an index such as -0.5 counts as on the board here, and
		// casting it to int gives 0.
		return( _testedIndex.x > -1.0f && _testedIndex.y > -1.0f && _testedIndex.x < gridSize.x && _testedIndex.y < gridSize.y );
	}
	
	/// <summary>
	/// Determines if the tile index is free to be moved onto
	/// </summary>
	/// <param name="_testedIndex">
	/// A <see cref="Vector2"/>
	/// </param>
	/// <returns>
	/// A <see cref="System.Boolean"/>
	/// </returns>
	public bool IsIndexUnoccupied(Vector2 _testedIndex) {
		// There is no bounds check here. Callers must pass an index on the board, or the array
		// access throws; IsIndexAvailable tests bounds first.
		return tileGrid[(int)_testedIndex.x, (int)_testedIndex.y] == null;
	}
	
	/// <summary>
	/// Determines if the provided tile index is free to be moved onto
	/// </summary>
	/// <param name="_testedIndex">
	/// A <see cref="Vector2"/>
	/// </param>
	/// <returns>
	/// A <see cref="System.Boolean"/>
	/// </returns>
	public bool IsIndexAvailable(Vector2 _testedIndex) {
		bool indexAvailability = false;
		if( IsIndexOnPlayfield( _testedIndex ) && IsIndexUnoccupied( _testedIndex ) ) {
			indexAvailability = true;
		}
		return indexAvailability;
	}
	
	/// <summary>
	/// Gets the collided tile.
	/// </summary>
	/// <returns>
	/// The collided tile.
	/// </returns>
	/// <param name='tileIndex'>
	/// Tile index for position we're checking for collisions
	/// </param>
	/// <param name='_lastDirection'>
	/// Direction the tile was moved in or swiped in
	/// </param>
	public GameTileBase GetCollidedTile(Vector2 _tileIndex, DirectionEnum _lastDirection) {
		
		GameTileBase collidedTile = null;
		
		// Translate the tile index into a Vector2
		Vector2 colliderIndex = _tileIndex + Globals.Vec2FromDirectionEnum( _lastDirection );
		
		// If the translated index is on the playfield, set the collidedTile to be the tileGrid expression
		if( IsIndexOnPlayfield(colliderIndex) ) {
			collidedTile = tileGrid[(int)colliderIndex.x, (int)colliderIndex.y];
		}
		
		// Return the Collided tile
		return collidedTile;
	}
	
	/// <summary>
	/// Gets the number of tiles on board of type.
	/// </summary>
	/// <returns>
	/// The number of tiles on board of type.
	/// </returns>
	/// <param name='type'>
	/// Type of tile to count
	/// </param>
	public int GetNumberOfTilesOnBoardOfType(SpecialTileEnum _type) {
		
		int tmp = 0;
		
		// Iterate through all the tiles on the board, incrementing the count variable when we find a special tile that shares the creation type as the input parameter
		for(int row = 0; row < gridSize.x; row++) {
			for(int column = 0; column < gridSize.y; column++) {
				if(tileGrid[row,column] != null) {
					if(tileGrid[row,column].Type != TileTypeEnum.Picture) {
						// Any tile that is not Standard is cast to GameTileSpecial, so every other
						// tile type must derive from it or this throws.
						if(((GameTileSpecial)tileGrid[row,column]).SpecialTileType == _type) {
							tmp += 1;
						}
					}
				}
			}
		}
		
		return tmp;
	}
	
	#endregion
	
	#region private functions
	private Vector2 TranslateTileGridIndexToTrapDoorIndex ( Vector2 _tileGridIndex ) {
		// A result of (-1,-1) means the index is not just outside an edge. Sides map as left to 2,
		// right to 3, below to 1 and above to 0, with the position along that side in y.
		Vector2 tmp = new Vector2 (-1, -1);
		// translate the tile grid index into a trap door grid index
		if( _tileGridIndex.x == -1 ) {
			tmp.x = 2;
			tmp.y = _tileGridIndex.y;
		}
		else if( _tileGridIndex.x == gridSize.x ) {
			tmp.x = 3;
			tmp.y = _tileGridIndex.y;
		}
		else if( _tileGridIndex.y == -1 ) {
			tmp.x = 1;
			tmp.y = _tileGridIndex.x;
		}
		else if( _tileGridIndex.y == gridSize.y ) {
			tmp.x = 0;
			tmp.y = _tileGridIndex.x;
		}
		return tmp;
	}
	
	#endregion
	
	/// <summary>
	/// This function will return a list of the key descriptive ingredients to the playfield at the current moment,
	///  which will then be used to save the board and persist the data to the file system.
	/// </summary>
	/// <returns>List<GameTileBase.GameTileSaveData></returns>
	public List<GameTileBase.GameTileSaveData> GetTilesOnBoard() {
		List<GameTileBase.GameTileSaveData> tilesOnBoard = new List<GameTileBase.GameTileSaveData>();
		
		//Build the list of all tiles on the board
		for (int row = 0; row < gridSize.x; ++row) {
			for (int column = 0; column < gridSize.y; ++column) {
				if ( tileGrid[row, column] != null ) {
					tilesOnBoard.Add(new GameTileBase.GameTileSaveData(tileGrid[row, column]));
				}
			}
		}
		
		return tilesOnBoard;
	}

	// This returns the sceneGraphPositoin of the origin gamtiel at indexLocation
	public static Vector3 GetPhysicalLocationFromIndex(Vector2 _index, float _gridY)
	{
		Vector3 launcherPos = GameObject.Find("LauncherLocation").transform.localPosition;
		
		//_index now represents the location of the origin of the tile
		//  which means we have to normalize _index to the origin of
		//  the playfield to get the right positions
		Vector3 originVec = Vector3.one;
		Vector2 normalVec = _index;
		// The +1 on both axes is the same one-cell shift from the launcher used when tiles are
		// placed. For example, index (0,0) with _gridY 4 gives x = launcher.x + 36 and y =
		// launcher.y - 108.
		normalVec.x++;
		normalVec.y++;
		
		originVec.x = launcherPos.x + (normalVec.x * Puzzle.PuzzleGridTileSideLength);
		originVec.y = launcherPos.y - ((_gridY - normalVec.y) * Puzzle.PuzzleGridTileSideLength);
	
		return originVec;
	}
	
} // end Playfield class
