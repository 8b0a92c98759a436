using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The puzzle screen in Classic mode: building, sliding, winning, losing, pause, score and time bonus.</summary>
[Collection("game")]
public class PuzzleTests
{
    private static void Enter(int level)
    {
        GameManager.RemoveOverlayGameScreens();
        GameManager.SetPrimaryGameScreen(GameScreenEnum.Puzzle, false, new object[] { level, false, GamePuzzleModeEnum.Classic });
        EngineHost.RunSeconds(7f); // the doors open, then the rainbow clock fills
    }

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
    private static int[] Board()
    {
        int[] board = { 15, 15, 15, 15, 15, 15, 15, 15, 15, 15, 15, 15, 15, 15, 15, 15 };
        foreach (GameTileStandard tile in Tiles())
        {
            board[(int)(tile.CurrentIndex.x + 4 * tile.CurrentIndex.y)] = (int)(tile.ProperIndex.x + 4 * tile.ProperIndex.y);
        }
        return board;
    }

    private static int Gap(int[] board)
    {
        return System.Array.IndexOf(board, 15);
    }

    private static IEnumerable<int> Neighbours(int cell)
    {
        if (cell % 4 > 0) yield return cell - 1;
        if (cell % 4 < 3) yield return cell + 1;
        if (cell / 4 > 0) yield return cell - 4;
        if (cell / 4 < 3) yield return cell + 4;
    }

    /// <summary>Drags the tile standing in the cell toward the cell given, one tile width.</summary>
    private static void Slide(int from, int to)
    {
        GameTileStandard tile = Tiles().Find(t => t.CurrentIndex == new Vector2(from % 4, from / 4));
        Program.Drag(tile.TileObject.name, (to % 4 - from % 4) * 36f, (to / 4 - from / 4) * 36f);
    }

    /// <summary>The shortest list of cells whose tiles slide into the gap, one after another, to solve the board.</summary>
    private static List<int> Solution(int[] start)
    {
        string goal = new string(new[] { 'a', 'b', 'c', 'd', 'e', 'f', 'g', 'h', 'i', 'j', 'k', 'l', 'm', 'n', 'o', 'p' });
        System.Func<int[], string> key = b => new string(System.Array.ConvertAll(b, v => (char)('a' + v)));
        Dictionary<string, KeyValuePair<string, int>> from = new Dictionary<string, KeyValuePair<string, int>>();
        Queue<string> queue = new Queue<string>();
        from[key(start)] = new KeyValuePair<string, int>(null, -1);
        queue.Enqueue(key(start));
        while (!from.ContainsKey(goal))
        {
            string state = queue.Dequeue();
            int gap = state.IndexOf('p');
            foreach (int n in Neighbours(gap))
            {
                char[] next = state.ToCharArray();
                next[gap] = next[n];
                next[n] = 'p';
                string k = new string(next);
                if (!from.ContainsKey(k))
                {
                    from[k] = new KeyValuePair<string, int>(state, n);
                    queue.Enqueue(k);
                }
            }
        }
        List<int> moves = new List<int>();
        for (string s = goal; from[s].Key != null; s = from[s].Key)
        {
            moves.Insert(0, from[s].Value);
        }
        return moves;
    }

    [Fact]
    public void APuzzleIsBuiltWithTheLevelsPictureClockTilesAndMusic()
    {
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
    public void TheScrambleStartsFromTheTopRightGapAndNeverMovesATileStraightBack()
    {
        object swaps = DesignConfigValues.levelConfigValuesDictionary["SwapsToMakeInClassicMode_Level1"];
        DesignConfigValues.levelConfigValuesDictionary["SwapsToMakeInClassicMode_Level1"] = 2;
        try
        {
            for (int i = 0; i < 12; i++)
            {
                Enter(1);
                int[] board = Board();
                // Two slides of the gap out of the top-right corner, never back: two tiles away, one step from the gap's home.
                Assert.Equal(2, System.Array.FindAll(board, v => v != 15 && System.Array.IndexOf(board, v) != v).Length);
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
