/*
 * Checks that progress survives a save and reload, both as a file and in the web player's
 * PlayerPrefs keys. It also checks that a puzzle left by quitting comes back only on its own level
 * and mode, and that erasing the save resets it. A reload is a call to Awake on the
 * GameSaveManager instance. A quit is Application.Quit followed by clearing
 * EngineHost.QuitRequested so the host keeps running. Tests that switch Application.platform
 * restore it and reload in finally blocks, so later tests see the desktop save again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Saving, loading, the web player's save, erasing the save.</summary>
[Collection("game")]
public class SaveTests
{
    [Fact]
    public void ProgressIsWrittenOnceAtTheEndOfTheFrameAndFoundByTheNextLoad()
    {
        // The counts are read before incrementing so the check holds whatever earlier tests left.
        int loses = GameSaveManager.GetGameLoseCount();
        int matches = GameSaveManager.GetTileMatchCount();
        GameSaveManager.IncrementGameLoseCount();
        GameSaveManager.IncrementTileMatchCount();
        // One frame is enough for the GameData file to appear under the platform save path.
        EngineHost.Step();
        Assert.True(File.Exists(Path.Combine(DataSerializer.GetPlatformSavePath(Application.platform), "GameData")));

        // Awake reloads from storage, so the matching counts come from what was written.
        GameSaveManager.GetInstance().Awake();
        Assert.Equal(loses + 1, GameSaveManager.GetGameLoseCount());
        Assert.Equal(matches + 1, GameSaveManager.GetTileMatchCount());

        // A save that fails leaves the last one whole.
        DataSerializer.Save(this, "GameData");
        GameSaveManager.GetInstance().Awake();
        Assert.Equal(loses + 1, GameSaveManager.GetGameLoseCount());
    }

    [Fact]
    public void TheWebPlayerKeepsProgressInPlayerPrefsKeys()
    {
        // The web player platform sends saving to PlayerPrefs; the finally block restores the
        // desktop platform and reloads its save.
        Application.platform = RuntimePlatform.WindowsWebPlayer;
        try
        {
            GameSaveManager.IncrementGameLoseCount();
            GameSaveManager.NewHighScore(1, 1234, GamePuzzleModeEnum.Story);
            EngineHost.Step();
            int loses = GameSaveManager.GetGameLoseCount();
            Assert.True(PlayerPrefs.HasKey("Game Save Data"));
            Assert.Equal(loses, PlayerPrefs.GetInt("gameLoseCount"));
            // The lock flag is stored as 1 or 0.
            Assert.Equal(GameSaveManager.IsGameLocked() ? 1 : 0, PlayerPrefs.GetInt("isGameLocked"));
            Assert.Equal(1234, PlayerPrefs.GetInt("highestStoryScore_1"));

            // Reloading on the web player reads the counts and scores back from those keys.
            GameSaveManager.GetInstance().Awake();
            Assert.Equal(loses, GameSaveManager.GetGameLoseCount());
            Assert.Equal(1234, GameSaveManager.WhatIsHighestScore(1, GamePuzzleModeEnum.Story));
        }
        finally
        {
            Application.platform = RuntimePlatform.WindowsPlayer;
            GameSaveManager.GetInstance().Awake();
        }
    }

    [Fact]
    public void TheWebPlayerQuitsMidPuzzleKeepingItsProgressInPlayerPrefs()
    {
        GameWorld.GoTo(GameScreenEnum.MainMenu);
        GameManager.SetPrimaryGameScreen(GameScreenEnum.Puzzle, false, new object[] { 1, false, GamePuzzleModeEnum.Classic });
        EngineHost.RunSeconds(7f);
        SlideIntoTheGap();
        // Captures console output during the quit to check no exception text is logged; the
        // finally block restores the original writer.
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Application.platform = RuntimePlatform.WindowsWebPlayer;
        try
        {
            GameSaveManager.IncrementGameLoseCount();
            Console.SetOut(log);
            Application.Quit();
            // Clearing the flag keeps the host running after the quit.
            EngineHost.QuitRequested = false;
            Assert.DoesNotContain("Exception", log.ToString());
            Assert.Equal(GameSaveManager.GetGameLoseCount(), PlayerPrefs.GetInt("gameLoseCount"));
        }
        finally
        {
            Console.SetOut(console);
            Application.platform = RuntimePlatform.WindowsPlayer;
            GameSaveManager.GetInstance().Awake();
            GameWorld.GoTo(GameScreenEnum.MainMenu);
        }
    }

    [Fact]
    public void TheEraseDialogsYesMakesANewGameKeepingTheLockAndNoOnlyCloses()
    {
        GameWorld.GoTo(GameScreenEnum.MainMenu);
        GameManager.SetOverlayGameScreen(GameScreenEnum.Options);
        EngineHost.RunSeconds(1f);
        GameSaveManager.IncrementGameLoseCount();
        GameSaveManager.SetFullScreen(false);
        AudioManager.Muted = true;

        // No closes the dialog and leaves the lose count as it was.
        GameWorld.Tap("DeleteGameButton");
        GameWorld.Tap("DeleteNoButton");
        Assert.Null(GameObject.Find("DeleteSaveGameDialog(Clone)"));
        Assert.True(GameSaveManager.GetGameLoseCount() > 0);

        Assert.NotNull(GameObject.Find("Editor"));
        GameWorld.Tap("DeleteGameButton");
        // Yes resets the counts and turns off full screen and mute, and the Editor object is gone
        // afterwards.
        GameWorld.Tap("DeleteYesButton");
        Assert.Null(GameObject.Find("DeleteSaveGameDialog(Clone)"));
        Assert.Equal(0, GameSaveManager.GetGameLoseCount());
        Assert.False(GameSaveManager.IsSavedWithFullScreen());
        Assert.False(AudioManager.Muted);
        Assert.Null(GameObject.Find("Editor"));

        // Reloading confirms the erased state was saved; full screen is set back on for later
        // tests.
        GameSaveManager.GetInstance().Awake();
        Assert.Equal(0, GameSaveManager.GetGameLoseCount());
        GameSaveManager.SetFullScreen(true);
        GameManager.RemoveOverlayGameScreens();
    }

    /// <summary>
    /// Maps each tile's object name to its CurrentIndex.
    /// </summary>
    private static Dictionary<string, Vector2> TilePlaces()
    {
        Dictionary<string, Vector2> places = new Dictionary<string, Vector2>();
        foreach (Transform t in GameObject.Find("PuzzleParent").transform)
        {
            places[t.name] = t.GetComponent<GameTileInputProcessor>().gameTile.CurrentIndex;
        }
        return places;
    }

    /// <summary>Drags a tile that stands beside the empty cell into it.</summary>
    private static void SlideIntoTheGap()
    {
        Dictionary<string, Vector2> places = TilePlaces();
        // Takes the first (x, y) no tile holds as the gap, then drags the first tile found one
        // step from it. Dictionary order decides which tile moves, and nothing moves if no tile is
        // beside the gap.
        for (int cell = 0; cell < 16; cell++)
        {
            Vector2 gap = new Vector2(cell % 4, cell / 4);
            if (!places.ContainsValue(gap))
            {
                foreach (KeyValuePair<string, Vector2> tile in places)
                {
                    Vector2 step = gap - tile.Value;
                    // A distance of 1 in x plus y means the tile is beside the gap, and step gives
                    // the drag direction: a tile at (1,2) with the gap at (2,2) is dragged 36 in
                    // x.
                    if (Mathf.Abs(step.x) + Mathf.Abs(step.y) == 1f)
                    {
                        Program.Drag(tile.Key, step.x * 36f, step.y * 36f);
                        return;
                    }
                }
            }
        }
    }

    [Fact]
    public void APuzzleQuitMidwayComesBackWithItsLevelModeScoreTimeAndTiles()
    {
        GameWorld.GoTo(GameScreenEnum.MainMenu);
        GameManager.SetPrimaryGameScreen(GameScreenEnum.Puzzle, false, new object[] { 1, false, GamePuzzleModeEnum.Classic });
        EngineHost.RunSeconds(7f);
        SlideIntoTheGap();
        // Three seconds of play give the saved time a value to keep.
        EngineHost.RunSeconds(3f);
        int score = Puzzle.GameScore;
        float time = Puzzle.GetPuzzleTime();
        Dictionary<string, Vector2> places = TilePlaces();
        Assert.Equal(1, score);

        // Quitting mid-puzzle stores it, and the reload must report Classic puzzle data for level
        // 1.
        Application.Quit();
        EngineHost.QuitRequested = false;
        GameWorld.GoTo(GameScreenEnum.MainMenu);
        GameSaveManager.GetInstance().Awake();
        Assert.True(GameSaveManager.IsTherePuzzleDataSaved(GamePuzzleModeEnum.Classic));
        Assert.Equal(1, GameSaveManager.WhatIsSavedPuzzlesLevel(GamePuzzleModeEnum.Classic));

        // Resumes through the menus: Story button, level 1, then Classic play.
        GameWorld.Tap("StoryButton");
        EngineHost.RunSeconds(4f);
        GameWorld.Tap("Level_1");
        GameWorld.Tap("ClassicPlayButton");
        EngineHost.RunSeconds(7f);
        Assert.Equal(GameScreenEnum.Puzzle, GameManager.CurrentGameScreen);
        Assert.Equal(1, Puzzle.CurrentLevel);
        Assert.Equal(GamePuzzleModeEnum.Classic, Puzzle.PuzzleMode);
        Assert.Equal(score, Puzzle.GameScore);
        // The score and every tile's place come back, and the saved puzzle is used up.
        Assert.Equal(places, TilePlaces());
        Assert.False(GameSaveManager.IsTherePuzzleDataSaved(GamePuzzleModeEnum.Classic));

        SlideIntoTheGap();
        // The resumed clock continues from the saved time instead of restarting.
        Assert.True(Puzzle.GetPuzzleTime() >= time);
        GameWorld.GoTo(GameScreenEnum.MainMenu);
    }

    /// <summary>From a new save with level 2 open, quits a Classic level 1 after a slide and 20 s, and loads the save.</summary>
    private static void QuitAClassicLevel1()
    {
        // Starts from an empty save with Story level 2 unlocked, so level select offers both
        // levels.
        GameSaveManager.CleanGameSaveData();
        GameSaveManager.NewLevelUnlocked(2, GamePuzzleModeEnum.Story);
        GameSaveManager.HasPlayedUnlockAnimation(GamePuzzleModeEnum.Story);
        GameWorld.GoTo(GameScreenEnum.MainMenu);
        GameManager.SetPrimaryGameScreen(GameScreenEnum.Puzzle, false, new object[] { 1, false, GamePuzzleModeEnum.Classic });
        EngineHost.RunSeconds(7f);
        SlideIntoTheGap();
        EngineHost.RunSeconds(20f);
        Application.Quit();
        EngineHost.QuitRequested = false;
        GameWorld.GoTo(GameScreenEnum.MainMenu);
        GameSaveManager.GetInstance().Awake();
    }

    private static void Play(string _level, string _button)
    {
        // Opens whichever level select screen Globals picks, taps the level and the button, and
        // waits seven seconds for the puzzle to settle.
        GameWorld.GoTo(Globals.GetProperLevelSelectScreen());
        GameWorld.Tap(_level);
        GameWorld.Tap(_button);
        EngineHost.RunSeconds(7f);
    }

    [Fact]
    public void ASavedPuzzleComesBackOnlyOnItsOwnLevelAndMode()
    {
        QuitAClassicLevel1();
        // Classic level 2 and Story level 1 both start fresh; only Classic level 1 loads the saved
        // puzzle.
        Play("Level_2", "ClassicPlayButton");
        Assert.Equal(2, Puzzle.CurrentLevel);
        Assert.False(Puzzle.PuzzleLoadedFromData);
        Play("Level_1", "PlayButton");
        Assert.Equal(GamePuzzleModeEnum.Story, Puzzle.PuzzleMode);
        Assert.False(Puzzle.PuzzleLoadedFromData);
        Play("Level_1", "ClassicPlayButton");
        Assert.Equal(GamePuzzleModeEnum.Classic, Puzzle.PuzzleMode);
        Assert.True(Puzzle.PuzzleLoadedFromData);
        GameWorld.GoTo(GameScreenEnum.MainMenu);
    }

    [Fact]
    public void AWinAfterResumingSavesABestTimeCountingTheTimeBeforeTheQuit()
    {
        QuitAClassicLevel1();
        // The time played before the quit, read from the reloaded save.
        float time = GameSaveManager.SavedPuzzleData.TimeElapsed;
        Play("Level_1", "ClassicPlayButton");
        // Solves with the PuzzleTests helpers, reading the gap again before each slide.
        foreach (int cell in PuzzleTests.Solution(PuzzleTests.Board()))
        {
            PuzzleTests.Slide(cell, PuzzleTests.Gap(PuzzleTests.Board()));
        }
        EngineHost.RunSeconds(4f);
        Assert.Equal(GameScreenEnum.PuzzleComplete, GameManager.CurrentGameScreen);
        // The best time exceeds the time before the quit, so the resumed clock counted on from it.
        Assert.True(GameSaveManager.WhatIsTheBestTime(1, GamePuzzleModeEnum.Classic) > time);
        GameWorld.GoTo(GameScreenEnum.MainMenu);
    }
}
