/*
 * Plays Story-mode levels in the running game and checks the launcher, the special-tile deck and
 * its matches, the blue heart and thief hazards, the trap doors, the win and a resumed puzzle.
 * Enter builds a level with its picture, special and hazard chances overridden for the entry
 * (hazards zero) and puts the old values back afterwards. Tests then put chosen specials on exact
 * cells with Place and move tiles with Drag, which walks the mouse one tile width in small steps;
 * a dragged tile slides until something stops it. At, Playing and Anim read the board and the
 * sprites back for the assertions. The seven-second waits let the doors and the rainbow clock
 * finish before the launcher is used.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>Story mode: the launcher, special tiles and their matches, hazards, trap doors and the Story win.</summary>
[Collection("game")]
public class StoryTests
{
    /// <summary>
    /// Switches straight to the puzzle screen with the level, false and Story mode as its
    /// arguments.
    /// </summary>
    private static void Enter(int level)
    {
        GameManager.RemoveOverlayGameScreens();
        GameObject old = GameWorld.Screen("GuiParent");
        GameManager.SetPrimaryGameScreen(GameScreenEnum.Puzzle, false, new object[] { level, false, GamePuzzleModeEnum.Story });
        // Steps until the GUI screen is a new object, giving up after 600 steps without failing.
        for (int i = 0; i < 600 && GameWorld.Screen("GuiParent") == old; i++) EngineHost.Step();
    }

    /// <summary>Enters the level with the chance of a picture tile given (the rest specials) and every
    /// family's match help seen unless told not, waiting for the doors and the rainbow clock unless told not.</summary>
    private static void Enter(int level, int pictureChance, bool wait = true, bool helpSeen = true)
    {
        // Walks every family from 0 up to Max and marks its match help seen, unless helpSeen is
        // false, so the help overlay does not pause play.
        for (SpecialTileDeckManager.TileFamilyEnum f = 0; f < SpecialTileDeckManager.TileFamilyEnum.Max; f++)
        {
            if (helpSeen && !GameSaveManager.HasMatchBeenSeen(f)) GameSaveManager.MatchSeen(f);
        }
        // Keys are per level; for level 1 with pictureChance 100 they get 100, 0 and 0, so every
        // launch is a picture, and pictureChance 0 makes every launch a special.
        string[] keys = { "chanceToDrawPictureTile_Level" + level, "chanceToDrawSpecialTile_Level" + level, "chanceToDrawHazardTile_Level" + level };
        // The old values are kept as objects so they can be written back unchanged.
        object[] chances = System.Array.ConvertAll(keys, k => DesignConfigValues.levelConfigValuesDictionary[k]);
        DesignConfigValues.levelConfigValuesDictionary[keys[0]] = pictureChance;
        DesignConfigValues.levelConfigValuesDictionary[keys[1]] = 100 - pictureChance;
        DesignConfigValues.levelConfigValuesDictionary[keys[2]] = 0;
        try
        {
            Enter(level);
            // With wait false, no time runs, so the test sees the level before the clock fills.
            EngineHost.RunSeconds(wait ? 7f : 0f);
        }
        finally
        {
            // Puts the config back even if entry throws, so other tests see the level's own
            // chances.
            for (int i = 0; i < keys.Length; i++) DesignConfigValues.levelConfigValuesDictionary[keys[i]] = chances[i];
        }
    }

    private static GameTileBase At(int x, int y)
    {
        // Only tiles with an input processor that sit in the playfield region at that index count;
        // tiles in the holding pen or taken away are ignored, and an empty cell gives null.
        foreach (Transform t in GameObject.Find("PuzzleParent").transform)
        {
            GameTileInputProcessor p = t.GetComponent<GameTileInputProcessor>();
            if (p != null && p.gameTile.CurrentRegion == PuzzleRegionEnum.Playfield && p.gameTile.CurrentIndex == new Vector2(x, y)) return p.gameTile;
        }
        return null;
    }

    /// <summary>Puts a new special of the kind and level on the board's cell, as the factory makes it.</summary>
    private static GameTileSpecial Place(SpecialTileEnum kind, int level, int x, int y)
    {
        // Built through the factory and added to the grid directly, so no launcher or deck draw is
        // involved.
        GameTileSpecial tile = (GameTileSpecial)Puzzle.TileFactory.CreateSpecialTile(kind, level);
        Puzzle.PlayField.AddTileToGrid(tile, new Vector2(x, y));
        // The object is moved to the cell's physical place, which depends on the grid height.
        tile.TileObject.transform.localPosition = Playfield.GetPhysicalLocationFromIndex(new Vector2(x, y), Puzzle.PlayField.GridSize.y);
        return tile;
    }

    /// <summary>Drags the tile one tile width in the direction given, in the host's drag's steps.</summary>
    private static void Drag(GameTileBase tile, int dx, int dy)
    {
        // Presses on the tile's screen point, moves in seven equal steps to 36 units away (one
        // tile width, the spacing the launch-row positions show), then releases and runs half a
        // second for the slide to finish.
        Vector3 point = EngineHost.ScreenPointOf(tile.TileObject).Value;
        EngineHost.SetMouse(point, true);
        EngineHost.Step();
        for (int i = 1; i <= 7; i++)
        {
            EngineHost.SetMouse(point + new Vector3(dx, dy, 0f) * (36f * i / 7), true);
            EngineHost.Step();
        }
        EngineHost.SetMouse(point + new Vector3(dx, dy, 0f) * 36f, false);
        EngineHost.Step();
        EngineHost.RunSeconds(0.5f);
    }

    /// <summary>
    /// True when any special of the kind is still on the playfield.
    /// </summary>
    private static bool Playing(SpecialTileEnum kind)
    {
        foreach (Transform t in GameObject.Find("PuzzleParent").transform)
        {
            GameTileInputProcessor p = t.GetComponent<GameTileInputProcessor>();
            if (p != null && p.gameTile is GameTileSpecial && ((GameTileSpecial)p.gameTile).SpecialTileType == kind && p.gameTile.CurrentRegion == PuzzleRegionEnum.Playfield) return true;
        }
        return false;
    }

    private static string Anim(string name)
    {
        return GameObject.Find(name).GetComponent<PackedSprite>().GetCurAnim().name;
    }

    /// <summary>Steps until the door plays the animation, for at most one turn of the doors.</summary>
    private static void WaitFor(string door, string anim)
    {
        // Steps for at most 600 frames, then asserts, so a door that never reaches the animation
        // fails with its name.
        for (int i = 0; i < 600 && Anim(door) != anim; i++) EngineHost.Step();
        Assert.Equal(anim, Anim(door));
    }

    [Fact]
    public void TheLauncherWaitsForTheClockToFillAndItsFirstTapStartsThePuzzleClock()
    {
        Enter(1, 100, false);
        // Two steps in, both launcher processors are still disabled, so a tap deals nothing and
        // the timer stays off.
        EngineHost.Step(2);
        GameObject launcher = GameObject.Find("Launcher");
        Assert.False(launcher.GetComponent<TimerStartInputProcessor>().enabled);
        Assert.False(launcher.GetComponent<LauncherInputProcessor>().enabled);
        Transform clock = GameObject.Find("RainbowClock").transform;
        GameWorld.Tap("Launcher");
        Assert.Null(At(3, 4));
        Assert.False(Puzzle.GameTimer.IsActive);

        EngineHost.RunSeconds(7f);
        // After seven seconds the clock has filled and the launcher is enabled and idle, but the
        // timer waits for the first tap.
        Assert.Equal(0f, clock.localRotation.eulerAngles.z, 0); // filled from 180 to 360
        Assert.True(launcher.GetComponent<LauncherInputProcessor>().enabled);
        Assert.Equal("Idle", Anim("Launcher"));
        Assert.False(Puzzle.GameTimer.IsActive);
        GameWorld.Tap("Launcher");
        Assert.NotNull(At(3, 4));
        Assert.True(Puzzle.GameTimer.IsActive);
        // That first tap deals a tile, starts the timer and disables the timer-start processor, so
        // later taps only launch.
        Assert.False(launcher.GetComponent<TimerStartInputProcessor>().enabled);
    }

    [Fact]
    public void ALauncherTapSlidesTheNextTileAlongTheLaunchRowAndABlockedOneDonks()
    {
        Enter(1, 100);
        // Four taps fill the launch row right to left; tile i sits at x = 36·i − 54, so 54 for i =
        // 3 and −54 for i = 0.
        for (int i = 3; i >= 0; i--)
        {
            GameWorld.Tap("Launcher");
            GameTileBase tile = At(i, 4);
            Assert.Equal(TileTypeEnum.Picture, tile.Type);
            Assert.Equal(new Vector3(i * 36f - 54f, 56f, 0f), tile.TileObject.transform.localPosition);
            Assert.True(AudioManager.IsSFXPlaying(AudioClipEnum.SFX_tile_launch));
        }
        int pictures = 0;
        // Counts the active picture objects before and after a tap on the full row; both must be
        // 4, since the blocked tap only donks.
        foreach (Transform t in GameObject.Find("PuzzleParent").transform) if (t.name.StartsWith("Picture_") && t.gameObject.active) pictures++;
        EngineHost.RunSeconds(1f);
        GameWorld.Tap("Launcher");
        Assert.True(AudioManager.IsSFXPlaying(AudioClipEnum.SFX_tile_donk));
        int after = 0;
        foreach (Transform t in GameObject.Find("PuzzleParent").transform) if (t.name.StartsWith("Picture_") && t.gameObject.active) after++;
        Assert.Equal(4, pictures);
        Assert.Equal(4, after);

        // With no chance of a picture, the launcher deals a special of the level's families, idling.
        Enter(1, 0);
        // With no picture chance the launcher deals a special of one of level 1's two families,
        // idling.
        GameWorld.Tap("Launcher");
        GameTileSpecial special = (GameTileSpecial)At(3, 4);
        Assert.Contains(special.Family, new[] { SpecialTileDeckManager.TileFamilyEnum.CandyCane, SpecialTileDeckManager.TileFamilyEnum.CupcakeBerry });
        Assert.Equal("Idle", special.TileSprite.GetCurAnim().name);
        Assert.Equal("TileSprite", special.TileSprite.name);
    }

    [Fact]
    public void TheDeckDealsTheLevelsFamiliesWithinTheirLimitsAndDropsASolvedFamily()
    {
        Enter(1, 100);
        SpecialTileDeckManager deck = Puzzle.SpecialDeck;
        // Level 1 offers four kinds in this order; over 1000 draws each should come up 150 to 350
        // times.
        Assert.Equal(new[] { SpecialTileEnum.CuppyCake, SpecialTileEnum.Raspberry, SpecialTileEnum.Tree, SpecialTileEnum.CandyCane }, new List<SpecialTileEnum>(deck.GetAvailableMatches().Keys).ToArray());
        Dictionary<SpecialTileEnum, int> drawn = Draws(deck, 1000);
        Assert.Equal(4, drawn.Count);
        Assert.All(drawn.Values, n => Assert.InRange(n, 150, 350));

        // A raspberry in play raises its partner's chance; the tree, a family head, is dealt only while
        // fewer than its family's count are in play, the candy cane only while fewer than three.
        Place(SpecialTileEnum.Raspberry, 1, 0, 0);
        drawn = Draws(deck, 4000);
        Assert.All(new[] { SpecialTileEnum.Raspberry, SpecialTileEnum.Tree, SpecialTileEnum.CandyCane }, k => Assert.True(drawn[SpecialTileEnum.CuppyCake] > 2 * drawn[k]));
        Place(SpecialTileEnum.Tree, 1, 1, 0);
        Place(SpecialTileEnum.CandyCane, 1, 2, 0);
        Place(SpecialTileEnum.CandyCane, 1, 3, 0);
        // One tree in play stops trees; two candy canes do not stop canes, and a third does,
        // leaving only the cake, the raspberry or None.
        Assert.False(Draws(deck, 300).ContainsKey(SpecialTileEnum.Tree));
        Assert.True(Draws(deck, 300).ContainsKey(SpecialTileEnum.CandyCane));
        Place(SpecialTileEnum.CandyCane, 1, 3, 1);
        Assert.All(Draws(deck, 300).Keys, k => Assert.Contains(k, new[] { SpecialTileEnum.CuppyCake, SpecialTileEnum.Raspberry, SpecialTileEnum.None }));

        // A cuppy cake matched with the raspberry solves its family's only count: the family leaves the deck.
        GameTileSpecial cake = Place(SpecialTileEnum.CuppyCake, 1, 0, 3);
        // The cake slides down the empty column into the raspberry and matches it.
        Drag(cake, 0, -1);
        Assert.False(Playing(SpecialTileEnum.Raspberry));
        // The solved family leaves the deck, and with its other kinds blocked the deck draws None.
        Assert.Equal(new[] { SpecialTileEnum.Tree, SpecialTileEnum.CandyCane }, new List<SpecialTileEnum>(deck.GetAvailableMatches().Keys).ToArray());
        Assert.Equal(SpecialTileEnum.None, deck.DrawTileFromDeck()); // the tree is in play and three candy canes

        // The match lists of the special pairs agree with the tiles' partner tables.
        Enter(2, 100);
        Dictionary<SpecialTileEnum, List<SpecialTileEnum>> matches = Puzzle.SpecialDeck.GetAvailableMatches();
        // Each kind's match list puts the kind itself first, then its partner.
        Assert.Equal(new[] { SpecialTileEnum.Milk, SpecialTileEnum.Ginger }, matches[SpecialTileEnum.Milk].ToArray());
        Assert.Equal(new[] { SpecialTileEnum.Ginger, SpecialTileEnum.Milk }, matches[SpecialTileEnum.Ginger].ToArray());
    }

    private static Dictionary<SpecialTileEnum, int> Draws(SpecialTileDeckManager deck, int count)
    {
        Dictionary<SpecialTileEnum, int> drawn = new Dictionary<SpecialTileEnum, int>();
        for (int i = 0; i < count; i++)
        {
            SpecialTileEnum kind = deck.DrawTileFromDeck();
            // Tallies each drawn kind, None included.
            drawn[kind] = drawn.ContainsKey(kind) ? drawn[kind] + 1 : 1;
        }
        return drawn;
    }

    [Fact]
    public void ASpecialSlidIntoItsPartnerScoresAndLeavesWithTheMatchShown()
    {
        Enter(1, 100);
        int matches = GameSaveManager.GetTileMatchCount();
        Place(SpecialTileEnum.Tree, 1, 0, 0);
        GameTileSpecial cane = Place(SpecialTileEnum.CandyCane, 1, 0, 2);
        // The cane slides from (0, 2) down into the tree at (0, 0); the pair scores 500, both
        // cells empty and the match count rises by one.
        Drag(cane, 0, -1);
        Assert.Equal(500, Puzzle.GameScore);
        Assert.Equal("500", GameObject.Find("ScoreText").GetComponent<TextMesh>().text);
        Assert.Null(At(0, 0));
        Assert.Null(At(0, 1));
        Assert.False(Playing(SpecialTileEnum.Tree));
        Assert.Equal(matches + 1, GameSaveManager.GetTileMatchCount());
        Assert.True(AudioManager.IsSFXPlaying(AudioClipEnum.SFX_normal_match));
        Assert.NotNull(GameObject.Find("PoofParticleSystem(Clone)"));
        Assert.Contains(GameObject.Find("GuiOverlayParent").GetComponentsInChildren<TextMesh>(), t => t.text == "+500");
    }

    [Fact]
    public void SameKindsMakeTheNextLevelPartnersScoreByLevelAndLevelThreeRefuses()
    {
        Enter(2, 100);
        // The first launcher tap starts the puzzle clock.
        GameWorld.Tap("Launcher"); // starts the clock
        Place(SpecialTileEnum.CandyCane, 1, 0, 0);
        // Two level 1 canes make one level 2 cane at the lower cell, marked x2, scoring nothing.
        Drag(Place(SpecialTileEnum.CandyCane, 1, 0, 1), 0, -1);
        GameTileSpecial two = (GameTileSpecial)At(0, 0);

        Assert.Equal(2, two.TileLevel);
        Assert.Equal("Special_CandyCane_2", two.TileObject.name);
        Assert.NotNull(two.TileObject.transform.FindChild("X2ScoreModSpritePrefab(Clone)"));
        Assert.True(AudioManager.IsSFXPlaying(AudioClipEnum.SFX_special_match));
        Assert.Equal(0, Puzzle.GameScore);
        // A third cane raises it to level 3, marked x3.
        Drag(Place(SpecialTileEnum.CandyCane, 1, 0, 1), 0, -1);
        GameTileSpecial three = (GameTileSpecial)At(0, 0);
        Assert.Equal(3, three.TileLevel);
        Assert.NotNull(three.TileObject.transform.FindChild("X3ScoreModSpritePrefab(Clone)"));
        GameTileSpecial one = Place(SpecialTileEnum.CandyCane, 1, 0, 1);
        // A level 1 cane against the level 3 one is refused: both stay put and the donk sound
        // plays.
        Drag(one, 0, -1);
        Assert.True(AudioManager.IsSFXPlaying(AudioClipEnum.SFX_tile_donk));
        Assert.Same(three, At(0, 0));
        Assert.Same(one, At(0, 1));

        // A level two raspberry scores its partner's 500 twice; milk and ginger double per level above one.
        Place(SpecialTileEnum.CuppyCake, 1, 3, 0);
        // A level 2 raspberry on a level 1 cuppy cake scores 500 twice: 1000.
        Drag(Place(SpecialTileEnum.Raspberry, 2, 3, 2), 0, -1);
        Assert.Equal(1000, Puzzle.GameScore);
        float time = Puzzle.GetPuzzleTime();
        Place(SpecialTileEnum.Ginger, 2, 2, 0);
        // Milk and ginger both at level 2 double twice: 500·2·2 = 2000, bringing the score to
        // 3000.
        Drag(Place(SpecialTileEnum.Milk, 2, 2, 3), 0, -1);
        Assert.Equal(3000, Puzzle.GameScore);
        // Crossing 1500 and 3000 gives time back and the time bonus mark rises.
        Assert.True(Puzzle.GetPuzzleTime() < time);
        Assert.NotNull(GameObject.Find("TimeBonusPrefab(Clone)"));
    }

    [Fact]
    public void TheFirstLaunchOfAFamilyShowsItsPairsUntilTheHelpIsClosed()
    {
        // A cleared save, and Enter told not to mark help seen, so the first special launched
        // shows its family's help.
        GameSaveManager.CleanGameSaveData();
        Enter(1, 0, true, false);
        GameWorld.Tap("Launcher");
        GameTileSpecial special = (GameTileSpecial)At(3, 4);
        GameObject help = GameObject.Find("MatchHelpGUI");
        Assert.NotNull(help);
        // The help pauses the timer and records the family as seen.
        Assert.False(Puzzle.GameTimer.IsActive);
        Assert.True(GameSaveManager.HasMatchBeenSeen(special.Family));
        List<string> shown = new List<string>();
        foreach (Transform t in help.transform) shown.Add(t.name);
        string[] expected = special.Family == SpecialTileDeckManager.TileFamilyEnum.CandyCane
            ? new[] { "CandyCaneTileSprite", "TreeTileSprite", "PlusSignPrefab(Clone)", "CandyCaneTileSprite", "CandyCaneTileSprite", "PlusSignPrefab(Clone)" }
            : new[] { "RaspberryTileSprite", "CuppyCakeTileSprite", "PlusSignPrefab(Clone)", "RaspberryTileSprite", "RaspberryTileSprite", "PlusSignPrefab(Clone)" };
        // The help lists the family's pairs, each followed by a plus sign; the close button is
        // left out of the comparison.
        Assert.Equal(expected, shown.FindAll(n => n != "CloseButton").ToArray());

        GameWorld.Tap("CloseButton");
        EngineHost.RunSeconds(0.5f);
        Assert.Null(GameObject.Find("MatchHelpGUI"));
        // Closing it restarts the timer and input.
        Assert.True(Puzzle.GameTimer.IsActive);
        Assert.True(Puzzle.PuzzleInputEnabled);
    }

    [Fact]
    public void ABlueHeartWarnsThenPullsItsNeighboursInAndDies()
    {
        Enter(2, 100);
        GameWorld.Tap("Launcher");
        GameTileBase picture = At(3, 4);
        // The heart at (2, 3) has the milk at (1, 2) and the launched picture at (3, 4) as
        // diagonal neighbours; the ginger at (0, 0) is out of its reach.
        GameTileSpecial heart = Place(SpecialTileEnum.BlueHeart, 1, 2, 3);
        Place(SpecialTileEnum.Milk, 1, 1, 2);
        GameTileSpecial far = Place(SpecialTileEnum.Ginger, 1, 0, 0);
        EngineHost.RunSeconds(8.5f);
        Assert.Equal("Idle", heart.TileSprite.GetCurAnim().name);
        EngineHost.RunSeconds(1f);
        // The heart idles for at least 8.5 seconds, warns by 9.5 and activates by 12.5, turning
        // input off.
        Assert.Equal("Warning1", heart.TileSprite.GetCurAnim().name);
        Assert.True(AudioManager.IsSFXPlaying(AudioClipEnum.SFX_warning_blue_heart));
        EngineHost.RunSeconds(3f);
        Assert.Equal("Activate1", heart.TileSprite.GetCurAnim().name);
        Assert.False(Puzzle.PuzzleInputEnabled);
        Assert.True(AudioManager.IsSFXPlaying(AudioClipEnum.SFX_activate_blue_heart));
        Assert.Null(At(3, 4));
        Assert.Null(At(1, 2));
        Assert.NotNull(GameObject.Find("BlueHeartSuctionPrefab(Clone)"));
        EngineHost.RunSeconds(3f);
        Assert.False(Playing(SpecialTileEnum.BlueHeart));
        Assert.False(Playing(SpecialTileEnum.Milk));
        // Three seconds on, the heart and the milk are gone, the picture is back in the pen and
        // inactive, the far ginger stays and input returns.
        Assert.Equal(PuzzleRegionEnum.HoldingPen, picture.CurrentRegion);
        Assert.False(picture.TileObject.active);
        Assert.Same(far, At(0, 0));
        Assert.True(Puzzle.PuzzleInputEnabled);
    }

    [Fact]
    public void AThiefStealsANeighbourAndGoesOnAndWaitsForAMoveToEnd()
    {
        Enter(2, 100);
        GameWorld.Tap("Launcher");
        GameTileBase picture = At(3, 4);
        // The thief at (3, 3) has the launched picture at (3, 4) beside it.
        GameTileSpecial thief = Place(SpecialTileEnum.ThiefTeddy, 1, 3, 3);
        EngineHost.RunSeconds(4.5f);
        // Warning by 4.5 seconds, activation by 6.1 with a hand shown; two seconds later the
        // picture is in the pen, the thief idles in place and the hand is gone.
        Assert.Equal("Warning1", thief.TileSprite.GetCurAnim().name);
        EngineHost.RunSeconds(1.6f);
        Assert.Equal("Activate1", thief.TileSprite.GetCurAnim().name);
        Assert.NotNull(GameObject.Find("Hand"));
        EngineHost.RunSeconds(2f);
        Assert.Equal(PuzzleRegionEnum.HoldingPen, picture.CurrentRegion);
        Assert.Same(thief, At(3, 3));
        Assert.Equal("Idle", thief.TileSprite.GetCurAnim().name);
        Assert.Null(GameObject.Find("Hand"));

        // Due while a slide is under way, the theft waits until the slide has ended.
        GameTileSpecial milk = Place(SpecialTileEnum.Milk, 1, 2, 0);
        Vector3 point = EngineHost.ScreenPointOf(milk.TileObject).Value;
        EngineHost.SetMouse(point, true);
        EngineHost.Step();
        // Moves the mouse up in 4-unit steps until input turns off, which marks the slide as under
        // way.
        for (int i = 1; Puzzle.PuzzleInputEnabled; i++)
        {
            EngineHost.SetMouse(point + new Vector3(0f, 4f * i, 0f), true);
            EngineHost.Step();
        }
        // The hazard timer is forced to zero in mid-slide; one step later the thief has not
        // activated and the milk is still on the playfield.
        thief.TileObject.GetComponent<GameTileHazardExecutionTimer>().timeTillExectution = 0f;
        EngineHost.Step();
        Assert.NotEqual("Activate1", thief.TileSprite.GetCurAnim().name);
        Assert.Equal(PuzzleRegionEnum.Playfield, milk.CurrentRegion);
        EngineHost.SetMouse(point, false);
        EngineHost.RunSeconds(0.3f);
        // The milk slid up beside the thief, its only neighbour, and is taken.
        Assert.Equal("Activate1", thief.TileSprite.GetCurAnim().name);
        Assert.Equal(PuzzleRegionEnum.None, milk.CurrentRegion);
    }

    [Fact]
    public void TrapDoorsOpenInTheLevelsOrderAndATileLeavesOnlyThroughAnOpenOne()
    {
        // Level 1 opens doors 1 and 2 first.
        Enter(1, 100, false);
        // Level 1 enters with doors 1 and 2 opening and door 0 idle.
        Assert.Equal(new[] { "DoorIdle", "DoorOpen", "DoorOpen" }, new[] { Anim("TrapDoor_0"), Anim("TrapDoor_1"), Anim("TrapDoor_2") });
        Assert.Equal(-75.6f, GameObject.Find("TrapDoor_1").transform.localPosition.x, 3);
        Assert.Equal(-88.2f, GameObject.Find("TrapDoor_2").transform.localPosition.y, 3);
        EngineHost.RunSeconds(7f);
        GameWorld.Tap("Launcher");
        GameTileBase tile = At(3, 4);
        // The launched tile slides from (3, 4) down to (3, 0).
        Drag(tile, 0, -1);
        Assert.Equal(new Vector2(3, 0), tile.CurrentIndex);

        // Against the closed door the tile stays.
        WaitFor("TrapDoor_2", "DoorClose");
        Drag(tile, 1, 0);
        Assert.Equal(new Vector2(3, 0), tile.CurrentIndex);

        // Through the open door it leaves the board for the pen, and the cloud by the door moves aside.
        int outs = GameSaveManager.GetTileOutTrapCount();
        WaitFor("TrapDoor_2", "DoorIsOpen");
        Transform cloud = GameObject.Find("BorderCloudsPrefab").transform.GetChild(2);
        Vector3 cloudAt = cloud.position;
        // Through the open door the tile leaves: the trap-door count rises and the third cloud
        // moves aside, returning after two seconds.
        Drag(tile, 1, 0);
        Assert.Equal(outs + 1, GameSaveManager.GetTileOutTrapCount());
        Assert.NotEqual(cloudAt, cloud.position);
        Assert.True(AudioManager.IsSFXPlaying(AudioClipEnum.SFX_tile_trapdoor));
        EngineHost.RunSeconds(2f);
        Assert.Equal(cloudAt, cloud.position);
        // The tile ends in the holding pen and its cell is empty.
        Assert.Equal(PuzzleRegionEnum.HoldingPen, tile.CurrentRegion);
        Assert.Null(At(3, 0));

        // A later level opens its own doors first: level 3, doors 0 and 1.
        Enter(3, 100, false);
        Assert.Equal(new[] { "DoorOpen", "DoorOpen", "DoorIdle" }, new[] { Anim("TrapDoor_0"), Anim("TrapDoor_1"), Anim("TrapDoor_2") });
    }

    [Fact]
    public void WinningAStoryLevelAddsTheBonusAndUnlocksTheNextLevel()
    {
        GameSaveManager.CleanGameSaveData();
        // Random drawing is off only during entry, so the pen's tiles are dealt in order.
        DesignConfigValues.drawTilesRandomly = false;
        try
        {
            Enter(1, 100);
        }
        finally
        {
            DesignConfigValues.drawTilesRandomly = true;
        }
        // The pen deals each row's tiles right to left: four launches fill the launch row, four drags drop them.
        for (int row = 0; row < 4; row++)
        {
            for (int i = 0; i < 4; i++) GameWorld.Tap("Launcher");
            for (int x = 0; x < 4; x++)
            {
                Assert.False(Puzzle.IsGameWonOrOver());
                // Each tile slides down onto the rows already filled and must land on its proper
                // index.
                Drag(At(x, 4), 0, -1);
                Assert.Equal(new Vector2(x, row), ((GameTileStandard)At(x, row)).ProperIndex);
            }
        }
        Assert.True(Puzzle.IsGameWonOrOver());
        // The sixteenth drop wins, adding a 3000 bonus shown as "+3000".
        Assert.Equal(3000, Puzzle.GameScore);
        Assert.Contains(GameObject.Find("GuiOverlayParent").GetComponentsInChildren<TextMesh>(), t => t.text == "+3000");
        EngineHost.RunSeconds(1f);
        // One second later the win overlay is the first child of the overlay parent.
        Assert.Equal("YouWinGUI(Clone)", GameObject.Find("GuiOverlayParent").transform.GetChild(0).name);
        EngineHost.RunSeconds(3f);
        // Three seconds later level 2 is the highest reached and 3000 the best score for level 1;
        // after four more, the pick screen shows.
        Assert.Equal(2, GameSaveManager.WhatIsHighestLevel(GamePuzzleModeEnum.Story));
        Assert.Equal(3000, GameSaveManager.WhatIsHighestScore(1, GamePuzzleModeEnum.Story));
        EngineHost.RunSeconds(4f);
        Assert.Equal(GameScreenEnum.PuzzleComplete, GameManager.CurrentGameScreen);
    }

    [Fact]
    public void AResumedPictureOnTheLaunchRowIsDrawnOnThatRow()
    {
        Enter(1, 100);
        GameWorld.Tap("Launcher");
        float row = At(3, 4).TileObject.transform.localPosition.y;
        // Quit is asked for with a puzzle in progress; the host's flag is cleared so the run goes
        // on.
        Application.Quit();
        EngineHost.QuitRequested = false;
        GameWorld.GoTo(Globals.GetProperLevelSelectScreen());
        // Four seconds let a falling padlock finish, which otherwise holds input.
        EngineHost.RunSeconds(4f); // a padlock still to fall holds the input until it has fallen
        // Runs the save manager's Awake again, so the level is entered from the save data.
        GameSaveManager.GetInstance().Awake();
        GameWorld.Tap("Level_1");
        EngineHost.RunSeconds(7f);
        Assert.True(Puzzle.PuzzleLoadedFromData);
        // The resumed tile on the launch row is drawn at the same height as before.
        Assert.Equal(row, At(3, 4).TileObject.transform.localPosition.y);
        GameWorld.GoTo(GameScreenEnum.MainMenu);
    }
}
