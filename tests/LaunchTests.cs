/*
 * Checks the boot state the shared GameWorld fixture recorded, then drives the booted game through
 * GameWorld.GoTo, GameWorld.Tap and EngineHost's mouse and clock. The areas covered are screen
 * changes, overlay input blocking, recovery after a held button loses its release, and localized
 * text. The tests share one game and its static state, so most of them first go to the main menu
 * rather than rely on the screen the previous test left.
 */
using UnityEngine;
using Xunit;

/// <summary>The start: launch, screen changes through the loading doors, touch input, the locale.</summary>
[Collection("game")]
public class LaunchTests
{
    [Fact]
    public void LaunchReachesTheMainMenu()
    {
        // These values were captured in the fixture constructor right after boot, so they hold
        // whichever test runs first.
        Assert.Equal(GameScreenEnum.MainMenu, GameWorld.ScreenAfterBoot);
        Assert.Equal("MenuGUI(Clone)", GameWorld.GuiAfterBoot);
        GameWorld.GoTo(GameScreenEnum.MainMenu);
        Assert.Equal("Tile Puzzle", GameObject.Find("Title").GetComponent<TextMesh>().text);
    }

    [Fact]
    public void AButtonTapChangesTheScreenThroughAllFourPhases()
    {
        GameWorld.GoTo(GameScreenEnum.MainMenu);
        GameWorld.Tap("StoryButton");
        Assert.Equal("LoadingGUI(Clone)", GameWorld.Screen("LoadScreenParent").name);
        EngineHost.RunSeconds(4f);
        // The destination depends on the saved lock flag, so the assertion holds for whatever save
        // earlier tests left.
        Assert.Equal(GameSaveManager.IsGameLocked() ? GameScreenEnum.LockedLevelSelect : GameScreenEnum.LevelSelect, GameManager.CurrentGameScreen);
        Assert.Equal(GameScreenEnum.MainMenu, GameManager.LastGameScreen);
        Assert.Null(GameWorld.Screen("LoadScreenParent"));
        Assert.Equal(1, GameObject.Find("GuiParent").transform.childCount);
    }

    [Fact]
    public void AnOverlayShadowBlocksTapsOnTheScreenBehindIt()
    {
        GameWorld.GoTo(GameScreenEnum.MainMenu);
        GameManager.SetOverlayGameScreen(GameScreenEnum.Options);
        EngineHost.RunSeconds(0.5f);
        Assert.Equal("ShadowOverlayGUI(Clone)", GameWorld.Screen("GuiOverlayParent").name);
        GameWorld.Tap("StoryButton");
        EngineHost.RunSeconds(4f);
        // The story-button tap lands on the options overlay's shadow, so four seconds later the
        // primary screen has not changed.
        Assert.Equal(GameScreenEnum.MainMenu, GameManager.CurrentGameScreen);
        GameManager.RemoveOverlayGameScreens();
        EngineHost.RunSeconds(0.5f);
        Assert.Null(GameWorld.Screen("GuiOverlayParent"));
    }

    [Fact]
    public void AButtonHeldWhileItsScreenGoesOrItIsDisabledLeavesTheOtherButtonsWorking()
    {
        GameWorld.GoTo(GameScreenEnum.MainMenu);
        Vector3 point = EngineHost.ScreenPointOf(GameObject.Find("OptionsButton")).Value;
        // The button is pressed on the main menu and the screen is swapped while it is still held.
        // The release then happens on the level select, and the later tap checks that input still
        // works.
        EngineHost.SetMouse(point, true);
        EngineHost.Step();
        GameWorld.GoTo(GameScreenEnum.LevelSelect);
        EngineHost.SetMouse(point, false);
        EngineHost.Step();
        GameWorld.Tap("MainMenuButton");
        EngineHost.RunSeconds(4f);
        Assert.Equal(GameScreenEnum.MainMenu, GameManager.CurrentGameScreen);

        GameObject options = GameObject.Find("OptionsButton");
        EngineHost.SetMouse(EngineHost.ScreenPointOf(options).Value, true);
        EngineHost.Step();
        options.GetComponent<StandardButtonInputProcessor>().EnableButton(false);
        EngineHost.SetMouse(EngineHost.ScreenPointOf(options).Value, false);
        EngineHost.Step();
        options.GetComponent<StandardButtonInputProcessor>().EnableButton(true);
        GameWorld.Tap("StoryButton");
        EngineHost.RunSeconds(4f);
        Assert.Equal(Globals.GetProperLevelSelectScreen(), GameManager.CurrentGameScreen);
    }

    [Fact]
    public void TextAndNumbersComeFromTheLocaleFile()
    {
        Assert.Equal("Options", LocalizationManager.GetLocalizedString("Menu_Options"));
        // An unknown key gives null, not the key itself.
        Assert.Null(LocalizationManager.GetLocalizedString("No_Such_Key"));
        Assert.Equal("1,234,567", LocalizationManager.FormatNumber(1234567));
    }
}
