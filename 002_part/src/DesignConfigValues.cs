using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Scoring and tuning constants plus per-level settings, kept in a string-keyed dictionary. Keys
/// take the form "&lt;Setting&gt;_Level&lt;n&gt;" for levels 1 to 6.
/// </summary>
public static class DesignConfigValues
{
    /// <summary>
    /// Points awarded for each special-tile interaction named here.
    /// </summary>
    public const int teddyOnBlueHeart = 1000;
    public const int smileySunOnAnything = 1000;
    public const int cherryOnCuppyCakeBase = 500;
    public const int potOGoldOnShamrock = 500;
    /// <summary>
    /// The PerLevel values sit alongside the Base values. At these settings a base of 500 plus 500
    /// per level would give 1500 at level 2.
    /// </summary>
    public const int cherryOnCuppyCakePerLevel = 500;
    public const int oysterOnPearlBase = 500;
    public const int oysterOnPearlPerLevel = 500;
    public const int redHeartOnMeanTeddy = 1500;
    public const int trapDoorCost = 0;
    public const int onPuzzleComplete = 3000;
    /// <summary>
    /// Score points needed before a time bonus is granted. The bonus itself is timeBonus, 30.
    /// </summary>
    public const int scoreThresholdTillTimeBonus = 1500;
    public const float timeBonus = 30f;
    public const int numberOfRandomCloudsAnimating = 1;
    /// <summary>
    /// Set to 8, while the dictionary only defines levels 1 to 6.
    /// </summary>
    public const int endStoryLevel = 8;
    public const float tileSize = 36f;
    public const float tileMoveSpeed = 950f;
    public const int tileMaxLevel = 3;
    public const float timeUntilFirstTileLaunch = 2f;
    public const float intervalBetweenTileLaunches = 3f;
    public const float fingerDragMagnitudeTillTileSlide_SmallScreen = 12.0f;
    public const float fingerDragMagnitudeTillTileSlide_LargeScreen = 20.0f;
    /// <summary>
    /// Equals tileSize at 36, so one grid move shifts a tile by exactly one tile width.
    /// </summary>
    public const float tileGridMoveDistance = 36f;
    
    /// <summary>
    /// Declared as a non-generic IDictionary with object values, so readers must cast each entry to
    /// the type stored here: Vector2[], int[], float, int or StickerEnum[].
    /// </summary>
    public static IDictionary levelConfigValuesDictionary;

    public static bool drawSpecialTiles = true;
    public static bool drawTilesRandomly = true;
    public static float drawProbabilityIncrease = 20.0f;
    /// <summary>
    /// Defaults to the large-screen value. Since it is a static field, other code can switch it to
    /// the small-screen value of 12.
    /// </summary>
    public static float fingerDragMagnitudeTillTileSlide = fingerDragMagnitudeTillTileSlide_LargeScreen;

    //Values can be overriden elsewhere
    static DesignConfigValues()
    {
        // A static constructor runs once, before first use of the class, so every level entry
        // exists before any lookup.
        levelConfigValuesDictionary = new Dictionary<string, object>();
        
        //-------------------------------------------------------
        //
        //  Trapdoor configuration
        //
        levelConfigValuesDictionary["TrapdoorLocations_Level1"] = new Vector2[]{new Vector2(0, 1), new Vector2(2, 2), new Vector2(3, 0)};//Row, Column
        // Each entry indexes TrapdoorLocations, so values must stay within 0 to 2 for the three
        // locations listed.
        levelConfigValuesDictionary["TrapDoorOpenOrder_Level1"] = new int[]{1, 2, 0, 2, 0, 2};//Index of trapdoor list
        levelConfigValuesDictionary["TimeToCompletePuzzleClassic_Level1"] = 400f;
        // Story mode gets a shorter limit than Classic, dropping from 250 at level 1 to 180 at
        // level 6. Classic stays at 400 throughout.
        levelConfigValuesDictionary["TimeToCompletePuzzleStory_Level1"] = 250f;//identical timer to open all doors automatically
        levelConfigValuesDictionary["SwapsToMakeInClassicMode_Level1"] = 9;
        // Set to 2 for every level.
        levelConfigValuesDictionary["NumberOfDoorsThatCanOpenAtTheSameTime_Level1"] = 2;//Logistics of going open, open->closed, closed,..etc'
        levelConfigValuesDictionary["TrapDoorOpenTime_Level1"] = .3f;
        levelConfigValuesDictionary["TrapDoorCloseTime_Level1"] = .3f;
        // One full door cycle here is 0.3 open, 1.2 open-hold, 0.3 close and 0.3 closed-hold,
        // which makes 2.1 seconds.
        levelConfigValuesDictionary["TrapDoorStayOpenTime_Level1"] = 1.2f;
        levelConfigValuesDictionary["TrapDoorStayCloseTime_Level1"] = .3f;
        
        //------
        //
        //  specials on how often they generally show up
        //
        
        
        //  Count of each kind of drawable tile to add to the deck, between 0 and 4
        levelConfigValuesDictionary[String.Format("Family_{0}", SpecialTileDeckManager.TileFamilyEnum.TeddyBears) + "_Level1"] = 0;
        levelConfigValuesDictionary[String.Format("Family_{0}", SpecialTileDeckManager.TileFamilyEnum.Hearts) + "_Level1"] = 0;
        levelConfigValuesDictionary[String.Format("Family_{0}", SpecialTileDeckManager.TileFamilyEnum.SunCloud) + "_Level1"] = 0;
        levelConfigValuesDictionary[String.Format("Family_{0}", SpecialTileDeckManager.TileFamilyEnum.ShamrockGold) + "_Level1"] = 0;
        levelConfigValuesDictionary[String.Format("Family_{0}", SpecialTileDeckManager.TileFamilyEnum.CandyCane) + "_Level1"] = 1;
        levelConfigValuesDictionary[String.Format("Family_{0}", SpecialTileDeckManager.TileFamilyEnum.CupcakeBerry) + "_Level1"] = 1;
        
        //  How much delay before harmful tile triggers
        levelConfigValuesDictionary["TimeTillBlueHeartDeath_Level1"] = 12.0f;
        levelConfigValuesDictionary["TimeTillStormCloudExpel_Level1"] = 12.0f;
        levelConfigValuesDictionary["TimeTillThiefTeddySteals_Level1"] = 6.0f;
        
        //-----
        //
        // pacing of how often pictures/bad/specials show up on average
        //
        
        //  Percentile odds of drawing each of each tile type
        levelConfigValuesDictionary["chanceToDrawPictureTile_Level1"] = 50;
        levelConfigValuesDictionary["chanceToDrawHazardTile_Level1"] = 0;
        levelConfigValuesDictionary["chanceToDrawSpecialTile_Level1"] = 50;
        
        // Six stickers per level, numbered on in sequence: level n gets stickers 6n-5 to 6n.
        levelConfigValuesDictionary["StickerAwarded_Level1"] = new StickerEnum[] { 
                                                         StickerEnum.Sticker01,
                                                         StickerEnum.Sticker02,
                                                         StickerEnum.Sticker03,
                                                         StickerEnum.Sticker04,
                                                         StickerEnum.Sticker05,
                                                         StickerEnum.Sticker06 };
        
        
        
        //-------------------------------------------------------
        //
        //  Trapdoor configuration
        //
        levelConfigValuesDictionary["TrapdoorLocations_Level2"] = new Vector2[]{new Vector2(0, 1), new Vector2(2, 2), new Vector2(3, 0)};//Row, Column
        levelConfigValuesDictionary["TrapDoorOpenOrder_Level2"] = new int[]{1, 2, 0, 2, 0, 2};//Index of trapdoor list
        levelConfigValuesDictionary["TimeToCompletePuzzleClassic_Level2"] = 400f;
        levelConfigValuesDictionary["TimeToCompletePuzzleStory_Level2"] = 240f;//identical timer to open all doors automatically
        // Classic swap counts rise with each level: 9, 17, 31, 36, 40, 52.
        levelConfigValuesDictionary["SwapsToMakeInClassicMode_Level2"] = 17;
        levelConfigValuesDictionary["NumberOfDoorsThatCanOpenAtTheSameTime_Level2"] = 2;//Logistics of going open, open->closed, closed,..etc'
        levelConfigValuesDictionary["TrapDoorOpenTime_Level2"] = .3f;
        levelConfigValuesDictionary["TrapDoorCloseTime_Level2"] = .3f;
        levelConfigValuesDictionary["TrapDoorStayOpenTime_Level2"] = 1.2f;
        levelConfigValuesDictionary["TrapDoorStayCloseTime_Level2"] = .3f;
        
        //------
        //
        //  specials on how often they generally show up
        //
        
        
        //  Count of each kind of drawable tile to add to the deck, between 0 and 4
        levelConfigValuesDictionary[String.Format("Family_{0}", SpecialTileDeckManager.TileFamilyEnum.TeddyBears) + "_Level2"] = 1;
        levelConfigValuesDictionary[String.Format("Family_{0}", SpecialTileDeckManager.TileFamilyEnum.Hearts) + "_Level2"] = 1;
        levelConfigValuesDictionary[String.Format("Family_{0}", SpecialTileDeckManager.TileFamilyEnum.SunCloud) + "_Level2"] = 0;
        levelConfigValuesDictionary[String.Format("Family_{0}", SpecialTileDeckManager.TileFamilyEnum.ShamrockGold) + "_Level2"] = 2;
        levelConfigValuesDictionary[String.Format("Family_{0}", SpecialTileDeckManager.TileFamilyEnum.CandyCane) + "_Level2"] = 0;
        levelConfigValuesDictionary[String.Format("Family_{0}", SpecialTileDeckManager.TileFamilyEnum.CupcakeBerry) + "_Level2"] = 1;
        
        //  How much delay before harmful tile triggers
        levelConfigValuesDictionary["TimeTillBlueHeartDeath_Level2"] = 12.0f;
        levelConfigValuesDictionary["TimeTillStormCloudExpel_Level2"] = 12.0f;
        levelConfigValuesDictionary["TimeTillThiefTeddySteals_Level2"] = 6.0f;
        
        //-----
        //
        // pacing of how often pictures/bad/specials show up on average
        //
        
        //  Percentile odds of drawing each of each tile type
        levelConfigValuesDictionary["chanceToDrawPictureTile_Level2"] = 60;
        // 60 + 18 + 22 = 100.
        levelConfigValuesDictionary["chanceToDrawHazardTile_Level2"] = 18;
        levelConfigValuesDictionary["chanceToDrawSpecialTile_Level2"] = 22;
        
        levelConfigValuesDictionary["StickerAwarded_Level2"] = new StickerEnum[] { 
                                                         StickerEnum.Sticker07,
                                                         StickerEnum.Sticker08,
                                                         StickerEnum.Sticker09,
                                                         StickerEnum.Sticker10,
                                                         StickerEnum.Sticker11,
                                                         StickerEnum.Sticker12 };
        
        //-------------------------------------------------------
        //
        //  Trapdoor configuration
        //
        levelConfigValuesDictionary["TrapdoorLocations_Level3"] = new Vector2[]{new Vector2(0, 1), new Vector2(2, 2), new Vector2(3, 0)};//Row, Column
        // From level 3 on, the open order changes per level, but every index still stays within 0
        // to 2.
        levelConfigValuesDictionary["TrapDoorOpenOrder_Level3"] = new int[]{0, 1, 2, 1, 0, 2};//Index of trapdoor list
        levelConfigValuesDictionary["TimeToCompletePuzzleClassic_Level3"] = 400f;
        levelConfigValuesDictionary["TimeToCompletePuzzleStory_Level3"] = 220f;//identical timer to open all doors automatically
        levelConfigValuesDictionary["SwapsToMakeInClassicMode_Level3"] = 31;
        levelConfigValuesDictionary["NumberOfDoorsThatCanOpenAtTheSameTime_Level3"] = 2;//Logistics of going open, open->closed, closed,..etc'
        levelConfigValuesDictionary["TrapDoorOpenTime_Level3"] = .3f;
        levelConfigValuesDictionary["TrapDoorCloseTime_Level3"] = .3f;
        levelConfigValuesDictionary["TrapDoorStayOpenTime_Level3"] = 1.2f;
        levelConfigValuesDictionary["TrapDoorStayCloseTime_Level3"] = .3f;
        
        //------
        //
        //  specials on how often they generally show up
        //
        
        
        //  Count of each kind of drawable tile to add to the deck, between 0 and 4
        levelConfigValuesDictionary[String.Format("Family_{0}", SpecialTileDeckManager.TileFamilyEnum.TeddyBears) + "_Level3"] = 3;
        levelConfigValuesDictionary[String.Format("Family_{0}", SpecialTileDeckManager.TileFamilyEnum.Hearts) + "_Level3"] = 1;
        levelConfigValuesDictionary[String.Format("Family_{0}", SpecialTileDeckManager.TileFamilyEnum.SunCloud) + "_Level3"] = 0;
        levelConfigValuesDictionary[String.Format("Family_{0}", SpecialTileDeckManager.TileFamilyEnum.ShamrockGold) + "_Level3"] = 2;
        levelConfigValuesDictionary[String.Format("Family_{0}", SpecialTileDeckManager.TileFamilyEnum.CandyCane) + "_Level3"] = 1;
        levelConfigValuesDictionary[String.Format("Family_{0}", SpecialTileDeckManager.TileFamilyEnum.CupcakeBerry) + "_Level3"] = 1;
        
        //  How much delay before harmful tile triggers
        levelConfigValuesDictionary["TimeTillBlueHeartDeath_Level3"] = 12.0f;
        levelConfigValuesDictionary["TimeTillStormCloudExpel_Level3"] = 12.0f;
        levelConfigValuesDictionary["TimeTillThiefTeddySteals_Level3"] = 6.0f;
        
        //-----
        //
        // pacing of how often pictures/bad/specials show up on average
        //
        
        //  Percentile odds of drawing each of each tile type
        levelConfigValuesDictionary["chanceToDrawPictureTile_Level3"] = 70;
        // 70 + 15 + 15 = 100.
        levelConfigValuesDictionary["chanceToDrawHazardTile_Level3"] = 15;
        levelConfigValuesDictionary["chanceToDrawSpecialTile_Level3"] = 15;
        
        levelConfigValuesDictionary["StickerAwarded_Level3"] = new StickerEnum[] { 
                                                         StickerEnum.Sticker13,
                                                         StickerEnum.Sticker14,
                                                         StickerEnum.Sticker15,
                                                         StickerEnum.Sticker16,
                                                         StickerEnum.Sticker17,
                                                         StickerEnum.Sticker18 };
        
        
        //-------------------------------------------------------
        //
        //  Trapdoor configuration
        //
        levelConfigValuesDictionary["TrapdoorLocations_Level4"] = new Vector2[]{new Vector2(0, 1), new Vector2(2, 2), new Vector2(3, 0)};//Row, Column
        levelConfigValuesDictionary["TrapDoorOpenOrder_Level4"] = new int[]{0, 2, 2, 1, 0, 1};//Index of trapdoor list
        levelConfigValuesDictionary["TimeToCompletePuzzleClassic_Level4"] = 400f;
        levelConfigValuesDictionary["TimeToCompletePuzzleStory_Level4"] = 220f;//identical timer to open all doors automatically
        levelConfigValuesDictionary["SwapsToMakeInClassicMode_Level4"] = 36;
        levelConfigValuesDictionary["NumberOfDoorsThatCanOpenAtTheSameTime_Level4"] = 2;//Logistics of going open, open->closed, closed,..etc'
        levelConfigValuesDictionary["TrapDoorOpenTime_Level4"] = .3f;
        levelConfigValuesDictionary["TrapDoorCloseTime_Level4"] = .3f;
        // Level 4 holds doors open for 1.8 seconds, making the cycle 2.7 seconds. Level 5 uses
        // 1.7, and the other levels use 1.2.
        levelConfigValuesDictionary["TrapDoorStayOpenTime_Level4"] = 1.8f;
        levelConfigValuesDictionary["TrapDoorStayCloseTime_Level4"] = .3f;
        
        //------
        //
        //  specials on how often they generally show up
        //
        
        
        //  Count of each kind of drawable tile to add to the deck, between 0 and 4
        levelConfigValuesDictionary[String.Format("Family_{0}", SpecialTileDeckManager.TileFamilyEnum.TeddyBears) + "_Level4"] = 1;
        levelConfigValuesDictionary[String.Format("Family_{0}", SpecialTileDeckManager.TileFamilyEnum.Hearts) + "_Level4"] = 2;
        levelConfigValuesDictionary[String.Format("Family_{0}", SpecialTileDeckManager.TileFamilyEnum.SunCloud) + "_Level4"] = 0;
        levelConfigValuesDictionary[String.Format("Family_{0}", SpecialTileDeckManager.TileFamilyEnum.ShamrockGold) + "_Level4"] = 1;
        levelConfigValuesDictionary[String.Format("Family_{0}", SpecialTileDeckManager.TileFamilyEnum.CandyCane) + "_Level4"] = 3;
        levelConfigValuesDictionary[String.Format("Family_{0}", SpecialTileDeckManager.TileFamilyEnum.CupcakeBerry) + "_Level4"] = 1;
        
        //  How much delay before harmful tile triggers
        levelConfigValuesDictionary["TimeTillBlueHeartDeath_Level4"] = 12.0f;
        levelConfigValuesDictionary["TimeTillStormCloudExpel_Level4"] = 12.0f;
        levelConfigValuesDictionary["TimeTillThiefTeddySteals_Level4"] = 6.0f;
        
        //-----
        //
        // pacing of how often pictures/bad/specials show up on average
        //
        
        //  Percentile odds of drawing each of each tile type
        levelConfigValuesDictionary["chanceToDrawPictureTile_Level4"] = 60;
        // 60 + 20 + 20 = 100.
        levelConfigValuesDictionary["chanceToDrawHazardTile_Level4"] = 20;
        levelConfigValuesDictionary["chanceToDrawSpecialTile_Level4"] = 20;
        
        levelConfigValuesDictionary["StickerAwarded_Level4"] = new StickerEnum[] { 
                                                         StickerEnum.Sticker19,
                                                         StickerEnum.Sticker20,
                                                         StickerEnum.Sticker21,
                                                         StickerEnum.Sticker22,
                                                         StickerEnum.Sticker23,
                                                         StickerEnum.Sticker24};        
        
        //-------------------------------------------------------
        //
        //  Trapdoor configuration
        //
        levelConfigValuesDictionary["TrapdoorLocations_Level5"] = new Vector2[]{new Vector2(0, 1), new Vector2(2, 2), new Vector2(3, 0)};//Row, Column
        // Each door opens twice in this order, but consecutively: 1, 1, 2, 2, 0, 0.
        levelConfigValuesDictionary["TrapDoorOpenOrder_Level5"] = new int[]{1, 1, 2, 2, 0, 0};//Index of trapdoor list
        levelConfigValuesDictionary["TimeToCompletePuzzleClassic_Level5"] = 400f;
        levelConfigValuesDictionary["TimeToCompletePuzzleStory_Level5"] = 200f;//identical timer to open all doors automatically
        levelConfigValuesDictionary["SwapsToMakeInClassicMode_Level5"] = 40;
        levelConfigValuesDictionary["NumberOfDoorsThatCanOpenAtTheSameTime_Level5"] = 2;//Logistics of going open, open->closed, closed,..etc'
        levelConfigValuesDictionary["TrapDoorOpenTime_Level5"] = .3f;
        levelConfigValuesDictionary["TrapDoorCloseTime_Level5"] = .3f;
        levelConfigValuesDictionary["TrapDoorStayOpenTime_Level5"] = 1.7f;
        levelConfigValuesDictionary["TrapDoorStayCloseTime_Level5"] = .3f;
        
        //------
        //
        //  specials on how often they generally show up
        //
        
        
        //  Count of each kind of drawable tile to add to the deck, between 0 and 4
        levelConfigValuesDictionary[String.Format("Family_{0}", SpecialTileDeckManager.TileFamilyEnum.TeddyBears) + "_Level5"] = 2;
        levelConfigValuesDictionary[String.Format("Family_{0}", SpecialTileDeckManager.TileFamilyEnum.Hearts) + "_Level5"] = 1;
        levelConfigValuesDictionary[String.Format("Family_{0}", SpecialTileDeckManager.TileFamilyEnum.SunCloud) + "_Level5"] = 0;
        levelConfigValuesDictionary[String.Format("Family_{0}", SpecialTileDeckManager.TileFamilyEnum.ShamrockGold) + "_Level5"] = 3;
        levelConfigValuesDictionary[String.Format("Family_{0}", SpecialTileDeckManager.TileFamilyEnum.CandyCane) + "_Level5"] = 2;
        levelConfigValuesDictionary[String.Format("Family_{0}", SpecialTileDeckManager.TileFamilyEnum.CupcakeBerry) + "_Level5"] = 3;
        
        //  How much delay before harmful tile triggers
        levelConfigValuesDictionary["TimeTillBlueHeartDeath_Level5"] = 12.0f;
        levelConfigValuesDictionary["TimeTillStormCloudExpel_Level5"] = 12.0f;
        levelConfigValuesDictionary["TimeTillThiefTeddySteals_Level5"] = 6.0f;

        //-----
        //
        // pacing of how often pictures/bad/specials show up on average
        //
        
        //  Percentile odds of drawing each of each tile type
        levelConfigValuesDictionary["chanceToDrawPictureTile_Level5"] = 65;
        // 65 + 19 + 16 = 100.
        levelConfigValuesDictionary["chanceToDrawHazardTile_Level5"] = 19;
        levelConfigValuesDictionary["chanceToDrawSpecialTile_Level5"] = 16;
        
        levelConfigValuesDictionary["StickerAwarded_Level5"] = new StickerEnum[] { 
                                                         StickerEnum.Sticker25,
                                                         StickerEnum.Sticker26,
                                                         StickerEnum.Sticker27,
                                                         StickerEnum.Sticker28,
                                                         StickerEnum.Sticker29,
                                                         StickerEnum.Sticker30};
        
        
        //-------------------------------------------------------
        //
        //  Trapdoor configuration
        //
        levelConfigValuesDictionary["TrapdoorLocations_Level6"] = new Vector2[]{new Vector2(0, 1), new Vector2(2, 2), new Vector2(3, 0)};//Row, Column
        levelConfigValuesDictionary["TrapDoorOpenOrder_Level6"] = new int[]{2, 1, 0, 2, 0, 1};//Index of trapdoor list
        levelConfigValuesDictionary["TimeToCompletePuzzleClassic_Level6"] = 400f;
        levelConfigValuesDictionary["TimeToCompletePuzzleStory_Level6"] = 180f;//identical timer to open all doors automatically
        levelConfigValuesDictionary["SwapsToMakeInClassicMode_Level6"] = 52;
        levelConfigValuesDictionary["NumberOfDoorsThatCanOpenAtTheSameTime_Level6"] = 2;//Logistics of going open, open->closed, closed,..etc'
        levelConfigValuesDictionary["TrapDoorOpenTime_Level6"] = .3f;
        levelConfigValuesDictionary["TrapDoorCloseTime_Level6"] = .3f;
        levelConfigValuesDictionary["TrapDoorStayOpenTime_Level6"] = 1.2f;
        levelConfigValuesDictionary["TrapDoorStayCloseTime_Level6"] = .3f;
        
        //------
        //
        //  specials on how often they generally show up
        //
        
        
        //  Count of each kind of drawable tile to add to the deck, between 0 and 4
        levelConfigValuesDictionary[String.Format("Family_{0}", SpecialTileDeckManager.TileFamilyEnum.TeddyBears) + "_Level6"] = 3;
        levelConfigValuesDictionary[String.Format("Family_{0}", SpecialTileDeckManager.TileFamilyEnum.Hearts) + "_Level6"] = 3;
        // SunCloud is 0 in every level, so none are added to the deck, while other families reach
        // the stated maximum of 4 at most, here 3.
        levelConfigValuesDictionary[String.Format("Family_{0}", SpecialTileDeckManager.TileFamilyEnum.SunCloud) + "_Level6"] = 0;
        levelConfigValuesDictionary[String.Format("Family_{0}", SpecialTileDeckManager.TileFamilyEnum.ShamrockGold) + "_Level6"] = 3;
        levelConfigValuesDictionary[String.Format("Family_{0}", SpecialTileDeckManager.TileFamilyEnum.CandyCane) + "_Level6"] = 3;
        levelConfigValuesDictionary[String.Format("Family_{0}", SpecialTileDeckManager.TileFamilyEnum.CupcakeBerry) + "_Level6"] = 3;
        
        //  How much delay before harmful tile triggers
        levelConfigValuesDictionary["TimeTillBlueHeartDeath_Level6"] = 12.0f;
        levelConfigValuesDictionary["TimeTillStormCloudExpel_Level6"] = 12.0f;
        levelConfigValuesDictionary["TimeTillThiefTeddySteals_Level6"] = 6.0f;
        
        //-----
        //
        // pacing of how often pictures/bad/specials show up on average
        //
        
        //  Percentile odds of drawing each of each tile type
        levelConfigValuesDictionary["chanceToDrawPictureTile_Level6"] = 50;
        // 50 + 25 + 25 = 100.
        levelConfigValuesDictionary["chanceToDrawHazardTile_Level6"] = 25;
        levelConfigValuesDictionary["chanceToDrawSpecialTile_Level6"] = 25;
        
        levelConfigValuesDictionary["StickerAwarded_Level6"] = new StickerEnum[] { 
                                                         StickerEnum.Sticker31,
                                                         StickerEnum.Sticker32,
                                                         StickerEnum.Sticker33,
                                                         StickerEnum.Sticker34,
                                                         StickerEnum.Sticker35,
                                                         StickerEnum.Sticker36};
    }
	
	/// <summary>
	/// Empty. Calling it only forces the static constructor to run, so the dictionary is filled
	/// before first real use.
	/// </summary>
	public static void Init()
    {
	}
}
