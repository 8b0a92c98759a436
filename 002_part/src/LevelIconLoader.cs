/*
 * Puts the level's image from Puzzle.GetLevelImage on this object and activates it.
 */
using UnityEngine;

public class LevelIconLoader : MonoBehaviour {

	Material lvlImg;
	public void SetupIcon(int _level)
	{
		lvlImg = Puzzle.GetLevelImage(_level);
		this.gameObject.renderer.material = lvlImg;
		this.gameObject.SetActiveRecursively(true);
        
	}
}
