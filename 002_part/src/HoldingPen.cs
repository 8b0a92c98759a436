using UnityEngine;
using System.Collections;

// Holds tiles that have been flagged to be launched at the top of hte playfield grid
public class HoldingPen
{
	/// <summary>
	/// Only picture tiles are stored; specials are created from the special deck on demand.
	/// </summary>
	private ArrayList pictureTiles;

	float chancePicTile;
	public bool drawRandom;
	public bool drawSpecials;

	private int numDraws;

	#region Accessors
	public int TileCount { get { return pictureTiles.Count; } }


	#endregion Accessors

	public void SetProbabilities()
	{
		// Level keys are the base name with the current level string appended.
		int pictureProb = (int)(DesignConfigValues.levelConfigValuesDictionary["chanceToDrawPictureTile" + Puzzle.CurrentLevelAsString]);
		int specialProb = (int)(DesignConfigValues.levelConfigValuesDictionary["chanceToDrawSpecialTile" + Puzzle.CurrentLevelAsString]);
		int hazardProb = (int)(DesignConfigValues.levelConfigValuesDictionary["chanceToDrawHazardTile" + Puzzle.CurrentLevelAsString]);
		SanitizeProbabilities(pictureProb, hazardProb, specialProb);

		numDraws = 0;
	}
	public HoldingPen()
	{
		pictureTiles = new ArrayList();
		SetProbabilities();
	}

	public void PlaceTileInPen(GameTileBase _addedTile)
	{
		if (_addedTile == null)
			return;
		
		PrepareTileForPen(_addedTile);

		switch (_addedTile.Type)
		{
		case TileTypeEnum.Picture:
			pictureTiles.Add(_addedTile);
			break;

		default:
			Debug.Log("Tile added to pen has an invalid type.");
			break;
		}
	}

	public void ReturnTileToHeadOfPen(GameTileBase _returnedTile)
	{
		if (_returnedTile == null)
			return;

		PrepareTileForPen(_returnedTile);

		switch (_returnedTile.Type)
		{
		case TileTypeEnum.Picture:
			pictureTiles.Insert(0, _returnedTile);
			break;

		default:
			_returnedTile.RemoveTileFromPlay();
			break;
		}
	}

	public GameTileBase RequestTileFromPen()
	{
		GameTileBase tempTile = null;

		// Randomly choose Picture or Special tiles
		float chance = Random.value;
		// Zero is below any positive picture chance, so special tiles are never drawn unless a
		// deck-empty fallback applies.
		if (!drawSpecials)
			chance = 0;

		// Specials are drawn when the roll misses or the pen holds no picture tiles; an empty
		// special deck forces a picture draw.
		if ((chance < chancePicTile || !Puzzle.SpecialDeck.AnySpecialTilesRemaining()) && pictureTiles.Count > 0)
			tempTile = DrawAPictureTile();
		else
			tempTile = Puzzle.TileFactory.CreateSpecialTile(Puzzle.SpecialDeck.DrawTileFromDeck(), 1);

		// Fill in the gaps in case the TileDecks are devoid of members
		if (tempTile == null && pictureTiles.Count > 0)
			tempTile = DrawAPictureTile();

		// Setup new tile for playfield
		if (tempTile != null)
			PrepareTileForPen(tempTile);

		return tempTile;
	}
	
	// Depending on the value of "drawRandom," draw a random picture tile or one from the current group of four.
	private GameTileBase DrawAPictureTile()
	{
		GameTileBase tempTile = null;
		// Without random draws, tiles come from indices 3, 2, 1, 0 of each group of four, so a pen
		// filled in order deals each group in reverse.
		int temp = 3 - (numDraws % 4);
		if (drawRandom)
		{
			temp = Random.Range(0, pictureTiles.Count);
		}
		// Falls back to the head when fewer tiles remain than the chosen index.
		if (temp >= pictureTiles.Count)
			temp = 0;
		tempTile = (GameTileBase)pictureTiles[temp];
		pictureTiles.RemoveAt(temp);

		numDraws++;
		return tempTile;
	}

	// Fix probabilities if they don't add up to 100
	private void SanitizeProbabilities(float _inPic, float _inHaz, float _inSpc)
	{
		// Warn us if this isn't the case
		float totalPercent = 100.0f;
		// The sum is compared as text, so only a total that prints exactly "100" skips the
		// rescale.
		if (string.Compare((_inPic + _inSpc + _inHaz).ToString(), "100") != 0)
		{
			Debug.LogError("Tile proababilities do add up to 100.  Reworking...");

			// Normalizes against the real total: 60 picture, 20 special, 10 hazard gives 60 / 90 =
			// 0.667.
			totalPercent = _inHaz + _inSpc + _inPic;
		}

		// Safely set the probability as a float
		chancePicTile = _inPic / totalPercent;
	}

	void PrepareTileForPen(GameTileBase _inTile)
	{
		// Place off-stage
		Vector3 spawnPos = GameObject.Find("LauncherLocation").transform.localPosition;
		_inTile.TileObject.transform.localPosition = spawnPos;

		// Set grid index
		_inTile.CurrentIndex = new Vector2(-1, Puzzle.PlayField.GridSize.y - 1);

		_inTile.OnEnterHoldingPen();
	}
}
