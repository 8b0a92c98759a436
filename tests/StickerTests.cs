/*
 * Exercises the sticker flow in the running game: picking stickers on the puzzle-complete screen,
 * browsing owned stickers in the book's panel, editing them on the page in rotate, scale, move and
 * erase modes, and reloading the saved page. Own and OpenBook clear the save data and write owned
 * stickers and page layouts straight through GameSaveManager before navigating, so each test
 * starts from a known state whatever ran before it. Sticker finds a clone by its two-digit number,
 * Local reads a layout anchor's local position, and Near compares vectors within 0.01.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>Stickers: picking two after a won level, the sticker book, editing its page and leaving it.</summary>
[Collection("game")]
public class StickerTests
{
    /// <summary>
    /// Where a picked sticker is expected to sit relative to its SelectedBadges slot.
    /// </summary>
    private static readonly Vector3 slotOffset = new Vector3(-14, 15, -2);

    private static GameObject Sticker(int number)
    {
        // "00" pads to two digits: 1 gives "sticker01(Clone)", 31 gives "sticker31(Clone)".
        return GameObject.Find(string.Format("sticker{0:00}(Clone)", number));
    }

    private static Vector3 Local(string name)
    {
        return GameObject.Find(name).transform.localPosition;
    }

    private static void Own(IEnumerable<int> numbers)
    {
        // Cleared first, so exactly the listed stickers are owned.
        GameSaveManager.CleanGameSaveData();
        foreach (int n in numbers)
        {
            // Numbers here are one-based and the enum zero-based: sticker 31 is (StickerEnum)30.
            GameSaveManager.NewStickerUnlocked((StickerEnum)(n - 1), GamePuzzleModeEnum.Story);
        }
    }

    /// <summary>
    /// Inclusive on both ends: Range(31, 35) is the five numbers 31 to 35; it is empty when first
    /// is greater than last.
    /// </summary>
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
        // Lays the page out five to a row, 150 apart from (-400, 250); sticker i = 6 goes to
        // (-250, 100, -7). Each gets a distinct x scale of 90 + i and a z rotation of 10·i
        // degrees, so the first is unrotated.
        for (int i = 0; i < onPage; i++)
        {
            Quaternion r = Quaternion.Euler(0, 0, 10 * i);
            ids.Add((StickerEnum)i);
            positions.Add(new float[] { -400 + (i % 5) * 150, 250 - (i / 5) * 150, -1 - i });
            scales.Add(new float[] { 90 + i, 80, 1 });
            // A quaternion is saved as its x, y, z, w components.
            rotations.Add(new float[] { r.x, r.y, r.z, r.w });
        }
        // The four lists are matched by index.
        GameSaveManager.SaveStickersCurrentlyOnEditorField(positions, scales, rotations, ids);
        GameWorld.GoTo(GameScreenEnum.MainMenu);
        GameWorld.Tap("Editor");
        // Four seconds cover the screen transition; the assertion then checks the book is showing.
        EngineHost.RunSeconds(4f);
        Assert.Equal(GameScreenEnum.StickerBook, GameManager.CurrentGameScreen);
    }

    private static void Near(Vector3 expected, Vector3 actual)
    {
        // The tolerance is on the length of the difference; the message shows both vectors.
        Assert.True((expected - actual).magnitude < 0.01f, expected + " is not " + actual);
    }

    /// <summary>
    /// Parent of the stickers placed on the page, so its childCount is the number on the page.
    /// </summary>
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
            // All six stickers of level 6 start in the badge field.
            Assert.Equal(GameObject.Find("BadgeField").transform, Sticker(n).transform.parent);
        }
        GameWorld.Tap("sticker31(Clone)");
        GameWorld.Tap("sticker34(Clone)");
        // The two picks move to slots 1 and 2, plus the offset.
        Near(Local("SelectedBadges_1") + slotOffset, Sticker(31).transform.localPosition);
        Near(Local("SelectedBadges_2") + slotOffset, Sticker(34).transform.localPosition);
        Assert.NotNull(GameObject.Find("PoofParticleSystem(Clone)"));
        // The "pick two" prompt goes once two are picked.
        Assert.Null(GameObject.Find("PickTwo_Text"));

        GameWorld.Tap("LevelSelect");
        EngineHost.RunSeconds(4f);
        Assert.Equal(Globals.GetProperLevelSelectScreen(), GameManager.CurrentGameScreen);
        // Only the picks are saved, and no stickers are left waiting.
        Assert.Equal(new[] { StickerEnum.Sticker31, StickerEnum.Sticker34 }, GameSaveManager.WhatStickersAreUnlocked());
        Assert.Equal(0, GameSaveManager.DoWeHaveStickersWaiting());
    }

    [Fact]
    public void AtMostTwoArePickedAndNoButtonLeavesBeforeTwo()
    {
        ToPickScreen();
        // Neither leaving button works before two are picked: the screen stays and nothing is
        // saved.
        GameWorld.Tap("Details");
        GameWorld.Tap("ToLevelSelect");
        Assert.Equal(GameScreenEnum.PuzzleComplete, GameManager.CurrentGameScreen);
        Assert.Empty(GameSaveManager.WhatStickersAreUnlocked());
        Assert.NotNull(GameObject.Find("PickTwo_Text"));

        GameWorld.Tap("sticker31(Clone)");
        GameWorld.Tap("sticker32(Clone)");
        // A third pick is refused: sticker 33 stays at its own place.
        GameWorld.Tap("sticker33(Clone)");
        Near(Local("Sticker_2"), Sticker(33).transform.localPosition);
        // Tapping a picked sticker again unpicks it, sending it back to its place at scale 75.
        GameWorld.Tap("sticker32(Clone)");
        Near(Local("Sticker_1"), Sticker(32).transform.localPosition);
        Assert.Equal(75f, Sticker(32).transform.localScale.x, 3);
        // The LevelSelect button stays scaled to zero until two are picked.
        Assert.Equal(Vector3.zero, GameObject.Find("LevelSelect").transform.localScale);
        Assert.NotNull(GameObject.Find("PickTwo_Text"));
        GameWorld.Tap("ToLevelSelect");
        Assert.Equal(GameScreenEnum.PuzzleComplete, GameManager.CurrentGameScreen);

        // After the unpick, sticker 33 fills the free second slot.
        GameWorld.Tap("sticker33(Clone)");
        Near(Local("SelectedBadges_2") + slotOffset, Sticker(33).transform.localPosition);
        // Details leads to the main menu and also saves the picks.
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
        // Stickers already owned go straight to the first slots, with no input manager, so they
        // cannot be tapped.
        Near(Local("SelectedBadges_1") + slotOffset, Sticker(31).transform.localPosition);
        Near(Local("SelectedBadges_2") + slotOffset, Sticker(32).transform.localPosition);
        Assert.Null(Sticker(31).GetComponent<StickerInputManager>());
        GameWorld.Tap("sticker33(Clone)");
        GameWorld.Tap("sticker36(Clone)");
        // New picks take the slots after the owned ones: sticker 36 lands in slot 4.
        Near(Local("SelectedBadges_4") + slotOffset, Sticker(36).transform.localPosition);
        GameWorld.Tap("LevelSelect");
        EngineHost.RunSeconds(4f);
        // Four stickers, with the owned two not saved again.
        Assert.Equal(new[] { StickerEnum.Sticker31, StickerEnum.Sticker32, StickerEnum.Sticker33, StickerEnum.Sticker36 }, GameSaveManager.WhatStickersAreUnlocked());

        // With one left to own, that one is the pick.
        ToPickScreen(Range(31, 35));
        // With only sticker 36 unowned, one pick is enough to leave.
        GameWorld.Tap("sticker36(Clone)");
        GameWorld.Tap("LevelSelect");
        EngineHost.RunSeconds(4f);
        Assert.Equal(Globals.GetProperLevelSelectScreen(), GameManager.CurrentGameScreen);
        Assert.Equal(6, GameSaveManager.WhatStickersAreUnlocked().Count);

        ToPickScreen(Range(31, 36));
        // All six owned: no prompt, and the Stickerbook button leads straight to the book.
        Assert.Null(GameObject.Find("PickTwo_Text"));
        GameWorld.Tap("Stickerbook");
        EngineHost.RunSeconds(4f);
        Assert.Equal(GameScreenEnum.StickerBook, GameManager.CurrentGameScreen);
        Assert.Equal(6, GameSaveManager.WhatStickersAreUnlocked().Count);
    }

    [Fact]
    public void TheBookListsFiveOwnedStickersScrollsAndRebuildsThePage()
    {
        OpenBook(8, 1);
        Transform sticker1 = Sticker(1).transform;
        // Sticker 1 was saved on the page, so it is rebuilt there with the saved position, scale
        // and unrotated rotation.
        Assert.Equal(Page, sticker1.parent);
        Near(new Vector3(-400, 250, -1), sticker1.localPosition);
        Near(new Vector3(90, 80, 1), sticker1.localScale);
        Assert.True(Quaternion.identity == sticker1.localRotation);
        // The panel lists owned stickers not on the page, five at a time: stickers 2 to 6 fill
        // slots Sticker_0 to Sticker_4 and 7 is not made.
        Near(Local("Sticker_0"), Sticker(2).transform.localPosition);
        for (int n = 2; n <= 6; n++)
        {
            Assert.NotNull(Sticker(n));
        }
        Assert.Null(Sticker(7));
        // With seven stickers in the panel the scroll button is shown at z -9; with five owned and
        // none on the page it is put at 999.
        Assert.Equal(-9f, Local("IndexUp").z);

        // One IndexUp shifts the view by one: sticker 2 goes and sticker 7 appears in the last
        // slot.
        GameWorld.Tap("IndexUp");
        Assert.Null(Sticker(2));
        Near(Local("Sticker_4"), Sticker(7).transform.localPosition);
        GameWorld.Tap("IndexDown");
        // Two IndexDown taps from there are expected to put sticker 8, the last one listed, in the
        // first slot.
        GameWorld.Tap("IndexDown");
        Near(Local("Sticker_0"), Sticker(8).transform.localPosition);

        OpenBook(5, 0);
        Assert.Equal(999f, Local("IndexUp").z);
    }

    [Fact]
    public void StickersAreDraggedOntoThePageRotatedScaledMovedAndErasedAndEachEditIsSaved()
    {
        OpenBook(3, 0);
        // Dropping on the page doubles the panel scale: 100/2.2 ≈ 45.45 in the panel becomes ≈
        // 90.91 on the page.
        Program.Drag("sticker01(Clone)", -400, -100);
        Transform s = Sticker(1).transform;
        Assert.Equal(Page, s.parent);
        Assert.Equal(100f / 2.2f * 2f, s.localScale.x, 3);
        Assert.Equal(new[] { StickerEnum.Sticker01 }, GameSaveManager.WhatStickersAreCurrentlyOnEditorField());
        // Sticker 2 moves up into the slot the dragged sticker left.
        Near(Local("Sticker_0"), Sticker(2).transform.localPosition);

        GameWorld.Tap("RotateButton");
        Program.Drag("sticker01(Clone)", 3, 0);
        // In rotate mode a drag of 3 turns the sticker 6 degrees; the saved rotation's z component
        // follows the transform.
        Assert.Equal(6f, s.localRotation.eulerAngles.z, 3);
        Assert.Equal(s.localRotation.z, GameSaveManager.WhatAreEditorStickersRotations()[0][2]);

        GameWorld.Tap("ScaleButton");
        Vector3 before = s.localScale;
        Program.Drag("sticker01(Clone)", 3, 0);
        // The first scale mode is uniform: a drag of 3 adds 6 to both x and y.
        Near(before + new Vector3(6, 6, 0), s.localScale);
        GameWorld.Tap("ScaleButton");
        Assert.Equal(StickerEditorModeEnum.ScaleHorizontal, StickerEditor.CurrentMode);
        Program.Drag("sticker01(Clone)", 3, 0);
        // In horizontal mode the same drag adds 6 to x only, so x is now 12 over the start and y
        // 6.
        Near(before + new Vector3(12, 6, 0), s.localScale);
        Assert.Equal(s.localScale.x, GameSaveManager.WhatAreEditorStickersScales()[0][0]);
        GameWorld.Tap("ScaleButton");
        // Two more taps bring the mode back to uniform, with the button showing its selected
        // animation.
        GameWorld.Tap("ScaleButton");
        Assert.Equal(StickerEditorModeEnum.ScaleUniform, StickerEditor.CurrentMode);
        Assert.Equal("ScaleSelected", GameObject.Find("ScaleButton").GetComponent<PackedSprite>().GetCurAnim().name);

        GameWorld.Tap("MoveButton");
        Vector3 at = s.localPosition;
        Program.Drag("sticker01(Clone)", 100, 50);
        // In move mode the sticker moves by exactly the drag, and the saved position follows.
        Near(at + new Vector3(100, 50, 0), s.localPosition);
        Assert.Equal(s.localPosition.x, GameSaveManager.WhatAreEditorStickersPositions()[0][0]);

        GameWorld.Tap("EraseButton");
        GameWorld.Tap("sticker01(Clone)");
        // Erasing returns the sticker to the panel, unrotated at panel scale, and removes it from
        // the saved page.
        Assert.Equal(GameObject.Find("EditorPanel").transform, s.parent);
        Assert.True(Quaternion.identity == s.localRotation);
        Assert.Equal(100f / 2.2f, s.localScale.x, 3);
        Assert.Empty(GameSaveManager.WhatStickersAreCurrentlyOnEditorField());
    }

    [Fact]
    public void ADraggedStickerComesInFrontOfTheOneItCrosses()
    {
        OpenBook(2, 2);
        // Sticker 1 starts at x -400 and sticker 2 at -250, so a drag of 150 puts it right on
        // sticker 2.
        Program.Drag("sticker01(Clone)", 150, 0);
        // After crossing, the dragged sticker has the smaller local z, which the test takes as in
        // front.
        Assert.True(Sticker(1).transform.localPosition.z < Sticker(2).transform.localPosition.z);
    }

    [Fact]
    public void AReleaseOnTheBlockerDeselectsAndThePageHoldsTwenty()
    {
        // Twenty stickers on the page and one, sticker 21, left in the panel.
        OpenBook(21, 20);
        GameWorld.Tap("RotateButton");
        // A rotate drag released at this point ends with no sticker selected.
        Program.Drag("sticker01(Clone)", 60, -60);
        Assert.Empty(StickerEditor.selectedStickers);
        GameWorld.Tap("MoveButton");

        Vector3 slot = Sticker(21).transform.localPosition;
        // With twenty on the page, a drop is refused: sticker 21 returns to its panel slot and the
        // page count stays 20.
        Program.Drag("sticker21(Clone)", -300, -300);
        Assert.Equal(GameObject.Find("EditorPanel").transform, Sticker(21).transform.parent);
        Near(slot, Sticker(21).transform.localPosition);
        Assert.Equal(20, Page.childCount);
    }

    [Fact]
    public void LeavingSavesThePageWhichIsTheSameWhenOpenedAgain()
    {
        OpenBook(3, 1);
        EditorPanelInputProcessor panel = GameObject.Find("ExpandButton").GetComponent<EditorPanelInputProcessor>();
        Assert.True(panel.PanelIsOpen);
        // The open panel sits at x 362; ExpandButton slides it to 462 and a second tap opens it
        // again.
        Assert.Equal(362f, GameObject.Find("EditorPanel").transform.position.x, 3);
        GameWorld.Tap("ExpandButton");
        Assert.Equal(462f, GameObject.Find("EditorPanel").transform.position.x, 3);
        GameWorld.Tap("ExpandButton");
        Assert.True(panel.PanelIsOpen);

        Program.Drag("sticker02(Clone)", -500, -200);
        GameWorld.Tap("RotateButton");
        Program.Drag("sticker02(Clone)", 3, 0);
        Transform[] before = { Sticker(1).transform, Sticker(2).transform };
        Vector3[] pos = { before[0].localPosition, before[1].localPosition };
        Vector3[] scale = { before[0].localScale, before[1].localScale };
        Quaternion[] rot = { before[0].localRotation, before[1].localRotation };

        // Leaving the book saves the page; reopening it must rebuild both stickers with the same
        // transforms.
        GameWorld.Tap("OptionsMenu");
        EngineHost.RunSeconds(4f);
        Assert.Equal(GameScreenEnum.MainMenu, GameManager.CurrentGameScreen);
        GameWorld.Tap("Editor");
        EngineHost.RunSeconds(4f);
        Assert.Equal(2, Page.childCount);
        for (int i = 0; i < 2; i++)
        {
            Transform t = Sticker(i + 1).transform;
            Assert.Equal(Page, t.parent);
            Near(pos[i], t.localPosition);
            Near(scale[i], t.localScale);
            Assert.True(rot[i] == t.localRotation);
        }

        // Entering the book through the pick screen makes OptionsMenu lead to the level select
        // instead of the main menu.
        ToPickScreen(31);
        GameWorld.Tap("sticker32(Clone)");
        GameWorld.Tap("sticker33(Clone)");
        GameWorld.Tap("Stickerbook");
        EngineHost.RunSeconds(4f);
        // The sticker just picked is already listed in the book.
        Assert.NotNull(Sticker(33));
        GameWorld.Tap("OptionsMenu");
        EngineHost.RunSeconds(4f);
        Assert.Equal(Globals.GetProperLevelSelectScreen(), GameManager.CurrentGameScreen);
    }
}
