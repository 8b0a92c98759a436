/*
 * Puts a level's target picture on this renderer: at start for a level computed from the current
 * and waiting levels, and later for levels passed in on the level-select screen.
 */
using UnityEngine;
public class GetSolutionImage : MonoBehaviour
{
	Material lvlImg;
	
	void Start () 
	{
		int levelMax = Mathf.Max(Puzzle.CurrentLevel, GameSaveManager.DoWeHaveStickersWaiting());
		lvlImg = Puzzle.GetLevelImage(levelMax);
		gameObject.renderer.material = lvlImg;
	}
	
	//Update material if user selected something in the levelselect screen
	public void UpdateSolutionMaterial(int _level)
	{
		if (GameManager.CurrentGameScreen == Globals.GetProperLevelSelectScreen())
		{
			// Level 3, for example, loads LevelTargetImages/Level3PictureTileMaterial.
			string matName = "LevelTargetImages/Level" + _level + "PictureTileMaterial";
			lvlImg = (Material)Resources.Load(matName);
			if (lvlImg == null)
			{
				lvlImg = (Material)Resources.Load("LevelTargetImages/UnderConstruction");
			}
			gameObject.renderer.material = lvlImg;
		}
	}
}
