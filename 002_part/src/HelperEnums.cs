/// <summary>
/// Declares the integer enumerations used across the game, several of which serve as array indexes
/// in AudioLibrary and PrefabLibrary. Many end with a Num… member whose value equals the count of
/// real members; those libraries size their arrays with it, so every real member must stay below
/// it, and Max, Invalid or None members placed after it either alias that count or lie beyond it.
/// Inserting a member before the count shifts every later value and grows the arrays sized from it.
/// </summary>
public enum StickerEnum {
    Invalid = -1,
    /// <summary>
    /// RandomSelect and Sticker01 share the value 0, so the two compare equal and index the same
    /// slot.
    /// </summary>
    RandomSelect = 0,

    Sticker01 = 0,
    Sticker02,
    Sticker03,
    Sticker04,
    Sticker05,
    Sticker06,
    Sticker07,
    Sticker08,
    Sticker09,
    Sticker10,
    Sticker11,
    Sticker12,
    Sticker13,
    Sticker14,
    Sticker15,
    Sticker16,
    Sticker17,
    Sticker18,
    Sticker19,
    Sticker20,
    Sticker21,
    Sticker22,
    Sticker23,
    Sticker24,
    Sticker25,
    Sticker26,
    Sticker27,
    Sticker28,
    Sticker29,
    Sticker30,
    Sticker31,
    Sticker32,
    Sticker33,
    Sticker34,
    Sticker35,
    Sticker36,

    /// <summary>
    /// NumStickerEnums is 36 and sizes the sticker arrays; Max aliases it and None is 37, both past
    /// the last slot.
    /// </summary>
    NumStickerEnums,
    Max = NumStickerEnums,
    None,
}

public enum PrefabFamilyEnum {
    Invalid = -1,
    Naive = 0,
    /// <summary>
    /// Max is 1, and only Naive (0) has a branch in PrefabLibrary.LoadPrefabs.
    /// </summary>
    Max,
    None,
}

public enum ParticleEmitterTypeEnum {
    Invalid = -1,
    Poof = 0,

    NumParticleEmitterType
}

public enum AudioFamilyEnum {
    Invalid = -1,
    /// <summary>
    /// Only Naive has a branch in AudioLibrary.LoadAudioClips; Invalid reaches its error branch.
    /// </summary>
    Naive = 0,
}

public enum AudioClipEnum {
    //music
    MUSIC_Peldelin_opening = 0,
    MUSIC_Peldelin_lvl_1,
    MUSIC_Peldelin_lvl_2,
    MUSIC_Peldelin_lvl_3,
    MUSIC_Peldelin_lvl_4,
    MUSIC_Peldelin_lvl_5,
    MUSIC_Peldelin_lvl_6,
    MUSIC_Peldelin_stickerbook,

    //sfx
    SFX_special_match,
    SFX_normal_match,
    SFX_bikini_door_open_long,
    SFX_bikini_door_short,
    SFX_activate_blue_heart,
    SFX_activate_thief_teddy,
    SFX_warning_blue_heart,
    SFX_warning_thief_teddy,
    SFX_tile_trapdoor,
    SFX_cloud_poof,
    SFX_tile_slide,
    SFX_tile_ding,
    SFX_tile_donk,
    SFX_tile_launch,
    SFX_level_win,
    SFX_level_unlock,
    SFX_timer_low,
    SFX_timer_out,
    SFX_timer_fill,

    /// <summary>
    /// NumAudioClipEnums is 27 (8 music values 0 to 7 plus 19 SFX values 8 to 26) and sizes the
    /// audio arrays; None is 28, past their end.
    /// </summary>
    NumAudioClipEnums,
    None,
}

public enum GameActionEnum {
    // Primitive Game Actions
    ReadyPlayerOne = 0,
    SwitchToPlayerOne,
    SkipPlayerOne,
    CompactCW,
    CompactCCW,
    Launch,
    SetDimension,
    SetUnsafeDimension,

    // Complex Actions
    Start = 0xF0,
    LevelClick,
    Exit,
}

public enum PowerupEnum {
    /// <summary>
    /// With no powerups declared, NumPowerups is 0 and Invalid aliases it.
    /// </summary>
    NumPowerups,
    Invalid = NumPowerups
}

public enum GameScreenEnum {
    Invalid = -1,
    /// <summary>
    /// StartController is -2, below Invalid; like any negative value it is not a valid index into
    /// the GUI prefab arrays.
    /// </summary>
    StartController = -2,
    Title = 0,
    MainMenu,

    Options,
    LevelSelect,

    Puzzle,

    StickerBook,
    MidGamePause,
    PuzzleComplete,
    YouWin,

    Credits,

    ShadowOverlay,

    GameOverMenu,

    Loading,
    PuzzleDetails,
    UnlockedLevelsPopup,
    EndStoryPresentation,
    MatchHelp,
    LockedLevelSelect,

    /// <summary>
    /// NumGameScreenEnums is 18 and sizes the GUI prefab arrays; Max aliases it and None is 19.
    /// </summary>
    NumGameScreenEnums,
    Max = NumGameScreenEnums,
    None,
}

public enum CompactTypeEnum {
    Invalid = -1,
    TopLeft = 0,
    LeftUp,
    BottomLeft,
    LeftDown,
    BottomRight,
    RightDown,
    TopRight,
    RightUp,

    NumCompactTypes
}

public enum SwapDirectionEnum {
    Invalid = -1,
    CounterClockwise = 0,
    Clockwise,

    NumSwapDirectionEnums
}

public enum DirectionEnum {
    Invalid = -1,
    Up = 0,
    Left,
    Down,
    Right,

    NumDirectionEnums,
    Max = NumDirectionEnums,
    None,
}

public enum LockPublicStateRefEnum {
    Minimal = 0,
    Primitive,
    Complex,

    NumLockPublicStateRefEnums
}

public enum GameStateEnum {
    Paused = 0,
    Ready,
    Processing,
    GameOver,
    Launching,

    NumGameStates
}

public enum PlayToLevelSelectTransitionEnum {
    Play = 0,
    LevelSelect,
    Invalid,
}

//Matching Types
public enum MatchTypeEnum {
    InvalidMatch = -1,
    NormalMatch = 0,
    SpecialMatch,

    NumMatchTypes
}

//Selection Types
public enum SelectionTypeEnum {
    Invalid = -1,
    Big = 0,
    Small,

    NumSelectionType,
}

//Event Types
public enum EventTypeEnum {
    NoMatch = 0,
    Normal,
    Special,
}

//Tile Access Types
public enum TileAccessTypeEnum {
    RandomCoordinate = 0,
    GoodTeddy,
    BlueHeart,
    RedHeart,
    SmileySun,
    Raspberry,
    CuppyCake,
    Milk,
    Ginger,
    CandyCane,
    Tree,
    StormCloud,
    ThiefTeddy,
    Static,
}

//Tile Types
public enum TileTypeEnum {
    Invalid = -1,
    Picture = 0,
    Hazard,
    Special,

    /// <summary>
    /// NumTileTypeEnums is 3, giving Picture 0, Hazard 1 and Special 2 one slot each in the game
    /// tile prefab arrays.
    /// </summary>
    NumTileTypeEnums,
    Max = NumTileTypeEnums,
    None,
}

//Standard Sounds
public enum StdAudioEnum {
    Theme = 0,

    NumAudioEnums,
    AudioInvalid = NumAudioEnums
}

//Standard Tiles
public enum SpecialTileEnum {
    // Good teddy bear Types
    KindTeddy = 0,
    BlueHeart,
    RedHeart,
    SmileySun,
    Raspberry,
    CuppyCake,
    Milk,
    Ginger,
    CandyCane,
    Tree,

    // Special Object Types
    StormCloud, //Invulnerable
    ThiefTeddy, //Can Kill

    /// <summary>
    /// NumTileEnums is 12; Invalid and Max both equal it and None is 13, all past the last tile
    /// sprite slot.
    /// </summary>
    NumTileEnums,
    Invalid = NumTileEnums,
    Max = NumTileEnums,
    None,
}

//Match Error Types
public enum MatchErrorTypeEnum {
    NoError = 0,
    NonTeddyTile,
    DifferingColors,
    SimularColors,
    DifferingShapes,
    TooManyCollisions,
    InvalidTileTypes,

    NumErrors
}

public enum PieceMatchTypeEnum
{
    InvalidMatch = -1,
    Zero = 0,
    One,
    One90,
    One180,
    One270,

    NumMatchTypes
}

public enum EffectEnum
{
    GoodSpecialCollide = 0,
    ThiefTeddyHand,
    BlueHeartSuction,
    LightningStrike,
    Tornado,
    TimeBonus,

    /// <summary>
    /// NumEnums is 6 and sizes the effect prefab arrays; Invalid and Max alias it.
    /// </summary>
    NumEnums,
    Invalid = NumEnums,
    Max = NumEnums,
    None,
}

public enum VictoryAudioEnum {
    Happy = 0,
    Bummed,

    NumVictoryAudioEnums,
    Invalid = NumVictoryAudioEnums
}

public enum MatchAudioEnum {
    Normal = 0,
    Special,

    NumMatchAudioEnums,
    Invalid = NumMatchAudioEnums
}

public enum PuzzleSpriteTypeEnum
{
    TrapDoor = 0,
    BorderClouds,

    /// <summary>
    /// NumPuzzleSpriteEnums is 2, so TrapDoor is slot 0 and BorderClouds slot 1.
    /// </summary>
    NumPuzzleSpriteEnums,
    Max = NumPuzzleSpriteEnums,
    None,
}

public enum TrapDoorTypeEnum
{
    UpLeftFirst = 0,
    UpLeftSecond,
    UpFirst,
    UpSecond,
    UpRightFirst,
    UpRightSecond,
    LeftUpFirst,
    LeftUpSecond,
    LeftFirst,
    LeftSecond,
    LeftDownFirst,
    LeftDownSecond,
    DownLeftFirst,
    DownLeftSecond,
    DownFirst,
    DownSecond,
    DownRightFirst,
    DownRightSecond,
    RightUpFirst,
    RightUpSecond,
    RightFirst,
    RightSecond,
    RightDownFirst,
    RightDownSecond,

    NumTrapDoors
}
