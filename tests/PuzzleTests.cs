/*
 * Drives the Classic puzzle screen through the engine host and checks the scene it builds:
 * entering a level, reading the 4x4 board from the tiles under PuzzleParent, dragging tiles, and
 * solving boards by search. Enter starts a puzzle and waits for it to settle. Board turns the live
 * tiles into sixteen cells, and Gap, Solution and Slide all read that array. Slide turns a pair of
 * cells back into a drag one tile wide. These helpers are internal so SaveTests can finish a
 * resumed puzzle with them. The "game" collection makes these tests run one after another, never
 * in parallel.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The puzzle screen in Classic mode: building, sliding, winning, losing, pause, score and time bonus.</summary>
[Collection("game")]
public class PuzzleTests
{
    /// <summary>
    /// Removes any overlay first so a leftover pause or result screen does not sit over the new
    /// puzzle; the object array passes the level, false and Classic mode to the puzzle screen.
    /// </summary>
    private static void Enter(int level)
    {
        GameManager.RemoveOverlayGameScreens();
        GameManager.SetPrimaryGameScreen(GameScreenEnum.Puzzle, false, new object[] { level, false, GamePuzzleModeEnum.Classic });
        EngineHost.RunSeconds(7f); // the doors open, then the rainbow clock fills
    }

    /// <summary>
    /// Builds a fresh list from the scene on each call, so callers see current positions; the
    /// explicit cast throws if a child's tile is not a GameTileStandard, and the list is empty once
    /// the board is torn down.
    /// </summary>
    private static List<GameTileStandard> Tiles()
    {
        List<GameTileStandard> tiles = new List<GameTileStandard>();
        foreach (Transform t in GameObject.Find("PuzzleParent").transform)
        {
            tiles.Add((GameTileStandard)t.GetComponent<GameTileInputProcessor>().gameTile);
        }
        return tiles;
    }

    /// <summary>The board as cell (x + 4y) to the tile's proper cell, 15 for the empty cell.</summary>
    internal static int[] Board()
    {
        // Every cell starts at 15, so the one cell no tile writes to keeps the gap marker; with 15
        // tiles on 16 cells exactly one cell stays unwritten.
        int[] board = { 15, 15, 15, 15, 15, 15, 15, 15, 15, 15, 15, 15, 15, 15, 15, 15 };
        foreach (GameTileStandard tile in Tiles())
        {
            // A tile at CurrentIndex (2,1) whose ProperIndex is (0,3) writes 0 + 12 = 12 into
            // board[2 + 4] = board[6].
            board[(int)(tile.CurrentIndex.x + 4 * tile.CurrentIndex.y)] = (int)(tile.ProperIndex.x + 4 * tile.ProperIndex.y);
        }
        return board;
    }

    /// <summary>
    /// Returns the first cell holding 15, or -1 if none does.
    /// </summary>
    internal static int Gap(int[] board)
    {
        return System.Array.IndexOf(board, 15);
    }

    /// <summary>
    /// Yields the cells left, right, above and below, in that order, skipping any past an edge:
    /// cell 0 gives 1 and 4, cell 5 gives 4, 6, 1, 9. Tests take the first result as the tile to
    /// move, so this order decides which tile slides.
    /// </summary>
    private static IEnumerable<int> Neighbours(int cell)
    {
        if (cell % 4 > 0) yield return cell - 1;
        if (cell % 4 < 3) yield return cell + 1;
        if (cell / 4 > 0) yield return cell - 4;
        if (cell / 4 < 3) yield return cell + 4;
    }

    /// <summary>Drags the tile standing in the cell toward the cell given, one tile width.</summary>
    internal static void Slide(int from, int to)
    {
        // Matches the tile whose CurrentIndex equals (from % 4, from / 4); Find returns null when
        // no tile stands there, and the next line then throws.
        GameTileStandard tile = Tiles().Find(t => t.CurrentIndex == new Vector2(from % 4, from / 4));
        // The offset is the difference in column and row times 36, the tile width: sliding from
        // cell 6 into cell 2 drags 0 in x and (0 - 1) * 36 = -36 in y.
        Program.Drag(tile.TileObject.name, (to % 4 - from % 4) * 36f, (to / 4 - from / 4) * 36f);
    }

    /// <summary>The shortest list of cells whose tiles slide into the gap, one after another, to solve the board.</summary>
    internal static List<int> Solution(int[] start)
    {
        // A board becomes a sixteen-letter string, value v turning into 'a' + v, so the gap is 'p'
        // and the solved board reads a to p in order.
        string goal = new string(new[] { 'a', 'b', 'c', 'd', 'e', 'f', 'g', 'h', 'i', 'j', 'k', 'l', 'm', 'n', 'o', 'p' });
        System.Func<int[], string> key = b => new string(System.Array.ConvertAll(b, v => (char)('a' + v)));
        // Maps each reached state to the state it came from and the cell whose tile moved into the
        // gap; the start gets a null parent, which ends the walk back.
        Dictionary<string, KeyValuePair<string, int>> from = new Dictionary<string, KeyValuePair<string, int>>();
        Queue<string> queue = new Queue<string>();
        from[key(start)] = new KeyValuePair<string, int>(null, -1);
        queue.Enqueue(key(start));
        // Breadth-first, so the goal is first reached by a shortest sequence; the loop has no
        // limit of its own and needs a solvable start.
        while (!from.ContainsKey(goal))
        {
            string state = queue.Dequeue();
            int gap = state.IndexOf('p');
            foreach (int n in Neighbours(gap))
            {
                // Moves the tile in cell n into the gap: the gap cell takes n's letter and n
                // becomes the new gap.
                char[] next = state.ToCharArray();
                next[gap] = next[n];
                next[n] = 'p';
                string k = new string(next);
                // States already seen are skipped, so each keeps its first and shortest parent.
                if (!from.ContainsKey(k))
                {
                    from[k] = new KeyValuePair<string, int>(state, n);
                    queue.Enqueue(k);
                }
            }
        }
        List<int> moves = new List<int>();
        // Walks back from the goal, inserting each move at the front so the list runs from start
        // to goal. An already solved start gives an empty list. With the gap at 14 and cell 14's
        // tile in cell 15, the result is [15].
        for (string s = goal; from[s].Key != null; s = from[s].Key)
        {
            moves.Insert(0, from[s].Value);
        }
        return moves;
    }

    [Fact]
    public void APuzzleIsBuiltWithTheLevelsPictureClockTilesAndMusic()
    {
        // Level 2's values and names are read straight from the scene Enter builds; the 400-second
        // limit and the level's own material, label and music are all tied to level 2.
        Enter(2);
        Assert.Equal("PuzzleGui(Clone)", GameWorld.Screen("GuiParent").name);
        Assert.Equal("Level2PictureTileMaterial", GameObject.Find("SolutionImage").renderer.sharedMaterial.name);
        Assert.Equal(400f, Puzzle.TimeToCompletePuzzle);
        Assert.Equal("GameStage", Puzzle.GameTimer.transform.parent.name);
        Assert.Equal(15, Tiles().Count);
        Assert.All(Tiles(), t => Assert.Equal("Level2PictureTileMaterial", t.TileObject.renderer.sharedMaterial.name));
        Assert.Equal("Level 2", GameObject.Find("LevelLabel").GetComponent<TextMesh>().text);
        Assert.Equal("peldelin-christmas-lvl-2", GameObject.Find("AudioManagerAudioSourceObject").GetComponent<AudioSource>().clip.name);
    }

    [Fact]
    public void ADragSlidesATileIntoTheGapScoresAndStartsTheClock()
    {
        Enter(1);
        int[] board = Board();
        int gap = Gap(board);
        // Every cell but the gap holds a tile, so the gap's first neighbour always has one that
        // can slide in.
        int cell = new List<int>(Neighbours(gap))[0];
        GameTileStandard tile = Tiles().Find(t => t.CurrentIndex == new Vector2(cell % 4, cell / 4));

        // Holding the tile highlights it on the board and its own cell in the solution picture.
        Vector3 point = Program.PointOf(tile.TileObject.name);
        // Pressing and holding for two frames shows the selection box; releasing it for two frames
        // removes it.
        EngineHost.SetMouse(point, true);
        EngineHost.Step(2);
        Assert.True(GameObject.Find("SelectionBox").active);
        Assert.Equal(tile.TileObject.transform.position.x, GameObject.Find("SelectionTile").transform.position.x);
        EngineHost.SetMouse(point, false);
        EngineHost.Step(2);
        Assert.Null(GameObject.Find("SelectionBox"));

        // The clock stays idle until the first slide.
        Assert.False(Puzzle.GameTimer.IsActive);
        Slide(cell, gap);
        Assert.Equal(new Vector2(gap % 4, gap / 4), tile.CurrentIndex);
        // Cells are 36 units apart with the board centred, so row or column 0 sits at -54 and 3 at
        // 54; a gap at cell 6 puts the tile at (18, -18, 0).
        Assert.Equal(new Vector3(gap % 4 * 36f - 54f, gap / 4 * 36f - 54f, 0f), tile.TileObject.transform.localPosition);
        Assert.Equal(1, Puzzle.GameScore);
        Assert.Equal("1", GameObject.Find("ScoreText").GetComponent<TextMesh>().text);
        Assert.True(Puzzle.GameTimer.IsActive);
        Assert.True(Puzzle.GetPuzzleTime() > 0f);

        // A drag toward the wall is refused: nothing moves, no point, and the donk sounds.
        int corner = System.Array.Find(new[] { 0, 12, 3, 15 }, c => Board()[c] != 15);
        GameTileStandard blocked = Tiles().Find(t => t.CurrentIndex == new Vector2(corner % 4, corner / 4));
        // A left-column corner is dragged left and a right-column corner right, off the board
        // either way.
        Program.Drag(blocked.TileObject.name, corner % 4 == 0 ? -36f : 36f, 0f);
        Assert.Equal(new Vector2(corner % 4, corner / 4), blocked.CurrentIndex);
        Assert.Equal(1, Puzzle.GameScore);
        Assert.True(AudioManager.IsSFXPlaying(AudioClipEnum.SFX_tile_donk));
    }

    [Fact]
    public void SolvingTheBoardWinsKeepsTheResultsAndShowsThem()
    {
        // Clears the save so the highest level, score and best time read below come only from this
        // win.
        GameSaveManager.CleanGameSaveData();
        Enter(1);
        List<int> moves = Solution(Board());
        // The range confirms the board starts unsolved and keeps the search small.
        Assert.InRange(moves.Count, 1, 9);
        foreach (int cell in moves)
        {
            // No win while any tile is still out of place, even as single tiles land on their own cells.
            Assert.False(Puzzle.IsGameWonOrOver());
            // The gap is read again from the live board before each slide, because every move
            // shifts it to the moved tile's old cell.
            Slide(cell, Gap(Board()));
        }
        Assert.True(Puzzle.IsGameWonOrOver());
        Assert.Equal(moves.Count, Puzzle.GameScore);
        // The saved best time and the shown time are both compared against this value.
        float time = Puzzle.GameTimer.CurrentTime;

        // One second on, the win overlay is up and the clock has stopped at the same value.
        EngineHost.RunSeconds(1f);
        Assert.Equal("YouWinGUI(Clone)", GameObject.Find("GuiOverlayParent").transform.GetChild(0).name);
        Assert.Equal(time, Puzzle.GameTimer.CurrentTime);
        EngineHost.RunSeconds(3f);
        // Winning Classic level 1 is expected to open Story level 2 and leave one sticker waiting.
        Assert.Equal(2, GameSaveManager.WhatIsHighestLevel(GamePuzzleModeEnum.Story));
        Assert.Equal(moves.Count, GameSaveManager.WhatIsHighestScore(1, GamePuzzleModeEnum.Classic));
        Assert.Equal(time, GameSaveManager.WhatIsTheBestTime(1, GamePuzzleModeEnum.Classic));
        Assert.Equal(1, GameSaveManager.DoWeHaveStickersWaiting());
        EngineHost.RunSeconds(4f);
        Assert.Equal(GameScreenEnum.PuzzleComplete, GameManager.CurrentGameScreen);
        Assert.Equal(0, GameObject.Find("PuzzleParent").transform.childCount);
        Assert.Equal(moves.Count.ToString(), GameObject.Find("ScoreValue").GetComponent<TextMesh>().text);
        // Shown as minutes and zero-padded seconds: 95.4 s truncates to 95, giving "1:35".
        Assert.Equal((int)time / 60 + ":" + ((int)time % 60).ToString("00"), GameObject.Find("TimeValue").GetComponent<TextMesh>().text);
    }

    [Fact]
    public void ClassicHasNoLauncherTrapDoorsOrCloudsAndItsClockWaitsForTheFirstSlide()
    {
        Enter(2);
        Assert.Null(GameObject.Find("Launcher"));
        Assert.Null(GameObject.Find("TrapdoorLocation"));
        Assert.Null(GameObject.Find("BorderCloudsPrefab"));
        // Five more seconds without a slide still leave the clock idle.
        EngineHost.RunSeconds(5f);
        Assert.False(Puzzle.GameTimer.IsActive);
        int gap = Gap(Board());
        Slide(new List<int>(Neighbours(gap))[0], gap);
        Assert.True(Puzzle.GameTimer.IsActive);
        // Leaves for the main menu so the running puzzle does not carry into another test.
        GameWorld.GoTo(GameScreenEnum.MainMenu);
    }

    [Fact]
    public void WaitingOutTheClockLoses()
    {
        Enter(1);
        int loses = GameSaveManager.GetGameLoseCount();
        Transform clock = GameObject.Find("RainbowClock").transform;
        // Checked to one decimal place before any slide.
        Assert.Equal(0f, clock.localRotation.eulerAngles.z, 1);
        int gap = Gap(Board());
        Slide(new List<int>(Neighbours(gap))[0], gap);

        EngineHost.RunSeconds(200f);
        // After 200 seconds the hand's z angle reads 270 to the nearest degree.
        Assert.Equal(270f, clock.localRotation.eulerAngles.z, 0);
        // By 370 s of play the low-time warning sounds, yet the game is not over.
        EngineHost.RunSeconds(170f);
        Assert.True(AudioManager.IsSFXPlaying(AudioClipEnum.SFX_timer_low));
        Assert.False(Puzzle.IsGameWonOrOver());
        // Steps at most 30 * 60 = 1800 frames, stopping early once the game ends, so a clock that
        // never runs out fails the assertion instead of looping forever.
        for (int frame = 0; frame < 30 * 60 && !Puzzle.IsGameWonOrOver(); frame++)
        {
            EngineHost.Step();
        }
        Assert.True(Puzzle.IsGameWonOrOver());
        // The music fades out in 0.7 s.
        EngineHost.RunSeconds(0.75f);
        // After the fade the music is silent, the warning has given way to the time-out sound, and
        // one more loss is counted.
        Assert.Equal(0f, GameObject.Find("AudioManagerAudioSourceObject").GetComponent<AudioSource>().volume);
        Assert.False(AudioManager.IsSFXPlaying(AudioClipEnum.SFX_timer_low));
        Assert.True(AudioManager.IsSFXPlaying(AudioClipEnum.SFX_timer_out));
        Assert.Equal(loses + 1, GameSaveManager.GetGameLoseCount());
        // Once the game is lost, a tile carries an iTween component.
        Assert.NotNull(Tiles()[0].TileObject.GetComponent<iTween>());

        EngineHost.RunSeconds(4f);
        Assert.Equal("GameOverGUI(Clone)", GameObject.Find("GuiOverlayParent").transform.GetChild(0).name);
        Assert.Equal(0f, GameObject.Find("AudioManagerAudioSourceObject").GetComponent<AudioSource>().volume);
        // The game-over overlay's main-menu button leaves the puzzle.
        GameWorld.Tap("MainMenuButton");
        EngineHost.RunSeconds(4f);
        Assert.Equal(GameScreenEnum.MainMenu, GameManager.CurrentGameScreen);
    }

    [Fact]
    public void PauseStopsTheClockAndItsButtonsGoOnRestartOrLeave()
    {
        Enter(3);
        // The tap pauses at once, with no frames run.
        GameWorld.Tap("MenuButton");
        Assert.Equal("MidGamePauseGUI(Clone)", GameObject.Find("GuiOverlayParent").transform.GetChild(0).name);
        Assert.True(PauseManager.IsPaused());
        Assert.False(Puzzle.GameTimer.IsActive);
        GameWorld.Tap("ResumeButton");
        Assert.Equal(0, GameObject.Find("GuiOverlayParent").transform.childCount);
        Assert.False(PauseManager.IsPaused());

        // The first slide after a pause still starts the puzzle's clock.
        int gap = Gap(Board());
        Slide(new List<int>(Neighbours(gap))[0], gap);
        EngineHost.RunSeconds(2f);
        // Two seconds after the first slide the puzzle time lies between 2 and 3 s.
        Assert.InRange(Puzzle.GetPuzzleTime(), 2f, 3f);

        GameWorld.Tap("MenuButton");
        float time = Puzzle.GetPuzzleTime();
        EngineHost.RunSeconds(2f);
        // While paused, the puzzle time does not advance.
        Assert.Equal(time, Puzzle.GetPuzzleTime());
        // Restart rebuilds the same level in Classic mode with a score of 0 and a full board.
        GameWorld.Tap("RestartButton");
        EngineHost.RunSeconds(7f);
        Assert.Equal(GameScreenEnum.Puzzle, GameManager.CurrentGameScreen);
        Assert.Equal(3, GameManager.CurrentGameLevel);
        Assert.Equal(GamePuzzleModeEnum.Classic, Puzzle.PuzzleMode);
        Assert.Equal(0, Puzzle.GameScore);
        Assert.Equal(15, Tiles().Count);

        GameWorld.Tap("MenuButton");
        // Leaving through level select tears down the board and the timer and brings back the
        // main-menu music.
        GameWorld.Tap("LevelSelectButton");
        EngineHost.RunSeconds(4f);
        Assert.Equal(Globals.GetProperLevelSelectScreen(), GameManager.CurrentGameScreen);
        Assert.Equal(0, GameObject.Find("PuzzleParent").transform.childCount);
        Assert.Null(GameObject.Find("GameTimer"));
        Assert.Equal("peldelin-christmas-main-menu", GameObject.Find("AudioManagerAudioSourceObject").GetComponent<AudioSource>().clip.name);

        Enter(3);
        GameWorld.Tap("MenuButton");
        GameWorld.Tap("MainMenuButton");
        EngineHost.RunSeconds(4f);
        Assert.Equal(GameScreenEnum.MainMenu, GameManager.CurrentGameScreen);
        // Leaving through the main menu also clears GameManager.CurPuzzle.
        Assert.Null(GameManager.CurPuzzle);
    }

    [Fact]
    public void EveryFifteenHundredPointsGiveThirtySecondsBackAndTextFloatsUp()
    {
        Enter(1);
        int gap = Gap(Board());
        Slide(new List<int>(Neighbours(gap))[0], gap);
        // With 371 s gone the low-time warning is playing.
        EngineHost.RunSeconds(371f);
        Assert.True(AudioManager.IsSFXPlaying(AudioClipEnum.SFX_timer_low));
        float time = Puzzle.GetPuzzleTime();

        // The score goes from 1 to 1499 without reaching 1500, so the time stays the same. The
        // next point reaches 1500 and takes 30 s off the elapsed time, which also stops the
        // warning.
        Puzzle.AdjustScore(1498);
        Assert.Equal(time, Puzzle.GetPuzzleTime());
        Puzzle.AdjustScore(1);
        Assert.Equal("1,500", GameObject.Find("ScoreText").GetComponent<TextMesh>().text);
        Assert.Equal(time - 30f, Puzzle.GetPuzzleTime(), 3);
        Assert.False(AudioManager.IsSFXPlaying(AudioClipEnum.SFX_timer_low));
        // 31 s later the elapsed time passes its earlier value again and the warning returns.
        EngineHost.RunSeconds(31f);
        Assert.True(AudioManager.IsSFXPlaying(AudioClipEnum.SFX_timer_low));

        time = Puzzle.GetPuzzleTime();
        // A large negative change floors the score at 0 and gives no time back.
        Puzzle.AdjustScore(-5000);
        Assert.Equal(0, Puzzle.GameScore);
        Assert.Equal(time, Puzzle.GetPuzzleTime());
        // From 0, adding 3000 crosses two multiples of 1500 and gives back 60 s.
        Puzzle.AdjustScore(3000);
        Assert.Equal(time - 60f, Puzzle.GetPuzzleTime(), 3);

        // The floating text is placed under GuiOverlayParent. After 1.5 s it has risen 36 units
        // and is hidden, and the next text reuses the same object, shown again with new text.
        Puzzle.ITextManager.AddIncidentalFloatingText("+3000", Vector3.zero, Vector3.up * 36f, 1f, 1f, 0f);
        GameObject text = GameWorld.Screen("GuiOverlayParent");
        Assert.Equal("+3000", text.GetComponent<TextMesh>().text);
        EngineHost.RunSeconds(1.5f);
        Assert.Equal(36f, text.transform.localPosition.y, 1);
        Assert.False(text.renderer.enabled);
        Puzzle.ITextManager.AddIncidentalFloatingText("+500", Vector3.zero, Vector3.up * 36f, 1f, 1f, 0f);
        Assert.Same(text, GameWorld.Screen("GuiOverlayParent"));
        Assert.Equal("+500", text.GetComponent<TextMesh>().text);
        Assert.True(text.renderer.enabled);
    }

    [Fact]
    public void TheScrambleStartsFromTheTopRightGapAndNeverMovesATileStraightBack()
    {
        // Forces 2 swaps for level 1; the finally block puts the old value back even if an
        // assertion fails, since later tests read the same shared dictionary.
        object swaps = DesignConfigValues.levelConfigValuesDictionary["SwapsToMakeInClassicMode_Level1"];
        DesignConfigValues.levelConfigValuesDictionary["SwapsToMakeInClassicMode_Level1"] = 2;
        try
        {
            // Twelve scrambles, each built afresh by Enter.
            for (int i = 0; i < 12; i++)
            {
                Enter(1);
                int[] board = Board();
                // Two slides of the gap out of the top-right corner, never back: two tiles away, one step from the gap's home.
                Assert.Equal(2, System.Array.FindAll(board, v => v != 15 && System.Array.IndexOf(board, v) != v).Length);
                // From cell 15, two steps that do not go straight back reach 13 or 10 through 14,
                // or 10 or 7 through 11.
                Assert.Contains(Gap(board), new[] { 13, 10, 7 });
            }
        }
        finally
        {
            DesignConfigValues.levelConfigValuesDictionary["SwapsToMakeInClassicMode_Level1"] = swaps;
        }
        // Every picture tile in the scene belongs to the board under PuzzleParent.
        Assert.DoesNotContain(EngineHost.SceneObjects, go => go.name.StartsWith("Picture_") && go.transform.parent == null);
    }
}
