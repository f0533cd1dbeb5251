// The commands the example reads, one a line: what the engine would deliver (taps, button
// messages, trigger contacts, input, time) and what a tester looks at (show, prefs).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Commands
{
    /// <summary>
    /// Usage text, printed once at start-up and again after any unknown command; the names here
    /// must match the case labels in Do, which compares them exactly and case-sensitively.
    /// </summary>
    public const string Help = "commands: tap NAME | send OBJECT METHOD [ARG] | enter A B | exit A B | drive V H | " +
        "touch began|moved|ended X Y | mouse down|drag|up X Y | wait SECONDS | scene NAME | show | prefs";

    /// <summary>
    /// Name of the scene last announced. Execute compares it after every command and prints one "--
    /// scene" line when the loaded level has changed, whichever command caused it.
    /// </summary>
    static string scene = "";

    public static void Run(TextReader input)
    {
        scene = Application.loadedLevelName;
        Console.WriteLine("-- scene " + scene);
        string line;
        // QuitRequested is tested before each read, so once a quit is requested no further line is
        // taken from the input; end of input ends the loop as well.
        while (!Engine.QuitRequested && (line = input.ReadLine()) != null)
            Execute(line);
    }

    public static void Execute(string line)
    {
        // Trimming first means an indented "# note" also counts as a comment line; blank and
        // comment lines are not echoed.
        line = line.Trim();
        if (line == "" || line.StartsWith("#"))
            return;
        Console.WriteLine("> " + line);
        // Only spaces separate words, and repeated spaces collapse, so "tap   Play" gives two
        // words. A trimmed non-empty line always yields at least one word, so Do can read w[0].
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Do returns null both on success and when it has already printed its own refusal; only a
        // usage problem comes back as text.
        string why = Do(w);
        if (why != null)
            Console.WriteLine("cannot read '" + line + "': " + why);
        if (Application.loadedLevelName != scene)
        {
            scene = Application.loadedLevelName;
            Console.WriteLine("-- scene " + scene);
        }
    }

    static string Do(string[] w)
    {
        // Command words are matched exactly: "Tap" or "SHOW" falls to the default case.
        switch (w[0])
        {
            case "tap":
                if (w.Length != 2) return "tap takes one button name";
                // A tap reaches the handler in a frame, never before the scene's scripts have started.
                Engine.Frame();
                // The raycast hits only a shown button; a name no object has (the back key) goes through.
                var named = Engine.Live().Where(g => g.name == w[1]).ToList();
                // The tap is refused only when objects with the name exist and none passes Shown.
                // If two objects are called "Back" and one is shown, the tap goes ahead; if no
                // object has the name, the count is 0 and the handler still receives it.
                if (named.Count > 0 && !named.Any(Shown))
                {
                    Console.WriteLine("not tapped: no " + w[1] + " is shown");
                    // A refused tap is reported here and returns null, so it is not also printed
                    // as an unreadable line.
                    return null;
                }
                try
                {
                    // When both handlers exist, the menu handler takes the tap and the gameplay
                    // one is not called.
                    if (MenuPageHandler.Instance) MenuPageHandler.Instance.OnButtonClick(w[1]);
                    else if (GamePlayManager.Instance) GamePlayManager.Instance.OnButtonClick(w[1]);
                    else return "no page handler in scene " + Application.loadedLevelName;
                }
                catch (Exception e)
                {
                    // A handler exception is handed to Engine.Report and the loop reads the next
                    // line.
                    Engine.Report(e);
                }
                return null;
            case "send":
                if (w.Length < 3 || w.Length > 4) return "send takes an object, a method and maybe an argument";
                // The "OBJECT METHOD" pair must equal an entry of the list exactly, so a wildcard
                // such as "Ads*" never gets past this check even though Objects would accept it.
                if (!Scenes.ButtonMessages.Contains(w[1] + " " + w[2]))
                {
                    Console.WriteLine("not sent: no button of the scenes sends " + w[1] + " " + w[2]);
                    return null;
                }
                var targets = Objects(w[1]);
                if (targets.Count == 0) return "no active object named " + w[1];
                foreach (var t in targets)
                    t.SendMessage(w[2], w.Length == 4 ? Arg(w[3]) : null);
                return null;
            case "enter":
            case "exit":
                if (w.Length != 3) return w[0] + " takes two object names";
                var a = Objects(w[1]);
                var b = Objects(w[2]);
                if (a.Count == 0 || b.Count == 0) return "no active object named " + (a.Count == 0 ? w[1] : w[2]);
                // Every object of A is paired with every object of B, skipping an object paired
                // with itself. With 2 matches for A and 3 for B, up to 6 contacts are tried, and
                // each true result from Engine.Trigger adds one.
                int contacts = a.Sum(x => b.Count(y => x != y && Engine.Trigger(x, y, w[0] == "enter")));
                Console.WriteLine(contacts + " contact(s)" + (contacts == 0 ? ": a collider is off" : ""));
                // The contact belongs to a frame, which runs what the scripts do on it.
                Engine.Frame();
                return null;
            case "drive":
                // Both numbers must parse before either axis is set, so a bad second number leaves
                // the axes unchanged. No frame is run here, unlike touch and mouse.
                if (w.Length != 3 || !Number(w[1], out float v) || !Number(w[2], out float h)) return "drive takes two numbers";
                Engine.SetAxis("Vertical", v);
                Engine.SetAxis("Horizontal", h);
                return null;
            case "touch":
                // The phase is parsed case-insensitively, so "Began" and "began" both work, and
                // any other TouchPhase name or numeric value is accepted as well.
                if (w.Length != 4 || !Enum.TryParse(w[1], true, out TouchPhase phase) || !Number(w[2], out float tx) || !Number(w[3], out float ty))
                    return "touch takes a phase (began, moved, ended) and two numbers";
                Engine.SetTouch(phase, new Vector2(tx, ty));
                Engine.Frame();
                return null;
            case "mouse":
                if (w.Length != 4 || !new[] { "down", "drag", "up" }.Contains(w[1]) || !Number(w[2], out float mx) || !Number(w[3], out float my))
                    return "mouse takes down, drag or up and two numbers";
                Engine.SetMouse(w[1], new Vector2(mx, my));
                Engine.Frame();
                return null;
            case "wait":
                // The seconds must parse and be greater than zero; "wait 0" and negative values
                // are refused.
                if (w.Length != 2 || !Number(w[1], out float seconds) || seconds <= 0) return "wait takes a number of seconds";
                Engine.RunSeconds(seconds);
                return null;
            case "scene":
                if (w.Length != 2) return "scene takes a scene name";
                Engine.LoadScene(w[1]);
                return null;
            case "show":
                Show();
                return null;
            case "prefs":
                // Prints the saved preferences file as text, trailing whitespace removed, or a
                // placeholder when no file exists.
                Console.WriteLine(File.Exists(Engine.PlayerPrefsFile) ? File.ReadAllText(Engine.PlayerPrefsFile).TrimEnd() : "(none saved)");
                return null;
            default:
                return "unknown command; " + Help;
        }
    }

    /// <summary>A button on screen: active, on the visible layer, its collider on and its texture on where it has one.</summary>
    static bool Shown(GameObject g) => g.activeInHierarchy && g.layer == GlobalVariables.iVisibleLayer &&
        g.GetComponent<Collider>() is Collider c && c.enabled && !(g.GetComponent<GUITexture>() is GUITexture t && !t.enabled);

    /// <summary>
    /// The invariant culture makes "1.5" parse the same on every machine locale; exponents such as
    /// "1e3" are accepted.
    /// </summary>
    static bool Number(string s, out float f) => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f);

    /// <summary>
    /// Integers are tried first, then floats, then the raw word: "3" is sent as int 3, "3.5" as
    /// float 3.5, and "Wheat" as the string itself.
    /// </summary>
    static object Arg(string s) => int.TryParse(s, out int i) ? i : Number(s, out float f) ? f : (object)s;

    /// <summary>Active objects by name: "A*" takes every name that starts with A, "A/B" the
    /// children named B of the objects named A.</summary>
    public static List<GameObject> Objects(string pattern)
    {
        // Each slash-separated part narrows the set one level. "MenuUI/MenuPage/Play" starts from
        // every live object named MenuUI, then its direct children named MenuPage, then their
        // direct children named Play.
        string[] parts = pattern.Split('/');
        IEnumerable<GameObject> found = Engine.Live();
        for (int i = 0; i < parts.Length; i++)
        {
            string part = parts[i];
            // Steps after the first look only at direct children; the first part is matched
            // against all live objects, so "A/B" finds a B under any A at any depth.
            if (i > 0)
                found = found.SelectMany(g => Enumerable.Range(0, g.transform.childCount).Select(c => g.transform.GetChild(c).gameObject));
            // A trailing "*" turns the part into a prefix match ("LandTile*" matches LandTile0 to
            // LandTile99). Each level must be active in the hierarchy, so inactive pages hide
            // everything below them.
            found = found.Where(g => g.activeInHierarchy && (part.EndsWith("*") ? g.name.StartsWith(part.TrimEnd('*')) : g.name == part)).ToList();
        }
        return found.ToList();
    }

    static void Show()
    {
        Console.WriteLine("scene: " + Application.loadedLevelName + "  coins: " + PlayerPrefs.GetInt(GlobalVariables.sCoinsAvaliable) +
            "  level: " + GlobalVariables.iCurrentLevel + "  mode: " + GlobalVariables.mGameMode +
            "  unlocked levels: " + PlayerPrefs.GetInt(GlobalVariables.sTotalUnlockedLevels));
        if (MenuPageHandler.Instance)
            Console.WriteLine("menu page: " + MenuPageHandler.Instance.mSelectedPage + "  touch: " + (GlobalVariables.mb_TouchEnabled ? "on" : "off"));
        if (GamePlayManager.Instance)
        {
            var vehicle = GamePlayManager.Instance.g_CurrentlySelectedObj;
            // With no selected vehicle the controller is null and the fuel and position part is
            // left out.
            var controller = vehicle ? vehicle.GetComponent<VehicleUserController>() : null;
            Console.WriteLine("state: " + GlobalVariables.mGameState + "  vehicle: " + GlobalVariables.mVehicleType + "  tool: " + GlobalVariables.mToolType +
                (controller ? string.Format(CultureInfo.InvariantCulture, "  fuel: {0:F1}%  at {1}", controller.mf_PetrolAvaliablePercentage, vehicle.transform.position) : ""));
        }
        // Visible here only means active and off the invisible layer, which is looser than Shown;
        // Shown demands the visible layer itself.
        var visible = Engine.Live().Where(g => g.activeInHierarchy && g.layer != GlobalVariables.iInvisibleLayer).ToList();
        // An enabled GUIText wins over a TextMesh on the same object. Newlines become " / " so
        // each text stays on one output line, and empty texts are dropped.
        var texts = visible.Select(g => (g.name, text: g.GetComponent<GUIText>() is GUIText t && t.enabled ? t.text : g.GetComponent<TextMesh>()?.text))
            .Where(t => !string.IsNullOrEmpty(t.text)).Select(t => t.name + ": \"" + t.text.Replace("\n", " / ") + "\"");
        Console.WriteLine("texts: " + string.Join(" | ", texts));
        if (GamePlayManager.Instance)
        {
            // A button here is anything with a collider and an enabled GUITexture, whether or not
            // the collider is enabled, so this list can name buttons that tap would refuse.
            var buttons = visible.Where(g => g.GetComponent<Collider>() != null && g.GetComponent<GUITexture>() is GUITexture gt && gt.enabled).Select(g => g.name);
            Console.WriteLine("buttons: " + string.Join(", ", buttons));
        }
    }
}
