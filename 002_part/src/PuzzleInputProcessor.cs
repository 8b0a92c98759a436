/*
 * Turns touches on puzzle tiles into tile slides. SetControlledTile picks the tile under the
 * finger, and OnReceivedInput reports touch state to the playfield. Once the drag from the touch
 * start passes a set distance, the held tile slides. Input is ignored while no tile is held or the
 * puzzle has input disabled.
 */
using UnityEngine;

public class PuzzleInputProcessor : MonoBehaviour 
{
	private GameTileBase	controlledTile;
  // used to determine drag distance
	private Vector2			touchStart;
  /// <summary>
  /// Lets the blocked-move sound play once per held tile; it is reset whenever a tile is taken.
  /// </summary>
  private bool playDonk;
	private void Awake()
	{
		controlledTile	= null;
		touchStart		= Vector2.zero;
    playDonk = true;
	}

  public void SetControlledTile(GameTileBase _inTile, FirebrandTouch _inTouch)
  {
    switch(_inTouch.phase)
    {
      case FirebrandTouchPhase.Began:
        ExecuteSetControlledTile(_inTile, _inTouch);
        break;
      case FirebrandTouchPhase.Moved:
        // Dragging onto another tile hands control to it and restarts the drag from the new touch
        // position.
        if(_inTile != controlledTile)
        {
          ExecuteSetControlledTile(_inTile, _inTouch);
        }
        break;
      case FirebrandTouchPhase.Ended:
        Puzzle.PlayField.UpdateSolutionTilePosition(controlledTile, FirebrandTouchPhase.Ended);
        controlledTile = null;
        break;
    }
  }

  private void ExecuteSetControlledTile(GameTileBase _inTile, FirebrandTouch _inTouch)
  {
    controlledTile  = _inTile;
    touchStart      = _inTouch.position;
    playDonk = true;
  }

	public void OnReceivedInput(FirebrandTouch touch)
	{
    if(controlledTile != null && Puzzle.PuzzleInputEnabled)
    {
      // Sent on every accepted input before the phase itself is handled.
      Puzzle.PlayField.UpdateSolutionTilePosition(controlledTile, FirebrandTouchPhase.Began);

      switch(touch.phase) 
      {
        case FirebrandTouchPhase.Exited:
          Puzzle.PlayField.UpdateSolutionTilePosition(controlledTile, FirebrandTouchPhase.Exited);
        break;
        //PUSH ON TOUCH ENDED
        case FirebrandTouchPhase.Ended:
          Puzzle.PlayField.UpdateSolutionTilePosition(controlledTile, FirebrandTouchPhase.Ended);
          controlledTile = null;
        break;
        //PUSH ON TOUCH MOVED
        case FirebrandTouchPhase.Moved:
          Vector2 dragVector = touch.position - touchStart;
          // With a threshold of 20, a drag of (25, 5) has a length of about 25.5 and slides the
          // tile in the direction taken from that vector.
          if(dragVector.magnitude > DesignConfigValues.fingerDragMagnitudeTillTileSlide)
          {
            bool bMoveHappened = controlledTile.ReceiveMoveInput(Globals.DirectionEnumFromVec2(dragVector));
            
            if(bMoveHappened)
            {
              Puzzle.PlayField.UpdateSolutionTilePosition(controlledTile, FirebrandTouchPhase.Ended);
              // A successful slide releases the tile, so the finger must take a tile again before
              // the next move.
              controlledTile = null;
            }
            else if (playDonk)
            {
              AudioManager.PlaySFX(AudioClipEnum.SFX_tile_donk);
              playDonk = false;
            }
          }
        break;
      }
		}
	}
}
