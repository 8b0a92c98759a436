/*
 * Holds the whole state of one running puzzle in static fields, so any code can reach the timer,
 * playfield, tile factory and score through static members once a Puzzle has been constructed.
 * Each constructor sets the level data, builds the puzzle timer and playfields, and in story mode
 * adds trap doors, launcher, special deck and hazard queue before calling BeginPuzzle. The
 * saved-data constructor also restores score, elapsed time and board tiles. During play, tile
 * movement events gate input, and in story mode each finished manipulation releases the next
 * queued hazard. Victory and loss pause the timer and chain delayed calls on the game timer to the
 * win or game-over screens, and a win saves unlocks, high score and best time.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class Puzzle
{
    private static   int     currentLevel;
    private static   string  currentLevelAsString;
    /// <summary>
    /// Sized by SetupPlayfields; both constructors build one playfield, and the accessors read only
    /// index 0.
    /// </summary>
    private static   Playfield[]   playfields;
    /// <summary>
    /// One manager per playfield, created only in SetupStoryModePuzzleObjects, so it is assigned
    /// only once a story-mode puzzle has been built.
    /// </summary>
    private static   TrapDoorManager[]  trapDoorManager;
    private static   Launcher          tileLauncher;
    private static   GameObject[]       trapDoorSprites;
    private static   GameTileFactory   tileFactory;
    private static   GameObject        timerObject;
    private static   GameTimer         gameTimer;
    private static   SpecialTileDeckManager    specialDeck;
    /// <summary>
    /// Tiles that are still animating; input stays disabled until this list is empty again.
    /// </summary>
    private static   List<GameTileBase>    movingTiles;
    /// <summary>
    /// Hazards that arrived while input was disabled, run one at a time in arrival order by
    /// CheckForSpecialExecution; created only in story mode.
    /// </summary>
    private static   List<GameTileHazard>  activeHazardsQueue;
    private static   bool              puzzleLoadedFromData;
    /// <summary>
    /// Cleared while tiles move or a hazard plays out. It is set again by BeginPuzzle, by
    /// OnTileEndsMoving once no tiles move, and when the hazard queue is found empty.
    /// </summary>
    private static   bool              puzzleInputEnabled = true;
    private static   int               gameScore;
    private static   Material          levelPicMaterial;
    /// <summary>
    /// Slot index returned by GameTimer.RequestNewTimer for the puzzle's own count; every
    /// puzzle-timer call passes it.
    /// </summary>
    private static   int               puzzleTimerIndex;
    /// <summary>
    /// Read from the level config in SetupTimer; the tick warning fires fTimeTillWarning seconds
    /// before this limit.
    /// </summary>
    private static   float             timeToCompletePuzzle;
    /// <summary>
    /// Elapsed time restored from save data, or 0 for a fresh puzzle, applied when StartGameTimer
    /// first starts the timer.
    /// </summary>
    public static float savedGameTime;
    /// <summary>
    /// Guards OnLoss so its loss sequence runs once per puzzle; BeginPuzzle clears it.
    /// </summary>
    private static   bool              isGameOver = false;
    private static   GamePuzzleModeEnum    curPuzzleMode = GamePuzzleModeEnum.None;
    private static   IncidentalTextManager  iTextManager;
    /// <summary>
    /// Seconds before timeToCompletePuzzle at which the low-time tick starts; with 120 seconds to
    /// complete, the tick slot completes at 90.
    /// </summary>
    private static   float             fTimeTillWarning = 30.0f;
   
    public static int LastLevelGrantingStickers = 6;

    
    // Construction Methods
    //--------------------------------------------------------------------------------
    public Puzzle(GameSaveManager.PuzzleData _puzzleData)
    {
        float timeFactor;
        
        // Read before setup so BeginPuzzle can hand these grid indices to the tile factory when it
        // creates the initial tiles.
        List<Vector2> allAnyPictureTileIndices = _puzzleData.GetAnyPictureTileIndices();
        
        //This is used for the target pic material, etc
        SetupLevelNumberData(_puzzleData.LevelNumber);
        
        // Lets other code tell a resumed puzzle from a fresh one through PuzzleLoadedFromData.
        puzzleLoadedFromData = true;
                
        curPuzzleMode = _puzzleData.PuzzleMode;
        
        savedGameTime = _puzzleData.TimeElapsed;
        
        // Input stays off while the board is rebuilt; BeginPuzzle at the end of the constructor
        // turns it back on.
        puzzleInputEnabled = false;
        
        GameObject rainbowClockObj;
        Vector2    gridSize = new Vector2(4, 4);
        movingTiles = new List<GameTileBase>();
        tileFactory = new GameTileFactory((int)gridSize.x);
        iTextManager = new IncidentalTextManager(GameObject.Find("GuiOverlayParent"), "Text Mesh Prefabs", -10.0f);
        
        gameScore = _puzzleData.Score;
                
        // SetupTimer must follow SetupLevelNumberData, because its config key ends with
        // CurrentLevelAsString. It must also come before the story-mode clock math, which divides
        // by TimeToCompletePuzzle.
        SetupTimer(curPuzzleMode);
        
        // Playfields must exist before SetupStoryModePuzzleObjects, which sizes trapDoorManager by
        // playfields.Length, and before SetupTilesOnBoard adds tiles to playfields[0].
        SetupPlayfields(1, gridSize);
        
        // In story mode the clock factor is elapsed divided by the time limit, plus 1, times the
        // clock's startPercent, and it becomes the clock's endPercent and percentComplete. With 60
        // seconds saved of 120 the factor is 1.5, so a startPercent of 0.5 gives 0.75.
        if(PuzzleMode == GamePuzzleModeEnum.Story)
        {
            //Timefactor will be higher when the player has ticking going on because rainbow clock represents more
            //of a percentage then
            timeFactor = (savedGameTime / TimeToCompletePuzzle) + 1.0f;
            
            SetupStoryModePuzzleObjects();
            
            rainbowClockObj   = GameObject.Find("RainbowClock");
            // If no RainbowClock object is found, the clock values are skipped and the rest of the
            // load carries on.
            if(rainbowClockObj != null)
            {
                TimerRotationScript  rainbowClockTimerScript = rainbowClockObj.GetComponent<TimerRotationScript>();
                
                //If there is already time on the clock, we need to compute the amount of time that has
                //passed based on previous percent complete
                timeFactor = timeFactor * rainbowClockTimerScript.startPercent;
            
                rainbowClockTimerScript.endPercent = timeFactor;
                rainbowClockTimerScript.percentComplete = timeFactor;
            }
        }
        
        // Each saved tile is recreated and placed on playfields[0] before BeginPuzzle creates the
        // initial tiles.
        SetupTilesOnBoard(_puzzleData.TilesOnBoard);

        GameObject playFieldObject = GameObject.Find("PuzzleInputPlane");
        if(playFieldObject != null)
        {
            // Added only when a PuzzleInputPlane exists; the fresh-puzzle constructor does not add
            // this component.
            playFieldObject.AddComponent<TimerStartInputProcessor>();
        }

        BeginPuzzle(currentLevelAsString, allAnyPictureTileIndices);
    }
    
    /// <summary>
    /// Starts a new puzzle at the given level and mode with score 0 and no elapsed time. It
    /// restores no board tiles, sets no rainbow clock values and passes an empty index list to
    /// BeginPuzzle.
    /// </summary>
    public Puzzle(int _desiredLevel, GamePuzzleModeEnum _desiredGameMode)
    {                
        puzzleLoadedFromData = false;
        List<Vector2> allAnyPictureTileIndices = new List<Vector2>();

        curPuzzleMode = _desiredGameMode;
        movingTiles = new List<GameTileBase>();
        Vector2 gridSize = new Vector2(4, 4);
        tileFactory = new GameTileFactory((int)gridSize.x);
        // Clears any time kept in the static field from an earlier puzzle, so StartGameTimer adds
        // nothing to the fresh count.
        savedGameTime = 0.0f;
        
        iTextManager = new IncidentalTextManager(GameObject.Find("GuiOverlayParent"), "Text Mesh Prefabs", -10.0f);
                
        gameScore = 0;

        //This is used for the target pic material, etc
        SetupLevelNumberData(_desiredLevel);

        SetupTimer(_desiredGameMode);
        
        SetupPlayfields(1, gridSize);
        
        if(PuzzleMode == GamePuzzleModeEnum.Story)
        {
            SetupStoryModePuzzleObjects();
        }

        BeginPuzzle(currentLevelAsString, allAnyPictureTileIndices);
    }
    
    
    //Accessors
    //----------------------------------------------------------------------------------------------------
    public static GameTimer GameTimer
    {
        get { return gameTimer; }
    }
    
    public static int GameScore
    {
        get { return gameScore; }
    }
    
    public static bool PuzzleInputEnabled
    {
        get { return puzzleInputEnabled; }
    }
    
    /// <summary>
    /// Requires a Puzzle to have been constructed, since playfields is null before that.
    /// </summary>
    public static Playfield PlayField
    {
        get { return playfields[0]; }
    }
    
    /// <summary>
    /// Write-only; reads go through IsGameWonOrOver.
    /// </summary>
    public static bool IsGameOver
    {
        set
        {
            isGameOver = value;
        }
    }
    
    public static SpecialTileDeckManager SpecialDeck
    {
        get { return specialDeck; }
    }
    
    /// <summary>
    /// Only valid after a story-mode setup, the only place trapDoorManager is filled.
    /// </summary>
    public static TrapDoorManager TrapDoorManager
    {
        get { return trapDoorManager[0]; }
    }
    
    public static GameTileFactory TileFactory
    {
        get { return tileFactory; }
    }
    
    public static Launcher TileLauncher
    {
        get { return tileLauncher; }
    }
    
    public static GamePuzzleModeEnum PuzzleMode
    {
        get { return curPuzzleMode; }
    }
    
    public static int   CurrentLevel
    {
        get { return currentLevel; }
    }
    
    public static string CurrentLevelAsString
    {
        get { return currentLevelAsString; }
    }
    
    public static float    TimeToCompletePuzzle
    {
        get { return timeToCompletePuzzle; }
    }
    
    public static float PuzzleGridTileSideLength
    {
        get { return DesignConfigValues.tileSize; }
    }
    
    /// <summary>
    /// Reads the puzzle's own timer slot, the same count that bonus time and the tick warning work
    /// on.
    /// </summary>
    public static float GetPuzzleTime()
    {
        return gameTimer.GetATime(puzzleTimerIndex);
    }
    
    public static IncidentalTextManager ITextManager
    {
        get { return iTextManager; }
    }
    
    public static bool PuzzleLoadedFromData
    {
        get { return puzzleLoadedFromData; }
    }
    
    
    
    //Public Puzzle Functions
    //--------------------------------------------------------------------------------
    public static void GiveBonusTimeToTimer(float _increasedBy)
    {
        // Treats the puzzle timer as elapsed time and winds it back by _increasedBy, clamped to
        // 0..timeToCompletePuzzle. With 100 elapsed, a 20 bonus and 120 to complete, the target is
        // 80. Since 80 + 30 is under 120 the tick stops, and the difference of -20 is passed to
        // AlterATime.
        float   curTime = gameTimer.GetATime(puzzleTimerIndex);

        //Increase max time to complete so that you wont immediately lose when the warning hits
        float desiredTime = curTime - _increasedBy;
        
        desiredTime = Mathf.Max(0, desiredTime);
        desiredTime = Mathf.Min(desiredTime, timeToCompletePuzzle);
        
        // The tick stops only when the new time is more than fTimeTillWarning below the limit, so
        // a bonus too small to leave the warning range keeps it going.
        if(desiredTime + fTimeTillWarning < timeToCompletePuzzle)
        {
            //Stop ticking towards loss timer
            StopTick();
        }

        // Turns the target into a change relative to the current time, which is what AlterATime
        // receives.
        desiredTime -= curTime;
 
        gameTimer.AlterATime(puzzleTimerIndex, desiredTime);
        
    }
    
    public static void StopTick()
    {
        // The puzzle slot's function is disabled only while the low-time sound is playing, so a
        // call before the warning leaves the timer untouched.
        if(AudioManager.IsSFXPlaying(AudioClipEnum.SFX_timer_low))
        {
            AudioManager.StopSFX(AudioClipEnum.SFX_timer_low);
            gameTimer.EnableAFunction(puzzleTimerIndex, false);
        }
    }
    
    public static void StartTick()
    {
        // Registered in SetupTimer as the puzzle slot's function; the check keeps a second call
        // from starting another copy of the sound.
        if(!AudioManager.IsSFXPlaying(AudioClipEnum.SFX_timer_low))
        {
            AudioManager.PlaySFX(AudioClipEnum.SFX_timer_low, 0, false, true);
        }
    }
    
    public static bool IsGameWonOrOver()
    {
        // Looks only at the first playfield, whereas CheckForPuzzleCompletion checks every
        // playfield.
        return (PlayField.BWin || isGameOver);
    }
    
    
    //Initialization
    //--------------------------------------------------------------------------------
    private void SetupLevelNumberData(int _level)
    {
        // Level 3 gives "_Level3", the suffix used in config keys. GetLevelImage builds its
        // resource path from the number separately.
        currentLevel = _level;
        currentLevelAsString = "_Level" + currentLevel;
        SetupPuzzleMaterial(currentLevelAsString);
    }

    private void SetupPlayfields(int _playfieldCount, Vector2 _gridSize)
    {
        // Replaces any playfields left from an earlier puzzle; each one receives this Puzzle
        // instance and the grid size.
        playfields = new Playfield[_playfieldCount];
        
        for(int i = 0; i < _playfieldCount; ++i)
        {
            playfields[i] = new Playfield(this, _gridSize);
        }
    }
    
    private void SetupTilesOnBoard(List<GameTileBase.GameTileSaveData> _tilesOnBoard)
    {
        GameTileBase  curGameTile;
        
        // Picture tiles are rebuilt with the level material and mode, and hazard and special tiles
        // share one factory call. Any other type is logged and skipped, so it never reaches the
        // grid.
        foreach(GameTileBase.GameTileSaveData boardTileData in _tilesOnBoard)
        {
            curGameTile = null;
            
            switch(boardTileData.Type)
            {
                
                //SINGLE PICTURE TILE
                //--------------------------------------------------
                case TileTypeEnum.Picture:
                    curGameTile = tileFactory.CreateSinglePictureTileFromSavedData(curPuzzleMode, boardTileData, playfields[0], levelPicMaterial);
                    break;
                    
                //SPECIAL TILE
                //--------------------------------------------------
                case TileTypeEnum.Hazard:
                case TileTypeEnum.Special:
                    curGameTile = tileFactory.CreateSpecialTile(boardTileData);
                    break;
                
                default:
                    Debug.LogError("Could not identify tile type from tile data " + boardTileData.Name);
                    break;
            }
            
            if(curGameTile != null)
            {
                // Each tile goes back to the grid index stored with it.
                playfields[0].AddTileToGrid(curGameTile, curGameTile.CurrentIndex);
            }
        }
    }
    
    private void SetupTimer(GamePuzzleModeEnum _mode)
    {
        // A new timer object is made for each puzzle and parented under GameStage;
        // DestroyAllGameObjects removes it.
        timerObject = (GameObject)GameObject.Instantiate(PrefabLibrary.GetGameTimerPrefab());
        timerObject.transform.parent = GameObject.Find("GameStage").transform;
        gameTimer = timerObject.GetComponent<GameTimer>();
        
        // The key joins the mode name and level suffix, so story mode on level 3 reads
        // "TimeToCompletePuzzleStory_Level3".
        timeToCompletePuzzle = (float)DesignConfigValues.levelConfigValuesDictionary["TimeToCompletePuzzle" + _mode + CurrentLevelAsString];
                
        // The puzzle slot calls StartTick when it completes, which is fTimeTillWarning seconds
        // before the time limit.
        puzzleTimerIndex = gameTimer.RequestNewTimer(new GameTimer.TimedFunction(StartTick), false);
        gameTimer.SetTimeComplete(puzzleTimerIndex, timeToCompletePuzzle - fTimeTillWarning);
    }
    
    private void SetupStoryModePuzzleObjects()
    {
        activeHazardsQueue = new List<GameTileHazard>();
        
        //get trapdoor locations
        Vector2[]  trapDoorLocations    = (Vector2[])DesignConfigValues.levelConfigValuesDictionary["TrapdoorLocations" + CurrentLevelAsString];
        
        // One trap door sprite per configured location, parented under PuzzleParent so
        // DestroyAllGameObjects removes them with the board.
        trapDoorSprites = new GameObject[trapDoorLocations.Length]; 
                
        
        for(int i = 0; i < trapDoorSprites.Length; ++i)
        {
            trapDoorSprites[i] = (GameObject)GameObject.Instantiate(PrefabLibrary.GetPuzzleSpritePrefab(PuzzleSpriteTypeEnum.TrapDoor));
            trapDoorSprites[i].name = "TrapDoor_" + i;
            trapDoorSprites[i].transform.parent = GameObject.Find("PuzzleParent").transform;
        }
        
        // Sized from playfields, so SetupPlayfields must already have run.
        trapDoorManager = new TrapDoorManager[playfields.Length];
        
        for(int i = 0; i < playfields.Length; ++i)
        {
            trapDoorManager[i] = new TrapDoorManager();
        }
        
        tileLauncher = new Launcher();
        specialDeck  = new SpecialTileDeckManager();
        specialDeck.SeedFamiliesThisLevel();
    }
    
    private static void SetupPuzzleMaterial(string _lvlString)
    {
        // Must run after currentLevel is set, because the image is chosen by that number.
        levelPicMaterial = GetLevelImage(currentLevel);
        
        GameObject solutionImageObj = GameObject.Find("SolutionImage");
        
        // If no SolutionImage object exists, the material is still kept for creating picture
        // tiles.
        if(solutionImageObj != null)
        {
            solutionImageObj.renderer.material = levelPicMaterial;
        }
    }
    
    /// <summary>
    /// Runs last in both constructors. It creates the starting tiles, shows the current score
    /// through AdjustScore(0), which only refreshes the text, and opens input with the game-over
    /// flag cleared.
    /// </summary>
    public static void BeginPuzzle(string _lvlString, List<Vector2> _tilesOnBoard)
    {
        tileFactory.CreateInitialTiles(_lvlString, levelPicMaterial, _tilesOnBoard);

        AdjustScore(0);
        
        puzzleInputEnabled = true;
        isGameOver = false;
    }
       
    public static Material GetLevelImage(int _level)
    {
        // Level 3 loads "LevelTargetImages/Level3PictureTileMaterial" from Resources; a level
        // without that material gets the UnderConstruction material instead.
        string levelTexturePath = "LevelTargetImages/Level" + _level + "PictureTileMaterial";
        
        Material levelTexture = (Material)Resources.Load(levelTexturePath);
        
        //level texture is null
        if(levelTexture == null)
        {
            levelTexture = (Material)Resources.Load("LevelTargetImages/UnderConstruction");
        }
        
        return levelTexture;
    }
    
    //Score Functions
    //----------------------------------------------------------------------------------
    public static void AdjustScore(int _adjustmentValue)
    {
        // Counts how many score thresholds the change crosses and grants one time bonus for each.
        // With a threshold of 1000, going from 1800 to 3300 moves the quotient from 1 to 3, giving
        // two bonuses. A drop from 300 to -200 leaves both quotients at 0, so no bonus is given,
        // and the score is then floored at 0.
        if(_adjustmentValue != 0)
        {
            //Amount of points player needs to get in order to get more time.
            int     pointsNeededToGetMoreTime = DesignConfigValues.scoreThresholdTillTimeBonus; 
            float   timeToAddToTimer = DesignConfigValues.timeBonus;
    
            int   timeFactor;
            
            timeFactor = gameScore / pointsNeededToGetMoreTime;
            
            gameScore += _adjustmentValue;
            
            int   timeChangedFactor = gameScore / pointsNeededToGetMoreTime;     
            
            timeChangedFactor -= timeFactor;
            
            while(timeChangedFactor-- > 0)
            {
                GiveBonusTimeToTimer(timeToAddToTimer);
            }
            
            if(gameScore < 0)
            {
                gameScore = 0;
            }
        }
        
        // Runs even for a zero change, which is how BeginPuzzle puts the starting score on screen.
        GameObject.Find("ScoreText").GetComponent<Firebrand3dText>().SetNonLocalizableText(LocalizationManager.FormatNumber(gameScore));
        
    }

    public static void AdjustScore(int _adjustmentValue, out int _timeFactorIncrease)
    {
        // Uses the same threshold rule as the other overload, but reports the quotient change
        // through _timeFactorIncrease. A drop that crosses a threshold reports a negative value,
        // so 1200 to 800 gives -1. The score text is left untouched when the change is zero.
        _timeFactorIncrease = 0;
        
        if(_adjustmentValue != 0)
        {
            //Amount of points player needs to get in order to get more time.
            int     pointsNeededToGetMoreTime   = DesignConfigValues.scoreThresholdTillTimeBonus; 
            float   timeToAddToTimer            = DesignConfigValues.timeBonus;
    
            int     timeFactor, timeChangedFactor;            
            timeFactor = gameScore / pointsNeededToGetMoreTime;
            
            gameScore += _adjustmentValue;
            
            timeChangedFactor = gameScore / pointsNeededToGetMoreTime;     
            timeChangedFactor -= timeFactor;
            _timeFactorIncrease = timeChangedFactor;
            
            while(timeChangedFactor-- > 0)
            {
                GiveBonusTimeToTimer(timeToAddToTimer);
            }
            
            if(gameScore < 0)
            {
                gameScore = 0;
            }
            
            GameObject.Find("ScoreText").GetComponent<Firebrand3dText>().SetNonLocalizableText(LocalizationManager.FormatNumber(gameScore));
        }
    }
    
    public static void StartGameTimer()
    {
        // Starts the timers only once; while the puzzle slot is active, later calls do nothing.
        if(!gameTimer.IsATimerActive(puzzleTimerIndex))
        {
            gameTimer.StartTimer();
            gameTimer.StartATime(puzzleTimerIndex);
            // A puzzle built from saved data goes on from the time it had, on its own timer and the main clock.
            gameTimer.AlterATime(puzzleTimerIndex, savedGameTime);
            gameTimer.CurrentTime = savedGameTime;
        }
    }
    
    //Hazard Queue Management
    //--------------------------------------------------------------------------------------------
    public static void AddHazardTileToActiveHazardsQueue(GameTileHazard _addedHazardTile)
    {
        // A hazard fires at once when input is open; otherwise it waits in the queue until a tile
        // manipulation finishes.
        if(puzzleInputEnabled)
        {
            ExecuteHazard(_addedHazardTile);
        }
        else
        {
            activeHazardsQueue.Add(_addedHazardTile);
        }
    }

    private static void CheckForSpecialExecution()
    {
        // Called after each story-mode tile manipulation and releases at most one hazard: the
        // oldest queued one runs, which shuts input again. Input reopens only when the queue is
        // found empty.
        if(activeHazardsQueue.Count > 0)
        {
            GameTileHazard  nextHazardToExecute = activeHazardsQueue[0];
            
            activeHazardsQueue.RemoveAt(0);
            
            ExecuteHazard(nextHazardToExecute);
        }
        else
        {
            puzzleInputEnabled = true;
        }
    }
    
    private static void ExecuteHazard(GameTileHazard _hazard)
    {
        // Hazards outside the playfield region do nothing here, leaving input and the highlight as
        // they were.
        if(_hazard.CurrentRegion == PuzzleRegionEnum.Playfield)  //for story mode
        {
            PlayField.RemoveTileHighlight();
            
            puzzleInputEnabled = false;
            
            _hazard.ActivateTileEffect();
        }
    }
    
    
    //Tile Mgmt & Events
    //----------------------------------------------------------------------------------
    public static void OnTileBeginsMoving(GameTileBase gameTile)
    {
        // Any moving tile closes input until OnTileEndsMoving finds the list empty.
        movingTiles.Add(gameTile);
        puzzleInputEnabled = false;
    }
    
    public static void OnTileEndsMoving(GameTileBase gameTile)
    {
        // Hides the selection marker whenever a tile stops, whether or not other tiles still move.
        if(PlayField.selectionTile != null)
        {
            PlayField.selectionTile.active = false;
        }
        // Remove drops a single entry, so a tile added twice must end twice before input reopens.
        movingTiles.Remove(gameTile);
        
        puzzleInputEnabled = IsSafeToEnableInput();
        
        // The completion step, including hazard release, runs only after the last moving tile has
        // stopped.
        if(puzzleInputEnabled)
        {
            OnTileManipulationComplete();
        }
    }
    
    public static void OnTileManipulationComplete()
    {
        // Only story mode acts here; other modes keep input as OnTileEndsMoving set it.
        switch(PuzzleMode)
        {
            case GamePuzzleModeEnum.Story:
                CheckForSpecialExecution();
                break;
        }
    }
    
    private static bool IsSafeToEnableInput()
    {
        return movingTiles.Count == 0;
    }
    
    private static void CheckForGameOver()
    {
        if(isGameOver)
        {
            OnLoss();
        }
    }
    
    public static void EndGame()
    {
        OnLoss();
    }
    
    public static void CheckForPuzzleCompletion()
    {
        bool    solved = true;
        
        // Victory needs every playfield to report a win; the loop stops at the first one that has
        // not.
        for(int i = 0; i < playfields.Length; ++i)
        {
            if(!playfields[i].BWin)
            {
                solved = false;
                break;
            }
        }
        
        if(solved)
        {
            OnVictory();
        }
    }
    
    /// <summary>
    /// Freezes play on a win by turning input off, stopping the tick, playing the match sound if it
    /// is not already playing, pausing the timer and disabling hazard timers. Story mode adds the
    /// completion bonus through AdjustScore, which can still grant time bonuses. After 0.75 seconds
    /// ExecuteYouWin runs, and it schedules GoToPuzzleCompletionScreen 3 seconds later.
    /// </summary>
    public static void  OnVictory()
    {
        //Disable inputs
        InputManager.SetInputEnabled(false);
        
        //Stop ticking if was ticking
        if(AudioManager.IsSFXPlaying(AudioClipEnum.SFX_timer_low))
        {
            AudioManager.StopSFX(AudioClipEnum.SFX_timer_low);
        }
        
        if(!AudioManager.IsSFXPlaying(AudioClipEnum.SFX_normal_match))
        {
            AudioManager.PlaySFX(AudioClipEnum.SFX_normal_match);
        }

        //Stop game time
        gameTimer.PauseTimer();
        
        PlayField.DisableAllHazardTimers();

        if(PuzzleMode == GamePuzzleModeEnum.Story)
        {
            AdjustScore(DesignConfigValues.onPuzzleComplete);
        }

        LevelSelectNagScreenManager.CanShowPopup = true;

        //Go to youWin
        gameTimer.SetTimedFunction(new GameTimer.TimedFunction(ExecuteYouWin), 0.75f);
        
    }
    
    /// <summary>
    /// Only the first call while isGameOver is false does anything; EndGame also routes here. It
    /// stops the tick, removes the selection objects, collapses the board and waits for the longest
    /// collapse animation before GoToGameOverScreen. It then notifies the GUI objects, counts the
    /// loss and unlocks an achievement once three or more losses are stored.
    /// </summary>
    public static void OnLoss()
    {
        if(!isGameOver)
        {
            //Stop ticking if was ticking
            if(AudioManager.IsSFXPlaying(AudioClipEnum.SFX_timer_low))
            {
                AudioManager.StopSFX(AudioClipEnum.SFX_timer_low);
            }
            
            AudioManager.PlaySFX(AudioClipEnum.SFX_timer_out);
            
            // Set before the rest of the sequence, so a repeat call during the collapse delay does
            // nothing.
            isGameOver = true;
            DestroySelectionItems();
            
            PlayField.DisableAllHazardTimers();
            
            float longestAnimationPotential = PlayField.CollapseAllTilesOnPlayfield();

            //Pause Game Timer
            gameTimer.PauseTimer();
            
            //Diable input so player can no longer play
            InputManager.SetInputEnabled(false);
            
            //STart gameOver
            gameTimer.SetTimedFunction(new GameTimer.TimedFunction(GoToGameOverScreen), longestAnimationPotential);
            
            GameManager.GetGameStageParentObject(GameStageParentObjectEnum.GuiParentObject).BroadcastMessage("OnLoss");

            GameSaveManager.IncrementGameLoseCount();
			
			if (GameSaveManager.GetGameLoseCount() >= 3)
			{
				//Broadcast the Achievement
				OpenFeintGameLogicManager.UnlockAchievement(OpenFeintAchievementEnum.LoseManyTimes);

			}
        }
    }
    
    private static void DestroySelectionItems()
    {
        GameObject selectionBox = GameObject.Find("SelectionBox");
        GameObject.Destroy(selectionBox);
        
        GameObject selectionTile = GameObject.Find("SelectionTile");
        GameObject.Destroy(selectionTile);
    }
    
    public static void ExecuteYouWin()
    {
        AudioManager.PlaySFX(AudioClipEnum.SFX_level_win);
        PauseManager.SetPaused(false);
        GameManager.SetOverlayGameScreen(GameScreenEnum.YouWin);
        gameTimer.SetTimedFunction(new GameTimer.TimedFunction(GoToPuzzleCompletionScreen), 3.0f);
    }
    
    /// <summary>
    /// Saves the win: it unlocks the next story level, marks all story levels unlocked once past
    /// level 6, and keeps the score or time only when it beats the stored one. Levels 6 and below
    /// then show the completion screen and flag stickers for that level; later levels return to
    /// level select.
    /// </summary>
    public static void GoToPuzzleCompletionScreen()
    {
        //saves the game.
        GameSaveManager.NewLevelUnlocked(GameManager.CurrentGameLevel + 1, GamePuzzleModeEnum.Story);
       
       if(GameManager.CurrentGameLevel + 1 > 6) // for story mode
       {
            if(!GameSaveManager.AreAllLevelsUnlocked(GamePuzzleModeEnum.Story))
            {
                //all 6 levels unlocked
                GameSaveManager.SetAllLevelsUnlocked(GamePuzzleModeEnum.Story);
            }
       }
        //this only saves high score if higher than the previous one
        if(GameSaveManager.WhatIsHighestScore(currentLevel, GameManager.CurrentGameMode) < gameScore)
        {
            GameSaveManager.NewHighScore(currentLevel, gameScore, GameManager.CurrentGameMode);
        }
        
        //saves current time if lower than the one already stored
        
        if(GameSaveManager.WhatIsTheBestTime(currentLevel, GameManager.CurrentGameMode) > GameTimer.CurrentTime
            || GameSaveManager.WhatIsTheBestTime(currentLevel, GameManager.CurrentGameMode) == 0.0f)
        {
            // Reached when the new time is lower or the stored best is exactly 0.0, so the first
            // recorded clear always stores its time.
            GameSaveManager.NewBestTime(currentLevel, GameTimer.CurrentTime, GameManager.CurrentGameMode);
        }
        
        // Input was turned off in OnVictory and is reopened here before the next screen.
        InputManager.SetInputEnabled(true);

        if(GameManager.CurrentGameLevel <= 6)//story mode
        {
            GameManager.SetPrimaryGameScreen(GameScreenEnum.PuzzleComplete);
            GameSaveManager.SetStickersWaitingOnLevel(GameManager.CurrentGameLevel);
        }
        else //for smash
        {
            //Go to level select screen
            GameManager.SetPrimaryGameScreen (Globals.GetProperLevelSelectScreen());
        }
    }
    
    public static void GoToGameOverScreen()
    {
        // Reopens the input that OnLoss turned off so the game-over menu can be used.
        InputManager.SetInputEnabled(true);
        GameManager.SetOverlayGameScreen(GameScreenEnum.GameOverMenu);
    }
    
    public static void DestroyAllGameObjects()
    {
        // Removes the puzzle's scene objects: the timer made in SetupTimer and every child of
        // PuzzleParent, including the trap door sprites.
        GameObject puzzleParent = GameObject.Find("PuzzleParent");
        
        //Destroy timer
        GameObject.Destroy(timerObject);
        
        //destroy all children within puzzle parent
        foreach(Transform child in puzzleParent.transform)
        {
            // Unity defers Destroy to the end of the frame, so destroying children while walking
            // the transform does not disturb the loop.
            GameObject.Destroy(child.gameObject);
        }
    }
    
    public static void ResetPuzzle()
    {
        // Resets only the first playfield.
        playfields[0].ResetPlayfield();
    }
    
    public static void PushTileFromLauncher()
    {
    }
    
    public static void SavePuzzleTiles(out List<GameTileBase.GameTileSaveData> _savedBoardTiles)
    {
        // Returns the first playfield's tiles as the same save data that SetupTilesOnBoard reads
        // when a puzzle is rebuilt.
        _savedBoardTiles = PlayField.GetTilesOnBoard();
    }
}
