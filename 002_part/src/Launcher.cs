using UnityEngine;
using System.Collections;

// Manages the tiles that are placed at the bottom of the playfield.
public class Launcher
{

	private ArrayList launchAreaTiles;

	private int currentPlayfieldID;



	private Puzzle myPuzzle;
	private float launchUpdateSpeed;
	private HoldingPen pen;

	public bool ManuallyLaunch = true;

	bool inputEnabled;

	#region Accessors
	public Puzzle MyPuzzle { get { return myPuzzle; } set { myPuzzle = value; } }

	public float LaunchUpdateSpeed { get { return launchUpdateSpeed; } set { launchUpdateSpeed = value; } }
	public int CurrentPlayfieldID { get { return currentPlayfieldID; } set { currentPlayfieldID = value; } }
	#endregion Accessors


	public Launcher()
	{
		inputEnabled = true;

		// Set up an ArrayList to track each independent column on the Playfield
		launchAreaTiles = new ArrayList((int)(Puzzle.PlayField.GridSize.x));
		// One slot per playfield column, null meaning that launch column is empty.
		for (int i = 0; i < Puzzle.PlayField.GridSize.x; ++i)
		{
			launchAreaTiles.Add(null);
		}

		// Nothing reads this speed.
		LaunchUpdateSpeed = 950f;
		pen = new HoldingPen();
		pen.drawRandom = (DesignConfigValues.drawTilesRandomly);
		pen.drawSpecials = (DesignConfigValues.drawSpecialTiles);
	}

	public void InputEnabled(bool _enabled)
	{
		inputEnabled = _enabled;
	}
	
	// Called from Puzzle after the click has been processed by the Puzzle.
	public void AddTileToHoldingPen(GameTileBase _inTile)
	{
		pen.PlaceTileInPen(_inTile);
	}

	// Called from Button.cs's PressedOkay.  Puzzle.cs has a few other things to handle during Launch, though.
	public void HandleTileLaunch()
	{
		if (inputEnabled)
		{
			AudioClipEnum clipToPlay;

			bool wasActuallyLaunched = false;
			// Column 0 of the top row is where a launched tile enters, so a tile there means the
			// last launch has not moved on.
			Vector2 eval = new Vector2(0, Puzzle.PlayField.GridSize.y - 1);

			// Guard against stacking tiles associated with the player's clicking the launch button repeatedly.
			if (Puzzle.PlayField.IsIndexAvailable(eval))
			{
				GameTileBase ridin = pen.RequestTileFromPen();
				if (ridin != null)
				{
					ridin.Prelaunch();
					
					// Override tile's normal behavior in favor of the launcher's behavior
					ridin.CurrentManipulator = TileManipulatorEnum.Launcher;
					// Moving right carries the tile from column -1 into column 0.
					ridin.ReceiveMoveInput(DirectionEnum.Right);
				
					wasActuallyLaunched = true;
				}
			}
			
			// play sfx
			if (wasActuallyLaunched)
				clipToPlay = AudioClipEnum.SFX_tile_launch;
			else
				clipToPlay = AudioClipEnum.SFX_tile_donk;
			
			// A blocked press plays the donk sound instead, giving feedback even when nothing
			// launches.
			AudioManager.PlaySFX(clipToPlay, 0, true);
		}
	}

	public void ProcessLaunchAreaMovement()
	{
		Vector3 tileInitialPos = GameObject.Find("LauncherLocation").transform.localPosition;
		// Slide initial spawn over by a number of tiles equal to 4 - columns
		tileInitialPos.x+= ((4 - Puzzle.PlayField.GridSize.x) * Puzzle.PuzzleGridTileSideLength);

		Vector2 preDestination = new Vector2();
		preDestination.y = Puzzle.PlayField.GridSize.y;

		GameTileBase tempTile;
		for (int ind = 0; ind < launchAreaTiles.Count; ind++)
		{
			// Advanced before the null check so every slot keeps its own x position.
			tileInitialPos.x+= Puzzle.PuzzleGridTileSideLength;

			if (launchAreaTiles[ind] != null)
			{
				tempTile = (GameTileBase)launchAreaTiles[ind];
				preDestination.x = ind;

				// Only tiles not already in their column are sent a move.
				if (preDestination.x != tempTile.CurrentIndex.x)
					tempTile.TileMoveTo(TileManipulatorEnum.Launcher, tileInitialPos, preDestination, false);
			}
		}
	}

	// Clear all *null* tiles that are on the right side of the launcher so there's no gaps.
	// Returns FALSE if the tile closest to the end/convergence is non-null.
	// returns TRUE if succesfully cleans.
	private bool CleanupLaunchArea()
	{
		// Scans from the rightmost column leftward; a full row returns false with the list
		// unchanged.
		int ind = (int)(Puzzle.PlayField.GridSize.x) - 1;
		int tilesToShift = 0;

		// Search for first null tile
		while (launchAreaTiles[ind] != null)
		{
			ind--;

			// If we never find a null, it's bad.
			if (ind == -1)
				return false;
		}

		// Remove null tiles as we come back
		for (; ind > -1; ind--)
		{
			if (launchAreaTiles[ind] == null)
			{
				// Inevitably, we will shift existing tiles to the right, so save those...
				tilesToShift++;

				// ... then remove the acutal null Element
				launchAreaTiles.RemoveAt(ind);
			}
		}
		
		// Finally, add nulls to front to account for the ones we cleaned up
		while ((tilesToShift--) != 0)
		{
			// Reinserting the same number of nulls at the front keeps the list one entry per
			// column, with remaining tiles packed to the right.
			launchAreaTiles.Insert(0, null);
		}
		
		return true;
	}
}
