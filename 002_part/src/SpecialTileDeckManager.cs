using UnityEngine;
using System.Collections.Generic;

public class SpecialTileDeckManager
{

	//describes the special tiles that are in use for this level
	public enum TileFamilyEnum
	{
		TeddyBears=0,
		Hearts,
		SunCloud,
		ShamrockGold,
		CupcakeBerry,
		CandyCane,
		Max,
		None
	}
	
	
	private class SpecialProbability
	{
		private SpecialTileEnum 	archetype;
		private float 				chanceToDraw;
		
		
		public SpecialProbability(SpecialTileEnum _archetype)
		{
			archetype		= _archetype;
			chanceToDraw	= 0f;
		}
		
		public SpecialProbability(SpecialTileEnum _archetype, float _chanceToDraw)
		{
			archetype		= _archetype;
			chanceToDraw	= _chanceToDraw;
		}
		
		
		//getters/setters
		public SpecialTileEnum Archetype{get{return archetype;}}
		public float ChanceToDraw{get{return chanceToDraw;} set{chanceToDraw = value;}}
		
		
	}
	
	
	
	//Dictionary storing the families to be used this level, and how many complete families needed to finish the level
	//Key is the family, value the amount of families needed
	private Dictionary<TileFamilyEnum, int> 	familiesAvailableForPlay;
	
	
	private List<SpecialTileEnum>		specialsDeck;
	
	//Actual probability for a tile to be picked given the contents of the deck
	private List<SpecialProbability> 	deckProbabilities;

	//Dictionary containing all of the special tiles used this level, and how many times they are currently in play.
	private Dictionary<SpecialTileEnum, int> 	specialsInPlay;
	
	//Chances to be increased and decreased by
	private float baseDrawChance;
	private float chanceIncrease;
	

	
	public SpecialTileDeckManager()
	{
		
		familiesAvailableForPlay 	= new Dictionary<TileFamilyEnum, int>();

		specialsDeck 				= new List<SpecialTileEnum>();
		deckProbabilities			= new List<SpecialProbability>();
		specialsInPlay				= new Dictionary<SpecialTileEnum, int>();

	}

	public void SeedFamiliesThisLevel()
	{
		
		//find the families this level has data for and create them
		for (int i = 0; i < (int)TileFamilyEnum.Max; ++i)
		{
			string valueName = string.Format("Family_{0}{1}", (TileFamilyEnum)i, Puzzle.CurrentLevelAsString);
			// Every family up to Max needs a config value named "Family_<family><level>", or the
			// dictionary lookup throws.
			int toAdd = (int)DesignConfigValues.levelConfigValuesDictionary[valueName];

			if (toAdd > 0)
			{
				familiesAvailableForPlay.Add((TileFamilyEnum)i, toAdd);
			}
		}

		// The deck must be filled from the families before the tile objects are precreated, and
		// both rely on familiesAvailableForPlay being seeded first.
		SetRequiredTilesForDeck();

		//handle potential special tile objects
		PrecreateSpecialTileObjects();
	}
	
	
	public SpecialTileEnum DrawTileFromDeck()
	{
		bool shouldContinue = AnySpecialTilesRemaining();
		SpecialTileEnum specialFound = SpecialTileEnum.None;
		
		int loops = 0;
		// Draws are retried until a tile is valid to play; after 21 tries None is returned so an
		// all-invalid deck cannot loop forever.
		while (shouldContinue)
		{
			specialFound = FindEnumFromDeckProbabilities();
			
			shouldContinue = IsTileInvalidToPlay(specialFound);
			
			loops++;
			
			if (loops > 20)
			{
				specialFound = SpecialTileEnum.None;
				break;
			}
		}

		return specialFound;
	}
	
	
	
	public Dictionary<SpecialTileEnum, List<SpecialTileEnum>> GetAvailableMatches()
	{
		Dictionary<SpecialTileEnum, List<SpecialTileEnum>> returnDictionary = new Dictionary<SpecialTileEnum, List<SpecialTileEnum>>();
		List<SpecialTileEnum> tempList = null;
		
		foreach(SpecialTileEnum spType in specialsDeck)
		{
			tempList = GameTileSpecial.GetMatches(spType);
			// Dictionary.Add throws if the deck holds the same kind twice.
			returnDictionary.Add(spType, tempList);
			
		}
		
		//return containing the possible match helpers this level

		
		return returnDictionary;
	}
	
	public void OnSpecialTileRemovedFromGame(GameTileSpecial _removedTile)
	{
		if (specialsInPlay.ContainsKey(_removedTile.SpecialTileType))
		{
			specialsInPlay[_removedTile.SpecialTileType]--;
			
		}
		
		//is tile a patriarch? then remove family
		if (_removedTile.HasBeenProperlyPaired)
		{

			SpecialTileEnum patriarch = GetFamilyPatriarch(_removedTile.Family);
			//only patriarchs or single types can trigger a completion
			if (_removedTile.SpecialTileType == patriarch || patriarch == SpecialTileEnum.None)
			{
				FamilySolved(_removedTile.Family);
			}
		}
		
		// Probabilities are shifted after the count change and after any family removal.
		AdjustProbabilities(_removedTile.SpecialTileType, false);

	}

	public void OnSpecialTileAddedToGame(SpecialTileEnum _addedEnum)
	{
		if (specialsInPlay.ContainsKey(_addedEnum))
		{
			specialsInPlay[_addedEnum]++;
		}

		AdjustProbabilities(_addedEnum, true);
	}



	
	#region Debug
	//For debugging during playtesting. Useful to check that the new tile probabilities will total 1.
	private void DebugProbabilities()
	{
		float totalOfProbabilities = 0f;
		Debug.Log("--------------------------------");
		Debug.Log("Base probability = " + baseDrawChance);
		foreach(SpecialProbability archeType in deckProbabilities)
		{
			Debug.Log(archeType.Archetype + " = " + archeType.ChanceToDraw);
			totalOfProbabilities += archeType.ChanceToDraw;
		}
		Debug.Log("Total of all probabilities = " + totalOfProbabilities);
		Debug.Log("--------------------------------");
	}
	
	//For debugging during playtesting. Useful to make sure the types in the dictionary correspond correctly to the ones on the tiles.
	private void DebugSpecialsInPlay()
	{
		Debug.Log("--------------------------------");
		foreach(KeyValuePair<SpecialTileEnum, int> pair in specialsInPlay)
		{
			Debug.Log(pair.Key + " = " + pair.Value);
		}
		Debug.Log("--------------------------------");
	}
	#endregion
	
	public bool AnySpecialTilesRemaining()
	{
		return specialsDeck.Count > 0;
	}
	
	#region Probability Modifation
	//Is responsible for re-adjusting the probabilities in the deck.
	// x is the distance the Archetype that was used. y will be retrieved from the total amount of tiles left to adjust the probabilities by.
	private void AdjustProbabilities(SpecialTileEnum _specialRequested, bool _wasTileAdded)
	{
		float modifierToChance = chanceIncrease;
		int requestedMatches = 0;
		float totalValuesModified = 0;
		
		//If tile has been drawn from deck, we want to lower its chance of being shown. 
		//If it has been added to games, we want to increase its chance of being drawn.
		modifierToChance *= _wasTileAdded ? 1f : -1f;
		
		//Retrieve the types that should be affected by this.
		List<SpecialTileEnum> matchedTiles = GetSpecialTileEnumsFromFamily(GetFamilyFromSpecialTileEnum(_specialRequested));
		
		//Remove the tile that has just been drawn so that we don't affect its value.
		matchedTiles.Remove(_specialRequested);
		
		//Adjust the probability by its chanceIncrease determined by the designer.
		//Clamp the value of probability to between 0 and 1.
		foreach(SpecialProbability specialTileArchetype in deckProbabilities)
		{
			if (matchedTiles.Contains(specialTileArchetype.Archetype))
			{
				float newValue = specialTileArchetype.ChanceToDraw + modifierToChance;
				
				specialTileArchetype.ChanceToDraw = Mathf.Max(newValue, 0);
				specialTileArchetype.ChanceToDraw = Mathf.Min(specialTileArchetype.ChanceToDraw, 1);
				totalValuesModified += modifierToChance;
				
				requestedMatches++;
			}
		}
		
		//Calculate the amount to reduce/increase the chance depending on how many tiles have been requested.
		int amountTilesToChange = deckProbabilities.Count - requestedMatches;
		// The total shift given to partners is spread evenly over the remaining entries and taken
		// from them, keeping the sum near 1 before clamping. With 4 entries, 1 partner and an
		// increase of 0.1, each of the other 3 drops by about 0.033. If every entry is a partner
		// this divides by zero.
		modifierToChance = totalValuesModified / amountTilesToChange;
		
		//Adjust the probability by its chanceIncrease determined by the designer but modified by how many tiles are left to be changed.
		//Clamp the value of probability to between 0 and 1.
		foreach(SpecialProbability specialTileArchetype in deckProbabilities)
		{
			if (!matchedTiles.Contains(specialTileArchetype.Archetype))
			{
				float newValue = specialTileArchetype.ChanceToDraw - modifierToChance;
				
				specialTileArchetype.ChanceToDraw = Mathf.Max(newValue, 0);
				specialTileArchetype.ChanceToDraw = Mathf.Min(specialTileArchetype.ChanceToDraw, 1);
			}
		}
	}
	#endregion
	
	private SpecialTileEnum FindEnumFromDeckProbabilities()
	{
		SpecialTileEnum foundEnum = SpecialTileEnum.None;
		
		float currentProbBoundary = 0f;		//index value, to 'count' through probabilities
		// Random.value lies in [0,1]; if the chances sum to less than the draw, no entry is
		// reached and None is returned.
		float willDraw = Random.value;
		

		foreach (SpecialProbability specialTileArchetype in deckProbabilities)
		{
			currentProbBoundary += specialTileArchetype.ChanceToDraw;
			
			if (willDraw <= currentProbBoundary)
			{
				foundEnum = specialTileArchetype.Archetype;
				break;
			}
		}
		
		return foundEnum;
	}
	
	//Prevents the deck from dealing with any types of tiles that are invalid to draw.
	//For instance: We cannot draw a non-patriarch unless the level has previously asked for 2 of the patriarch's family in play.
	//              We cannot draw a patriarch unless all of the other patriarch's special tiles are already in play.
	private bool IsTileInvalidToPlay(SpecialTileEnum _desiredSpecial)
	{
		bool isInvalid = true;
		
		int inPlay;
		
		// Kinds never registered in specialsInPlay, including None, are always invalid.
		if (specialsInPlay.TryGetValue(_desiredSpecial, out inPlay))
		{
			if (IsTileAPatriarch(_desiredSpecial))
			{
				int required;
				
				TileFamilyEnum fam = GetFamilyFromSpecialTileEnum(_desiredSpecial);
				
				if (familiesAvailableForPlay.TryGetValue(fam, out required))
				{
					// A patriarch may be dealt only while fewer are in play than the family count
					// still required.
					if (inPlay < required)
					{
						isInvalid = false;
					}
				}

			}
			else
			{

				// Non-patriarch kinds are capped at three in play at once.
				if (inPlay < 3)
				{
					isInvalid = false;
				}
			}
		}
		
		return isInvalid;
	}
	
	
	/*
	 * Seed all of the available families into the deck and add their special tiles to the probability deck
	 */
	private void SetRequiredTilesForDeck()
	{
		//Let the designers turn off the drawing of special tiles with a designValue
		if (DesignConfigValues.drawSpecialTiles)
		{
			//get a listing of all the probabilites contained within the families required for this level and add them to the deck
			foreach (KeyValuePair<TileFamilyEnum, int> familyPair in familiesAvailableForPlay) 
			{
				List<SpecialTileEnum> enums = GetSpecialTileEnumsFromFamily(familyPair.Key);
				
				foreach (SpecialTileEnum spEnum in enums)
				{
					specialsDeck.Add(spEnum);
				}
				
				enums.Clear();
			}
		}
		
		// Every deck entry starts at an equal share; with 3 entries each gets about 0.333. An
		// empty deck leaves baseDrawChance at its default.
		if (specialsDeck.Count > 0) baseDrawChance = 1f / specialsDeck.Count;
		
		//create SpecialProbabilities for each tile in the deck(they start at an equal probability)
		foreach (SpecialTileEnum spEnum in specialsDeck)
		{
			SpecialProbability specialProb = new SpecialProbability(spEnum, baseDrawChance);
			deckProbabilities.Add(specialProb);
		}

		
		// The design value is a percentage, so 10 becomes a shift of 0.1.
		chanceIncrease = DesignConfigValues.drawProbabilityIncrease / 100f;
	}
	
	/*	
	 * Create all the tileobjects that may be required for this level, registering each type in the 'specialsInPlay' dictionary with a count of zero
	 */ 
	private void PrecreateSpecialTileObjects()
	{
		//for each Family, create the special tiles within and decativate the prefabs
		foreach (KeyValuePair<TileFamilyEnum, int> familyPair in familiesAvailableForPlay)
		{
			List<SpecialTileEnum> enums = GetSpecialTileEnumsFromFamily(familyPair.Key);
			
			foreach (SpecialTileEnum spEnum in enums)
			{
				// Each kind is registered with a zero count so the in-play counts and validity
				// checks recognise it.
				specialsInPlay.Add(spEnum, 0);
				
				GameTileBase newSpecial = Puzzle.TileFactory.CreateSpecialTile(spEnum, 1);
				
				// The tile is created and then taken out of play at once, which also passes
				// through OnSpecialTileRemovedFromGame.
				newSpecial.RemoveTileFromPlay();
			}
			
			enums.Clear();
		}
	}

	
	//Called when a family is solved, and must be removed from the required families for this level
	private void FamilySolved(TileFamilyEnum _solvedTileFamily)
	{

		if (familiesAvailableForPlay.ContainsKey(_solvedTileFamily))
		{
			familiesAvailableForPlay[_solvedTileFamily]--;
			
			// The family's tiles leave the deck only once its required count reaches zero.
			if (familiesAvailableForPlay[_solvedTileFamily] == 0)
			{
				RemoveTilesFromSingleFamily(_solvedTileFamily);
				
				//Family complete! Remove all of its tiles from the deck and from the probability deck.
				familiesAvailableForPlay.Remove(_solvedTileFamily);
			}
		}
	}
	
	//Remove all of the tiles for a family after that family has been completed successfully.
	private void RemoveTilesFromSingleFamily(TileFamilyEnum _solvedTileFamily)
	{
		List<SpecialTileEnum> familyListToRemove = GetSpecialTileEnumsFromFamily(_solvedTileFamily);
		
		//Remove solved enums from the provided list
		foreach(SpecialTileEnum spRemove in familyListToRemove)
		{
			specialsDeck.Remove(spRemove);
		}
		
		RemoveFamilyFromProbabilityDeck(familyListToRemove);
	}
	
	private void RemoveFamilyFromProbabilityDeck(List<SpecialTileEnum> _tileList)
	{
		List<SpecialProbability> probabilitiesToRemove = new List<SpecialProbability>();
		float totalProbRemaining = 0f;
		
		//Gather all the enums to remove into a separate list and get the total probability.
		foreach(SpecialProbability specialTileArchetype in deckProbabilities)
		{
			if (_tileList.Contains(specialTileArchetype.Archetype))
			{
				probabilitiesToRemove.Add(specialTileArchetype);
			}
			else
			{
				totalProbRemaining += specialTileArchetype.ChanceToDraw;
			}
		}
		
		//Remove all the specified values.
		foreach(SpecialProbability specialTileArchetype in probabilitiesToRemove)
		{
			deckProbabilities.Remove(specialTileArchetype);
		}
		
		//recalculate probabilities 
		if (totalProbRemaining != 0f)
		{
			foreach(SpecialProbability specialTileArchetype in deckProbabilities)
			{
				// The remaining chances are divided by their own total so they sum to 1 again.
				// Entries of 0.2 and 0.3 become 0.4 and 0.6.
				specialTileArchetype.ChanceToDraw /= totalProbRemaining;
			}
		}
	}
	

	#region StaticHelperFunctions
	
	//gets the patriarch of the specified family
	private static SpecialTileEnum GetFamilyPatriarch(TileFamilyEnum _forFamily)
	{
		SpecialTileEnum patriarch = SpecialTileEnum.None;
		
		// ShamrockGold has no patriarch and returns None, so any paired tile from it can solve the
		// family.
		switch(_forFamily)
		{
			case TileFamilyEnum.TeddyBears:
				patriarch = SpecialTileEnum.ThiefTeddy;
				break;
			case TileFamilyEnum.Hearts:
				patriarch = SpecialTileEnum.BlueHeart;
				break;
			case TileFamilyEnum.SunCloud:
				patriarch = SpecialTileEnum.StormCloud;
				break;
			case TileFamilyEnum.CupcakeBerry:
				patriarch = SpecialTileEnum.CuppyCake;
				break;
			case TileFamilyEnum.CandyCane:
				patriarch = SpecialTileEnum.Tree;
				break;
		}
		
		return patriarch;
	}
	

	
	//checks whether the _spEnum is the patriarch of its family
	private static bool IsTileAPatriarch(SpecialTileEnum _spEnum)
	{
		return (_spEnum == SpecialTileEnum.ThiefTeddy ||
				_spEnum == SpecialTileEnum.StormCloud ||
				_spEnum == SpecialTileEnum.Tree ||
				_spEnum == SpecialTileEnum.CuppyCake  ||
				_spEnum == SpecialTileEnum.BlueHeart  );
		
	}
	
	//given the family, returns the specific tiles of that family as a list
	private static List<SpecialTileEnum> GetSpecialTileEnumsFromFamily(TileFamilyEnum _forFamily)
	{
		List<SpecialTileEnum> enums = new List<SpecialTileEnum>();
		
		switch(_forFamily)
		{
			case TileFamilyEnum.TeddyBears:
				enums.Add(SpecialTileEnum.ThiefTeddy);
				enums.Add(SpecialTileEnum.KindTeddy);
				break;
			case TileFamilyEnum.Hearts:
				enums.Add(SpecialTileEnum.BlueHeart);
				enums.Add(SpecialTileEnum.RedHeart);
				break;
			case TileFamilyEnum.SunCloud:
				enums.Add(SpecialTileEnum.StormCloud);
				enums.Add(SpecialTileEnum.SmileySun);
				break;
			case TileFamilyEnum.CandyCane:
				enums.Add(SpecialTileEnum.Tree);
				enums.Add(SpecialTileEnum.CandyCane);
				break;
			case TileFamilyEnum.ShamrockGold:
				enums.Add(SpecialTileEnum.Milk);
				enums.Add(SpecialTileEnum.Ginger);
				break;
			case TileFamilyEnum.CupcakeBerry:
				enums.Add(SpecialTileEnum.CuppyCake);
				enums.Add(SpecialTileEnum.Raspberry);
				break;
			default:
				break;
		}
		
		
		return enums;
	}
	
	
	private static TileFamilyEnum GetFamilyFromSpecialTileEnum(SpecialTileEnum _spEnum)
	{
		TileFamilyEnum tfEnum = TileFamilyEnum.None;
		
		switch(_spEnum)
		{
			case SpecialTileEnum.CandyCane:
			case SpecialTileEnum.Tree:
				tfEnum = TileFamilyEnum.CandyCane;
				break;
			case SpecialTileEnum.Milk:
			case SpecialTileEnum.Ginger:
				tfEnum = TileFamilyEnum.ShamrockGold;
				break;
			case SpecialTileEnum.Raspberry:
			case SpecialTileEnum.CuppyCake:
				tfEnum = TileFamilyEnum.CupcakeBerry;
				break;
			case SpecialTileEnum.BlueHeart:
			case SpecialTileEnum.RedHeart:
				tfEnum = TileFamilyEnum.Hearts;
				break;
			case SpecialTileEnum.KindTeddy:
			case SpecialTileEnum.ThiefTeddy:
				tfEnum = TileFamilyEnum.TeddyBears;
				break;	
			case SpecialTileEnum.SmileySun:
			case SpecialTileEnum.StormCloud:
				tfEnum = TileFamilyEnum.SunCloud;
				break;
			default:
				break;
				
		}
		
		return tfEnum;
	}
	
	#endregion
}
