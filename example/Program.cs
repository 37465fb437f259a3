// The example: does the engine's part on the stand-in in stubs/. It makes the menu or the game
// scene with its inspector values, runs frames, passes on input and prints what the scene shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Object = UnityEngine.Object;

/// <summary>
/// Main: Program
/// </summary>
public static class Program
{
    /// <summary>
    /// The first word picks the scene. For "game", the Key=Value words that come next become
    /// PlayerPrefs before the scene is built. Every remaining word is turned into a step before any
    /// frame runs, so an unknown word fails with exit code 1 and nothing is printed. A usage error
    /// returns 2, and success returns 0.
    /// </summary>
    public static int Main(string[] args)
    {
        // Show formats its numbers through string.Format with the current culture, and Pref uses
        // int.TryParse. Setting the invariant culture keeps the decimal point as '.' in both.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // && binds tighter than ||, so this rejects no arguments at all, or a first word that is
        // neither "menu" nor "game".
        if (args.Length == 0 || args[0] != "menu" && args[0] != "game")
        {
            Console.Error.WriteLine("usage: menu STEP... | game [Key=Value...] STEP...");
            return 2;
        }
        int first = 1;
        // Pref words are taken only up to the first word that is not one. For example, "game
        // Coins=5 60 click=100" gives first = 2, so "60" and "click=100" are the steps. A menu run
        // takes no prefs, so a menu "X=1" is read as a step and rejected as unknown.
        while (args[0] == "game" && first < args.Length && Pref(args[first]))
        {
            first++;
        }
        // The scene is built here, before the steps are parsed, because Step looks up the scene's
        // ScrollSnap when it parses a word.
        Func<string> show = args[0] == "menu" ? new Menu().Show : new Game().Show;
        List<Action> steps = new List<Action>();
        foreach (string word in args.Skip(first))
        {
            Action step = Step(word);
            if (step == null)
            {
                Console.Error.WriteLine("unknown step: " + word);
                return 1;
            }
            steps.Add(step);
        }
        // One frame runs before the first step so that every live script has had Start. It also
        // moves game time on by 0.02 s at timeScale 1.
        Engine.Frame();
        // Once Application.Quit sets Engine.quit, the remaining steps are neither run nor printed.
        for (int i = 0; i < steps.Count && !Engine.quit; i++)
        {
            steps[i]();
            // steps lines up with args.Skip(first), so args[first + i] is the word of step i. For
            // example, "game 60" prints "60: t=1.22 ..." at timeScale 1: the opening frame plus 60
            // frames of 0.02 s each.
            Console.WriteLine(args[first + i] + ": " + show());
        }
        return 0;
    }

    /// <summary>
    /// A word is a pref only with exactly one '=', a key without a dot and an integer value. The
    /// dot rule leaves "Type.Field=value" words to Step.
    /// </summary>
    static bool Pref(string word)
    {
        string[] pair = word.Split('=');
        bool isPref = pair.Length == 2 && !pair[0].Contains('.') && int.TryParse(pair[1], out _);
        if (isPref)
        {
            PlayerPrefs.SetInt(pair[0], int.Parse(pair[1]));
        }
        return isPref;
    }

    /// <summary>
    /// What a step does in the scene as it stands, or null for a step that is not known.
    /// </summary>
    public static Action Step(string word)
    {
        // ':' and '=' are both separators, so "click:100" and "click=100" mean the same.
        string[] parts = word.Split(':', '=');
        // A bare non-negative integer runs that many frames. "-5" falls through every case below
        // and gives null.
        if (int.TryParse(word, out int frames) && frames >= 0)
        {
            return () => Engine.Frames(frames);
        }
        // x is set only when there is exactly one separator and a number after it. Otherwise it is
        // NaN, and the switch then tests "", which matches no case.
        float x = parts.Length == 2 && float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float number) ? number : float.NaN;
        // This is integer division on Screen.width, so 800 gives a middle of 400.
        float middle = Screen.width / 2;
        // The scroller is found at parse time. The game scene has none, so "page" steps are
        // unknown there.
        ScrollSnap scroller = Object.FindObjectOfType<ScrollSnap>();
        switch (float.IsNaN(x) ? "" : parts[0])
        {
            case "click":
                // A click takes two frames, press then release, at x with y always 0.
                return () => { Mouse(true, x); Mouse(false, x); };
            case "swipe":
                // A swipe takes three frames: a press at the middle, a move while still held, then
                // a release. For "swipe=-120", SwipeControls records the start at 400 and ends at
                // 280. The drag is -120, at least 50 pixels, so it reads as a Left swipe.
                return () => { Mouse(true, middle); Mouse(true, middle + x); Mouse(false, middle + x); };
            case "page":
                // Only whole page numbers are accepted, so "page=2.5" is unknown.
                if (scroller != null && x == (int)x)
                {
                    // The current page is read when the step runs, and the drag spans the
                    // difference in whole pages. For example, from page 1, "page=3" drags 2 × 300
                    // = 600, and Drag rounds that to +2 and clamps it to the pages that exist.
                    return () => { scroller.Drag((x - scroller.CurrentPage()) * scroller.pageWidth); Engine.Frame(); };
                }
                return null;
        }
        string[] names = parts[0].Split('.');
        // Only "Type.Member" words are looked up, by the type's full name in the assembly that
        // holds GameManagerNew.
        Type type = names.Length == 2 ? typeof(GameManagerNew).Assembly.GetType(names[0]) : null;
        if (type != null && parts.Length == 1)
        {
            // Only a public, parameterless instance method declared on the type itself counts as a
            // button. It applies only when the word has no value.
            MethodInfo method = type.GetMethod(names[1], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, Type.EmptyTypes);
            if (method != null)
            {
                return () => { Press(type, method); Engine.Frame(); };
            }
        }
        // The null-conditional skips evaluating names[1] when type is null, so words without a dot
        // never index past the array. A word with a value, or a name that is no button, is tried
        // as a public static field.
        FieldInfo field = type?.GetField(names[1], BindingFlags.Public | BindingFlags.Static);
        if (field != null && parts.Length == 2)
        {
            try
            {
                // The value is converted once, at parse time. "gamemanager.isswipe=True" works,
                // while "=1" fails the bool conversion and the step is reported unknown.
                object value = Convert.ChangeType(parts[1], field.FieldType, CultureInfo.InvariantCulture);
                return () => { field.SetValue(null, value); Engine.Frame(); };
            }
            catch (SystemException)
            {
            }
        }
        return null;
    }

    /// <summary>
    /// The first live component of the type receives the call. If the object is inactive or out of
    /// the scene, a notice is printed and nothing is invoked, though the step still runs its frame.
    /// </summary>
    static void Press(Type type, MethodInfo button)
    {
        Object script = Object.FindObjectOfType(type);
        if (script == null)
        {
            Console.WriteLine(type.Name + " is not shown");
            return;
        }
        button.Invoke(script, null);
    }

    /// <summary>
    /// Each call is one frame. The engine copies held into wasHeld at the end of a frame, so
    /// GetMouseButtonUp is true only on the frame where held turns false.
    /// </summary>
    static void Mouse(bool held, float x)
    {
        Input.held = held;
        Input.mousePosition = new Vector3(x, 0, 0);
        Engine.Frame();
    }

    public static GameObject Child(GameObject parent, string name, params Type[] components)
    {
        GameObject child = new GameObject(name, components);
        child.transform.parent = parent.transform;
        return child;
    }

    /// <summary>
    /// The prefab leaves the scene together with its children, so only its Instantiate copies get
    /// frames, triggers or appear in FindObjectsOfType.
    /// </summary>
    public static GameObject Prefab(string name, params Type[] components)
    {
        GameObject prefab = new GameObject(name, components);
        Engine.Prefab(prefab);
        return prefab;
    }
}

/// <summary>
/// The menu scene: the panels, the store and help pictures, the mode choice, the menu camera with
/// its paged scroller and a panel that sizes itself.
/// </summary>
public class Menu
{
    /// <summary>
    /// The panel order is Main, Exit, Help, Store, Mode, Loading. The constructor wires panels by
    /// these indexes.
    /// </summary>
    public GameObject[] panels;
    public Store store;
    public SlideScript help;
    public ModeSelect mode;
    public MainMenuCamera menuCamera;
    public RectTransform panel;

    public Menu()
    {
        // Engine.Load empties any earlier scene and resets time, input and quit before anything is
        // made.
        Engine.Load();
        GameManagerNew manager = new GameObject("GameManager", typeof(GameManagerNew)).GetComponent<GameManagerNew>();
        panels = new[] { "Main", "Exit", "Help", "Store", "Mode", "Loading" }.Select(name => new GameObject(name)).ToArray();
        manager.MainPanel = panels[0];
        manager.ExitPanel = panels[1];
        manager.HelpPanel = panels[2];
        manager.StorePanel = panels[3];
        manager.ModePanel = panels[4];
        manager.LoadingPanel = panels[5];
        store = panels[3].AddComponent<Store>();
        store.left = Program.Child(panels[3], "Left");
        store.right = Program.Child(panels[3], "Right");
        store.Storeimg = Enumerable.Range(0, 4).Select(i => Program.Child(panels[3], "Car" + i)).ToArray();
        help = panels[2].AddComponent<SlideScript>();
        help.left = Program.Child(panels[2], "Left");
        help.right = Program.Child(panels[2], "Right");
        help.Storeimg = Enumerable.Range(0, 4).Select(i => Program.Child(panels[2], "Help" + i)).ToArray();
        mode = panels[4].AddComponent<ModeSelect>();
        mode.Next = Program.Child(panels[4], "Next");
        mode.Back = Program.Child(panels[4], "Back");
        mode.OneWay = Program.Child(panels[4], "OneWay");
        mode.TwoWay = Program.Child(panels[4], "TwoWay");
        // TwoWay starts hidden, so Show reports "one-way" until a script changes the objects.
        mode.TwoWay.SetActive(false);
        menuCamera = new GameObject("MenuCamera", typeof(MainMenuCamera)).GetComponent<MainMenuCamera>();
        menuCamera.transform.position = new Vector3(-303.5f, 2, -10);
        menuCamera.scroller = new GameObject("Scroller", typeof(ScrollSnap));
        // Six camera children and six scroller pages are made. Show's "enlarged" lists the indexes
        // of camera children scaled above 1 in x, and ScrollSnap clamps pages to 0..5.
        for (int i = 0; i < 6; i++)
        {
            Program.Child(menuCamera.gameObject, "Showroom" + i);
            Program.Child(menuCamera.scroller, "Page" + i);
        }
        // The panel starts 800 wide, with five 300-wide items, and Show prints rect.width, which
        // is offsetMax.x less offsetMin.x.
        panel = new GameObject("Panel", typeof(RectTransform), typeof(SetPannelWidth)).GetComponent<RectTransform>();
        panel.offsetMax = new Vector2(800, 400);
        for (int i = 0; i < 5; i++)
        {
            ((RectTransform)Program.Child(panel.gameObject, "Item" + i, typeof(RectTransform)).transform).offsetMax = new Vector2(300, 400);
        }
    }

    public string Show()
    {
        Transform view = menuCamera.transform;
        // Panels are listed by activeSelf, not by whether their parents are active. The mode reads
        // "none" when neither choice object is shown.
        return string.Format("panel={0} store={1} help={2} mode={3} page={4} camera x={5:0.00} enlarged={6} width={7}",
            string.Join(",", panels.Where(p => p.activeSelf).Select(p => p.name)), Pictures(store.Storeimg, store.left, store.right),
            Pictures(help.Storeimg, help.left, help.right), mode.OneWay.activeSelf ? "one-way" : mode.TwoWay.activeSelf ? "two-way" : "none",
            menuCamera.scroller.GetComponent<ScrollSnap>().CurrentPage(), view.position.x,
            string.Join(",", Enumerable.Range(0, view.childCount).Where(i => view.GetChild(i).localScale.x > 1)), panel.rect.width);
    }

    /// <summary>
    /// The picture shown, with "<" and ">" for the arrows that show.
    /// </summary>
    public static string Pictures(GameObject[] pictures, GameObject left, GameObject right)
    {
        // For example, with the left arrow hidden, picture 1 shown and the right arrow shown, the
        // result is "1>".
        return (left.activeSelf ? "<" : "") + string.Join(",", pictures.Where(p => p.activeSelf).Select(p => Array.IndexOf(pictures, p))) + (right.activeSelf ? ">" : "");
    }
}

/// <summary>
/// The game scene: the player car with its traffic lines, road pool and pickup spawner, the road
/// laid in sections 238.5 long, the health bar, the game-over panel and a shifting road texture.
/// </summary>
public class Game
{
    /// <summary>
    /// The names are both the prefab names and the kinds Show counts as "name(Clone)". Their order
    /// fixes the indexes used for the powerUps fields.
    /// </summary>
    public static readonly string[] Pickups = { "Magnet", "Turbo", "Shield", "Coins", "CoinsRow", "Truck", "Bonus" };
    public PlayerControll car;
    public InstantiatePowerUps powerUps;
    public HealthBar health;
    public GameObject gameOver;
    public TextureShifter shifter;

    public Game()
    {
        Engine.Load();
        GameObject player = new GameObject("Car", typeof(Rigidbody), typeof(Collider), typeof(PlayerControll), typeof(SwipeControls), typeof(SingleLineTraffic),
            typeof(SingleLineTraffic), typeof(SingleLineTraffic), typeof(SingleLineTraffic), typeof(InstnatiatePath), typeof(InstantiatePowerUps));
        // The car starts past the first section's strip, so only the sections ahead are entered.
        player.transform.position = new Vector3(0, 0, 5);
        // The car carries the Rigidbody and a trigger box 2×2×4. That makes the engine report its
        // first overlap with each section strip to the scripts on both objects.
        player.GetComponent<Collider>().isTrigger = true;
        player.GetComponent<Collider>().size = new Vector3(2, 2, 4);
        car = player.GetComponent<PlayerControll>();
        car.lookat = new GameObject("LookAt").transform;
        car.followcamera = new GameObject("FollowCamera").transform;
        car.followcamera.position = new Vector3(0, 4, 0);
        GameObject[] traffic = { Program.Prefab("TrafficCar", typeof(AlwaysForward)), Program.Prefab("TrafficVan", typeof(AlwaysForward)) };
        SingleLineTraffic[] lines = player.GetComponents<SingleLineTraffic>();
        for (int i = 0; i < 4; i++)
        {
            lines[i].CurrentLine = (SingleLineTraffic.Line)i;
            lines[i].trafficcarobj = traffic;
            lines[i].speed = 40;
            lines[i].duration = 100;
        }
        // These three sections at z 0, 238.5 and 477 have no Trackscript, so Show's section list
        // never includes them.
        for (int i = 0; i < 3; i++)
        {
            Section("Track", i * 238.5f);
        }
        // Track1 to Track4 are built at z 0 and then taken out of the scene. Only the copies
        // InstnatiatePath makes can appear in Show.
        player.GetComponent<InstnatiatePath>().tracks = Enumerable.Range(1, 4).Select(i => Section("Track" + i, 0, typeof(Trackscript))).ToArray();
        foreach (GameObject track in player.GetComponent<InstnatiatePath>().tracks)
        {
            Engine.Prefab(track);
        }
        powerUps = player.GetComponent<InstantiatePowerUps>();
        // The Truck gets AlwaysForward instead of powerUpsScript. Its name does not start with
        // "Traffic", so Show does not count it as traffic.
        Transform[] pickups = Pickups.Select(name => Program.Prefab(name, name == "Truck" ? typeof(AlwaysForward) : typeof(powerUpsScript)).transform).ToArray();
        foreach (powerUpsScript pickup in pickups.Select(p => p.GetComponent<powerUpsScript>()).Where(p => p != null))
        {
            pickup.enabled = false;
        }
        powerUps.magnet = pickups[0];
        powerUps.turbo = pickups[1];
        powerUps.shield = pickups[2];
        powerUps.coins = new[] { pickups[3], pickups[4] };
        powerUps.truckPower = new[] { pickups[5] };
        powerUps.bonusTime = pickups[6];
        powerUps.magnetDutation = 5;
        powerUps.turboDutation = 6;
        powerUps.shieldDutation = 7;
        powerUps.coinsDutation = 3;
        powerUps.truckDuration = 4;
        powerUps.bonusTimeDuration = 8;
        health = new GameObject("HealthBar", typeof(HealthBar)).GetComponent<HealthBar>();
        health.myslider = new GameObject("Health", typeof(Slider)).GetComponent<Slider>();
        health.NOSslider = new GameObject("NOS", typeof(Slider)).GetComponent<Slider>();
        GUIManagerScript gui = new GameObject("GUI", typeof(GUIManagerScript)).GetComponent<GUIManagerScript>();
        gameOver = gui.GameOverPanel = Program.Child(gui.gameObject, "GameOver");
        shifter = new GameObject("Road", typeof(Renderer), typeof(TextureShifter)).GetComponent<TextureShifter>();
        // The renderer shares the loaded material. Show reads the renderer's own copy, made on
        // first access and reused after that.
        shifter.GetComponent<Renderer>().sharedMaterials = new[] { Resources.Load<Material>("Material/road texture") };
    }

    /// <summary>
    /// A road section at z; its collider is a strip across the road where the section begins.
    /// </summary>
    static GameObject Section(string name, float z, params Type[] components)
    {
        // Collider is appended last, so the components passed come right after the Transform.
        GameObject section = new GameObject(name, components.Append(typeof(Collider)).ToArray());
        section.transform.position = new Vector3(0, 0, z);
        // The strip is 20 wide across the road and 1 deep along it.
        section.GetComponent<Collider>().size = new Vector3(20, 1, 1);
        return section;
    }

    public string Show()
    {
        Transform body = car.transform;
        // Only live objects are found, and the name filter keeps the traffic clones while leaving
        // out the Truck.
        AlwaysForward[] traffic = Object.FindObjectsOfType<AlwaysForward>().Where(t => t.name.StartsWith("Traffic")).ToArray();
        Material road = shifter.GetComponent<Renderer>().materials[0];
        // Pickups are counted by clone name for each kind, and lanes are the distinct targetx
        // values in ascending order.
        return string.Format("t={0:0.00} car x={1:0.00} z={2:0.0} speed={3} timeScale={4} sections={5} traffic={6} oncoming={7} lanes={8} pickups={9} health={10} gameover={11} road={12} offset={13:0.00},{14:0.00}",
            Time.timeSinceLevelLoad, body.position.x, body.position.z, car.speed, Time.timeScale,
            string.Join(",", Object.FindObjectsOfType<Trackscript>().Where(t => t.isUsed).Select(t => t.transform.position.z).OrderBy(z => z)),
            traffic.Length, traffic.Count(t => t.reverse), string.Join(",", traffic.Select(t => t.targetx).Distinct().OrderBy(x => x)),
            string.Join(",", Pickups.Select(kind => kind + ":" + Object.FindObjectsOfType<Transform>().Count(t => t.name == kind + "(Clone)"))),
            health.myslider.value, gameOver.activeSelf, road.mainTexture?.name, road.mainTextureOffset.x, road.mainTextureOffset.y);
    }
}
