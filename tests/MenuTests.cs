/*
 * Drives the main menu and its overlays on the shared booted game. The areas covered are the
 * first-visit intro, the sticker book and ending buttons that appear from save state, the options
 * layout, sound and full-screen settings, credits, the quit dialog, debug-only god mode and the
 * bunny's balloons. Several tests change the platform, a static flag or the save and then restore
 * or clear it in a finally block or at their end, so that the next test in the collection starts
 * from a known state.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The main menu, options, sound, full screen, credits, quitting, the studio link, the ending, god mode, the bunny.</summary>
[Collection("game")]
public class MenuTests
{
    static GameObject Find(string name)
    {
        return GameObject.Find(name);
    }

    static int CountOf(string name)
    {
        int n = 0;
        // Counts every scene object with exactly this name, so duplicate clones show up, where
        // GameObject.Find would return only one.
        foreach (GameObject go in EngineHost.SceneObjects)
        {
            if (go.name == name)
            {
                n++;
            }
        }
        return n;
    }

    static void Press(string name, bool down)
    {
        // Puts the mouse over the named object and steps the host twice so the button sees the
        // press or release.
        EngineHost.SetMouse(Program.PointOf(name), down);
        EngineHost.Step(2);
    }

    static void OpenOptions()
    {
        GameWorld.GoTo(GameScreenEnum.MainMenu);
        GameWorld.Tap("OptionsButton");
    }

    [Fact]
    public void FirstMenuVisitGrowsTheButtonsAndTitleInAndClassicLeadsToLevelSelect()
    {
        GameWorld.GoTo(GameScreenEnum.MainMenu);
        GameObject old = Find("MenuGUI(Clone)");
        // Clearing the first-visit flag and setting the menu again makes a new MenuGUI clone. The
        // loop waits until that clone replaces the old one, and one more step starts the intro
        // with buttons and title at scale zero.
        MainMenuStartup.hasOpenedBefore = false;
        GameManager.SetPrimaryGameScreen(GameScreenEnum.MainMenu);
        while (Find("MenuGUI(Clone)") == null || Find("MenuGUI(Clone)") == old)
        {
            EngineHost.Step();
        }
        EngineHost.Step();
        Assert.Equal(0f, Find("StoryButton").transform.localScale.x);
        Assert.Equal(0f, Find("Title").transform.localScale.x);
        EngineHost.RunSeconds(5f);
        Assert.True(MainMenuStartup.hasOpenedBefore);
        // After five seconds the intro has set the flag and grown the story button to 20 and the
        // title to 3. The collider is 10 by 2 in the button's local units.
        Assert.Equal(new Vector3(20f, 20f, 1f), Find("StoryButton").transform.localScale);
        Assert.Equal(new Vector3(3f, 3f, 1f), Find("Title").transform.localScale);
        Assert.Equal(new Vector3(10f, 2f, 1f), Find("StoryButton").GetComponent<BoxCollider>().size);

        Press("OptionsButton", true);
        EngineHost.RunSeconds(0.3f);
        // Holding on Options grows it to 24, which is 20 scaled by 1.2.
        Assert.Equal(24f, Find("OptionsButton").transform.localScale.x, 2);
        EngineHost.SetMouse(new Vector3(0f, 0f, 0f), true);
        EngineHost.RunSeconds(0.3f);
        // Moving the held pointer off to the screen corner shrinks it back to 20.
        Assert.Equal(20f, Find("OptionsButton").transform.localScale.x, 2);
        EngineHost.SetMouse(new Vector3(0f, 0f, 0f), false);
        EngineHost.Step();

        GameWorld.Tap("ClassicButton");
        EngineHost.RunSeconds(4f);
        Assert.Equal(Globals.GetProperLevelSelectScreen(), GameManager.CurrentGameScreen);
    }

    [Fact]
    public void TheStickerBookButtonAppearsWithOnePoofAfterTheFirstStickerAndHidesWhenTheSaveIsCleared()
    {
        GameSaveManager.CleanGameSaveData();
        GameWorld.GoTo(GameScreenEnum.MainMenu);
        // The sticker book button stays at scale zero until a sticker exists.
        Assert.Equal(0f, Find("Editor").transform.localScale.x);
        GameSaveManager.NewStickerUnlocked(StickerEnum.Sticker01, GamePuzzleModeEnum.Story);
        int poofs = CountOf("PoofParticleSystem(Clone)");
        GameWorld.GoTo(GameScreenEnum.MainMenu);
        // The first visit after the unlock adds exactly one poof and grows the button to 20. The
        // next visit adds no further poof.
        Assert.Equal(poofs + 1, CountOf("PoofParticleSystem(Clone)"));
        Assert.True(GameSaveManager.HasStickerbookButtonAppeared());
        Assert.Equal(20f, Find("Editor").transform.localScale.x);
        GameWorld.GoTo(GameScreenEnum.MainMenu);
        Assert.Equal(poofs + 1, CountOf("PoofParticleSystem(Clone)"));
        Assert.Equal(20f, Find("Editor").transform.localScale.x);

        GameSaveManager.CleanGameSaveData();
        // Clearing the save removes the button at once, before any screen change.
        Assert.Null(Find("Editor"));
        GameWorld.GoTo(GameScreenEnum.MainMenu);
        GameSaveManager.NewStickerUnlocked(StickerEnum.Sticker01, GamePuzzleModeEnum.Story);
        GameWorld.GoTo(GameScreenEnum.MainMenu);
        GameWorld.Tap("Editor");
        EngineHost.RunSeconds(4f);
        Assert.Equal(GameScreenEnum.StickerBook, GameManager.CurrentGameScreen);
        GameSaveManager.CleanGameSaveData();
    }

    [Fact]
    public void TheExitButtonIsHiddenOnPhones()
    {
        RuntimePlatform old = Application.platform;
        try
        {
            Application.platform = RuntimePlatform.IPhonePlayer;
            GameWorld.GoTo(GameScreenEnum.MainMenu);
            Assert.Null(Find("ExitButton"));
            Assert.NotNull(Find("OptionsButton"));
        }
        finally
        {
            // The platform is restored before the last check, so the exit button is expected again
            // on desktop.
            Application.platform = old;
        }
        GameWorld.GoTo(GameScreenEnum.MainMenu);
        Assert.NotNull(Find("ExitButton"));
    }

    [Fact]
    public void OptionsStackTheShownButtonsAndBackClosesThem()
    {
        OpenOptions();
        Assert.Equal(105f, Find("OptionsAudioButton").transform.position.y);
        Assert.Equal(75f, Find("FullscreenInputToggle").transform.position.y);
        // Audio sits at 105 and full screen 30 below it at 75. When full screen is hidden, credits
        // moves up into 75, so a hidden button leaves no gap.
        Assert.Equal(-45f, Find("BackButton").transform.position.y);
        GameWorld.Tap("BackButton");
        Assert.Null(GameWorld.Screen("GuiOverlayParent"));

        bool old = GameManager.CanFullScreenBeOverridden;
        try
        {
            GameManager.CanFullScreenBeOverridden = false;
            OpenOptions();
            Assert.Null(Find("FullscreenInputToggle"));
            Assert.Equal(75f, Find("CreditsButton").transform.position.y);
        }
        finally
        {
            // The full-screen override flag is static, so it is put back even if an assertion
            // fails.
            GameManager.CanFullScreenBeOverridden = old;
        }
    }

    static bool SavedMute()
    {
        object data = DataSerializer.Load("GameData");
        // Reads the isAudioPaused field of the saved GameData by reflection.
        return (bool)data.GetType().GetField("isAudioPaused").GetValue(data);
    }

    [Fact]
    public void TheSoundButtonMutesSavesAndShowsTheSetting()
    {
        OpenOptions();
        bool before = AudioManager.Muted;
        GameWorld.Tap("OptionsAudioButton");
        Assert.Equal(!before, AudioManager.Muted);
        Assert.Equal(!before, SavedMute());
        Assert.Equal(!before, GameSaveManager.IsAudioMuted());
        // The label and sprite name the state after the tap, Audio Off and Off when sound is now
        // muted.
        Assert.Equal(before ? "Audio On" : "Audio Off", Find("AudioText").GetComponent<TextMesh>().text);
        Assert.Equal(before ? "On" : "Off", Find("OnOffSprite").GetComponent<PackedSprite>().GetCurAnim().name);

        GameWorld.Tap("BackButton");
        GameWorld.Tap("AudioToggle");
        Assert.Equal(before, AudioManager.Muted);
        // The menu's AudioToggle switches the same setting back, and its label names the new
        // state.
        Assert.Equal(before ? "Audio Off" : "Audio On", Find("AudioToggle").GetComponent<TextMesh>().text);
        GameWorld.Tap("AudioToggle");
        GameWorld.Tap("OptionsButton");
        Assert.Equal("Off", Find("OnOffSprite").GetComponent<PackedSprite>().GetCurAnim().name);
        GameWorld.Tap("OptionsAudioButton");
        Assert.False(AudioManager.Muted);
        // The final tap must leave sound unmuted both in memory and in the saved data.
        Assert.False(SavedMute());
    }

    [Fact]
    public void TheFullScreenDialogSwitchesOnYesAndClosesOnNo()
    {
        OpenOptions();
        bool full = Screen.fullScreen;
        GameWorld.Tap("FullscreenInputToggle");
        GameWorld.Tap("ApplyNoButton");
        Assert.Null(Find("ApplyFullscreenDialog(Clone)"));
        // No closes the dialog without changing the mode.
        Assert.Equal(full, Screen.fullScreen);

        GameWorld.Tap("FullscreenInputToggle");
        Assert.NotNull(Find("ApplyFullscreenDialog(Clone)"));
        GameWorld.Tap("ApplyYesButton");
        Assert.Null(Find("ApplyFullscreenDialog(Clone)"));
        Assert.Equal(!full, Screen.fullScreen);
        Assert.Equal(!full, GameSaveManager.IsSavedWithFullScreen());
        // Yes flips the mode, saves it and relabels the toggle with the new state.
        Assert.Equal("Full Screen: " + (full ? "Off" : "On"), Find("FullscreenInputToggle").transform.FindChild("Label").GetComponent<TextMesh>().text);

        GameWorld.Tap("FullscreenInputToggle");
        GameWorld.Tap("ApplyYesButton");
        // The last Yes flips the mode back to how the test found it.
        Assert.Equal(full, Screen.fullScreen);
    }

    [Fact]
    public void CreditsFloatUpInFileOrderThenGoBackToOptions()
    {
        OpenOptions();
        GameWorld.Tap("CreditsButton");
        List<string> texts = new List<string>();
        foreach (Transform t in GameObject.Find("GuiOverlayParent").transform)
        {
            if (t.GetComponent<IncidentalText>() != null)
            {
                // Credit lines are the overlay children carrying IncidentalText, read in child
                // order.
                texts.Add(t.GetComponent<TextMesh>().text);
            }
        }
        Assert.Equal(new[] { "Tile Puzzle", "Design", "Alex Doe", "Sam Roe", "Programming", "Jo Poe", "Kim Moe", "Art", "Lee Noe", "Music", "Pat Coe", "Testing", "Max Loe", "Legal", "All rights reserved by their owners." }, texts);
        EngineHost.RunSeconds(25f);
        // After 25 seconds the credits have run out and the options screen is back.
        Assert.NotNull(Find("OptionsGUI(Clone)"));

        GameWorld.Tap("CreditsButton");
        GameWorld.Tap("CloseCreditsButton");
        Assert.NotNull(Find("OptionsGUI(Clone)"));
        // The close button ends the credits early and returns to options at once.
        Assert.Null(Find("CreditsGUI(Clone)"));
    }

    [Fact]
    public void TheQuitDialogOpensOnceNoClosesItAndYesQuits()
    {
        GameWorld.GoTo(GameScreenEnum.MainMenu);
        GameWorld.Tap("ExitButton");
        GameWorld.Tap("ExitButton");
        // A second tap on Exit while the dialog is open adds no second dialog.
        Assert.Equal(1, CountOf("ExitGameDialog(Clone)"));
        GameWorld.Tap("ExitNoButton");
        Assert.Equal(0, CountOf("ExitGameDialog(Clone)"));
        GameWorld.Tap("ExitButton");
        Assert.Equal(1, CountOf("ExitGameDialog(Clone)"));
        GameWorld.Tap("ExitNoButton");

        GameWorld.Tap("OptionsButton");
        GameWorld.Tap("QuitButton");
        try
        {
            GameWorld.Tap("ExitYesButton");
            // QuitButton in options opens the same dialog, and Yes raises the host's quit request.
            // The finally block clears that request for later tests.
            Assert.True(EngineHost.QuitRequested);
        }
        finally
        {
            EngineHost.QuitRequested = false;
        }
    }

    [Fact]
    public void TheStudioLinkIsLeftOut()
    {
        GameWorld.GoTo(GameScreenEnum.MainMenu);
        Assert.True(Globals.ExcludeExternalLinks);
        // With external links excluded, the menu has no studio link button.
        Assert.Null(Find("StudioLinkButton"));
    }

    [Fact]
    public void TheEndingButtonAppearsOnceTheEndingIsSeenAndPlaysTheImagesThenTheEnd()
    {
        GameSaveManager.CleanGameSaveData();
        GameWorld.GoTo(GameScreenEnum.MainMenu);
        Assert.Null(Find("EndingButton"));
        GameSaveManager.EndingSeen();
        GameWorld.GoTo(GameScreenEnum.MainMenu);
        Assert.True(GameSaveManager.HasEndingButtonAppeared());
        // The ending button appears only after EndingSeen and grows to 20.
        Assert.Equal(20f, Find("EndingButton").transform.localScale.x);

        GameWorld.Tap("EndingButton");
        EngineHost.RunSeconds(3.5f);
        Assert.Equal(GameScreenEnum.EndStoryPresentation, GameManager.CurrentGameScreen);
        // Each ending image stays up for the win sound's length plus two half seconds.
        float clip = AudioManager.GetAudioClipLengthInSeconds(AudioClipEnum.SFX_level_win) + 2 * 0.5f;
        List<string> shown = new List<string>();
        for (int i = 0; i < 4; i++)
        {
            // Planes A and B take turns, so images 1 and 3 are read from A and images 2 and 4 from
            // B.
            shown.Add(Find("ImagePlane" + (i % 2 == 0 ? "A" : "B")).renderer.material.name);
            EngineHost.RunSeconds(clip);
        }
        Assert.Equal(new[] { "EndStoryImage1", "EndStoryImage2", "EndStoryImage3", "EndStoryImage4" }, shown);
        EngineHost.RunSeconds(1.5f);
        // 1.5 seconds after the last image, the end image has reached full scale.
        Assert.Equal(Vector3.one, Find("TheEndImage").transform.localScale);

        GameWorld.Tap("EndStoryTapArea");
        EngineHost.RunSeconds(4f);
        Assert.Equal(Globals.GetProperLevelSelectScreen(), GameManager.CurrentGameScreen);
        // Tapping after the end leads to the proper level select and music plays again.
        Assert.True(AudioManager.IsMusicPlaying());
        GameSaveManager.CleanGameSaveData();
    }

    [Fact]
    public void GodModeShowsOnlyInADebugBuildAndUnlocksEverything()
    {
        GameSaveManager.CleanGameSaveData();
        GameWorld.GoTo(GameScreenEnum.MainMenu);
        Assert.Null(Find("GodModeButton"));
        Assert.Null(Find("DevInfo"));
        try
        {
            // With isDebugBuild on, the menu shows the FPS label and the god-mode button. The
            // finally block turns it off and clears the save that god mode filled.
            Debug.isDebugBuild = true;
            GameWorld.GoTo(GameScreenEnum.MainMenu);
            Assert.StartsWith("FPS:", Find("DevInfoLabel(Clone)").GetComponent<GUIText>().text);
            GameWorld.Tap("GodModeButton");
            Assert.False(GameSaveManager.IsGameLocked());
            Assert.True(GameSaveManager.AreAllLevelsUnlocked(GamePuzzleModeEnum.Story));
            // God mode unlocks the game, every Story level, all 36 stickers, the sticker book
            // button and the ending.
            Assert.Equal(36, GameSaveManager.WhatStickersAreUnlocked().Count);
            Assert.True(GameSaveManager.HasStickerbookButtonAppeared());
            Assert.True(GameSaveManager.HasEndingBeenSeen());
            GameWorld.Tap("EndStoryTestButton");
            EngineHost.RunSeconds(4f);
            Assert.Equal(GameScreenEnum.EndStoryPresentation, GameManager.CurrentGameScreen);
        }
        finally
        {
            Debug.isDebugBuild = false;
            GameSaveManager.CleanGameSaveData();
        }
    }

    [Fact]
    public void StrokingTheBunnySendsUpTheBalloonsOnceUntilTheyHaveFlown()
    {
        GameWorld.GoTo(GameScreenEnum.MainMenu);
        Program.Drag("Bunny", 60f, 0f);
        // A 60-unit stroke launches nothing, while the 140-unit stroke that follows does.
        Assert.Null(Find("SantaOnBalloons(Clone)"));
        Program.Drag("Bunny", 140f, 0f);
        GameObject santa = Find("SantaOnBalloons(Clone)");
        // The balloons are parented to the menu clone.
        Assert.Same(Find("MenuGUI(Clone)").transform, santa.transform.parent);
        ParticleEmitter emitter = santa.transform.FindChild("Balloons").GetComponent<ParticleEmitter>();
        emitter.particles = new Particle[2];
        EngineHost.Step();
        // Two particles are planted so that, after one step, the second one's colour is pink (1,
        // 0.4, 0.6).
        Assert.Equal(new Color(1f, 0.4f, 0.6f, 1f), emitter.particles[1].color);
        Program.Drag("Bunny", 140f, 0f);
        // While the balloons are up, another stroke adds no second set.
        Assert.Equal(1, CountOf("SantaOnBalloons(Clone)"));
        EngineHost.RunSeconds(7f);
        Assert.Null(Find("SantaOnBalloons(Clone)"));
        Program.Drag("Bunny", 140f, 0f);
        // Seven seconds later they are gone, and a new stroke launches them again.
        Assert.NotNull(Find("SantaOnBalloons(Clone)"));
    }
}
