using UnityEngine;
using Peltaria;

public class GameTileInputProcessor : MonoBehaviour
{
	public GameTileBase gameTile;
	private PuzzleInputProcessor puzzleInputProcessor;

	private void Awake()
	{
		puzzleInputProcessor = GameObject.Find("PuzzleInputPlane").
			GetComponent<PuzzleInputProcessor>();
	}

	public void OnReceivedInput(PeltariaTouch touch)
	{
		// Only Began, Moved and Ended touches are forwarded; other phases are ignored, as is all
		// input while puzzle input is disabled.
		if (Puzzle.PuzzleInputEnabled)
		{
			if ((touch.phase == PeltariaTouchPhase.Began) ||
				(touch.phase == PeltariaTouchPhase.Moved) ||
				(touch.phase == PeltariaTouchPhase.Ended))
			{
				puzzleInputProcessor.SetControlledTile(gameTile, touch);
			}
		}
	}
}
