using System;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One booted game for all tests, the way the start boots it, with its data in a temporary folder.
/// The game keeps static state for the life of the program, so the tests share it in one collection.
/// </summary>
public class GameWorld
{
    public GameWorld()
    {
        string dataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dataPath);
        Application.persistentDataPath = dataPath;
        // The game service keeps the platform it first sees: an iPhone, so the tests see what reaches it.
        Application.platform = RuntimePlatform.IPhonePlayer;
        RuntimeHelpers.RunClassConstructor(typeof(OpenFeintGameLogicManager).TypeHandle);
        Application.platform = RuntimePlatform.WindowsPlayer;
        Scene.Boot();
        ScreenAfterBoot = GameManager.CurrentGameScreen;
        GuiAfterBoot = Screen("GuiParent").name;
    }

    public static GameScreenEnum ScreenAfterBoot;
    public static string GuiAfterBoot;

    /// <summary>Changes the primary screen through the loading doors and waits for them to open.</summary>
    public static void GoTo(GameScreenEnum screen)
    {
        GameManager.RemoveOverlayGameScreens();
        GameManager.SetPrimaryGameScreen(screen);
        EngineHost.RunSeconds(4f);
    }

    public static void Tap(string name)
    {
        Program.Tap(name);
    }

    // Loads a save with the game locked or not, through the web player's PlayerPrefs load.
    public static void LoadSave(bool _locked)
    {
        RuntimePlatform platform = Application.platform;
        try
        {
            Application.platform = RuntimePlatform.WindowsWebPlayer;
            PlayerPrefs.SetString("Game Save Data", "Exists On This Machine");
            PlayerPrefs.SetInt("isGameLocked", _locked ? 1 : 0);
            GameSaveManager.GetInstance().Awake();
            GameSaveManager.CleanGameSaveData();
        }
        finally
        {
            Application.platform = platform;
        }
    }

    public static GameObject Screen(string parent)
    {
        Transform stage = GameObject.Find(parent).transform;
        return stage.childCount > 0 ? stage.GetChild(stage.childCount - 1).gameObject : null;
    }
}

[CollectionDefinition("game")]
public class GameCollection : ICollectionFixture<GameWorld>
{
}
