// The engine's part for this game, which is not rebuilt: builds StartScene, MainScene and the Chair
// prefab, runs frames and turns typed commands into clicks.
using System;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the game from typed commands, one a line, showing the screen after each.
/// </summary>
public static class Program
{
    /// <summary>
    /// Each frame stands for 0.02 seconds of game time, through Time.deltaTime. So "wait 1" runs 49
    /// frames in its loop plus the one Run adds, 50 in all, which is one second.
    /// </summary>
    const float frameTime = 0.02f;
    /// <summary>
    /// There is one colour for each player slot, and the array's length sets how many slots
    /// BuildStartScene makes. Each colour goes on its slot's Color image, and the Screen output
    /// shows it in hex.
    /// </summary>
    static readonly Color32[] slotColors =
    {
        new Color32(230, 25, 75, 255), new Color32(60, 180, 75, 255), new Color32(0, 130, 200, 255),
        new Color32(245, 130, 48, 255), new Color32(145, 30, 180, 255), new Color32(255, 225, 25, 255)
    };
    /// <summary>
    /// The scene builders set these, and Frame clears them when a load happens. After a build only
    /// one is non-null, and Do and Screen use that to tell which scene is open.
    /// </summary>
    static StartController _start;
    static MainController _main;

    public static void Main()
    {
        Console.WriteLine(Open());
        string line;
        // Input stops at its end, or at a line that reads "quit" once trimmed.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Console.WriteLine(Run(line));
        }
    }

    /// <summary>
    /// Opens StartScene, as the engine does when the game starts, and shows it.
    /// </summary>
    public static string Open()
    {
        // LoadScene only records the name. The Frame that follows empties the scene and builds
        // StartScene.
        SceneManager.LoadScene("StartScene");
        Frame();
        return Screen();
    }

    /// <summary>
    /// Does one command, runs a frame and shows the screen.
    /// </summary>
    public static string Run(string line)
    {
        // The split stops at three words so a name keeps its spaces: "name 2 Ann Lee" gives name,
        // 2 and "Ann Lee". The trimmed line is passed on for the exact "click ui" match and for
        // the error text.
        string said = Do(line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries), line.Trim());
        Frame();
        return (said == null ? "" : said + "\n") + Screen();
    }

    static string Do(string[] words, string line)
    {
        int n = 0;
        // n is the second word read as a number. It stays 0 when there is none, and then every
        // case guarded by numbered is skipped.
        bool numbered = words.Length > 1 && int.TryParse(words[1], out n);
        // An empty line switches on "". A case whose guard fails falls through to the next one and
        // can end at default, so "name 9 Al" with no ninth slot is reported as an unknown command.
        switch (words.Length == 0 ? "" : words[0])
        {
            case "players" when numbered && _start != null:
                _start.slider.value = n;
                return null;
            case "name" when numbered && Slot(n) != null:
                // "name 2" with no third word empties the field.
                Slot(n).text = words.Length > 2 ? words[2] : "";
                return null;
            case "rules": return Click("Rules");
            case "close": return Click("Close");
            case "play": return Click("Start");
            case "confirm": return Click("Confirm");
            case "menu": return Click("Menu");
            case "ok": return Click("Standings");
            // Only the whole line "click ui" matches here, and only in MainScene. It points at
            // chair 0 but marks the pointer as over the UI. In StartScene it falls to the numbered
            // case, fails, and ends at default.
            case "click" when _main != null && line == "click ui":
                return Point(true, Chair(0));
            case "click" when numbered:
                return Chair(n) == null ? "no chair " + n : Point(false, Chair(n));
            case "recolor" when numbered:
                if (Chair(n) == null)
                {
                    return "no chair " + n;
                }
                Chair(n).MatChange();
                return null;
            case "levels": return DataHolder.PrintPlayerElems();
            case "wait" when numbered:
                // With n=3 this gives i from 1 to 149, 149 frames; the frame Run adds makes 150,
                // which is 3 seconds.
                for (int i = 1; i < Math.Round(n / frameTime); i++)
                {
                    Frame();
                }
                return null;
            default: return "unknown command here: " + line;
        }
    }

    /// <summary>
    /// Runs a frame; a scene loaded at its end is built and started with one more frame.
    /// </summary>
    static void Frame()
    {
        // When a load was asked for during the frame, the whole scene has already been emptied by
        // the time the name comes back.
        string scene = PlayerLoop.Frame(frameTime);
        if (scene != null)
        {
            // Without this, Screen and Do would read objects of the scene that was just removed.
            _start = null;
            _main = null;
            // Any name other than StartScene builds MainScene.
            if (scene == "StartScene")
            {
                BuildStartScene();
            }
            else
            {
                BuildMainScene();
            }
            // The extra frame gives the new scene's scripts their Start and first Update, so the
            // screen that follows shows them set up. If that frame asks for another load, the
            // recursion builds that scene too.
            Frame();
        }
    }

    static string Click(string button)
    {
        // It takes the first match in creation order. A button under a hidden panel, such as Close
        // inside RulesPanel, does not count as shown.
        GameObject shown = GameObject.all.Find(g => g.name == button && g.activeInHierarchy && g.GetComponent<Button>() != null);
        if (shown == null)
        {
            return "no " + button + " button shown";
        }
        shown.GetComponent<Button>().onClick.Invoke();
        return null;
    }

    /// <summary>
    /// A click on a part of the chair, or on the UI drawn over it.
    /// </summary>
    static string Point(bool overUI, ColorControl chair)
    {
        // The mouse-down holds for the single frame Run runs next, and the player loop then clears
        // it. What is under the pointer stays set until the next Point.
        EventSystem.current.pointerOverUI = overUI;
        // Child 0 of a chair is its Seat, the part a click hits.
        Physics.underPointer = chair?.transform.GetChild(0);
        Input.leftButtonDown = true;
        return null;
    }

    static ColorControl Chair(int n)
    {
        // Valid indexes run from 0 to chairs.Length - 1, and only while MainScene is open.
        return _main != null && n >= 0 && n < DataHolder.chairs.Length ? DataHolder.chairs[n] : null;
    }

    /// <summary>
    /// The name field of slot n, counted from 1, where it is shown.
    /// </summary>
    static InputField Slot(int n)
    {
        // Slots are counted from 1, so n=1 reads child 0.
        if (_start == null || n < 1 || n > _start.PlayerPanel.transform.childCount)
        {
            return null;
        }
        GameObject slot = _start.PlayerPanel.transform.GetChild(n - 1).gameObject;
        // The InputField is child 0 of a slot and the colour image is child 1. A hidden slot gives
        // null.
        return slot.activeSelf ? slot.transform.GetChild(0).GetComponent<InputField>() : null;
    }

    static void BuildStartScene()
    {
        // AddComponent runs the controller's Awake at once, before the fields below are set. Its
        // Start waits for the next frame, when all of them are filled in.
        _start = new GameObject("StartController").AddComponent<StartController>();
        _start.PlayerPanel = new GameObject("PlayerPanel");
        for (int i = 0; i < slotColors.Length; i++)
        {
            GameObject slot = Child(_start.PlayerPanel, "Player" + (i + 1));
            Child(slot, "InputField").AddComponent<InputField>();
            Child(slot, "Color").AddComponent<Image>().color = slotColors[i];
        }
        _start.slider = new GameObject("Slider").AddComponent<Slider>();
        _start.slider.maxValue = 6;
        _start.slider.wholeNumbers = true;
        // Whole numbers up to 6, starting at 2 players.
        _start.slider.value = 2;
        _start.numPlayersText = new GameObject("NumPlayers").AddComponent<Text>();
        _start.RulesPanel = new GameObject("RulesPanel");
        Child(_start.RulesPanel, "Text").AddComponent<Text>();
        AddButton(Child(_start.RulesPanel, "Close"), _start.RemoveRules);
        // The rules panel starts hidden, and so does its Close button with it.
        _start.RulesPanel.SetActive(false);
        AddButton(new GameObject("Start"), _start.NewScene);
        AddButton(new GameObject("Rules"), _start.ShowRules);
    }

    static void BuildMainScene()
    {
        new GameObject("Main Camera").AddComponent<Camera>();
        new GameObject("EventSystem").AddComponent<EventSystem>();
        // As in StartScene, Awake runs here, and Start comes only after every field below has been
        // assigned.
        _main = new GameObject("MainController").AddComponent<MainController>();
        GameObject nameView = new GameObject("PlayerName");
        nameView.AddComponent<Image>();
        _main.playerNameText = Child(nameView, "Text").AddComponent<Text>();
        _main.elementView = new GameObject("ElementView");
        _main.elementView.AddComponent<Image>();
        foreach (Element element in Element.list)
        {
            // Screen reads each row's children by position: Label is 0, Value is 1 and Slider is
            // 2. Keep this order.
            GameObject row = Child(_main.elementView, element.type);
            Child(row, "Label").AddComponent<Text>().text = element.type;
            Child(row, "Value").AddComponent<Text>();
            Slider slider = Child(row, "Slider").AddComponent<Slider>();
            slider.maxValue = 100;
            Child(slider.gameObject, "Background");
            Child(Child(slider.gameObject, "Fill Area"), "Fill").AddComponent<Image>();
        }
        _main.pointView = new GameObject("PointView");
        _main.pointView.AddComponent<Image>();
        Child(_main.pointView, "Label").AddComponent<Text>().text = "Points";
        Child(_main.pointView, "Value").AddComponent<Text>();
        _main.platform = new GameObject("Platform");
        _main.platform.AddComponent<AngularVelocity>();
        _main.standings = new GameObject("Standings");
        Child(_main.standings, "Text").AddComponent<Text>();
        _main.standings.SetActive(false);
        _main.Chair = BuildChair();
        AddButton(new GameObject("Confirm"), _main.Confirm);
        AddButton(new GameObject("Menu"), _main.BeginScene);
    }

    /// <summary>
    /// The Chair prefab: an asset, so its objects are taken out of the scene.
    /// </summary>
    static GameObject BuildChair()
    {
        // Objects made after this count are cut from the scene list. The prefab's ColorControl
        // then never gets a Start or Update, while the copies Instantiate makes are new objects of
        // the scene and do run.
        int sceneObjects = GameObject.all.Count;
        GameObject prefab = new GameObject("Chair");
        GameObject chair = Child(prefab, "Chair");
        // The particle system sits on the prefab root but is referenced from the child.
        // Instantiate repoints the field to each copy's own system.
        chair.AddComponent<ColorControl>().particles = prefab.AddComponent<ParticleSystem>();
        foreach (string part in new[] { "Seat", "Back", "Legs" })
        {
            Child(chair, part).AddComponent<Renderer>();
        }
        GameObject.all.RemoveRange(sceneObjects, GameObject.all.Count - sceneObjects);
        return prefab;
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        // Setting the parent appends the child, so the order of creation becomes the child index.
        child.transform.parent = parent.transform;
        return child;
    }

    static void AddButton(GameObject button, UnityAction click)
    {
        button.AddComponent<Button>().onClick.AddListener(click);
    }

    static string Screen()
    {
        var screen = new StringBuilder();
        // A non-null _start means StartScene. Otherwise MainScene is taken to be open.
        if (_start != null)
        {
            screen.AppendLine("Players: " + _start.numPlayersText.text);
            for (int i = 0; i < _start.PlayerPanel.transform.childCount; i++)
            {
                Transform slot = _start.PlayerPanel.transform.GetChild(i);
                if (slot.gameObject.activeSelf)
                {
                    // The name shown comes from DataHolder.players, not from the field. The colour
                    // comes from the slot's image.
                    screen.AppendLine("Slot " + (i + 1) + ": " + DataHolder.players[i].name + " " + Hex(slot.GetChild(1).GetComponent<Image>().color));
                }
            }
            Panel(screen, "Rules", _start.RulesPanel);
            return screen.ToString();
        }
        // The colour shown on the turn line is the PlayerName image that holds the text.
        screen.AppendLine("Turn: " + _main.playerNameText.text + " " + Hex(_main.playerNameText.transform.parent.GetComponent<Image>().color));
        for (int i = 0; i < _main.elementView.transform.childCount; i++)
        {
            Transform row = _main.elementView.transform.GetChild(i);
            screen.AppendLine(Shown(row, 0) + ": " + Shown(row, 1) + " (" + row.GetChild(2).GetComponent<Slider>().value + "%)");
        }
        screen.AppendLine("Points: " + Shown(_main.pointView.transform, 1));
        for (int i = 0; i < DataHolder.chairs.Length; i++)
        {
            ColorControl chair = DataHolder.chairs[i];
            Material material = chair.transform.GetChild(0).GetComponent<Renderer>().material;
            // The angle shown is the chair's parent's. The two colours are the Seat material's
            // _Color1 and _Color2.
            screen.Append("Chair " + i + " at " + Angle(chair.transform.parent) + ": " + chair.elem.type + " "
                + Hex(material.GetColor("_Color1")) + " " + Hex(material.GetColor("_Color2")) + (chair.isSelected ? ", selected" : ""));
            // Gravity is shown only while the particles play, to at most two decimals.
            screen.AppendLine(chair.particles.isPlaying ? ", particles with gravity " + chair.particles.main.gravityModifier.ToString("0.##") : "");
        }
        screen.AppendLine("Platform at " + Angle(_main.platform.transform));
        Panel(screen, "Standings", _main.standings);
        return screen.ToString();
    }

    static void Panel(StringBuilder screen, string title, GameObject panel)
    {
        if (panel.activeSelf)
        {
            screen.AppendLine(title + ":\n" + Shown(panel.transform, 0));
        }
    }

    static string Shown(Transform parent, int child)
    {
        return parent.GetChild(child).GetComponent<Text>().text;
    }

    static string Angle(Transform transform)
    {
        return transform.localRotation.eulerAngles.y.ToString("0.#") + " degrees";
    }

    static string Hex(Color32 color)
    {
        // The alpha is added as two hex digits, so an opaque colour ends in FF, as in #E6194BFF.
        return DataHolder.HexColor(color) + color.a.ToString("X2");
    }
}
