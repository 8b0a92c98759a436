/*
 * Holds static caches of prefabs loaded through Resources, one array per kind of object (GUI
 * screens, game tiles, tile sprites, score multipliers, effects, puzzle sprites, stickers), plus
 * single game timer and solution image loader prefabs. The static constructor sizes each array
 * from its enum's count member and fills matching path tables; nothing is loaded until
 * LoadPrefabFamily runs. LoadPrefabFamily clears every cache, loads the prefabs named by the
 * chosen family's arrays, then instantiates and destroys one copy of each loaded prefab. The Get
 * methods index the arrays directly, returning null before a load or for a prefab whose asset was
 * missing.
 */
using UnityEngine;


public static class PrefabLibrary {
    // Constants
    private const string guiPrefabResourceFolder = "GUI Prefabs/";
    private const string spritePrefabResourceFolder = "Tile Sprite Prefabs/";
    private const string scoreMultPrefabResourceFolder = "Match and Score Multiplier Prefabs/";
    private const string particlePrefabResourceFolder = "EffectPrefabs/";
    private const string gameTilePrefabResourceFolder = "GameTilePrefabs/";
    private const string puzzleSpritePrefabResourceFolder = "Puzzle Sprite Prefabs/";
    /// <summary>
    /// Each folder constant is prefixed to a file name to form a path relative to a Resources
    /// folder; scriptPrefabResourceFolder is used directly in LoadPrefabs for the game timer.
    /// </summary>
    private const string scriptPrefabResourceFolder = "Script Prefabs/";
    private const string stickerPrefabResourceFolder = "Sticker Prefabs/";







    /// <summary>
    /// Field initialisers run before the static constructor body, so the first access to any
    /// PrefabLibrary member reads Camera.mainCamera; a main camera must exist at that moment or
    /// type initialisation throws. The value is the world position (0, 0, far clip distance) given
    /// to every temporary instance in ForceTextureDataIntoMemory.
    /// </summary>
    private static readonly Vector3 tempInstantiatePosition = new Vector3(0, 0, Camera.mainCamera.farClipPlane);


    // Private Data
    private static GameObject[] guiPrefabs;
    /// <summary>
    /// Each cache array is indexed by the integer value of its enum, except scoreMultPrefabs, where
    /// slot 0 holds the prefab from the X2 path and slot 1 the one from the X3 path.
    /// </summary>
    private static GameObject[] tileSpritePrefabs;
    private static GameObject[] scoreMultPrefabs;
    private static GameObject[] effectPrefabs;
    private static GameObject[] gameTilePrefabs;
    private static GameObject[] puzzleSpritePrefabs;
    private static GameObject[] stickerPrefabs;

    /// <summary>
    /// Loaded only when LoadPrefabs receives true for loadGameTimerPrefab, and returned by
    /// GetGameTimerPrefab.
    /// </summary>
    private static GameObject gameTimerPrefab;
	/// <summary>
	/// Loaded on every call to the list-based LoadPrefabs, from the Resources root rather than a
	/// subfolder, and has no getter; only ForceTextureDataIntoMemory instantiates it.
	/// </summary>
	private static GameObject dummySolutionImageLoaderPrefab;

    /// <summary>
    /// Path tables parallel to the cache arrays and of the same lengths, filled once in the static
    /// constructor and never changed afterwards.
    /// </summary>
    private static string[] guiPrefabFileNames;
    private static string[] tileSpritePrefabFileNames;
    private static string[] scoreMultPrefabFileNames;
    private static string[] effectPrefabFileNames;
    private static string[] gameTilePrefabFileNames;
    private static string[] puzzleSpritePrefabFileNames;
    private static string[] stickerPrefabFileNames;

    /// <summary>
    /// Lists all 18 screens from Title to LockedLevelSelect, so each guiPrefabs slot is loaded;
    /// list order does not matter because each value picks its own slot.
    /// </summary>
    private static readonly GameScreenEnum[] guiPrefabFamilyNaive
        = new GameScreenEnum[] {
            GameScreenEnum.Title,
            GameScreenEnum.MainMenu,
            GameScreenEnum.Options,
            GameScreenEnum.LevelSelect,
            GameScreenEnum.Puzzle,
            GameScreenEnum.EndStoryPresentation,
            GameScreenEnum.StickerBook,
            GameScreenEnum.MidGamePause,
            GameScreenEnum.MatchHelp,
            GameScreenEnum.PuzzleComplete,
            GameScreenEnum.YouWin,
            GameScreenEnum.Credits,
            GameScreenEnum.ShadowOverlay,
            GameScreenEnum.GameOverMenu,
            GameScreenEnum.Loading,
            GameScreenEnum.PuzzleDetails,
            GameScreenEnum.UnlockedLevelsPopup,
            GameScreenEnum.LockedLevelSelect,
        };

    /// <summary>
    /// Order here, as in the other family arrays, only changes load order, since each value is cast
    /// to its own slot.
    /// </summary>
    private static readonly TileTypeEnum[] gameTilePrefabFamilyNaive
        = new TileTypeEnum[] {
            TileTypeEnum.Picture,
            TileTypeEnum.Special,
            TileTypeEnum.Hazard,
        };

    private static readonly EffectEnum[] effectPrefabFamilyNaive
        = new EffectEnum[] {
            EffectEnum.GoodSpecialCollide,
            EffectEnum.ThiefTeddyHand,
            EffectEnum.BlueHeartSuction,
            EffectEnum.LightningStrike,
            EffectEnum.Tornado,
            EffectEnum.TimeBonus,
        };

    /// <summary>
    /// Covers all 12 SpecialTileEnum tile values, KindTeddy through ThiefTeddy.
    /// </summary>
    private static readonly SpecialTileEnum[] tileSpritePrefabFamilyNaive
        = new SpecialTileEnum[] {
            SpecialTileEnum.KindTeddy,
            SpecialTileEnum.BlueHeart,
            SpecialTileEnum.RedHeart,
            SpecialTileEnum.SmileySun,
            SpecialTileEnum.Raspberry,
            SpecialTileEnum.CuppyCake,
            SpecialTileEnum.Milk,
            SpecialTileEnum.Ginger,
            SpecialTileEnum.CandyCane,
            SpecialTileEnum.Tree,
            SpecialTileEnum.StormCloud,
            SpecialTileEnum.ThiefTeddy,
        };

    private static readonly PuzzleSpriteTypeEnum[] puzzleSpritePrefabFamilyNaive
        = new PuzzleSpriteTypeEnum[] {
            PuzzleSpriteTypeEnum.BorderClouds,
            PuzzleSpriteTypeEnum.TrapDoor,
        };

    /// <summary>
    /// All 36 stickers, matching NumStickerEnums, so every sticker slot is loaded.
    /// </summary>
    private static readonly StickerEnum[] stickerPrefabFamilyNaive 
        = new StickerEnum[] {
            StickerEnum.Sticker01,
            StickerEnum.Sticker02,
            StickerEnum.Sticker03,
            StickerEnum.Sticker04,
            StickerEnum.Sticker05,
            StickerEnum.Sticker06,
            StickerEnum.Sticker07,
            StickerEnum.Sticker08,
            StickerEnum.Sticker09,
            StickerEnum.Sticker10,
            StickerEnum.Sticker11,
            StickerEnum.Sticker12,
            StickerEnum.Sticker13,
            StickerEnum.Sticker14,
            StickerEnum.Sticker15,
            StickerEnum.Sticker16,
            StickerEnum.Sticker17,
            StickerEnum.Sticker18,
            StickerEnum.Sticker19,
            StickerEnum.Sticker20,
            StickerEnum.Sticker21,
            StickerEnum.Sticker22,
            StickerEnum.Sticker23,
            StickerEnum.Sticker24,
            StickerEnum.Sticker25,
            StickerEnum.Sticker26,
            StickerEnum.Sticker27,
            StickerEnum.Sticker28,
            StickerEnum.Sticker29,
            StickerEnum.Sticker30,
            StickerEnum.Sticker31,
            StickerEnum.Sticker32,
            StickerEnum.Sticker33,
            StickerEnum.Sticker34,
            StickerEnum.Sticker35,
            StickerEnum.Sticker36,
        };







    /////////////////////////////
    /// Constructor
    static PrefabLibrary() {
        // initialize to default sizes
        guiPrefabs = new GameObject[(int)GameScreenEnum.NumGameScreenEnums];
        // Each array's length is its enum's count member, making the last real value the last
        // valid index; gameTilePrefabs, for example, has 3 slots for Picture 0, Hazard 1 and
        // Special 2.
        gameTilePrefabs = new GameObject[(int)TileTypeEnum.NumTileTypeEnums];
        stickerPrefabs = new GameObject[(int)StickerEnum.NumStickerEnums];
        tileSpritePrefabs = new GameObject[(int)SpecialTileEnum.NumTileEnums];
        // The score multiplier arrays have a fixed length of 2 with no enum behind them;
        // ForceTextureDataIntoMemory loops to the same literal 2.
        scoreMultPrefabs = new GameObject[2];
        effectPrefabs = new GameObject[(int)EffectEnum.NumEnums];
        puzzleSpritePrefabs = new GameObject[(int)PuzzleSpriteTypeEnum.NumPuzzleSpriteEnums];

        guiPrefabFileNames = new string[(int)GameScreenEnum.NumGameScreenEnums];
        gameTilePrefabFileNames = new string[(int)TileTypeEnum.NumTileTypeEnums];
        stickerPrefabFileNames = new string[(int)StickerEnum.NumStickerEnums];
        tileSpritePrefabFileNames = new string[(int)SpecialTileEnum.NumTileEnums];
        scoreMultPrefabFileNames = new string[2];
        effectPrefabFileNames = new string[(int)EffectEnum.NumEnums];
        puzzleSpritePrefabFileNames = new string[(int)PuzzleSpriteTypeEnum.NumPuzzleSpriteEnums];

        // Store filenames for future reference
        guiPrefabFileNames[(int)GameScreenEnum.Title] = guiPrefabResourceFolder + "TitleGUI";
        guiPrefabFileNames[(int)GameScreenEnum.MainMenu] = guiPrefabResourceFolder + "MenuGUI";
        guiPrefabFileNames[(int)GameScreenEnum.Options] = guiPrefabResourceFolder + "OptionsGUI";
        guiPrefabFileNames[(int)GameScreenEnum.Credits] = guiPrefabResourceFolder + "CreditsGUI";
        guiPrefabFileNames[(int)GameScreenEnum.LevelSelect] = guiPrefabResourceFolder + "LevelSelectGUI";
        guiPrefabFileNames[(int)GameScreenEnum.LockedLevelSelect] = guiPrefabResourceFolder + "LockedLevelSelectGUI";
        guiPrefabFileNames[(int)GameScreenEnum.Puzzle] = guiPrefabResourceFolder + "PuzzleGui";
        guiPrefabFileNames[(int)GameScreenEnum.StickerBook] = guiPrefabResourceFolder + "EditorGUI";
        guiPrefabFileNames[(int)GameScreenEnum.MidGamePause] = guiPrefabResourceFolder + "MidGamePauseGUI";
        guiPrefabFileNames[(int)GameScreenEnum.GameOverMenu] = guiPrefabResourceFolder + "GameOverGUI";
        guiPrefabFileNames[(int)GameScreenEnum.PuzzleComplete] = guiPrefabResourceFolder + "PuzzleCompleteGUI";
        guiPrefabFileNames[(int)GameScreenEnum.YouWin] = guiPrefabResourceFolder + "YouWinGUI";
        guiPrefabFileNames[(int)GameScreenEnum.ShadowOverlay] = guiPrefabResourceFolder + "ShadowOverlayGUI";
        guiPrefabFileNames[(int)GameScreenEnum.Loading] = guiPrefabResourceFolder + "LoadingGUI";
        // PuzzleDetails is given the same path as PuzzleComplete, so both slots load from one
        // asset path.
        guiPrefabFileNames[(int)GameScreenEnum.PuzzleDetails] = guiPrefabResourceFolder + "PuzzleCompleteGUI";
        guiPrefabFileNames[(int)GameScreenEnum.EndStoryPresentation] = guiPrefabResourceFolder + "EndStoryPresentationGUI";
        guiPrefabFileNames[(int)GameScreenEnum.MatchHelp] = guiPrefabResourceFolder + "MatchHelpGUI";
        guiPrefabFileNames[(int)GameScreenEnum.UnlockedLevelsPopup] = guiPrefabResourceFolder + "UnlockedLevelsGUI";

        // Assigned by enum value, so Hazard's path lands in slot 1 even though it is written last.
        gameTilePrefabFileNames[(int)TileTypeEnum.Picture] = gameTilePrefabResourceFolder + "GameTileStandardPrefab";
        gameTilePrefabFileNames[(int)TileTypeEnum.Special] = gameTilePrefabResourceFolder + "GameTileSpecialPrefab";
        gameTilePrefabFileNames[(int)TileTypeEnum.Hazard] = gameTilePrefabResourceFolder + "GameTileHazardPrefab";
    
        stickerPrefabFileNames[(int)StickerEnum.Sticker01] = stickerPrefabResourceFolder + "sticker01";
        stickerPrefabFileNames[(int)StickerEnum.Sticker02] = stickerPrefabResourceFolder + "sticker02";
        stickerPrefabFileNames[(int)StickerEnum.Sticker03] = stickerPrefabResourceFolder + "sticker03";
        stickerPrefabFileNames[(int)StickerEnum.Sticker04] = stickerPrefabResourceFolder + "sticker04";
        stickerPrefabFileNames[(int)StickerEnum.Sticker05] = stickerPrefabResourceFolder + "sticker05";
        stickerPrefabFileNames[(int)StickerEnum.Sticker06] = stickerPrefabResourceFolder + "sticker06";
        stickerPrefabFileNames[(int)StickerEnum.Sticker07] = stickerPrefabResourceFolder + "sticker07";
        stickerPrefabFileNames[(int)StickerEnum.Sticker08] = stickerPrefabResourceFolder + "sticker08";
        stickerPrefabFileNames[(int)StickerEnum.Sticker09] = stickerPrefabResourceFolder + "sticker09";
        stickerPrefabFileNames[(int)StickerEnum.Sticker10] = stickerPrefabResourceFolder + "sticker10";
        stickerPrefabFileNames[(int)StickerEnum.Sticker11] = stickerPrefabResourceFolder + "sticker11";
        stickerPrefabFileNames[(int)StickerEnum.Sticker12] = stickerPrefabResourceFolder + "sticker12";
        stickerPrefabFileNames[(int)StickerEnum.Sticker13] = stickerPrefabResourceFolder + "sticker13";
        stickerPrefabFileNames[(int)StickerEnum.Sticker14] = stickerPrefabResourceFolder + "sticker14";
        stickerPrefabFileNames[(int)StickerEnum.Sticker15] = stickerPrefabResourceFolder + "sticker15";
        stickerPrefabFileNames[(int)StickerEnum.Sticker16] = stickerPrefabResourceFolder + "sticker16";
        stickerPrefabFileNames[(int)StickerEnum.Sticker17] = stickerPrefabResourceFolder + "sticker17";
        stickerPrefabFileNames[(int)StickerEnum.Sticker18] = stickerPrefabResourceFolder + "sticker18";
        stickerPrefabFileNames[(int)StickerEnum.Sticker19] = stickerPrefabResourceFolder + "sticker19";
        stickerPrefabFileNames[(int)StickerEnum.Sticker20] = stickerPrefabResourceFolder + "sticker20";
        stickerPrefabFileNames[(int)StickerEnum.Sticker21] = stickerPrefabResourceFolder + "sticker21";
        stickerPrefabFileNames[(int)StickerEnum.Sticker22] = stickerPrefabResourceFolder + "sticker22";
        stickerPrefabFileNames[(int)StickerEnum.Sticker23] = stickerPrefabResourceFolder + "sticker23";
        stickerPrefabFileNames[(int)StickerEnum.Sticker24] = stickerPrefabResourceFolder + "sticker24";
        stickerPrefabFileNames[(int)StickerEnum.Sticker25] = stickerPrefabResourceFolder + "sticker25";
        stickerPrefabFileNames[(int)StickerEnum.Sticker26] = stickerPrefabResourceFolder + "sticker26";
        stickerPrefabFileNames[(int)StickerEnum.Sticker27] = stickerPrefabResourceFolder + "sticker27";
        stickerPrefabFileNames[(int)StickerEnum.Sticker28] = stickerPrefabResourceFolder + "sticker28";
        stickerPrefabFileNames[(int)StickerEnum.Sticker29] = stickerPrefabResourceFolder + "sticker29";
        stickerPrefabFileNames[(int)StickerEnum.Sticker30] = stickerPrefabResourceFolder + "sticker30";
        stickerPrefabFileNames[(int)StickerEnum.Sticker31] = stickerPrefabResourceFolder + "sticker31";
        stickerPrefabFileNames[(int)StickerEnum.Sticker32] = stickerPrefabResourceFolder + "sticker32";
        stickerPrefabFileNames[(int)StickerEnum.Sticker33] = stickerPrefabResourceFolder + "sticker33";
        stickerPrefabFileNames[(int)StickerEnum.Sticker34] = stickerPrefabResourceFolder + "sticker34";
        stickerPrefabFileNames[(int)StickerEnum.Sticker35] = stickerPrefabResourceFolder + "sticker35";
        stickerPrefabFileNames[(int)StickerEnum.Sticker36] = stickerPrefabResourceFolder + "sticker36";

        // Paths follow SpecialTileEnum order and fill slots 0 through 11.
        tileSpritePrefabFileNames[(int)SpecialTileEnum.KindTeddy] = spritePrefabResourceFolder + "KindTeddySpritePrefab";
        tileSpritePrefabFileNames[(int)SpecialTileEnum.BlueHeart] = spritePrefabResourceFolder + "BlueHeartSpritePrefab";
        tileSpritePrefabFileNames[(int)SpecialTileEnum.RedHeart] = spritePrefabResourceFolder + "RedHeartSpritePrefab";
        tileSpritePrefabFileNames[(int)SpecialTileEnum.SmileySun] = spritePrefabResourceFolder + "SmileySunSpritePrefab";
        tileSpritePrefabFileNames[(int)SpecialTileEnum.Raspberry] = spritePrefabResourceFolder + "RaspberrySpritePrefab";
        tileSpritePrefabFileNames[(int)SpecialTileEnum.CuppyCake] = spritePrefabResourceFolder + "CuppyCakeSpritePrefab";
        tileSpritePrefabFileNames[(int)SpecialTileEnum.Milk] = spritePrefabResourceFolder + "MilkSpritePrefab";
        tileSpritePrefabFileNames[(int)SpecialTileEnum.Ginger] = spritePrefabResourceFolder + "GingerSpritePrefab";
        tileSpritePrefabFileNames[(int)SpecialTileEnum.CandyCane] = spritePrefabResourceFolder + "CandyCaneSpritePrefab";
        tileSpritePrefabFileNames[(int)SpecialTileEnum.Tree] = spritePrefabResourceFolder + "TreeSpritePrefab";
        tileSpritePrefabFileNames[(int)SpecialTileEnum.StormCloud] = spritePrefabResourceFolder + "StormCloudSpritePrefab";
        tileSpritePrefabFileNames[(int)SpecialTileEnum.ThiefTeddy] = spritePrefabResourceFolder + "ThiefTeddySpritePrefab";

        // Slot 0 takes the X2 path and slot 1 the X3 path, matching the offset of 2 subtracted in
        // GetScoreMultiplierPrefab.
        scoreMultPrefabFileNames[0] = scoreMultPrefabResourceFolder + "X2ScoreModSpritePrefab";
        scoreMultPrefabFileNames[1] = scoreMultPrefabResourceFolder + "X3ScoreModSpritePrefab";

        effectPrefabFileNames[(int)EffectEnum.GoodSpecialCollide] = particlePrefabResourceFolder + "PoofParticleSystem";
        effectPrefabFileNames[(int)EffectEnum.ThiefTeddyHand] = particlePrefabResourceFolder + "ThiefTeddyHandPrefab";
        effectPrefabFileNames[(int)EffectEnum.BlueHeartSuction] = particlePrefabResourceFolder + "BlueHeartSuctionPrefab";
        effectPrefabFileNames[(int)EffectEnum.LightningStrike] = particlePrefabResourceFolder + "LightningStrikePrefab";
        effectPrefabFileNames[(int)EffectEnum.Tornado] = particlePrefabResourceFolder + "TornadoPrefab";
        effectPrefabFileNames[(int)EffectEnum.TimeBonus] = particlePrefabResourceFolder + "TimeBonusPrefab";

        puzzleSpritePrefabFileNames[(int)PuzzleSpriteTypeEnum.TrapDoor] = puzzleSpritePrefabResourceFolder + "TrapDoorPrefab";
        puzzleSpritePrefabFileNames[(int)PuzzleSpriteTypeEnum.BorderClouds] = puzzleSpritePrefabResourceFolder + "BorderCloudsPrefab";
    }




    /////////////////////////////
    /// Package Functions
    public static void Init() { 

    }

    /// <summary>
    /// The steps must stay in this order: caches are cleared, refilled for the family, and only
    /// then instantiated, because ForceTextureDataIntoMemory works on whatever is non-null at that
    /// point. After an unrecognised family every cache is empty and the instantiation pass does
    /// nothing.
    /// </summary>
    public static void LoadPrefabFamily(PrefabFamilyEnum prefabFamily, bool forceGarbageCollection) {
        UnloadPrefabs();
        LoadPrefabs(prefabFamily);
        ForceTextureDataIntoMemory();
        if (forceGarbageCollection) {
            GarbageCollector.ExecuteGC( null );
        }
    }

    public static GameObject GetGuiPrefab(GameScreenEnum gameScreen) {
        // GameScreenEnum.Invalid (-1), StartController (-2), NumGameScreenEnums and None all fall
        // outside the 18-slot array and throw.
        return guiPrefabs[(int)gameScreen];
    }

    public static GameObject GetGameTilePrefab(TileTypeEnum tileType) {
        // Invalid, NumTileTypeEnums, Max and None fall outside the 3-slot array.
        return gameTilePrefabs[(int)tileType];
    }

    public static GameObject GetTileSpritePrefab(SpecialTileEnum tileType) {
        // Invalid, Max and NumTileEnums all equal 12, one past the last slot.
        return tileSpritePrefabs[(int)tileType];
    }

    public static GameObject GetScoreMultiplierPrefab(ushort scoreMultiplier) { 
        // The multiplier is offset by 2: 2 reads slot 0 and 3 reads slot 1, while 0 or 1 gives a
        // negative index and anything above 3 runs past the two-slot array, and both throw.
        return scoreMultPrefabs[scoreMultiplier - 2];
    }

    public static GameObject GetParticlePrefab(EffectEnum particleType) {
        // Invalid, Max and NumEnums equal 6, one past the last effect slot.
        return effectPrefabs[(int)particleType];
    }

    public static GameObject GetPuzzleSpritePrefab(PuzzleSpriteTypeEnum puzzleSpriteType) {
        return puzzleSpritePrefabs[(int)puzzleSpriteType];
    }

    public static GameObject GetStickerPrefabs(int stickerIndex) {
        // Takes a plain int equal to the StickerEnum value, since Sticker01 is 0; valid indexes
        // are 0 to 35, and RandomSelect, also 0, lands on Sticker01's slot.
        return stickerPrefabs[stickerIndex];
    }

    public static GameObject GetGameTimerPrefab() {
        // Null unless the latest load was asked to load the game timer.
        return gameTimerPrefab;
    }






    /////////////////////////////
    /// Private Functions

    private static void UnloadPrefabs() {
        // Only drops the references, including the two single prefabs below; with every slot null,
        // the null checks in LoadPrefabs reload each listed prefab.
        for (int i = 0; i < guiPrefabs.Length; ++i) {
            guiPrefabs[i] = null;
        }
        for (int i = 0; i < tileSpritePrefabs.Length; ++i) {
            tileSpritePrefabs[i] = null;
        }
        for (int i = 0; i < scoreMultPrefabs.Length; ++i) {
            scoreMultPrefabs[i] = null;
        }
        for (int i = 0; i < effectPrefabs.Length; ++i) {
            effectPrefabs[i] = null;
        }
        for (int i = 0; i < gameTilePrefabs.Length; ++i) {
            gameTilePrefabs[i] = null;
        }
        for (int i = 0; i < puzzleSpritePrefabs.Length; ++i) {
            puzzleSpritePrefabs[i] = null;
        }
        for (int i = 0; i < stickerPrefabs.Length; ++i) {
            stickerPrefabs[i] = null;
        }

        gameTimerPrefab = null;
        dummySolutionImageLoaderPrefab = null;
    }

    private static void LoadPrefabs(PrefabFamilyEnum prefabFamily) {
        switch (prefabFamily) {
            case PrefabFamilyEnum.Naive:
                // The Naive family loads every category: both boolean arguments are true and each
                // list covers all values of its enum.
                LoadPrefabs(guiPrefabFamilyNaive, gameTilePrefabFamilyNaive, true, effectPrefabFamilyNaive,
                    tileSpritePrefabFamilyNaive, puzzleSpritePrefabFamilyNaive, stickerPrefabFamilyNaive, true);
                break;
            // An unrecognised family, such as Invalid, Max or None, logs an error; because
            // UnloadPrefabs has already run, every cache stays empty, including the solution image
            // loader, which is loaded only by the other overload.
            default:
                Debug.LogError("Attempting to load invalid prefab family in PrefabLibrary.");
                break;
        }
    }

    /// <summary>
    /// Each family array names the slots to fill in its category; a slot already holding a prefab
    /// is skipped, and a null result from Resources.Load, for a missing asset, leaves it null for a
    /// later load to retry. Score multipliers and the game timer are chosen by flag rather than by
    /// list.
    /// </summary>
    private static void LoadPrefabs(GameScreenEnum[] guiPrefabFamily, TileTypeEnum[] gameTilePrefabFamily, bool loadScoreMultPrefabs,
                                    EffectEnum[] effectPrefabFamily, SpecialTileEnum[] tileSpritePrefabFamily, PuzzleSpriteTypeEnum[] puzzleSpritePrefabFamily,
                                    StickerEnum[] stickerPrefabFamily, bool loadGameTimerPrefab) {
        foreach (GameScreenEnum guiPrefab in guiPrefabFamily) {
            if (guiPrefabs[(int)guiPrefab] == null) {
                guiPrefabs[(int)guiPrefab] = (GameObject)(Resources.Load(guiPrefabFileNames[(int)guiPrefab]));
            }
        }
        foreach (TileTypeEnum gameTilePrefab in gameTilePrefabFamily) {
            if (gameTilePrefabs[(int)gameTilePrefab] == null) {
                gameTilePrefabs[(int)gameTilePrefab] = (GameObject)(Resources.Load(gameTilePrefabFileNames[(int)gameTilePrefab]));
            }
        }
        foreach (EffectEnum particlePrefab in effectPrefabFamily) {
            if (effectPrefabs[(int)particlePrefab] == null) {
                effectPrefabs[(int)particlePrefab] = (GameObject)(Resources.Load(effectPrefabFileNames[(int)particlePrefab]));
            }
        }
        foreach (SpecialTileEnum tileSpritePrefab in tileSpritePrefabFamily) {
            if (tileSpritePrefabs[(int)tileSpritePrefab] == null) {
                tileSpritePrefabs[(int)tileSpritePrefab] = (GameObject)(Resources.Load(tileSpritePrefabFileNames[(int)tileSpritePrefab]));
            }
        }
        foreach (PuzzleSpriteTypeEnum puzzleSpritePrefab in puzzleSpritePrefabFamily) {
            if (puzzleSpritePrefabs[(int)puzzleSpritePrefab] == null) {
                puzzleSpritePrefabs[(int)puzzleSpritePrefab] = (GameObject)(Resources.Load(puzzleSpritePrefabFileNames[(int)puzzleSpritePrefab]));
            }
        }
        // Sticker slots use the StickerEnum value as index, the same int GetStickerPrefabs takes.
        foreach (StickerEnum stickerPrefab in stickerPrefabFamily) {
            if (stickerPrefabs[(int)stickerPrefab] == null) {
                stickerPrefabs[(int)stickerPrefab] = (GameObject)(Resources.Load(stickerPrefabFileNames[(int)stickerPrefab]));
            }
        }
        // The two score multiplier slots are reloaded without a null check whenever the flag is
        // set.
        if (loadScoreMultPrefabs) {
            scoreMultPrefabs[0] = (GameObject)(Resources.Load(scoreMultPrefabFileNames[0]));
            scoreMultPrefabs[1] = (GameObject)(Resources.Load(scoreMultPrefabFileNames[1]));
        }
        if (loadGameTimerPrefab) {
            gameTimerPrefab = (GameObject)(Resources.Load(scriptPrefabResourceFolder + "GameTimer"));
        }
        // Loaded unconditionally on every call, whatever the family lists and flags.
        dummySolutionImageLoaderPrefab = (GameObject)(Resources.Load("DummySolutionImageLoaderPrefab"));
    }

    /// <summary>
    /// Walks each cache over its full enum count, so slots left null by the family or by a missing
    /// asset are skipped; each non-null prefab gets one copy at tempInstantiatePosition that is
    /// destroyed straight away.
    /// </summary>
    private static void ForceTextureDataIntoMemory() {
        GameObject tempInstantiatedPrefab = null;

        // force all gui prefabs
        for (int u = 0; u < (int)GameScreenEnum.NumGameScreenEnums; ++u)
        {
            if (guiPrefabs[u] != null)
            {
                // Instantiate runs Awake and OnEnable on the copy's active components at once,
                // while Destroy takes effect only at the end of the current frame, so all
                // temporary copies exist together until then; scripts on these prefabs must cope
                // with being created and destroyed in the same frame.
                tempInstantiatedPrefab = (GameObject)GameObject.Instantiate(guiPrefabs[u], tempInstantiatePosition, Quaternion.identity);
                GameObject.Destroy(tempInstantiatedPrefab);
            }
        }

        // force all tile types
        for (int i = 0; i < (int)TileTypeEnum.NumTileTypeEnums; ++i)
        {
            if (gameTilePrefabs[i] != null)
            {
                tempInstantiatedPrefab = (GameObject)GameObject.Instantiate(gameTilePrefabs[i], tempInstantiatePosition, Quaternion.identity);
                GameObject.Destroy(tempInstantiatedPrefab);
            }
        }

        // force all sticker types
        for (int i = 0; i < (int)StickerEnum.NumStickerEnums; ++i)
        {
            if (stickerPrefabs[i] != null)
            {
                tempInstantiatedPrefab = (GameObject)GameObject.Instantiate(stickerPrefabs[i], tempInstantiatePosition, Quaternion.identity);
                GameObject.Destroy(tempInstantiatedPrefab);
            }
        }

        // force all sprite types
        for (int i = 0; i < (int)SpecialTileEnum.NumTileEnums; ++i)
        {
            if (tileSpritePrefabs[i] != null)
            {
                tempInstantiatedPrefab = (GameObject)GameObject.Instantiate(tileSpritePrefabs[i], tempInstantiatePosition, Quaternion.identity);
                GameObject.Destroy(tempInstantiatedPrefab);
            }
        }

        // force mult-scores
        for (int i = 0; i < 2; ++i) {
            // The bound of 2 matches the fixed score multiplier array length set in the static
            // constructor.
            if (scoreMultPrefabs[i] != null) {
                tempInstantiatedPrefab = (GameObject)GameObject.Instantiate(scoreMultPrefabs[i], tempInstantiatePosition, Quaternion.identity);
                GameObject.Destroy(tempInstantiatedPrefab);
            }
        }

        // force particle
        for (int i = 0; i < (int)EffectEnum.NumEnums; ++i) {
            if (effectPrefabs[i] != null) {
                tempInstantiatedPrefab = (GameObject)GameObject.Instantiate(effectPrefabs[i], tempInstantiatePosition, Quaternion.identity);
                GameObject.Destroy(tempInstantiatedPrefab);
            }
        }

        // force puzzle sprites
        for (int i = 0; i < (int)PuzzleSpriteTypeEnum.NumPuzzleSpriteEnums; ++i) {
            if (puzzleSpritePrefabs[i] != null) {
                tempInstantiatedPrefab = (GameObject)GameObject.Instantiate(puzzleSpritePrefabs[i], tempInstantiatePosition, Quaternion.identity);
                GameObject.Destroy(tempInstantiatedPrefab);
            }
        }

        // force gameTimer
        if (gameTimerPrefab != null) {
            // The game timer and solution image loader are single fields, so each gets one
            // temporary copy if it was loaded.
            tempInstantiatedPrefab = (GameObject)GameObject.Instantiate(gameTimerPrefab, tempInstantiatePosition, Quaternion.identity);
            GameObject.Destroy(tempInstantiatedPrefab);
        }

        // force dummySolutionImageLoader
        if (dummySolutionImageLoaderPrefab != null) {
            tempInstantiatedPrefab = (GameObject)GameObject.Instantiate(dummySolutionImageLoaderPrefab, tempInstantiatePosition, Quaternion.identity);
            GameObject.Destroy(tempInstantiatedPrefab);
        }
    }
}
