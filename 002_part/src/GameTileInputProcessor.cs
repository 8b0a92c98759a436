/*
 * Forwards touches on one tile to the scene's PuzzleInputProcessor, found by name in Awake. It
 * does so only while puzzle input is enabled, and only for the began, moved and ended phases.
 */
using UnityEngine;

public class GameTileInputProcessor : MonoBehaviour
{
	public GameTileBase gameTile;
	private PuzzleInputProcessor puzzleInputProcessor;

	private void Awake()
	{
		puzzleInputProcessor = GameObject.Find("PuzzleInputPlane").
			GetComponent<PuzzleInputProcessor>();
	}

	public void OnReceivedInput(FirebrandTouch touch)
	{
		if (Puzzle.PuzzleInputEnabled)
		{
			if ((touch.phase == FirebrandTouchPhase.Began) ||
				(touch.phase == FirebrandTouchPhase.Moved) ||
				(touch.phase == FirebrandTouchPhase.Ended))
			{
				puzzleInputProcessor.SetControlledTile(gameTile, touch);
			}
		}
	}
}
