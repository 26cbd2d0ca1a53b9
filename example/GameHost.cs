/*
 * Drives a loaded GameScene from typed text. Execute splits a line into a command and one
 * argument. Run turns it into mouse, key or focus input, each followed by Engine.Frame calls. The
 * reply is an optional note followed by a text dump of the screen. Screen reads GameController,
 * DataManager, UI, BlockHolder and Loader from the scene on every call, so it shows the state
 * after the last frame that ran.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// The engine's side of play: runs frames, turns typed commands into input and prints the screen.
/// </summary>
public class GameHost
{
    /// <summary>
    /// Printed as is in the reply to any unknown command, so it has to list the same words the
    /// cases in Run accept.
    /// </summary>
    public const string Commands = "wait SECONDS | tap | click PANEL/BUTTON | key Escape|C|R | swipe left|right | focus on|off | state | quit";

    public GameScene Scene { get; private set; }
    /// <summary>
    /// Never reset: quit sets it and Execute ORs in Engine.QuitRequested after every command, so
    /// once true it stays true.
    /// </summary>
    public bool Ended { get; private set; }

    public GameHost(string saveDirectory)
    {
        Scene = GameScene.Load(saveDirectory);
        Engine.Frame();
    }

    /// <summary>
    /// Runs one typed command and returns the screen after it.
    /// </summary>
    public string Execute(string line)
    {
        // Only the first two words count, so "wait 1 2" drops the "2". A blank line runs nothing
        // but still returns the screen.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string note = words.Length == 0 ? null : Run(words[0], words.Length > 1 ? words[1] : "");
        Ended |= Engine.QuitRequested;
        return (note == null ? "" : note + "\n") + Screen();
    }

    string Run(string command, string argument)
    {
        switch (command)
        {
            case "wait":
                float seconds;
                // Invariant culture, so "1.5" parses on any machine and "1,5" is refused.
                if (!float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) return "wait takes seconds, e.g. wait 1.5";
                Engine.Run(seconds);
                return null;
            case "tap":
                Press(new Vector3(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f, 0));
                return null;
            case "click":
                return Click(argument);
            case "key":
                KeyCode key;
                // Enum.TryParse is called without ignoreCase, so "escape" is refused; keys that
                // parse but are not one of the three are refused too.
                if (!Enum.TryParse(argument, out key) || (key != KeyCode.Escape && key != KeyCode.C && key != KeyCode.R)) return "key takes Escape, C or R";
                Engine.PressKey(key);
                Engine.Frame();
                return null;
            case "swipe":
                if (argument != "left" && argument != "right") return "swipe takes left or right";
                Swipe(argument == "left" ? -1 : 1);
                return null;
            case "focus":
                if (argument != "on" && argument != "off") return "focus takes on or off";
                Engine.SetFocus(argument == "on");
                Engine.Frame();
                return null;
            case "state":
                // Runs nothing; Execute still appends the screen, so this only reports.
                return null;
            case "quit":
                Ended = true;
                return null;
            default:
                return "commands: " + Commands;
        }
    }

    /// <summary>
    /// Down on one frame and up on the next, so the game sees a press and a separate release.
    /// </summary>
    static void Press(Vector3 position)
    {
        Engine.SetMouse(true, position);
        Engine.Frame();
        Engine.SetMouse(false, position);
        Engine.Frame();
    }

    void Swipe(int direction)
    {
        float width = UnityEngine.Screen.width;
        float y = UnityEngine.Screen.height / 2f;
        // With width 1080 and direction -1 (left), the drag starts at x 864, passes the centre at
        // 540 and is released at 216; right mirrors this.
        float from = width / 2f - direction * width * 0.3f;
        Engine.SetMouse(true, new Vector3(from, y, 0));
        Engine.Frame();
        Engine.SetMouse(true, new Vector3(width / 2f, y, 0));
        Engine.Frame();
        Engine.SetMouse(false, new Vector3(width / 2f + direction * width * 0.3f, y, 0));
        Engine.Frame();
    }

    // A button is pressed like a finger would: refused while the blocker is up or its panel is hidden.
    string Click(string path)
    {
        UI ui = Scene.Get<UI>();
        string[] names = path.Split('/');
        Transform target = ui.transform;
        foreach (string name in names)
        {
            // Each name is looked up under the one before it; once a name is missing, target stays
            // null.
            target = target == null ? null : target.Find(name);
        }
        Button button = target == null ? null : target.GetComponent<Button>();
        if (button == null) return "no button " + path;

        UIComponent panel = ui.transform.Find(names[0]).GetComponent<UIComponent>();
        // The checks run in this order, so a blocked screen is reported even if the panel is also
        // hidden.
        if (ui.IsBlocked) return "refused: the screen is blocked";
        if (panel != null && panel.Alpha <= 0f) return "refused: " + names[0] + " is hidden";
        if (!button.enabled) return "refused: " + path + " is disabled";

        Vector3 position = new Vector3(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f, 0);
        Engine.SetMouse(true, position);
        // Listeners run at once while the mouse is held at the screen centre, not at the button's
        // place; the release frame follows.
        button.onClick.Invoke();
        Engine.Frame();
        Engine.SetMouse(false, position);
        Engine.Frame();
        return null;
    }

    /// <summary>
    /// What is on screen: the run's state, the two blocks and the texts of the panels that show.
    /// </summary>
    public string Screen()
    {
        GameController game = Scene.Get<GameController>();
        DataManager data = Scene.Get<DataManager>();
        UI ui = Scene.Get<UI>();
        StringBuilder screen = new StringBuilder();
        // Score and best are cast to int. The banner mark shows while the UI holder's bottom
        // offset is above zero.
        screen.AppendFormat(CultureInfo.InvariantCulture, "[{0:0.00}s] phase {1} | score {2} | best {3} | coins {4} | paused {5} | blocked {6}{7}\n",
            Time.unscaledTime, game.CurrentPhase, (int)game.CurrentScore, (int)data.playerData.bestScore, data.playerData.coin,
            game.IsPaused ? "yes" : "no", ui.IsBlocked ? "yes" : "no", ui.holder.offsetMin.y > 0 ? " | banner" : "");

        BlockHolder blocks = Scene.Get<BlockHolder>();
        if (blocks.CurrentBlock != null && blocks.NextBlock != null)
        {
            bool fit = blocks.NextBlock.CheckFitting(blocks.CurrentBlock, data.gamePlayData.fitThreshold, 0);
            screen.AppendFormat(CultureInfo.InvariantCulture, "blocks: current {0:0.0} deg | next {1:0.0} deg | gap {2:0.00} | fit {3}\n",
                blocks.CurrentBlock.Rotation, blocks.NextBlock.Rotation, blocks.DistanceBetweenBlocks, fit ? "yes" : "no");
        }

        Loader loader = Scene.Get<Loader>();
        if (loader.gameObject.activeSelf)
        {
            // A progress of 0.456 prints as "loading 46%".
            screen.AppendFormat(CultureInfo.InvariantCulture, "loading {0:0}%\n", loader.progress * 100);
        }

        // Takes only direct children of UI with Alpha above zero, in hierarchy order, so nested
        // components and hidden panels are left out.
        foreach (UIComponent panel in ui.GetComponentsInChildren<UIComponent>().Where(p => p.transform.parent == ui.transform && p.Alpha > 0f))
        {
            screen.Append(Panel(panel));
        }
        return screen.ToString();
    }

    static string Panel(UIComponent panel)
    {
        StringBuilder text = new StringBuilder("[" + panel.name + "]");
        // A transparent label (faded out, or between two blinks) is marked as such.
        foreach (TextMeshProUGUI label in panel.GetComponentsInChildren<TextMeshProUGUI>().Where(l => l.text.Trim().Length > 0))
        {
            text.Append(" " + label.name + ": \"" + label.text + "\"" + (label.color.a > 0f ? "" : " (faded)"));
        }
        string[] buttons = panel.GetComponentsInChildren<Button>().Where(b => b.transform != panel.transform).Select(b => Path(panel.transform, b.transform)).ToArray();
        if (buttons.Length > 0)
        {
            text.Append(" | buttons: " + string.Join(", ", buttons));
        }
        return text.Append("\n").ToString();
    }

    static string Path(Transform root, Transform child)
    {
        string path = child.name;
        // Stops at root's parent, so root's own name is included: a button Play under Bar under
        // homeUI gives "homeUI/Bar/Play", the form Click walks.
        for (Transform t = child.parent; t != null && t != root.parent; t = t.parent)
        {
            path = t.name + "/" + path;
        }
        return path;
    }
}
