/* File: GameTileBaseITweenBehavior.cs
 */
using UnityEngine;
using System.Collections;

public class GameTileBaseITweenBehavior : MonoBehaviour {
	GameTileBase controlledTile;

	public GameTileBase ControlledTile
	{
		get
		{
			return controlledTile;
		}
		set
		{
			controlledTile = value;
		}
	}

	public void OnTileRemovedFromPlayfield()
	{ 
		switch(controlledTile.Type) 
		{
			case TileTypeEnum.Picture:
				{
					// Basic tiles shed child objects before being reused from the pen; other types
					// are destroyed.
					int childCount = controlledTile.TileObject.transform.GetChildCount();
					for (int i = 0; i<childCount; i++){
						Destroy(controlledTile.TileObject.transform.GetChild(i).gameObject);
					}
					
					
					controlledTile.ReturnToHoldingPen();
					break;
				}
				
			default:
				controlledTile.RemoveTileFromPlay();
				break;
		}
	}
	/// The following are shortcuts for functions the ITween system needs to operate, but needs extra logic that I don't
	/// want Unity scripts to have to contain along with their inherited GameTileBase object
	
	// tiles need to return when tweened to out of the playfield
	public void ReturnTileToPen( )
	{
		controlledTile.ReturnToHoldingPen();
	}

	// tiles respond to their complete move processes
	public void BehaviorOnMoveComplete( bool _bShrink )
	{
		controlledTile.OnMoveComplete(_bShrink);
	}

	// tiles respond to their complete effect processes
	public void BeginEffectCompleteCoroutine(float _fTime)
	{
		StartCoroutine(BehaviorOnEffectComplete(_fTime));
	}

	public void AddObjectAsChild(GameObject _child)
	{
		_child.transform.parent = gameObject.transform;
	}

	private IEnumerator BehaviorOnEffectComplete(float _fTime)
	{
		yield return new WaitForSeconds(_fTime);
	
		// Only hazard tiles have an after-effect life; every tile type still signals completion to
		// the puzzle after the wait.
		if(controlledTile.Type == TileTypeEnum.Hazard)
		{
			GameTileHazard hazardTile = (GameTileHazard)controlledTile;
			hazardTile.HandleTileLifeAfterEffect();

			switch(hazardTile.LifeOnEffectComplete)
			{
				case GameTileHazard.HazardReturnEnum.Dies:
				{
					controlledTile.RemoveTileFromPlay();
					break;
				}
				case GameTileHazard.HazardReturnEnum.ReturnsToPen:
				{
					controlledTile.ReturnToHoldingPen();
					break;
				}
				case GameTileHazard.HazardReturnEnum.Continues:
				{
					//make sure hazards who continue living get their New Turn Tween behavoirs
					controlledTile.OnReset();
					break;
				}
			}
		}

		Puzzle.OnTileManipulationComplete();
	}
}
