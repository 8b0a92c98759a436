/*
 * Checks the Story level select against saves seeded through GameSaveManager. The areas covered
 * are padlocks and their one-off drop animation, the sliding level panel and its score and time
 * text, the play buttons for each mode, and the purchase nag on the locked variant. Save clears
 * the save before unlocking, so each test sees only its own progress. Tests that lock the game or
 * raise the nag flag undo it in a finally block, because the game is shared by every test in the
 * collection.
 */
using UnityEngine;
using Xunit;

/// <summary>Level select: the levels and their locks, the level panel, the way into a puzzle, the purchase nag, the way back.</summary>
[Collection("game")]
public class LevelSelectTests
{
    // A save whose highest unlocked Story level is _highest, with its unlock still to play or not.
    static void Save(int _highest, bool _unlockToPlay)
    {
        GameSaveManager.CleanGameSaveData();
        GameSaveManager.NewLevelUnlocked(_highest, GamePuzzleModeEnum.Story);
        if (!_unlockToPlay)
        {
            // Marks the Story unlock animation as already played, so level _highest shows open at
            // once instead of dropping its padlock on the next visit.
            GameSaveManager.HasPlayedUnlockAnimation(GamePuzzleModeEnum.Story);
        }
    }

    static LevelSelectInformation Info()
    {
        return GameObject.Find("LevelSelectBackground").GetComponent<LevelSelectInformation>();
    }

    static bool IsLocked(int _level)
    {
        // A level counts as locked while a LockPrefab clone is a direct child of its Level_
        // object.
        return GameObject.Find("Level_" + _level).transform.FindChild("LockPrefab(Clone)") != null;
    }

    static GameObject Nag()
    {
        // Null when no nag dialog is a direct child of the overlay stage.
        Transform nag = GameObject.Find("GuiOverlayParent").transform.FindChild("NagDialog(Clone)");
        return nag == null ? null : nag.gameObject;
    }

    [Fact]
    public void LevelsAboveTheHighestUnlockedStoryLevelKeepTheirLocks()
    {
        Save(3, false);
        GameWorld.GoTo(GameScreenEnum.LevelSelect);
        for (int level = 1; level <= 6; level++)
        {
            // With 3 as the highest unlocked level, levels 1 to 3 have no padlock and an active
            // first child, while levels 4 to 6 are padlocked and their first child is inactive.
            Assert.Equal(level > 3, IsLocked(level));
            Assert.Equal(level <= 3, GameObject.Find("Level_" + level).transform.GetChild(0).gameObject.active);
        }
        GameWorld.Tap("Level_5");
        // Tapping a padlocked level opens no panel.
        Assert.False(Info().PanelIsOpen);
    }

    [Fact]
    public void ANewlyUnlockedLevelDropsItsPadlockOnce()
    {
        Save(2, true);
        GameWorld.GoTo(GameScreenEnum.LevelSelect);
        // Just after arrival the newly unlocked level 2 still wears its padlock. Four seconds
        // later the padlock has fallen and the level's first child sits at scale 0.85.
        Assert.True(IsLocked(2));
        EngineHost.RunSeconds(4f);
        Assert.False(IsLocked(2));
        Assert.Equal(0.85f, GameObject.Find("Level_2").transform.GetChild(0).localScale.x, 3);
        // The animation plays once: its flag is cleared, and the next visit shows level 2 open at
        // once while level 3 stays locked.
        Assert.False(GameSaveManager.ShouldPlayUnlockAnimation(GamePuzzleModeEnum.Story));
        GameWorld.GoTo(GameScreenEnum.LevelSelect);
        Assert.False(IsLocked(2));
        Assert.True(IsLocked(3));
    }

    [Fact]
    public void ALevelTapOpensItsPanelAndTheExpandButtonClosesIt()
    {
        Save(2, false);
        GameSaveManager.NewHighScore(2, 1234, GamePuzzleModeEnum.Story);
        GameSaveManager.NewBestTime(2, 125.7f, GamePuzzleModeEnum.Story);
        GameWorld.GoTo(GameScreenEnum.LevelSelect);
        Transform panel = GameObject.Find("EditorPanel").transform;
        float closedX = panel.position.x;
        GameWorld.Tap("Level_2");
        EngineHost.RunSeconds(0.5f);
        Assert.Equal(2, Info().level);
        Assert.True(Info().PanelIsOpen);
        // While open, the panel sits 115 units left of its closed x, and it returns there when
        // closed.
        Assert.Equal(closedX - 115f, panel.position.x, 1);
        Assert.Equal(LocalizationManager.GetLocalizedString("Level_2_Story"), GameObject.Find("StoryText").GetComponent<TextMesh>().text);
        Assert.Equal("1,234", GameObject.Find("ScoreValues").GetComponent<TextMesh>().text);
        // The 125.7-second best time is shown as minutes and whole seconds, 2:05, with the
        // fraction dropped. The 1234 score is shown with a group separator.
        Assert.Equal("2:05", GameObject.Find("TimeValues").GetComponent<TextMesh>().text);
        Assert.Equal("2:05", GameObject.Find("TimeValue").GetComponent<TextMesh>().text);
        Assert.Same(Resources.Load("LevelTargetImages/Level2PictureTileMaterial"), GameObject.Find("SolutionImage").renderer.sharedMaterial);
        GameWorld.Tap("ExpandButton");
        EngineHost.RunSeconds(0.5f);
        Assert.False(Info().PanelIsOpen);
        Assert.Equal(closedX, panel.position.x, 1);
        Assert.Null(GameObject.Find("ShadowOverlayGUI"));
    }

    [Theory]
    [InlineData("PlayButton", GamePuzzleModeEnum.Story)]
    [InlineData("ClassicPlayButton", GamePuzzleModeEnum.Classic)]
    [InlineData("PlayArrow", GamePuzzleModeEnum.Story)]
    public void APlayButtonStartsTheSelectedLevelInItsMode(string _button, GamePuzzleModeEnum _mode)
    {
        Save(2, false);
        GameWorld.GoTo(GameScreenEnum.LevelSelect);
        GameWorld.Tap("Level_2");
        // Each row taps level 2 and then one play control; the row's mode is the one the puzzle
        // must start in.
        GameWorld.Tap(_button);
        EngineHost.RunSeconds(4f);
        Assert.Equal(GameScreenEnum.Puzzle, GameManager.CurrentGameScreen);
        Assert.Equal(2, GameManager.CurrentGameLevel);
        Assert.Equal(_mode, GameManager.CurrentGameMode);
    }

    [Fact]
    public void AfterAWinTheLockedLevelSelectNagsAndTheStoreRefusesThePurchase()
    {
        RuntimePlatform platform = Application.platform;
        try
        {
            // The game is locked before progress is seeded. The finally block restores the
            // platform and reloads an unlocked save, so later tests find the game unlocked.
            GameWorld.LoadSave(true);
            Save(2, false);
            LevelSelectNagScreenManager.CanShowPopup = true;
            GameWorld.GoTo(GameScreenEnum.MainMenu);
            GameWorld.Tap("StoryButton");
            EngineHost.RunSeconds(4f);
            Assert.Equal("LockedLevelSelectGUI(Clone)", GameWorld.Screen("GuiParent").name);
            // Reaching the locked level select through the Story button clears the nag flag, and
            // the feature text names Classic mode.
            Assert.False(LevelSelectNagScreenManager.CanShowPopup);
            Assert.Contains("Classic mode", GameObject.Find("FeatureText").GetComponent<TextMesh>().text);
            // On iPhone, tapping Purchase leaves no nag open and the game still locked.
            Application.platform = RuntimePlatform.IPhonePlayer;
            GameWorld.Tap("Purchase");
            Assert.Null(Nag());
            Assert.True(GameSaveManager.IsGameLocked());
            GameWorld.Tap("Level_1");
            // Level 1 can still be opened on the locked screen.
            Assert.True(Info().PanelIsOpen);
        }
        finally
        {
            Application.platform = platform;
            GameWorld.LoadSave(false);
        }
    }

    [Fact]
    public void TheNagWaitsForAWinPastTheFirstLevelOrForThePadlockToFall()
    {
        try
        {
            GameWorld.LoadSave(true);
            Save(2, false);
            LevelSelectNagScreenManager.CanShowPopup = false;
            GameWorld.GoTo(GameScreenEnum.LockedLevelSelect);
            // Without the CanShowPopup flag no nag appears.
            Assert.Null(Nag());

            Save(1, false);
            LevelSelectNagScreenManager.CanShowPopup = true;
            GameWorld.GoTo(GameScreenEnum.LockedLevelSelect);
            // With only level 1 unlocked, the flag is used up, yet no nag appears.
            Assert.Null(Nag());
            Assert.False(LevelSelectNagScreenManager.CanShowPopup);

            Save(2, false);
            LevelSelectNagScreenManager.CanShowPopup = true;
            GameWorld.GoTo(GameScreenEnum.LockedLevelSelect);
            // NotNow closes the nag that the flag raised on arrival.
            GameWorld.Tap("NotNow");
            Assert.Null(Nag());

            Save(3, true);
            LevelSelectNagScreenManager.CanShowPopup = true;
            GameWorld.GoTo(GameScreenEnum.LockedLevelSelect);
            // With a fresh unlock still to play, the nag waits: none shows while the padlock is
            // on, and it appears once the padlock has fallen four seconds later.
            Assert.True(IsLocked(3));
            Assert.Null(Nag());
            EngineHost.RunSeconds(4f);
            Assert.NotNull(Nag());
            GameWorld.Tap("DetailsButton");
            // DetailsButton also closes the nag.
            Assert.Null(Nag());
        }
        finally
        {
            // The flag is lowered even when an assertion fails, so later visits to the locked
            // screen show no nag.
            LevelSelectNagScreenManager.CanShowPopup = false;
            GameWorld.LoadSave(false);
        }
    }

    [Fact]
    public void TheMainMenuButtonLeadsBackToTheMenu()
    {
        GameWorld.GoTo(GameScreenEnum.LevelSelect);
        GameWorld.Tap("MainMenuButton");
        EngineHost.RunSeconds(4f);
        Assert.Equal(GameScreenEnum.MainMenu, GameManager.CurrentGameScreen);
        Assert.Equal("MenuGUI(Clone)", GameWorld.Screen("GuiParent").name);
    }
}
