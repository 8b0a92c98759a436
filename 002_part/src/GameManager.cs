using UnityEngine;

 public static class GameManager {

    private const ushort loadScreenVisitsBetweenGarbageCollection = 5; // How many times the load screen is visited before calling garbage collection
    private const float sceneCleanupKludgeYieldTime = 0.01f;

    // References

    private static GameScreenEnum currentGameScreen = GameScreenEnum.None;
    private static GameScreenEnum lastGameScreen = GameScreenEnum.None;
    private static GameObject masterSceneObject;
    /// <summary>
    /// Indexed by GameStageParentObjectEnum cast to int; the constructor allocates exactly 3 slots.
    /// </summary>
    private static GameObject[] gameStageParentObjects; // Must match GameStageParentObjectEnum length.
    private static GameObject loadScreenParentObject;
    private static GamePuzzleModeEnum curGameMode = GamePuzzleModeEnum.None;
    private static Puzzle curPuzzle = null;
    private static int curGameLevel = 0;
    private static bool canFullScreenBeOverridden = false;
    private static bool canApplyDesktopSettings = false;
    private static GameScreenEnum deferredLoadingGameScreen = GameScreenEnum.None;
    private static object[] deferredLoadingArgs = null;
    private static LevelCompleteStickerManager stickerManager = new LevelCompleteStickerManager();
    private static ushort garbageCollectionCounter = 0;

    #region Getters/Setters

    public static GameScreenEnum CurrentGameScreen { get { return currentGameScreen; } }
    public static GamePuzzleModeEnum CurrentGameMode { get { return curGameMode; } }
    public static int CurrentGameLevel { get { return curGameLevel; } }
    public static LevelCompleteStickerManager StickerManager { get { return stickerManager; } }
    public static Puzzle CurPuzzle { get { return curPuzzle; } }
    public static GameScreenEnum DeferredLoadingGameScreen { get { return deferredLoadingGameScreen;} }
    public static GameScreenEnum LastGameScreen { get { return lastGameScreen; } }
    public static GameObject MasterSceneObject { get { return masterSceneObject; } }

    public static bool CanFullScreenBeOverridden { 
        get { return canFullScreenBeOverridden; }
        set { canFullScreenBeOverridden = value; }
    }

    public static bool CanApplyDesktopSettings {
        get { return canApplyDesktopSettings; }
        set { canApplyDesktopSettings = value; }
    }

    #endregion Getters/Setters

    static GameManager() {
        masterSceneObject = GameObject.Find("MasterSceneObject");
        // Each parent must exist in the scene when the class is first touched, or the loops over
        // this array fail on a null entry.
        gameStageParentObjects = new GameObject[(int)GameStageParentObjectEnum.Max];
        gameStageParentObjects[(int)GameStageParentObjectEnum.GuiParentObject] = GameObject.Find("GuiParent");
        gameStageParentObjects[(int)GameStageParentObjectEnum.GuiOverlayParentObject] = GameObject.Find("GuiOverlayParent");
        gameStageParentObjects[(int)GameStageParentObjectEnum.PuzzleParentObject] = GameObject.Find("PuzzleParent");
        loadScreenParentObject = GameObject.Find("LoadScreenParent");

        // Kludge for setting the 3d font size. During preview, the setting in TextFonts.cs is being ignored.
        Firebrand3dText.UniversalFontScale = 0.71429f;
    }

    #region Primary Game Screens

    /** 
     *  Sets the primary GUI prefab for the game. Also set the level, if loading into puzzle level.
     *  
     *  The loading effect will be run before the new GUI prefab is loaded.
     */
    public static void SetPrimaryGameScreen(GameScreenEnum gameScreen) {
        SetPrimaryGameScreen(gameScreen, false, null);
    }

    /** 
     *  Sets the primary GUI prefab for the game. Also set the level, if loading into puzzle level.
     *  
     *  @skipLoadingScreen - If true, the loading effect will NOT run and the new GUI prefab will be loaded immediately.
     *  @args - A stack of parameters to pass in before playing a load effect; used by puzzle level.
     */
    public static void SetPrimaryGameScreen(GameScreenEnum gameScreen, bool skipLoadingEffect, object[] args) {
        // Call this inside the specific load operation loop.
        PerformClosingOperations();

        // Without the loading effect, input is never disabled and the load-complete broadcast is
        // delayed by sceneCleanupKludgeYieldTime instead of waiting for the exit effect.
        if (skipLoadingEffect) {
            // Skipping the loading screen effect.
            ExecuteSetPrimaryScreenChangeOperations(gameScreen, args);

            // Do this on a kludge yield. Work around a duplicate animation tween IDs warning that happens
            // when a new level is loaded on top of an existing level without a cleanup.
            KludgeYielder.KludgeYield(
                    // The delegate to execute.
                    new KludgeYielder.KludgeYieldDelegateNoParams(BroadCastLoadCompleteMessage),
                    GameManager.sceneCleanupKludgeYieldTime);
        } else {
            // Loading screen effect is on.
            deferredLoadingGameScreen = gameScreen;
            // Phase 2 reads these once the loading GUI is up; they stay set until phase 3 clears
            // them, so a second call before then overwrites the pending screen.
            deferredLoadingArgs = args;

            // Only phase 1 is started here. Phases 2 and 4 are public and are called later by the
            // loading GUI to finish the transition.
            ExecuteLoadScreenTransitionPhase1();
        }

    }

    private static void PerformClosingOperations() {
        foreach (GameObject obj in gameStageParentObjects) {
            obj.BroadcastMessage("PerformClosingOperations", SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// If no screen has been shown yet, lastGameScreen is None and that value is passed on as the
    /// target.
    /// </summary>
    public static void ReturnToLastPrimaryGameScreen() {
        SetPrimaryGameScreen(lastGameScreen, false, null);
    }

    public static void ReturnToLastPrimaryGameScreen(bool skipLoadingEffect, object[] args) {
        SetPrimaryGameScreen(lastGameScreen, skipLoadingEffect, args);
    }

    #endregion Primary Game Screens

    #region Overlay Screens

    /**
     * Sets the overlay GUI prefab for the game. Shadow overlay is automatically applied.
     *  
     *  Note that Overlay screens don't run a loading effect.
     */
    public static void SetOverlayGameScreen(GameScreenEnum gameScreen) {
        // Cleanup any overlay screens before doing anything.
        GameManager.RemoveOverlayGameScreens();

        // Kludge yield the set game screen. This gives the current overlay gui a chance to cleanup and self-destruct before the new overlay gui is loaded into the scene.
        object[] kludgeYieldParams = new object[2];
        // The prefab and parent are resolved now and passed through, so the delayed call uses the
        // values current at request time.
        kludgeYieldParams[0] = PrefabLibrary.GetGuiPrefab(gameScreen);
        kludgeYieldParams[1] = gameStageParentObjects[(int)GameStageParentObjectEnum.GuiOverlayParentObject];
        KludgeYielder.KludgeYield(
                // The delegate to execute.
                new KludgeYielder.KludgeYieldDelegateWithParams(SetOverlayGameScreenKludge),
                kludgeYieldParams,
                GameManager.sceneCleanupKludgeYieldTime );
    }

    /**
      * Removes any Overlay Screens from the screen
      */ 
    public static void RemoveOverlayGameScreens() {
        CleanupStageParent(gameStageParentObjects[(int)GameStageParentObjectEnum.GuiOverlayParentObject]);
    }

    #endregion Overlay Screens

    #region Shared Helper Methods

    /**
     * Helper method for returning a references to the stage parent objects.
     */ 
    public static GameObject GetGameStageParentObject(GameStageParentObjectEnum parentObj) {
        return gameStageParentObjects[(int)parentObj];
    }

    #endregion Shared Helper Methods

    #region Loading Screen Transition Operations

    private static void ExecuteLoadScreenTransitionPhase1() {
        // Input stays off from here until phase 4.
        InputManager.SetInputEnabled(false);
        AddGuiPrefabToStage(PrefabLibrary.GetGuiPrefab(GameScreenEnum.Loading), loadScreenParentObject);
    }

    public static void ExecuteLoadScreenTransitionPhase2() {

        // Load the new scene's assets into memoryo.
        ExecuteSetPrimaryScreenChangeOperations(deferredLoadingGameScreen, deferredLoadingArgs);

        // Kludge yield to let the new scene's assets load.
        KludgeYielder.KludgeYield(
                new KludgeYielder.KludgeYieldDelegateNoParams(ExecuteLoadScreenTransitionPhase3),
                GameManager.sceneCleanupKludgeYieldTime); 
    }

    private static void ExecuteLoadScreenTransitionPhase3() {
        // Reset these for security.
        deferredLoadingGameScreen = GameScreenEnum.None;
        deferredLoadingArgs = null;

        // Get reference to loading gui script.
        LoadingGuiScript loadingGuiScript = GameObject.Find("LoadingGUI(Clone)").GetComponent<LoadingGuiScript>();

        // Runs a garbage collection every so often, rather than every load screen visit.
        garbageCollectionCounter++;
        // Collection runs on every fifth visit. The counter resets to 0 so it never wraps the
        // ushort. On those visits the exit effect starts only when the collector calls back.
        if (garbageCollectionCounter >= GameManager.loadScreenVisitsBetweenGarbageCollection) {
            garbageCollectionCounter = 0;
            GarbageCollector.OnGcCompleteDelegateNoParams gcComplete = new GarbageCollector.OnGcCompleteDelegateNoParams(loadingGuiScript.PlayExitLoadingTransitionEffect);
            GarbageCollector.ExecuteGC(gcComplete);
        } else {
            loadingGuiScript.PlayExitLoadingTransitionEffect();
        }

    }

    /// <summary>
    /// Input is re-enabled only after the loading GUI is destroyed, matching the disable in phase
    /// 1.
    /// </summary>
    public static void ExecuteLoadScreenTransitionPhase4() {
        CleanupStageParent(loadScreenParentObject);
        InputManager.SetInputEnabled(true);
        BroadCastLoadCompleteMessage();
    }

    private static void ExecuteSetPrimaryScreenChangeOperations(GameScreenEnum gameScreen, object[] args) {

        // Update game variables.
        lastGameScreen = currentGameScreen;
        currentGameScreen = gameScreen;

        // Cleanup functions
        if (lastGameScreen == GameScreenEnum.Puzzle) {
            // Runs before CleanupStage so the puzzle's own objects and music are torn down while
            // the screen is still marked as left.
            PuzzlePrimaryScreenCleanup();
        }

        // Cleanup the current GUI prefabs.
        CleanupStage();

        // Put the game screen parameter at the beginning of the args stack. Args is a param stack that is being converted to
        // a parameter list.
        int argLength = args != null ? args.Length : 0;
        // One extra slot holds the screen at index 0, so the kludge yield can carry both through a
        // single object[]. Example: args {3, true, mode} becomes {Puzzle, 3, true, mode}; null
        // args become {gameScreen}.
        object[] mergedParams = new object[argLength + 1];
        mergedParams[0] = gameScreen;
        if (argLength > 0) {
            for (int i = 1; i < mergedParams.Length; i++) {
                mergedParams[i] = args[i - 1];
            }
        }


        // If this is the very first scene transition, set the GUI immediately.
        // Otherwise kludge yield the set GUI.
        if (lastGameScreen == GameScreenEnum.None ) {
            // With no previous screen there is nothing being destroyed yet, so the GUI can be
            // added in the same frame.
            ExecuteSetPrimaryScreenChangeOperationsKludgeYield(mergedParams);
        } else {
            // Destroy only takes effect at the end of the frame, so adding the new GUI 0.1s later
            // keeps old and new prefabs from coexisting under the same parent.
            KludgeYielder.KludgeYield(
                // The delegate to execute.
                new KludgeYielder.KludgeYieldDelegateWithParams(ExecuteSetPrimaryScreenChangeOperationsKludgeYield),
                mergedParams,
                0.1f);
        }
    }

    // This kludge is necessary because duplicate Puzzle objects will get created if we don't give the garbage collector a chance to cleanup.
    private static void ExecuteSetPrimaryScreenChangeOperationsKludgeYield(object[] inputParameters) {
        GameScreenEnum gameScreen = (GameScreenEnum)inputParameters[0];

        // Split the remaining parameters back off into their own list.
        object[] args = null;
        // A one-element array means no caller args were given, so args stays null rather than an
        // empty array.
        if( inputParameters.Length > 1){
            args = new object[inputParameters.Length - 1];
            for (int i = 1; i < inputParameters.Length; i++) {
                args[i - 1] = inputParameters[i];
            }
        }

        // Create New GUI prefabs.
		AddGuiPrefabToStage(PrefabLibrary.GetGuiPrefab(gameScreen), gameStageParentObjects[(int)GameStageParentObjectEnum.GuiParentObject]);

        // Execute any specific game operations pertaining to the new game screen.
        if (currentGameScreen == GameScreenEnum.Puzzle) {
            // Puzzle args arrive in caller order: args[0] is the level (int), args[1] the
            // saved-data flag (bool), args[2] the game mode. The mode is stored before setup
            // because the Puzzle constructor reads curGameMode. A puzzle load with fewer than
            // three args throws here.
            curGameMode = (GamePuzzleModeEnum)args[2];
            PuzzlePrimaryScreenSetup((int)args[0], (bool)args[1]);
        }

    }

    private static void BroadCastLoadCompleteMessage() {
        MasterSceneObject.BroadcastMessage("OnLoadEffectComplete", SendMessageOptions.DontRequireReceiver);
    }

    #endregion Loading Screen Transition Operations

    #region Scene Cleanup Operations

    /*
     * Cleans up the stage gui prefabs.
     */
    private static void CleanupStage() {
        foreach (GameObject obj in gameStageParentObjects) {
            CleanupStageParent(obj);
        }
    }

    // Cleans up stage parent, destroying all child objects.
    private static void CleanupStageParent(GameObject stageParent) {
        // Iterates from the last child down so indices stay valid. Destroy is deferred, so
        // childCount is unchanged until the frame ends.
        for (int i = stageParent.transform.childCount - 1; i >= 0; i--) {
            GameObject.Destroy(stageParent.transform.GetChild(i).gameObject);
        }
    }

    #endregion Scene Cleanup Operations

    #region State Functions

    private static void AddGuiPrefabToStage(GameObject guiPrefab, GameObject stageParent) {
        GameObject newSceneObject = (GameObject)GameObject.Instantiate(guiPrefab);
        newSceneObject.transform.parent = stageParent.transform;
        newSceneObject.transform.localPosition = Vector3.zero;

        // Add shadow overlay if we are loading up an overlay prefab.
        if (stageParent == gameStageParentObjects[(int)GameStageParentObjectEnum.GuiOverlayParentObject]) {
            GameObject shadowPrefab = (GameObject)GameObject.Instantiate(PrefabLibrary.GetGuiPrefab(GameScreenEnum.ShadowOverlay));
            shadowPrefab.transform.parent = gameStageParentObjects[(int)GameStageParentObjectEnum.GuiOverlayParentObject].transform;
            // z = 10 places the shadow behind the overlay GUI placed at local z = 0.
            shadowPrefab.transform.localPosition = new Vector3(0, 0, 10); // Anchor it in the background of the Overlay parent.
        }
    }

    // Returns true if all game stage child objects were cleaned.
	private static bool IsStageCleaned() {
		bool retVal = true;
		for(int i = 0; i < gameStageParentObjects.Length; i++) {
			if(gameStageParentObjects[i].transform.childCount > 0)
				retVal = false;
		}
		return retVal;
	}

    /**
     *  Puzzle Game Functions.
     */ 
    private static void SetOverlayGameScreenKludge(object[] inputParams) {
        AddGuiPrefabToStage((GameObject)inputParams[0], (GameObject)inputParams[1]);
    }

    // curPuzzle Functions
    private static void PuzzlePrimaryScreenSetup(int _desiredLevel, bool savedPuzzleData) {// _desiredLevel refers to the level the initial curPuzzle should load into
        // Refuses a second puzzle and keeps the existing level and mode. The music does not change
        // in that case.
        if (curPuzzle != null) {
            Debug.LogError("GameManager.CreateNewPuzzle. Trying to create curPuzzle when curPuzzle already exists.");
            return;
        }
        curGameLevel = _desiredLevel;
        if (savedPuzzleData && GameSaveManager.SavedPuzzleData.LevelNumber == _desiredLevel) {
            // The saved puzzle is built once; from then on it is the puzzle in play.
            curPuzzle = new Puzzle(GameSaveManager.SavedPuzzleData);
            GameSaveManager.ClearPuzzleData();
        } else {
            curPuzzle = new Puzzle(_desiredLevel, curGameMode);
        }

        // Load appropriate music
        PuzzleGuiScript.PlayPuzzleMusic(curGameLevel);
    }

    // Destroys all 3D content related to the curPuzzle, and nulls it.
    private static void PuzzlePrimaryScreenCleanup() {
        // Leaves curGameLevel and the music untouched when there is no puzzle.
        if (curPuzzle == null) {
            Debug.LogError("GameManager.DestroyCurrentPuzzle. Trying to destroy curPuzzle when curPuzzle is null.");
            return;
        }

        // Destroy curPuzzle-side GameObjects
        Puzzle.DestroyAllGameObjects();

        curPuzzle = null;
        curGameLevel = 0;

        AudioManager.PlayMusic(AudioClipEnum.MUSIC_Peldelin_opening);
    }

    #endregion State Functions

}
