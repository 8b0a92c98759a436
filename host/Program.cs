/*
 * Drives the game from standard input: it boots the scene, then reads one command a line, echoes
 * it and runs it, and prints any exception's message instead of stopping. Each command becomes
 * engine frames through EngineHost. Tap and drag set the mouse state and step frames, so the game
 * sees a press, any moves and a release, then let half a second run. PointOf turns a target into a
 * screen point through the camera mapping; the target is either an X,Y world position, in the form
 * show prints, or an object name. Show prints the active tree under each stage parent that Scene
 * builds. The loop ends at end of input or once Application.Quit has set QuitRequested.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The start: builds the first scene, boots the game and steps frames on typed commands.
/// </summary>
public static class Program
{
    /// <summary>
    /// These must match the names Scene.Build gives; Show looks each one up with GameObject.Find,
    /// which returns only active objects, and skips any that is missing or has no children.
    /// </summary>
    private static readonly string[] stageParents = { "GuiParent", "PuzzleParent", "GuiOverlayParent", "LoadScreenParent" };

    public static int Main()
    {
        Scene.Boot();
        string line;
        // QuitRequested is checked before reading, so the loop stops right after a quit command or
        // any call the game makes to Application.Quit; a null line means input has ended.
        while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            Console.WriteLine("> " + line.Trim());
            try
            {
                Run(words);
            }
            catch (Exception e)
            {
                // A bad command, such as a missing number, an unknown name or too few words,
                // prints its message here and the loop goes on.
                Console.WriteLine(e.Message);
            }
        }
        return 0;
    }

    private static void Run(string[] words)
    {
        switch (words[0])
        {
            case "tap":
                // The rest of the line is the target, so a name containing spaces still works;
                // runs of spaces were already collapsed by the split.
                Tap(string.Join(" ", words, 1, words.Length - 1));
                break;
            case "drag":
                // The last two words are DX and DY and everything between is the target; with
                // fewer than three words the Join or the indexing throws, and Main reports it.
                Drag(string.Join(" ", words, 1, words.Length - 3), Number(words[words.Length - 2]), Number(words[words.Length - 1]));
                break;
            case "wait":
                EngineHost.RunSeconds(Number(words[1]));
                break;
            case "show":
                Show();
                break;
            case "file":
                if (FileBrowser.Open == null)
                {
                    Console.WriteLine("no file window is open");
                    break;
                }
                // "file cancel" answers null, which the window turns into a cancel message;
                // otherwise the remaining words, joined by single spaces, form the path, and
                // "file" alone throws on words[1].
                FileBrowser.Open.Answer(words[1] == "cancel" ? null : string.Join(" ", words, 1, words.Length - 1));
                EngineHost.RunSeconds(0.5f);
                break;
            case "quit":
                Application.Quit();
                break;
            default:
                Console.WriteLine("commands: tap NAME|X,Y, drag NAME|X,Y DX DY, wait SECONDS, show, file PATH|cancel, quit");
                break;
        }
    }

    public static void Tap(string name)
    {
        Vector3 point = PointOf(name);
        // A press in one frame and a release in the next make Input report a button-down on the
        // first and a button-up on the second, because Step derives both from the change in the
        // held state.
        EngineHost.SetMouse(point, true);
        EngineHost.Step();
        EngineHost.SetMouse(point, false);
        EngineHost.Step();
        // Half a second is ceil(0.5 × 60) = 30 frames for the game to react.
        EngineHost.RunSeconds(0.5f);
    }

    public static void Drag(string name, float dx, float dy)
    {
        // one move a frame, a frame for each 5 pixels (at least 6), so a short stroke gives many moves
        int moveFrames = Math.Max(6, (int)(Math.Max(Math.Abs(dx), Math.Abs(dy)) / 5f));
        Vector3 point = PointOf(name);
        EngineHost.SetMouse(point, true);
        EngineHost.Step();
        // Move i puts the pointer at i/moveFrames of the stroke, so the last move already reaches
        // the end. For DX 100 and DY -20 the larger size is 100, giving 20 moves of 5 units; for
        // DX 10 the count is raised to the minimum of 6.
        for (int i = 1; i <= moveFrames; i++)
        {
            EngineHost.SetMouse(point + new Vector3(dx, dy, 0f) * ((float)i / moveFrames), true);
            EngineHost.Step();
        }
        // The release frame sits at the end point, so it adds no further movement.
        EngineHost.SetMouse(point + new Vector3(dx, dy, 0f), false);
        EngineHost.Step();
        EngineHost.RunSeconds(0.5f);
    }

    /// <summary>The screen point of a position as show prints it (X,Y), or of the named active object that a camera sees, preferring one with a collider.</summary>
    public static Vector3 PointOf(string name)
    {
        // A target counts as a position only when it is exactly two invariant-culture numbers
        // split by one comma, such as 512,-40; anything else is looked up as a name.
        string[] xy = name.Split(',');
        float x, y;
        if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x) && float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
        {
            // A position that no camera sees throws instead of tapping somewhere off screen.
            Vector3? at = EngineHost.ScreenPointOf(new Vector3(x, y, 0f));
            if (at == null)
            {
                throw new ArgumentException("no point on screen at " + name);
            }
            return at.Value;
        }
        Vector3? found = null;
        // The first visible match is kept unless a later match has a collider, which then replaces
        // it: the last visible match with a collider wins, or else the first visible one.
        foreach (GameObject go in EngineHost.SceneObjects)
        {
            if (go.active && go.name == name)
            {
                Vector3? point = EngineHost.ScreenPointOf(go);
                if (point.HasValue && (found == null || go.GetComponent<Collider>() != null))
                {
                    found = point;
                }
            }
        }
        if (found == null)
        {
            throw new ArgumentException("no object on screen named " + name);
        }
        return found.Value;
    }

    public static void Show()
    {
        foreach (string parent in stageParents)
        {
            GameObject go = GameObject.Find(parent);
            if (go != null && go.transform.childCount > 0)
            {
                Print(go.transform, 0);
            }
        }
    }

    private static void Print(Transform t, int depth)
    {
        // Only the object's own active flag is tested, and an inactive object hides its whole
        // subtree.
        if (!t.gameObject.active)
        {
            return;
        }
        TextMesh text = t.GetComponent<TextMesh>();
        // A zero x or y scale is marked squashed, and the scale is then not printed; any other
        // scale not exactly 1,1 is printed to two decimals, for example "scale 0.5,2". The z scale
        // is ignored.
        string notes = t.localScale.x == 0f || t.localScale.y == 0f ? "  (squashed)" : string.Empty;
        if (notes.Length == 0 && (t.localScale.x != 1f || t.localScale.y != 1f))
        {
            notes += string.Format(CultureInfo.InvariantCulture, "  scale {0:0.##},{1:0.##}", t.localScale.x, t.localScale.y);
        }
        // The test uses the local position, but the value printed is the world position rounded to
        // whole units, the same form that PointOf accepts back.
        if (t.localPosition.x != 0f || t.localPosition.y != 0f)
        {
            notes += string.Format(CultureInfo.InvariantCulture, "  at {0:0},{1:0}", t.position.x, t.position.y);
        }
        // eulerAngles already wraps into 0 up to 360; the modulo turns a z of 359.6, which rounds
        // to 360, into 0.
        int turn = (int)Math.Round(t.localRotation.eulerAngles.z) % 360;
        if (turn != 0)
        {
            notes += "  turned " + turn;
        }
        PackedSprite sprite = t.GetComponent<PackedSprite>();
        UVAnimation anim = sprite != null ? sprite.GetCurAnim() : null;
        if (anim != null)
        {
            notes += "  anim " + anim.name;
        }
        Console.WriteLine(new string(' ', depth * 2) + t.name + (text != null && !string.IsNullOrEmpty(text.text) ? "  \"" + text.text + "\"" : string.Empty) + notes);
        // Children are printed in their list order, one depth deeper, which indents them two more
        // spaces.
        foreach (Transform child in t)
        {
            Print(child, depth + 1);
        }
    }

    private static float Number(string word)
    {
        // Invariant culture makes '.' the decimal point whatever the machine's settings; text that
        // isn't a number throws FormatException, which Main prints.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }
}
