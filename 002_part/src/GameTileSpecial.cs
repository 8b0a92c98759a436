using UnityEngine;
using System.Collections.Generic;

public class GameTileSpecial : GameTileBase
{
	//the delegate for the tile effect, returns the bool if the tile needs to enter the 'life' state of its behaviour
	public delegate bool TileEffect( GameTileSpecial _instigatingTile, List<GameTileBase> _affectedTiles);

	//the delegate for the visual effect, returns the time the effect should last
	public delegate float SpecialEffectVisual( GameTileSpecial _visualOwner);


	//the specific type of special tile
	protected SpecialTileEnum 	specialTileType;
	
	//which tiles collide meaningfully with this one and what happens when they do
	protected class CollisionResult
	{
		private bool isGoodEffect;
		
		private SpecialTileEnum createdTileType;

		private int scoreModifier;

		public CollisionResult(bool _isGood, SpecialTileEnum _created, int _scoreMod)
		{
			isGoodEffect = _isGood;
			createdTileType = _created;
			scoreModifier = _scoreMod;
		}
		
		
		public bool IsGoodEffect {get {return isGoodEffect;}}
		
		public SpecialTileEnum CreatedTileType {get {return createdTileType;}}

		public int ScoreModifier {get {return scoreModifier;}}
	}
	
	protected Dictionary<SpecialTileEnum, CollisionResult> 		partnerSpecialsDictionary;

	protected TileEffect 				tileEffectFunc;
	protected SpecialEffectVisual		tileVisEffectFunc;

	protected DirectionEnum 	lastDirection;
	
	protected bool	doesLevelUp;	

	protected bool 	hasBeenProperlyPaired;	//is this tile positioned adjacent to a potential friend.
	
	private int 	tileLevel;
	
	
	protected SpecialTileDeckManager.TileFamilyEnum 	family;
	
	//any tiles this tile type should affect, set at creation
	protected AffectedTilesEnum 	tilesToAffect;
	
	private PackedSprite					tileSprite;
	public GameTileSpecial(SpecialTileEnum _specialType, 
						   TileEffect _effectFunc, 
						   SpecialEffectVisual _visEffectFunc, 
						   TileTypeEnum _tileType,
						   SpecialTileDeckManager.TileFamilyEnum _family) : base(_tileType)
	{
		type 				= TileTypeEnum.Special;
		family 				= _family;
		lastDirection 		= DirectionEnum.None;
		
		specialTileType 		= _specialType;

		tileLevel				= 1;

		// A null delegate is swapped for an empty one so AffectTiles can always call both without
		// a null check.
		tileEffectFunc			= (_effectFunc != null) ? _effectFunc : new TileEffect(EmptyTE);
		tileVisEffectFunc		= (_visEffectFunc != null) ? _visEffectFunc : new SpecialEffectVisual(EmptyVisual);

		partnerSpecialsDictionary = new Dictionary<SpecialTileEnum, CollisionResult>();


		// The name encodes type, special kind and level as "Type_Kind_Level"; the save-data
		// constructor and GetLevelAndTypeFromNameString split it back on underscores, so the
		// format must stay in step with them.
		tileObject.name 		= string.Format("{0}_{1}_{2}", type.ToString(), specialTileType.ToString(), tileLevel);
		doesLevelUp				= SetDoesLevelUp();
		hasBeenProperlyPaired	= false;
		tilesToAffect			= AffectedTilesEnum.None;

	}
	




	public GameTileSpecial(GameTileSaveData _tileData) : base(_tileData)
	{
		//extract the type and level from the name
		char[] delim = "_".ToCharArray();
		// Index 1 is read as the special kind and index 2 as the level, so a name with fewer than
		// three parts throws here or below.
		string[] splitString = _tileData.Name.Split(delim, System.StringSplitOptions.RemoveEmptyEntries);

		tileObject.name 				= _tileData.Name;
		
		partnerSpecialsDictionary = new Dictionary<SpecialTileEnum, CollisionResult>();
		hasBeenProperlyPaired	= false;
		tilesToAffect			= AffectedTilesEnum.None;
		
		foreach (string text in splitString)
		{
			Debug.Log(text);
		}

		int parsedLevel;

		if (type == TileTypeEnum.Special)
		{

			// The level is only restored for Special tiles; other types keep the default set by
			// the base, and an unparsable level is left untouched.
			if (int.TryParse(splitString[2], out parsedLevel))
			{
				tileLevel = parsedLevel;
			}
		}

		// An unknown kind leaves the type and level-up flag unset, and the tile then has the empty
		// effects.
		if (System.Enum.IsDefined(typeof(SpecialTileEnum), splitString[1]))
		{
			specialTileType = (SpecialTileEnum)System.Enum.Parse(typeof(SpecialTileEnum), splitString[1], false);


			doesLevelUp				= SetDoesLevelUp();
			tileEffectFunc			= SpecialTileFuncs.SetSpecialTileEffect(specialTileType);
			tileVisEffectFunc		= SpecialTileVisualFuncs.SetVisualFunction(specialTileType);
		}

		// The lookups can return null, so fall back to the empty effects as the other
		// constructor does.
		if (tileEffectFunc == null)
		{
			tileEffectFunc = new TileEffect(EmptyTE);
		}

		if (tileVisEffectFunc == null)
		{
			tileVisEffectFunc = new SpecialEffectVisual(EmptyVisual);
		}
	}

	
	//getters/setters
	public DirectionEnum LastDirection
	{
		get{return lastDirection;}
	}
	public SpecialTileEnum SpecialTileType
	{
		get{return specialTileType;}
		set
		{
			specialTileType = value;
			
			if (tileObject != null)
			{
				tileObject.name = string.Format("{0}_{1}_{2}", type.ToString(), specialTileType.ToString(), tileLevel);
			}
		}
	}
	
	public bool HasBeenProperlyPaired
	{
		get{return hasBeenProperlyPaired;}
		set{hasBeenProperlyPaired = value;}
	}
	
	public bool DoesLevelUp
	{
		get{return doesLevelUp;}
	}
	public int TileLevel
	{
		get{return tileLevel;}
		set
		{
			if (doesLevelUp && value > 0)
			{
				// Levels are capped at 3; zero or negative values and tiles that do not level up
				// are ignored, and the name is rebuilt so a save keeps the new level.
				tileLevel = Mathf.Min(value, DesignConfigValues.tileMaxLevel);
				tileObject.name = string.Format("{0}_{1}_{2}", type.ToString(), specialTileType.ToString(), tileLevel);
			}
		}
	}
	
	protected AudioClipEnum onEnterSFX = AudioClipEnum.None;
	public AudioClipEnum OnEnterSFX{get{return onEnterSFX;} set{onEnterSFX = value;}}
	
	public SpecialTileDeckManager.TileFamilyEnum Family{get{return family;}}
	
	public AffectedTilesEnum TilesToAffect{set{tilesToAffect = value;}}
	
	public PackedSprite TileSprite{get{return tileSprite;} set{tileSprite = value;}}
	
	public override bool ReceiveMoveInput(DirectionEnum _inDirection)
	{
		lastDirection = _inDirection;
		
		return base.ReceiveMoveInput (_inDirection);
	}
	
	
	
	public override void Prelaunch()
	{	
		//tell the game manager that help is being offered if this match has not been offered before
		if (!GameSaveManager.HasMatchBeenSeen(family))
		{
			Puzzle.TileLauncher.InputEnabled(false);
		}
	}
	
	public override void OnRefusedMove(DirectionEnum _refusedDirection)
	{
		base.OnRefusedMove(_refusedDirection);
		lastDirection = _refusedDirection;

		// A refused move still counts as bumping the neighbour in that direction, so collisions
		// are checked with the refused direction as the last one.
		CheckForTileCollision();
	}
	
	public override void OnMoveComplete( bool _bShrink)
	{
		//if tile is in playfield and not seen family play help advice
		if (currentManipulator == TileManipulatorEnum.Launcher && !GameSaveManager.HasMatchBeenSeen(family))
		{
			GameManager.GetGameStageParentObject(GameStageParentObjectEnum.GuiParentObject).
				BroadcastMessage("OnMatchHelpRequested", this, SendMessageOptions.DontRequireReceiver); 
		}	
		
		//check the tiles at the new index to see if it has collided
		//with any tiles
		CheckForTileCollision();
		

		
		base.OnMoveComplete(_bShrink);		//will need to base if tile inherits from Base
	}
	
	
	public override void RemoveTileFromPlay()
	{
		Puzzle.SpecialDeck.OnSpecialTileRemovedFromGame(this);
		base.RemoveTileFromPlay();
	}
	
	public void CheckForTileCollision()
	{
		
		if (CurrentRegion == PuzzleRegionEnum.Playfield)
		{
			// The collided tile is looked up from the current index in the last direction moved,
			// so lastDirection must be set before this is called.
			GameTileBase collidedTile = myPlayfield.GetCollidedTile(currentIndex, lastDirection);
			//if yes to the above, what is the collided tile
			if (collidedTile != null)
			{
				switch (collidedTile.Type)
				{
					case TileTypeEnum.Picture:
						break;
					case TileTypeEnum.Hazard:
					// Hazard tiles are cast to GameTileSpecial too, so any hazard tile must derive
					// from it or this cast throws.
					case TileTypeEnum.Special:
						GameTileSpecial collidedSpecial = (GameTileSpecial)collidedTile;
						SpecialToSpecialCollision( collidedSpecial);
						break;
				}
			}
		}
		
	}	
	
	public void ActivateTileEffect()
	{
		AffectTiles();
	}
	
	public virtual void HandleTileLifeAfterEffect()
	{
		
	}
	
	/*****
	 * Define what should happen when the tile collides with another special.
	 * 
	 * Params:
	 * _addedPartnerType - The special tile that counts as a partner to this special..
	 * _createdType - The type that should be created when these 2 tiles collide.
	 */
	public void AddTileEnumToPartnerTypes(SpecialTileEnum _addedPartnerType, SpecialTileEnum _createdType, bool _isGoodInteraction, int _scoreModifier)
	{
		CollisionResult result = new CollisionResult(_isGoodInteraction, _createdType, _scoreModifier);
		// Dictionary.Add throws if the same partner type is registered twice for one tile.
		partnerSpecialsDictionary.Add(_addedPartnerType, result);	

	}

	
	public override void OnEnterHoldingPen()
	{
		base.OnEnterHoldingPen();
	}
	

	public override void OnEnterLaunchArea() 
	{
		base.OnEnterLaunchArea();
		BeginIdleAnimation();
	}
	
	public override void OnEnterPlayfield() 
	{
		base.OnEnterPlayfield();
		BeginIdleAnimation();
		
	}
	
	protected void BeginIdleAnimation()
	{
		tileSprite.PlayAnim("Idle");
	}
	
	//calls the tile's effect with the tiles it is set to effect
	protected void AffectTiles()
	{
		float effectDuration = 0f;
		
		List<GameTileBase> tilesToEffect = myPlayfield.GetAffectedTilesForHazard(CurrentIndex, tilesToAffect);

		//call effect func
		if (tilesToEffect != null && tileEffectFunc(this, tilesToEffect))
		{
			//play visual effect and get the duration
			effectDuration = tileVisEffectFunc(this);
		}
		tileObject.GetComponent<GameTileBaseITweenBehavior>().BeginEffectCompleteCoroutine(effectDuration);
	}
	
	private void SpecialToSpecialCollision(GameTileSpecial _collidedTile)
	{	
		CollisionResult result;
		
		if (partnerSpecialsDictionary.TryGetValue(_collidedTile.SpecialTileType, out result))
		{
			myPlayfield.HandleTileToTileCollision(this, _collidedTile, result.CreatedTileType, result.IsGoodEffect, result.ScoreModifier);
		}
	}
	
	
	/// <summary>
	/// Only the kinds listed here can take levels above 1 through TileLevel.
	/// </summary>
	private bool SetDoesLevelUp()
	{
		bool doesLevel = false;
		
		switch(specialTileType)
		{
		case SpecialTileEnum.KindTeddy:
		case SpecialTileEnum.RedHeart:
		case SpecialTileEnum.Raspberry:
		case SpecialTileEnum.Milk:
		case SpecialTileEnum.Ginger:
		case SpecialTileEnum.CandyCane:
			doesLevel = true;
			break;
		default:
			break;
		}
		
		return doesLevel;
	}
	
	
	
	private SpecialTileEnum SetSpecialTileType(string _specialName)
	{
		SpecialTileEnum foundType = SpecialTileEnum.None;

		
		
		return foundType;
		
	}
	
	
#region TileEffects
	//delegate to dictate the function called for the tile effect, for most special tiles this will be "empty"


	//delegate to dictate the function for the visual played, also commonly empty
	public bool EmptyTE(GameTileSpecial _instigatingTile, List<GameTileBase> _affectedTiles)
	{
		return false;
	}
	
	public float EmptyVisual(GameTileSpecial _visualOwner)
	{
		return 0f;
	}
#endregion
	
	public static void GetLevelAndTypeFromNameString(string _name, out SpecialTileEnum outType, out int outLvl)
	{
		
		char[] delim = "_".ToCharArray();
		string[] splitString 	= _name.Split(delim, System.StringSplitOptions.RemoveEmptyEntries);
		//work out if the tile can be recognised

		outLvl = -1;
		outType = SpecialTileEnum.None;
		
		int tempLvl;
		// Expects at least three underscore-separated parts; on a failed parse the outputs stay at
		// -1 and None.
		if (int.TryParse(splitString[2], out tempLvl))
		{
			outLvl = tempLvl;		
		}
		
		if (System.Enum.IsDefined(typeof(SpecialTileEnum), splitString[1]))
		{
			outType = (SpecialTileEnum)System.Enum.Parse(typeof(SpecialTileEnum), splitString[1], false);	
		}
		
	}
	
	
	/// <summary>
	/// Lists the kinds each special reacts with for match help; a kind missing here returns an
	/// empty list.
	/// </summary>
	public static List<SpecialTileEnum> GetMatches(SpecialTileEnum _tile)
	{
		List<SpecialTileEnum> returnList = new List<SpecialTileEnum>();
		
		switch(_tile)
		{
			case SpecialTileEnum.BlueHeart:
			
				returnList.Add(SpecialTileEnum.RedHeart);
				break;
				
			case SpecialTileEnum.KindTeddy:
				
				returnList.Add(SpecialTileEnum.ThiefTeddy);
				break;
				
				
			case SpecialTileEnum.CandyCane:
				returnList.Add(SpecialTileEnum.CandyCane);
				returnList.Add(SpecialTileEnum.Tree);
				break;
				
			case SpecialTileEnum.Ginger:	
				returnList.Add(SpecialTileEnum.Ginger);
				returnList.Add(SpecialTileEnum.Milk);
				break;
				
			case SpecialTileEnum.Raspberry:	
				returnList.Add(SpecialTileEnum.Raspberry);
				returnList.Add(SpecialTileEnum.CuppyCake);
				break;
				
			case SpecialTileEnum.Milk:
				returnList.Add(SpecialTileEnum.Milk);
				returnList.Add(SpecialTileEnum.Ginger);
				break;
			
			case SpecialTileEnum.SmileySun:
				returnList.Add(SpecialTileEnum.StormCloud);
				break;
						
			default:
				break;
		}
		
		return returnList;
	}
}
