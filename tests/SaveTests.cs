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
        int loses = GameSaveManager.GetGameLoseCount();
        int matches = GameSaveManager.GetTileMatchCount();
        GameSaveManager.IncrementGameLoseCount();
        GameSaveManager.IncrementTileMatchCount();
        EngineHost.Step();
        Assert.True(File.Exists(Path.Combine(DataSerializer.GetPlatformSavePath(Application.platform), "GameData")));

        GameSaveManager.GetInstance().Awake();
        Assert.Equal(loses + 1, GameSaveManager.GetGameLoseCount());
        Assert.Equal(matches + 1, GameSaveManager.GetTileMatchCount());
    }

    [Fact]
    public void TheWebPlayerKeepsProgressInPlayerPrefsKeys()
    {
        Application.platform = RuntimePlatform.WindowsWebPlayer;
        try
        {
            GameSaveManager.IncrementGameLoseCount();
            GameSaveManager.NewHighScore(1, 1234, GamePuzzleModeEnum.Story);
            EngineHost.Step();
            int loses = GameSaveManager.GetGameLoseCount();
            Assert.True(PlayerPrefs.HasKey("Game Save Data"));
            Assert.Equal(loses, PlayerPrefs.GetInt("gameLoseCount"));
            Assert.Equal(GameSaveManager.IsGameLocked() ? 1 : 0, PlayerPrefs.GetInt("isGameLocked"));
            Assert.Equal(1234, PlayerPrefs.GetInt("highestStoryScore_1"));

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
    public void TheEraseDialogsYesMakesANewGameKeepingTheLockAndNoOnlyCloses()
    {
        GameWorld.GoTo(GameScreenEnum.MainMenu);
        GameManager.SetOverlayGameScreen(GameScreenEnum.Options);
        EngineHost.RunSeconds(1f);
        GameSaveManager.IncrementGameLoseCount();
        GameSaveManager.SetFullScreen(false);
        AudioManager.Muted = true;

        GameWorld.Tap("DeleteGameButton");
        GameWorld.Tap("DeleteNoButton");
        Assert.Null(GameObject.Find("DeleteSaveGameDialog(Clone)"));
        Assert.True(GameSaveManager.GetGameLoseCount() > 0);

        Assert.NotNull(GameObject.Find("Editor"));
        GameWorld.Tap("DeleteGameButton");
        GameWorld.Tap("DeleteYesButton");
        Assert.Null(GameObject.Find("DeleteSaveGameDialog(Clone)"));
        Assert.Equal(0, GameSaveManager.GetGameLoseCount());
        Assert.False(GameSaveManager.IsSavedWithFullScreen());
        Assert.False(AudioManager.Muted);
        Assert.Null(GameObject.Find("Editor"));

        GameSaveManager.GetInstance().Awake();
        Assert.Equal(0, GameSaveManager.GetGameLoseCount());
        GameSaveManager.SetFullScreen(true);
        GameManager.RemoveOverlayGameScreens();
    }
}
