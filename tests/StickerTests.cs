using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>Stickers: picking two after a won level, the sticker book, editing its page and leaving it.</summary>
[Collection("game")]
public class StickerTests
{
    private static readonly Vector3 slotOffset = new Vector3(-14, 15, -2);

    private static GameObject Sticker(int number)
    {
        return GameObject.Find(string.Format("sticker{0:00}(Clone)", number));
    }

    private static Vector3 Local(string name)
    {
        return GameObject.Find(name).transform.localPosition;
    }

    private static void Own(IEnumerable<int> numbers)
    {
        GameSaveManager.CleanGameSaveData();
        foreach (int n in numbers)
        {
            GameSaveManager.NewStickerUnlocked((StickerEnum)(n - 1), GamePuzzleModeEnum.Story);
        }
    }

    private static int[] Range(int first, int last)
    {
        List<int> list = new List<int>();
        for (int n = first; n <= last; n++)
        {
            list.Add(n);
        }
        return list.ToArray();
    }

    /// <summary>Level 6 won: its six stickers (31 to 36) wait, the way Puzzle.GoToPuzzleCompletionScreen leaves them.</summary>
    private static void ToPickScreen(params int[] owned)
    {
        Own(owned);
        GameSaveManager.SetStickersWaitingOnLevel(6);
        GameWorld.GoTo(GameScreenEnum.PuzzleComplete);
    }

    /// <summary>Owns stickers 1..owned, the first onPage of them saved on the page, and opens the book from the main menu.</summary>
    private static void OpenBook(int owned, int onPage)
    {
        Own(Range(1, owned));
        List<StickerEnum> ids = new List<StickerEnum>();
        List<float[]> positions = new List<float[]>();
        List<float[]> scales = new List<float[]>();
        List<float[]> rotations = new List<float[]>();
        for (int i = 0; i < onPage; i++)
        {
            Quaternion r = Quaternion.Euler(0, 0, 10 * i);
            ids.Add((StickerEnum)i);
            positions.Add(new float[] { -400 + (i % 5) * 150, 250 - (i / 5) * 150, -1 - i });
            scales.Add(new float[] { 90 + i, 80, 1 });
            rotations.Add(new float[] { r.x, r.y, r.z, r.w });
        }
        GameSaveManager.SaveStickersCurrentlyOnEditorField(positions, scales, rotations, ids);
        GameWorld.GoTo(GameScreenEnum.MainMenu);
        GameWorld.Tap("Editor");
        EngineHost.RunSeconds(4f);
        Assert.Equal(GameScreenEnum.StickerBook, GameManager.CurrentGameScreen);
    }

    private static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True((expected - actual).magnitude < 0.01f, expected + " is not " + actual);
    }

    private static Transform Page
    {
        get { return GameObject.Find("StickersOnField").transform; }
    }

    [Fact]
    public void TwoOfTheSixStickersArePickedAndKept()
    {
        ToPickScreen();
        Assert.Equal(GameScreenEnum.PuzzleComplete, GameManager.CurrentGameScreen);
        for (int n = 31; n <= 36; n++)
        {
            Assert.Equal(GameObject.Find("BadgeField").transform, Sticker(n).transform.parent);
        }
        GameWorld.Tap("sticker31(Clone)");
        GameWorld.Tap("sticker34(Clone)");
        Near(Local("SelectedBadges_1") + slotOffset, Sticker(31).transform.localPosition);
        Near(Local("SelectedBadges_2") + slotOffset, Sticker(34).transform.localPosition);
        Assert.NotNull(GameObject.Find("PoofParticleSystem(Clone)"));
        Assert.Null(GameObject.Find("PickTwo_Text"));

        GameWorld.Tap("LevelSelect");
        EngineHost.RunSeconds(4f);
        Assert.Equal(Globals.GetProperLevelSelectScreen(), GameManager.CurrentGameScreen);
        Assert.Equal(new[] { StickerEnum.Sticker31, StickerEnum.Sticker34 }, GameSaveManager.WhatStickersAreUnlocked());
        Assert.Equal(0, GameSaveManager.DoWeHaveStickersWaiting());
    }

    [Fact]
    public void AtMostTwoArePickedAndNoButtonLeavesBeforeTwo()
    {
        ToPickScreen();
        GameWorld.Tap("Details");
        GameWorld.Tap("ToLevelSelect");
        Assert.Equal(GameScreenEnum.PuzzleComplete, GameManager.CurrentGameScreen);
        Assert.Empty(GameSaveManager.WhatStickersAreUnlocked());
        Assert.NotNull(GameObject.Find("PickTwo_Text"));

        GameWorld.Tap("sticker31(Clone)");
        GameWorld.Tap("sticker32(Clone)");
        GameWorld.Tap("sticker33(Clone)");
        Near(Local("Sticker_2"), Sticker(33).transform.localPosition);
        GameWorld.Tap("sticker32(Clone)");
        Near(Local("Sticker_1"), Sticker(32).transform.localPosition);
        Assert.Equal(75f, Sticker(32).transform.localScale.x, 3);
        Assert.Equal(Vector3.zero, GameObject.Find("LevelSelect").transform.localScale);
        Assert.NotNull(GameObject.Find("PickTwo_Text"));
        GameWorld.Tap("ToLevelSelect");
        Assert.Equal(GameScreenEnum.PuzzleComplete, GameManager.CurrentGameScreen);

        GameWorld.Tap("sticker33(Clone)");
        Near(Local("SelectedBadges_2") + slotOffset, Sticker(33).transform.localPosition);
        GameWorld.Tap("Details");
        EngineHost.RunSeconds(4f);
        Assert.Equal(GameScreenEnum.MainMenu, GameManager.CurrentGameScreen);
        Assert.Equal(new[] { StickerEnum.Sticker31, StickerEnum.Sticker33 }, GameSaveManager.WhatStickersAreUnlocked());
        Assert.Equal(0, GameSaveManager.DoWeHaveStickersWaiting());
    }

    [Fact]
    public void OwnedStickersArePlacedAtOnceAndNotSavedTwice()
    {
        ToPickScreen(31, 32);
        Near(Local("SelectedBadges_1") + slotOffset, Sticker(31).transform.localPosition);
        Near(Local("SelectedBadges_2") + slotOffset, Sticker(32).transform.localPosition);
        Assert.Null(Sticker(31).GetComponent<StickerInputManager>());
        GameWorld.Tap("sticker33(Clone)");
        GameWorld.Tap("sticker36(Clone)");
        Near(Local("SelectedBadges_4") + slotOffset, Sticker(36).transform.localPosition);
        GameWorld.Tap("LevelSelect");
        EngineHost.RunSeconds(4f);
        Assert.Equal(new[] { StickerEnum.Sticker31, StickerEnum.Sticker32, StickerEnum.Sticker33, StickerEnum.Sticker36 }, GameSaveManager.WhatStickersAreUnlocked());

        ToPickScreen(Range(31, 36));
        Assert.Null(GameObject.Find("PickTwo_Text"));
        GameWorld.Tap("Stickerbook");
        EngineHost.RunSeconds(4f);
        Assert.Equal(GameScreenEnum.StickerBook, GameManager.CurrentGameScreen);
        Assert.Equal(6, GameSaveManager.WhatStickersAreUnlocked().Count);
    }
}
