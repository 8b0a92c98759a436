/*
 * Builds the game's tiles: picture tiles sharing one level material, made fresh for each free grid
 * cell or rebuilt from save data, and special tiles chosen by type and level. Each tile object is
 * parented under the scene's PuzzleParent, which is found once in the constructor, so that object
 * must exist before the factory is built. Special tiles get partner rules, a sprite child, an
 * entry sound and, for hazards, timer settings. After that, the special deck is notified and a
 * level sticker may be added.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameTileFactory
{
	/// <summary>
	/// Row width used to turn a running cell count into a grid x and y in CreatePictureTiles.
	/// </summary>
	private int gridSize;
	private GameObject puzzleParent;
	private Material levelImgMat;

	public GameTileFactory(int _gridSize)
	{
		gridSize = _gridSize;
		puzzleParent = GameObject.Find("PuzzleParent");
	}

	/// <summary>
	/// In Story mode the new picture tiles go to the launcher's holding pen, in any other mode
	/// they are placed straight onto the playfield. _lvlString is not read here.
	/// </summary>
	public void CreateInitialTiles(string _lvlString, Material _levelImg, List<Vector2> _tilesOnBoard)
	{
		// The whole list is built before any routing, so both branches below see the tiles in the
		// loop's row-by-row order.
		List<GameTileBase> tempList = CreatePictureTiles(Puzzle.PlayField, _levelImg, _tilesOnBoard);

		if (Puzzle.PuzzleMode == GamePuzzleModeEnum.Story)
		{
			// In Story mode with no launcher, this method places the built tiles nowhere.
			if (Puzzle.TileLauncher != null)
			{
				for (int count = 0; count < tempList.Count; count++)
				{
					Puzzle.TileLauncher.AddTileToHoldingPen(tempList[count]);
				}
			}
		}
		else
		{
			foreach (GameTileBase tile in tempList)
			{
				// The cast relies on every entry being a GameTileStandard, and CreatePictureTiles
				// only builds that type.
				Puzzle.PlayField.SetupClasicModeTiles((GameTileStandard)tile);
			}
		}
	}

	public List<GameTileBase> CreatePictureTiles(Playfield _properPlayfield, Material _levelImg, List<Vector2> _tilesOnBoard)
	{
		// The cell count is grid x squared: 16 for a 4-wide grid, or 15 in Classic after the
		// decrement below.
		int numTiles = ((int)Puzzle.PlayField.GridSize.x * (int)Puzzle.PlayField.GridSize.x);
		//In classic mode, we need one spot for the special tile
		if (Puzzle.PuzzleMode == GamePuzzleModeEnum.Classic)
		{
			--numTiles;
		}

		List<GameTileBase> tilesToEnqueue = new List<GameTileBase>(numTiles);

		GameTileStandard tile;
		Vector2 tileLocation;
		// Each count maps to a cell with x = count % gridSize and y = count / gridSize; with
		// gridSize 4, count 6 gives (2, 1).
		for (int count = 0; count < numTiles; ++count)
		{
			tileLocation.x = (count % gridSize);
			tileLocation.y = (count / gridSize);

			// Cells already in _tilesOnBoard are skipped, so the result can hold fewer than
			// numTiles tiles, or none.
			if (_tilesOnBoard.Contains(tileLocation))
			{
				continue;
			}

			tile = new GameTileStandard(tileLocation, _properPlayfield);
			// Parenting before zeroing localPosition puts the tile at PuzzleParent's origin; no
			// board position is set here.
			tile.TileObject.transform.parent = puzzleParent.transform;
			tile.TileObject.transform.localPosition = Vector3.zero;
			tile.TileObject.renderer.material = _levelImg;
			// Inserting at Count appends, which keeps the loop's row-by-row order.
			tilesToEnqueue.Insert(tilesToEnqueue.Count, tile);
		}

		return tilesToEnqueue;
	}

	public GameTileBase CreateSinglePictureTileFromSavedData(GamePuzzleModeEnum _mode, GameTileBase.GameTileSaveData _tileData, Playfield _properPlayfield, Material _levelImg)
	{
		GameTileBase tile;
		// Story's playfield already counts its launch row in its grid y, so the grid y is the offset
		// in either mode, as CreateSpecialTile reads it; e.g. 4 in Classic and 5 in Story.
		float tileOffset = _properPlayfield.GridSize.y;
		tile = new GameTileStandard(_tileData, _properPlayfield);
		tile.TileObject.transform.parent = puzzleParent.transform;
		tile.TileObject.transform.localPosition = Vector3.zero;
		tile.TileObject.renderer.material = _levelImg;
		// This replaces the zero position set above with the physical spot for the saved index.
		tile.TileObject.transform.localPosition = Playfield.GetPhysicalLocationFromIndex(tile.CurrentIndex, tileOffset);
		return tile;
	}

	public GameTileBase CreateSpecialTile(GameTileBase.GameTileSaveData _tileData)
	{
		int tileLevel;
		SpecialTileEnum tileType;
		GameTileBase tile = null;
		// A name that yields no type or a level of 0 gives back null, which the caller skips.
		GameTileSpecial.GetLevelAndTypeFromNameString(_tileData.Name, out tileType, out tileLevel); 

		// A real type and a positive level are both required; otherwise nothing is built and null
		// is returned.
		if (tileType != SpecialTileEnum.None && tileLevel > 0)
		{
			// The type-and-level overload parents the tile, adds its sprite and sets hazard data;
			// the saved index and the matching position are applied afterwards.
			tile = CreateSpecialTile(tileType, tileLevel);
			tile.CurrentIndex = new Vector2(_tileData.XIndex, _tileData.YIndex);
			tile.TileObject.transform.localPosition = Playfield.GetPhysicalLocationFromIndex(tile.CurrentIndex, Puzzle.PlayField.GridSize.y);
			// For a hazard this starts its execution timer, because
			// GameTileHazard.OnEnterPlayfield calls ActivateHazardTimer.
			tile.OnEnterPlayfield();
		}
		return tile;
	}

	public GameTileBase CreateSpecialTile(SpecialTileEnum _desiredSpTileType, int _desiredLevel)
	{
		GameTileSpecial special = null;
		int numHazardFX = 1;//by default, means infinite looping hazard affect....
		string configValueString;
		// This stays 0 unless a hazard case below reads a per-level time from the config values.
		float configHazardDuration = 0;

		//These are the special tiles (the switch)
		switch (_desiredSpTileType)
		{
			case SpecialTileEnum.BlueHeart:
				{
					// The key is the effect name followed by the current level's string, so each
					// level needs its own entry.
					configValueString = "TimeTillBlueHeartDeath" + Puzzle.CurrentLevelAsString;
					configHazardDuration = (float)DesignConfigValues.levelConfigValuesDictionary[configValueString];
					special = new GameTileHazard(
						_desiredSpTileType,
					new GameTileSpecial.TileEffect(SpecialTileFuncs.BlueHeartEffect),
					new GameTileSpecial.SpecialEffectVisual(SpecialTileVisualFuncs.BlueHeartVisual),
					SpecialTileDeckManager.TileFamilyEnum.Hearts,
					AudioClipEnum.SFX_warning_blue_heart);
					special.AddTileEnumToPartnerTypes(SpecialTileEnum.RedHeart, SpecialTileEnum.None, true, 1500);
				}
				break;
			case SpecialTileEnum.KindTeddy:
				special = new GameTileSpecial(
					_desiredSpTileType,
					null,
					null,
					TileTypeEnum.Special,
					SpecialTileDeckManager.TileFamilyEnum.TeddyBears);
				special.AddTileEnumToPartnerTypes(SpecialTileEnum.ThiefTeddy, SpecialTileEnum.None, true, 1000);
				special.AddTileEnumToPartnerTypes(SpecialTileEnum.KindTeddy, SpecialTileEnum.KindTeddy, true, 0);
				special.TileLevel = _desiredLevel;
				break;
			case SpecialTileEnum.RedHeart:
				special = new GameTileSpecial(
					_desiredSpTileType,
					null,
					null,
					TileTypeEnum.Special,
					SpecialTileDeckManager.TileFamilyEnum.Hearts);
				special.AddTileEnumToPartnerTypes(SpecialTileEnum.BlueHeart, SpecialTileEnum.None, true, 1500);
				special.AddTileEnumToPartnerTypes(SpecialTileEnum.RedHeart, SpecialTileEnum.RedHeart, true, 0);
				special.TileLevel = _desiredLevel;
				break;
			case SpecialTileEnum.Raspberry:
				special = new GameTileSpecial(
					_desiredSpTileType,
					null,
					null,
					TileTypeEnum.Special,
					SpecialTileDeckManager.TileFamilyEnum.CupcakeBerry);
				special.AddTileEnumToPartnerTypes(SpecialTileEnum.Raspberry, SpecialTileEnum.Raspberry, true, 0);
				special.AddTileEnumToPartnerTypes(SpecialTileEnum.CuppyCake, SpecialTileEnum.None, true, 500);
				special.TileLevel = _desiredLevel;
				break;

			case SpecialTileEnum.CuppyCake:
				special = new GameTileSpecial(
					_desiredSpTileType,
					null,
					null,
					TileTypeEnum.Special,
					SpecialTileDeckManager.TileFamilyEnum.CupcakeBerry);
				special.AddTileEnumToPartnerTypes(SpecialTileEnum.Raspberry, SpecialTileEnum.None, true, 500);
				break;

			case SpecialTileEnum.Tree:
				special = new GameTileSpecial(
					_desiredSpTileType,
					null,
					null,
					TileTypeEnum.Special,
					SpecialTileDeckManager.TileFamilyEnum.CandyCane);
				special.AddTileEnumToPartnerTypes(SpecialTileEnum.CandyCane, SpecialTileEnum.None, true, 500);
				break;

			case SpecialTileEnum.CandyCane:
				special = new GameTileSpecial(
					_desiredSpTileType,
					null,
					null,
					TileTypeEnum.Special,
					SpecialTileDeckManager.TileFamilyEnum.CandyCane);
				special.AddTileEnumToPartnerTypes(SpecialTileEnum.CandyCane, SpecialTileEnum.CandyCane, true, 0);
				special.AddTileEnumToPartnerTypes(SpecialTileEnum.Tree, SpecialTileEnum.None, true, 500);
				special.TileLevel = _desiredLevel;
				break;

			case SpecialTileEnum.Ginger:
				special = new GameTileSpecial(
					_desiredSpTileType,
				null,
				null,
				TileTypeEnum.Special,
				SpecialTileDeckManager.TileFamilyEnum.ShamrockGold);
				special.AddTileEnumToPartnerTypes(SpecialTileEnum.Ginger, SpecialTileEnum.Ginger, true, 0);
				special.AddTileEnumToPartnerTypes(SpecialTileEnum.Milk, SpecialTileEnum.None, true, 500);
				special.TileLevel = _desiredLevel;
				break;

			case SpecialTileEnum.Milk:
				special = new GameTileSpecial(
					_desiredSpTileType,
				null,
				null,
				TileTypeEnum.Special,
				SpecialTileDeckManager.TileFamilyEnum.ShamrockGold);
				special.AddTileEnumToPartnerTypes(SpecialTileEnum.Milk, SpecialTileEnum.Milk, true, 0);
				special.AddTileEnumToPartnerTypes(SpecialTileEnum.Ginger, SpecialTileEnum.None, true, 500);
				special.TileLevel = _desiredLevel;
				break;

			case SpecialTileEnum.ThiefTeddy:
				{
					configValueString =  "TimeTillThiefTeddySteals" + Puzzle.CurrentLevelAsString;
					configHazardDuration = (float)DesignConfigValues.levelConfigValuesDictionary[configValueString];
					special = new GameTileHazard(
						_desiredSpTileType,
						new GameTileSpecial.TileEffect(SpecialTileFuncs.ThiefTeddyEffect),
						new GameTileSpecial.SpecialEffectVisual(SpecialTileVisualFuncs.ThiefTeddyVisual),
						SpecialTileDeckManager.TileFamilyEnum.TeddyBears,
						AudioClipEnum.SFX_warning_thief_teddy
						);
					special.AddTileEnumToPartnerTypes(SpecialTileEnum.KindTeddy, SpecialTileEnum.None, true, 1000);
				}
				break;

			// Any type with no case here, None included, leaves special null and ends up in the
			// branch after the if below.
			default:
				break;
		}


		if (special != null)
		{
			int[] warningSoundDelays = null;

			special.TileObject.transform.parent = puzzleParent.transform;
			// The sprite child must exist before SetHazardData runs. The timer's
			// SetFactorySettings logs an error when TileSprite is null, and ActivateHazardTimer
			// reads its warning animation.
			CreateSpriteHandler(_desiredSpTileType, special);
			CreateOnEnterAudioFX(special);

			// The GameTileHazard constructor sets this type, and the cast to GameTileHazard below
			// depends on it.
			if (special.Type == TileTypeEnum.Hazard)
			{
				bool warningLoops = false;
				switch (_desiredSpTileType)
				{
					case SpecialTileEnum.BlueHeart:
					{
						warningLoops = true;
						// There is one delay per activation type, matching numHazardFX of 1.
						// SetFactorySettings copies that many entries, so the array must be at
						// least that long.
						warningSoundDelays = new int[1]; 
						warningSoundDelays[0] = 0;
					}
					break;
					case SpecialTileEnum.ThiefTeddy:
					{
						warningLoops = false;
						warningSoundDelays = new int[1];
						warningSoundDelays[0] = 0;
					}
					break;
					case SpecialTileEnum.StormCloud:
					{
						warningLoops = false;
						warningSoundDelays = new int[2];
						warningSoundDelays[0] = 25000;
						warningSoundDelays[1] = 42000;
					}
					break;
				}
				((GameTileHazard)special).SetHazardData(
					configHazardDuration,
					numHazardFX,
					warningLoops,
					warningSoundDelays
					);
			}
			special.TileObject.transform.localPosition = Vector3.zero;

			
			// The deck hears about a type only when a tile was actually built.
			Puzzle.SpecialDeck.OnSpecialTileAddedToGame(_desiredSpTileType);
			AffixLevelUpSticker(special);
		}
		else if (_desiredSpTileType != SpecialTileEnum.None)
		{
			// This is reached only for a real type that had no case; None returns null without
			// logging.
			Debug.LogError("GameTileFactory::CreateSpecialTile:  An invalid special tile of type " 
				+ _desiredSpTileType +" failed to be created by the tile factory.");
		}

		return special;
	}

	private void AffixLevelUpSticker(GameTileSpecial _tileToBeStickered)
	{
		// Level 1 gets no sticker. Any other level of a levelling tile gets the score-multiplier
		// prefab for that level, so level 3 loads the prefab for 3.
		if (_tileToBeStickered.DoesLevelUp)
		{
			if (_tileToBeStickered.TileLevel != 1)
			{
				GameObject prefab = PrefabLibrary.GetScoreMultiplierPrefab((ushort)_tileToBeStickered.TileLevel);
				GameObject instancedObj = (GameObject)GameObject.Instantiate(prefab, Vector3.zero, Quaternion.identity);
				if (instancedObj != null)
				{
		
					instancedObj.transform.parent = _tileToBeStickered.TileObject.transform;
					// The sticker sits a quarter unit above the tile's centre at half size, and as
					// a child it moves with the tile.
					instancedObj.transform.localPosition = Vector3.up * 0.25f;
					instancedObj.transform.localScale = Vector3.one * 0.5f;
				}
			}
		}
	}

	private void CreateSpriteHandler(SpecialTileEnum _desiredType, GameTileSpecial _parent)
	{
		GameObject instancedObj = null;
		GameObject prefab = PrefabLibrary.GetTileSpritePrefab(_desiredType);

		if (prefab != null)
		{
			instancedObj = (GameObject)GameObject.Instantiate(prefab, Vector3.zero, Quaternion.identity);

			if (instancedObj == null)
			{
				Debug.LogError("Creation of instancedObj sprite handler for " + _parent.TileObject.name
					+ " of type " + _desiredType + " failed.");
			}
			else
			{
				// The name matters because GameTileHazard.OnReset destroys every child of the tile
				// object except those named TileSprite.
				instancedObj.name = "TileSprite";
				instancedObj.transform.parent = _parent.TileObject.transform;
                instancedObj.transform.localScale = Vector3.one;
				// The tile keeps the PackedSprite component, which the hazard timer uses to play
				// warning animations.
				_parent.TileSprite = instancedObj.GetComponent<PackedSprite>();
			}
		}
	}

	/// <summary>
	/// Builds the same sprite prefab with no parent tile. The caller owns the returned object,
	/// which is null when the type has no prefab.
	/// </summary>
	public static GameObject CreateSpecialTileSpriteHandler(SpecialTileEnum _desiredType)
	{
		GameObject instancedObj = null;
		GameObject prefab = PrefabLibrary.GetTileSpritePrefab(_desiredType);

		if (prefab != null)
		{
			instancedObj = (GameObject)GameObject.Instantiate(prefab, Vector3.zero, Quaternion.identity);

			if (instancedObj == null)
			{
				Debug.LogError("Creation of instancedObj sprite handler of type "
					+ _desiredType + " failed.");
			}
			else
			{
				// The type prefix tells these detached sprites apart, unlike the fixed name given
				// to tile children.
				instancedObj.name = _desiredType + "TileSprite";
                instancedObj.transform.localScale = Vector3.one;
			}
		}
		return instancedObj;
	}

	private void CreateOnEnterAudioFX(GameTileSpecial _inTile)
	{
		// Types without a case keep whatever OnEnterSFX they already had.
		switch (_inTile.SpecialTileType)
		{
			case SpecialTileEnum.ThiefTeddy:
			{
				_inTile.OnEnterSFX = AudioClipEnum.SFX_warning_thief_teddy;
				break;
			}
			case SpecialTileEnum.BlueHeart:
			case SpecialTileEnum.StormCloud:
			{
				_inTile.OnEnterSFX = AudioClipEnum.SFX_warning_blue_heart;
				break;
			}
		}
	}
}
