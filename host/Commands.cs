/*
 * Drives the running game from text commands in place of touch and screen. Run splits a line into
 * words and passes the first word's command to a handler, which acts on the live scene through the
 * managers' static instances. Show prints what a player would see, using Labels for text and Cell
 * for the board grid. Press replays a drag as the mouse messages a touch sends, once it has
 * checked that no popup or tutorial cover would catch it. Click calls a component's public method
 * by reflection, and Touch sends OnClick to a named object. Of these commands, only wait and back
 * advance the engine.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The host's commands (README): what the engine's input and screen would do, on the scene.
/// </summary>
public static class Commands
{
    /// <summary>
    /// Runs one command line and writes what it shows; false after quit.
    /// </summary>
    public static bool Run(string line, TextWriter output)
    {
        // Splitting on spaces and tabs with RemoveEmptyEntries means repeated blanks make no empty
        // words, and a blank line yields no words at all.
        string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return true;
        }

        switch (words[0])
        {
            case "wait":
                // Arguments are read by position with no count check, so a missing one throws out
                // of Run. The invariant culture makes "0.5" parse the same under any locale.
                EngineLoop.Run(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture));
                break;
            case "show":
                Show(output);
                break;
            case "press":
                Press(int.Parse(words[1]), int.Parse(words[2]), words.Length > 3 ? words[3] : null, output);
                break;
            case "click":
                Click(words[1], words.Length > 2 ? words[2] : null, output);
                break;
            case "touch":
                // The rest of the line is rejoined with single spaces, so a target whose name
                // contains a space still matches.
                Touch(string.Join(" ", words.Skip(1)), output);
                break;
            case "type":
                Find(words[1]).GetComponent<UILabel>().text = string.Join(" ", words.Skip(2));
                break;
            case "back":
                // The key is pressed and then one frame runs, so scripts that poll Input during
                // Update see the Escape press.
                Input.PressKey(KeyCode.Escape);
                EngineLoop.RunFrame();
                break;
            case "quit":
                // Prefs are written out before Run returns false, which tells the caller to stop
                // reading lines.
                PlayerPrefs.Save();
                return false;
            default:
                output.WriteLine("unknown command: " + words[0]);
                break;
        }
        return true;
    }

    /// <summary>
    /// The game state, the active labels of the current UI root and of the open popups (top last),
    /// and in a match the board.
    /// </summary>
    public static void Show(TextWriter output)
    {
        GameManager gm = GameManager.Instance;
        output.WriteLine("state: " + (gm.m_CrruntUI != null ? gm.m_CrruntUI.m_GameState.ToString() : "none"));
        if (gm.m_CrruntUI != null)
        {
            Labels(gm.m_CrruntUI.gameObject, output);
        }
        Transform finger = TutorialManager.Instance.Finger.transform;
        if (finger.gameObject.activeInHierarchy)
        {
            output.WriteLine("  finger at " + Mathf.RoundToInt(finger.localPosition.x) + "," + Mathf.RoundToInt(finger.localPosition.y));
        }
        if (gm.m_WorldMap.activeInHierarchy)
        {
            // FindObjectsOfType gives no fixed order, so stages are sorted by StageNumber to keep
            // the listing stable between runs.
            foreach (StageItem stage in UnityEngine.Object.FindObjectsOfType<StageItem>().OrderBy(s => s.StageNumber))
            {
                output.WriteLine("  " + stage.name + ": " + stage.acquiredStar + " stars, " + stage.m_Button.spriteName + (stage.cgoldbox.m_CloseBox.activeInHierarchy ? ", gold box" : string.Empty));
            }
        }
        foreach (GameObject popup in Popup_Manager.INSTANCE.popup_stack)
        {
            if (popup.activeInHierarchy)
            {
                output.WriteLine("popup: " + popup.name);
                Labels(popup, output);
            }
        }
        // GetBoard(0, 0) is null until a stage has built the grid, so an early match state prints
        // no board.
        if (gm.m_CrruntUI != null && gm.m_CrruntUI.m_GameState == GAMESTATE.ThreeMatch && MatchManager.Instance.GetBoard(0, 0) != null)
        {
            for (int y = 0; y < MatchDefine.MaxY; y++)
            {
                string row = string.Empty;
                for (int x = 0; x < MatchDefine.MaxX; x++)
                {
                    row += (x > 0 ? " " : string.Empty) + Cell(MatchManager.Instance.GetBoard(x, y));
                }
                output.WriteLine(row);
            }
            // One index walks every cell row by row: i % MaxX is the column and i / MaxX the row.
            // With MaxX 9, index 10 is cell 1,1.
            foreach (Board b in Enumerable.Range(0, MatchDefine.MaxX * MatchDefine.MaxY).Select(i => MatchManager.Instance.GetBoard(i % MatchDefine.MaxX, i / MatchDefine.MaxX)))
            {
                // Only the first mark that applies prints: a cage wins over a time bomb, which
                // wins over a full JellyMon. Cells with none print nothing.
                string mark = b.m_Cage != null ? "cage " + b.m_Cage.m_Color : b.m_Item is TimeBombItem bomb ? "time bomb " + bomb.m_TextMesh.text : b.m_Item is JellyMon jelly && jelly.m_IsFull ? "JellyMon full" : null;
                if (mark != null)
                {
                    output.WriteLine("  " + b.X + "," + b.Y + ": " + mark);
                }
            }
        }
    }

    /// <summary>
    /// Prints each active, non-empty UILabel under root as parent/label, so labels that share a
    /// name, such as "Count", stay apart by their parent.
    /// </summary>
    static void Labels(GameObject root, TextWriter output)
    {
        foreach (UILabel label in root.GetComponentsInChildren<UILabel>())
        {
            if (!string.IsNullOrEmpty(label.text))
            {
                output.WriteLine("  " + label.transform.parent.name + "/" + label.name + ": " + label.text);
            }
        }
    }

    /// <summary>
    /// Indexed by a ColorType's integer value: 0 and the last slot print '-', and value 1 prints
    /// 'O'.
    /// </summary>
    const string Colours = "-ORYPBG-";

    /// <summary>
    /// Two characters: the colour, then the kind; ".." for an empty cell.
    /// </summary>
    public static string Cell(Board board)
    {
        if (board == null || !board.IsItemExist)
        {
            return "..";
        }
        Item item = board.m_Item;
        char kind;
        switch (item.m_Type)
        {
            case ItemType.Line_X: kind = 'X'; break;
            case ItemType.Line_Y: kind = 'Y'; break;
            case ItemType.Line_C: kind = 'C'; break;
            case ItemType.Rainbow: kind = '*'; break;
            case ItemType.Mystery: kind = 'M'; break;
            case ItemType.Key: kind = 'K'; break;
            case ItemType.TimeBomb: kind = 'T'; break;
            case ItemType.Spiral: kind = 'S'; break;
            case ItemType.JellyMon: kind = 'J'; break;
            default: kind = '.'; break;
        }
        // The colour letter comes first, then the kind: a normal piece of colour value 2 prints
        // "R.".
        return Colours[(int)item.m_Color].ToString() + kind;
    }

    static void Press(int x, int y, string dir, TextWriter output)
    {
        Board board = MatchManager.Instance.GetBoard(x, y);
        if (board == null || !board.IsItemExist)
        {
            output.WriteLine("no piece at " + x + "," + y);
            return;
        }
        // Any active popup blocks every cell, as its panel would take the touch before the board.
        if (Popup_Manager.INSTANCE.popup_stack.Any(p => p.activeInHierarchy))
        {
            output.WriteLine("covered by a popup at " + x + "," + y);
            return;
        }
        GameObject piece = board.m_Item.gameObject;
        if (Covered(piece))
        {
            output.WriteLine("covered by the tutorial at " + x + "," + y);
            return;
        }
        // The messages go in drag order: down on the pressed piece, enter on the neighbour, then
        // up on the pressed piece. DontRequireReceiver keeps a piece with no handler from raising
        // an error.
        piece.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
        if (dir != null)
        {
            // right and left change x, and down and up change y (y grows downward). Any other word
            // leaves both offsets at 0, so the enter goes to the pressed piece itself.
            int nx = x + (dir == "right" ? 1 : dir == "left" ? -1 : 0);
            int ny = y + (dir == "down" ? 1 : dir == "up" ? -1 : 0);
            Board next = MatchManager.Instance.GetBoard(nx, ny);
            if (next != null && next.IsItemExist && !Covered(next.m_Item.gameObject))
            {
                next.m_Item.gameObject.SendMessage("OnMouseEnter", SendMessageOptions.DontRequireReceiver);
            }
        }
        piece.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// While a tutorial page shows, its dark cover takes the touches of every piece it has not pulled
    /// in front of it, as the engine's raycast hits the nearest collider.
    /// </summary>
    static bool Covered(GameObject piece)
    {
        GameObject cover = TutorialManager.Instance.Root;
        // A smaller z is nearer. With the cover at z 0, a piece lifted to z -1 takes the touch,
        // while one at z 0 or behind is covered.
        return cover.activeInHierarchy && piece.transform.position.z >= cover.transform.position.z;
    }

    /// <summary>
    /// What a button does: the public method on the active component of that type, with an int or a
    /// blank GameObject of the given name.
    /// </summary>
    static void Click(string target, string arg, TextWriter output)
    {
        int dot = target.LastIndexOf('.');
        Type type = typeof(GameManager).Assembly.GetType(target.Substring(0, dot));
        // The first object found of that type is used, and FindObjectsOfType returns only active
        // objects, so an inactive popup's component cannot be clicked.
        Component component = type == null ? null : UnityEngine.Object.FindObjectsOfType(type).OfType<Component>().FirstOrDefault();
        if (component == null)
        {
            output.WriteLine("no active " + target.Substring(0, Math.Max(dot, 0)));
            return;
        }
        // The method is matched by name and parameter count alone: none without an argument, one
        // with it. Among several same-arity overloads, the first returned wins.
        MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(m => m.Name == target.Substring(dot + 1) && m.GetParameters().Length == (arg == null ? 0 : 1));
        if (method == null)
        {
            output.WriteLine("no method " + target);
            return;
        }
        object[] args = new object[0];
        if (arg != null)
        {
            Type p = method.GetParameters()[0].ParameterType;
            // A GameObject parameter gets the active object of that name, or a new empty
            // GameObject with that name when none exists. Any other parameter type is parsed as an
            // int, which throws on a non-number.
            args = new object[] { p == typeof(GameObject) ? Find(arg) ?? new GameObject(arg) : int.Parse(arg) };
        }
        method.Invoke(component, args);
    }

    static GameObject Find(string name)
    {
        Transform found = UnityEngine.Object.FindObjectsOfType<Transform>().FirstOrDefault(t => t.name == name && t.gameObject.activeInHierarchy);
        return found == null ? null : found.gameObject;
    }

    static void Touch(string name, TextWriter output)
    {
        GameObject widget = Find(name);
        if (widget == null)
        {
            output.WriteLine("no active " + name);
            return;
        }
        widget.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
    }
}
