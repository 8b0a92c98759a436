/*
 * Builds the match-help popup for the special tile in the static showThisTile, which must be set
 * before Start runs. The popup moves to that tile's position at the GUI overlay depth, plays its
 * own tweens, and points child MoverBack tweens at the same spot. For the tile's family, it lays
 * out a left tile, a plus sign and a right tile for each configured pair. It then records the
 * family as seen and re-enables tile launcher input.
 */
using System;
using UnityEngine;


public class MatchHelpGUI : MonoBehaviour 
{
	
	/// <summary>
	/// One left/right special-tile pairing shown for a tile family; the constructor defaults all
	/// three fields to None.
	/// </summary>
	[System.Serializable]
	public class SpecialPair
	{
		public SpecialTileEnum left;
		public SpecialTileEnum right;
		public SpecialTileDeckManager.TileFamilyEnum family;
		
		SpecialPair()
		{
			left = SpecialTileEnum.None;
			right = SpecialTileEnum.None;
			family = SpecialTileDeckManager.TileFamilyEnum.None;
		}
	}
	
	/// <summary>
	/// How many matches a family has; more than 2 switches the layout to two pairs per line.
	/// </summary>
	[System.Serializable]
	public class NumsPerPair
	{
		public SpecialTileDeckManager.TileFamilyEnum family;
		public int matchesInFamily;
	}

	public SpecialPair[] pairs;
	public NumsPerPair[] tilesPerFamily;
	public float leftLocX;
	public float rightLocX;
	public float matchIconsStartY;
	public float offsetXForMultipleStickersPerLine;
	public Vector3 scale;
	public float carriageReturnSize;
	
	public static GameTileSpecial showThisTile = null;
	private Vector3 location = Vector3.zero;
	
	void Start () 
	{
		SetupMatchHelp();
	}
	
	public void SetupMatchHelp()
	{
		SpecialTileDeckManager.TileFamilyEnum tileFamily = showThisTile.Family;
		// ctr counts placed pairs from 1 and decides, in the two-per-line layout, when a line
		// ends.
		int ctr = 1;
		
		//reset this for new sticker display
		bool offsetMatches = true;
		
		GameObject prefab = Resources.Load("Match and Score Multiplier Prefabs/PlusSignPrefab") as GameObject;
		Vector3 posLeft = Vector3.zero;
		Vector3 posRight = Vector3.zero;
		Vector3 posMid = Vector3.zero;

		location = showThisTile.TileObject.transform.position;
		Vector3 offsetSpecialMatchDisplay = Vector3.zero;
		// Only z is replaced, so the popup keeps the tile's x and y but sits at the overlay
		// parent's depth.
		location.z = GameManager.GetGameStageParentObject(
			GameStageParentObjectEnum.GuiOverlayParentObject)
			.transform.position.z;
		ITweenBuddy[] tweens = GetComponents<ITweenBuddy>();
		gameObject.transform.position = location;
		foreach(ITweenBuddy iTweenObject in tweens)
		{
			iTweenObject.CallITweenFunction();
		}
		SetupChildObjectITweenBuddy();
			
		if (prefab == null)
			Debug.Log("No plusprefab!");
		
		name = "MatchHelpGUI";
		posLeft.x = leftLocX;
		posRight.x = rightLocX;

		posMid.y = posLeft.y = posRight.y = matchIconsStartY;
		posMid.z = posLeft.z = posRight.z = -5;
		
		if (GameManager.CurPuzzle != null)
		{
			// adjust right tiles offset if it had something like two symmetrical pairs
			for (int i = 0; i < tilesPerFamily.Length; i++)
			{
				// With two pairs per line, offsetSpecialMatchDisplay.x starts at minus
				// offsetXForMultipleStickersPerLine; otherwise it stays zero, and flipping its
				// sign has no effect.
				if (tilesPerFamily[i].family == tileFamily && tilesPerFamily[i].matchesInFamily > 2)
				{
					offsetMatches = false;
					offsetSpecialMatchDisplay.x -= offsetXForMultipleStickersPerLine;
					break;
				}
			}
			
			foreach(SpecialPair pair in pairs)
			{
				if (pair.family == tileFamily)
				{
					GameObject singleTileLeft = GameTileFactory.CreateSpecialTileSpriteHandler(pair.left);
					GameObject singleTileRight = GameTileFactory.CreateSpecialTileSpriteHandler(pair.right);
					GameObject plusPrefabInstance = Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
				
					singleTileLeft.transform.parent = gameObject.transform;
					singleTileLeft.transform.localPosition = posLeft + offsetSpecialMatchDisplay;
					singleTileLeft.transform.localScale = scale;
				
					singleTileRight.transform.parent = gameObject.transform;
					singleTileRight.transform.localPosition = posRight + offsetSpecialMatchDisplay;
					singleTileRight.transform.localScale = scale;
					
					plusPrefabInstance.transform.parent = gameObject.transform;
					plusPrefabInstance.transform.localPosition = posMid + offsetSpecialMatchDisplay;
					plusPrefabInstance.transform.localScale = scale/2;
					
					// For example, in the two-per-line layout the first pair sits at -offset with
					// ctr 1 and no line break. The second sits at +offset with ctr 2, and the rows
					// then move down one carriageReturnSize.
					if (offsetMatches || ctr % 2 == 0)
					{
						posLeft.y -= carriageReturnSize;
						posRight.y -= carriageReturnSize;
						posMid.y -= carriageReturnSize;
						
					}
					ctr++;
					offsetSpecialMatchDisplay *= -1;
				}
			}
		}
		
		GameSaveManager.MatchSeen(tileFamily);
		Puzzle.TileLauncher.InputEnabled(true);
	}
	
	//Any children objects that have an iTween buddy with a unique name of "MoverBack" will take this screen's location
	void SetupChildObjectITweenBuddy()
	{
		ITweenBuddy[] childTweens = GetComponentsInChildren<ITweenBuddy>();
		foreach (ITweenBuddy tween in childTweens)
		{
			if (tween.uniqueName == "MoverBack")
			{
				tween.ChangeITweenParameter("position", location);
			}
		}
	}
}
