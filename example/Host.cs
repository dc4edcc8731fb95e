// The start: does the Unity player's part. It builds the two halls as their scenes would, steps
// frames and feeds a visitor's commands, one a line, from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Playables;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;

public static class Host
{
    /// <summary>
    /// Start runs first so that a scene exists before any command, then each input line goes to
    /// Run. The player state is checked before every read, so once a command ends play no further
    /// line is read. End of input also stops the loop.
    /// </summary>
    public static void Main()
    {
        Start();
        string line;
        while (Application.isPlaying && (line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    /// <summary>
    /// Starts the player on the editor platform with the scenes in build order, at scene 0.
    /// </summary>
    public static void Start()
    {
        // On the editor platform Application.Quit does nothing until a platform command switches
        // to another platform. AndroidJavaObject throws unless the platform is Android.
        Application.platform = RuntimePlatform.WindowsEditor;
        Application.isPlaying = true;
        // List position is the build index: load 0 builds Hall and load 1 builds OrbitHall.
        SceneManager.scenes = new List<Action> { Hall, OrbitHall };
        SceneManager.LoadScene(0);
    }

    public static void Run(string line)
    {
        // A null separator splits on any whitespace and empty entries are dropped, so "  show
        // Item1 " gives two words. A blank line, or one whose first word starts with #, returns
        // before the input reset below.
        string[] a = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0 || a[0].StartsWith("#"))
        {
            return;
        }
        // Every word after the command, rejoined with single spaces, so names with spaces work:
        // "show Main Camera" looks up Main Camera.
        string name = string.Join(" ", a.Skip(1));
        // Only drag and touch use this. A fourth word that parses as an integer is the frame
        // count, otherwise one frame is stepped: "drag 2 -1 30" steps 30 frames and "drag 2 -1"
        // steps one.
        int frames = a.Length > 3 && int.TryParse(a[3], out int n) ? n : 1;
        try
        {
            switch (a[0])
            {
                case "platform":
                    // Enum.Parse is case-sensitive here and needs a member name such as Android or
                    // WebGLPlayer. Any other word throws and is printed as an error.
                    Application.platform = Enum.Parse<RuntimePlatform>(a[1]);
                    break;
                case "load":
                    // The scene is looked up in the list before anything is destroyed, so an index
                    // outside the registered scenes throws and leaves the current scene in place.
                    SceneManager.LoadScene(int.Parse(a[1]));
                    break;
                case "click":
                    // Exactly two words after click, the first a number, are screen coordinates,
                    // so "click 640 360" presses the centre of the 1280 by 720 screen. Otherwise
                    // the words name an object whose world position is projected to the screen
                    // through the main camera.
                    Input.mousePosition = a.Length == 3 && float.TryParse(a[1], out float x) ? new Vector3(x, F(a[2]), 0) : Camera.main.WorldToScreenPoint(Find(name).transform.position);
                    // Both flags hold for this one frame, so GetMouseButtonDown(0) and
                    // GetMouseButton(0) read true together. The reset after the switch clears
                    // them.
                    Input.mouseDown = Input.mouseHeld = true;
                    Frames(1);
                    break;
                case "drag":
                    // The button is held without a new press, and the mouse axes report the same
                    // motion in every stepped frame: "drag 2 -1 30" gives Mouse X 2 and Mouse Y -1
                    // for 30 frames.
                    Input.mouseHeld = true;
                    Input.mouseX = F(a[1]);
                    Input.mouseY = F(a[2]);
                    Frames(frames);
                    break;
                case "touch":
                    // A single touch in the Moved phase with the given delta, so touchCount is 1
                    // in each stepped frame.
                    Input.touches = new[] { new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(F(a[1]), F(a[2])) } };
                    Frames(frames);
                    break;
                case "press":
                    // Find also sees hidden objects, so a hidden button is found and then refused
                    // below rather than reported missing. An object without a Button throws.
                    Button b = Find(name).GetComponent<Button>() ?? throw new Exception(name + " is not a button");
                    if (b.gameObject.activeInHierarchy)
                    {
                        // The listeners run at once, outside any frame, so Start and Update see
                        // the result only when a later command steps frames.
                        b.onClick.Invoke();
                    }
                    else
                    {
                        Console.WriteLine(name + " is hidden and can't be pressed");
                    }
                    break;
                // GameObject.Find sees only active objects, unlike Find here. An optional fourth
                // word is passed as a string to target methods that take a parameter; methods
                // without one ignore it.
                case "send":
                    (GameObject.Find(a[1]) ?? throw new Exception("no active object " + a[1])).SendMessage(a[2], a.Length > 3 ? a[3] : null);
                    break;
                case "wait":
                    // Seconds become frames at 60 a second, the fixed frame step: "wait 1.5" steps
                    // 90 frames and "wait 0.005" rounds to none.
                    Frames((int)Math.Round(F(a[1]) * 60));
                    break;
                case "show":
                    Console.WriteLine(Show(Find(name)));
                    break;
                default:
                    Console.WriteLine("unknown command: " + a[0]);
                    break;
            }
        }
        catch (Exception e)
        {
            // Only the message is printed and the loop goes on. Whatever changed before the
            // exception stays changed.
            Console.WriteLine("error: " + e.Message);
        }
        // Input is cleared after every command that got past the word check, errors included, so a
        // press or a drag never carries into the next command's frames.
        Input.mouseDown = Input.mouseHeld = false;
        Input.mouseX = Input.mouseY = 0;
        Input.touches = new Touch[0];
        // Printed after each command once play has stopped. Main then reads no more lines.
        if (!Application.isPlaying)
        {
            Console.WriteLine("the player has ended");
        }
    }

    /// <summary>
    /// Invariant culture, so "1.5" parses the same under any system locale.
    /// </summary>
    static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static void Frames(int n)
    {
        // Stops early when a frame ends play, so no frame runs after a quit.
        for (int i = 0; i < n && Application.isPlaying; i++)
        {
            PlayerLoop.Step();
        }
    }

    public static GameObject Find(string name)
    {
        // Inactive objects are included and every object has a Transform, so this searches all
        // objects. With duplicate names the first object created wins, and no match throws.
        return UnityEngine.Object.FindObjectsOfType<Transform>(true).FirstOrDefault(t => t.name == name)?.gameObject ?? throw new Exception("no object named " + name);
    }

    static string Show(GameObject g)
    {
        // Components add their parts in the order they were added. The Transform comes first and
        // adds nothing.
        string s = g.name + ": " + (g.activeInHierarchy ? "active" : "hidden") + ", position " + g.transform.position + ", rotation " + g.transform.rotation.eulerAngles + ", tag " + g.tag + ", layer " + g.layer;
        foreach (Component c in g.GetComponents<Component>())
        {
            s += c switch
            {
                AudioSource x => ", audio " + x.clip + (x.isPlaying ? " playing" : " stopped"),
                VideoPlayer x => ", video " + x.url + (x.isPlaying ? " playing" : x.isPaused ? " paused" : " stopped"),
                Text x => ", text " + x.text,
                Animator x => ", isPlay " + x.GetBool("isPlay"),
                PlayableDirector x => ", timeline " + x.state,
                _ => ""
            };
        }
        return s;
    }

    /// <summary>
    /// The parent is set before the position, and the position setter converts to local space, so
    /// x, y and z are world coordinates under any parent. During a scene build SetActive only
    /// records the flag, and waking comes after the build.
    /// </summary>
    static GameObject Obj(string name, float x, float y, float z, Transform parent = null, bool shown = true)
    {
        GameObject g = new GameObject(name);
        g.transform.parent = parent;
        g.transform.position = new Vector3(x, y, z);
        g.SetActive(shown);
        return g;
    }

    /// <summary>
    /// Sets Inspector fields, private [SerializeField] ones too, as the scene loader does.
    /// </summary>
    static T Set<T>(T c, params object[] fields)
    {
        // Fields come as name and value pairs: Set(c, "size", v, "isTrigger", true) sets two. An
        // odd count, an unknown name or a value of the wrong type throws. GetField on the runtime
        // type does not see private fields declared in a base class.
        for (int i = 0; i < fields.Length; i += 2)
        {
            c.GetType().GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(c, fields[i + 1]);
        }
        return c;
    }

    /// <summary>
    /// The component is added first, which wakes nothing during a build, and then filled, so its
    /// Awake later sees these values.
    /// </summary>
    static T Add<T>(GameObject g, params object[] fields) where T : Component, new() => Set(g.AddComponent<T>(), fields);

    static Button Btn(string name, UnityAction onClick, Transform parent = null, bool shown = true)
    {
        // Each button gets its own object at the origin. With shown false the button starts
        // hidden, so press refuses it until it is activated.
        Button b = Obj(name, 0, 0, 0, parent, shown).AddComponent<Button>();
        b.onClick.AddListener(onClick);
        return b;
    }

    static GameObject MainCamera(float x, float y, float z)
    {
        GameObject camera = Obj("Main Camera", x, y, z);
        // Camera.main looks for this tag among active cameras.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        return camera;
    }

    /// <summary>
    /// Scene 0, the exhibition hall.
    /// </summary>
    static void Hall()
    {
        // Eye height 1.8 and ten units behind the exhibits, with no rotation, so it faces +Z
        // towards them.
        GameObject camera = MainCamera(0, 1.8f, -10);
        camera.AddComponent<AudioSource>();
        // A small solid box on the camera lets it overlap the trigger zones made below, and that
        // overlap sends OnTriggerEnter to both sides. At the start the camera is outside both
        // zones, whose boxes span z -3 to 3.
        Add<BoxCollider>(camera, "size", new Vector3(0.5f, 0.5f, 0.5f));
        // playOnAwake keeps its default of true, so the guide starts playing when the hall wakes
        // after the build.
        AudioSource guide = Add<AudioSource>(Obj("Guide", 0, 0, 0), "clip", new AudioClip("guide"));
        Add<AudioConl>(camera, "ZhantingName", new[] { "Hall1", "Hall2" }, "HolleClip", new[] { new AudioClip("hall1"), new AudioClip("hall2") }, "DatingAudio", guide);
        ButtonManage manage = Obj("UI", 0, 0, 0).AddComponent<ButtonManage>();
        TipsController next = Obj("TipsController", 0, 0, 0).AddComponent<TipsController>();
        // Filled in the loop below. The Quit and Play buttons capture the array and read it only
        // when pressed, after the build.
        Game_HotPoint[] points = new Game_HotPoint[2];
        Button menu = Btn("Menu", () => manage.menuClick());
        Add<Controller_Player>(camera, "target", camera.transform, "MenuUI", menu.gameObject);
        Button quit = Btn("Quit", () => points[0].Exit(), null, false);
        GameObject notice = Obj("WanshanTips", 0, 0, 0, null, false);
        for (int i = 0; i < 2; i++)
        {
            // Exhibits stand 6 units apart on x, Item1 at 0 and Item2 at 6, each with its label
            // one unit above.
            GameObject item = Obj("Item" + (i + 1), 6 * i, 1.5f, 2), label = Obj("Item" + (i + 1) + "Tips", 6 * i, 2.5f, 2);
            Tips tips = Add<Tips>(label, "tips", label.AddComponent<Text>(), "TipsText", "Exhibit " + (i + 1));
            GameObject spot = Obj("Point" + (i + 1), 6 * i, 0, 0), zone = Obj("Hall" + (i + 1), 6 * i, 1, 0);
            Add<BoxCollider>(spot, "size", new Vector3(1, 0.2f, 1));
            // Layer 2 keeps the large zone boxes out of Physics.Raycast, so rays reach the
            // exhibits and floor points inside them while the zones still act as triggers.
            zone.layer = 2;
            Add<BoxCollider>(zone, "size", new Vector3(6, 4, 6), "isTrigger", true);
            // playOnAwake false keeps each exhibit's sound silent until it is started.
            points[i] = Add<Game_HotPoint>(spot, "Quit", quit, "WanshanTips", notice, "target", Add<Game_Item>(item, "Tips", tips, "target", item.transform),
                "targetAudio", Add<AudioSource>(item, "clip", new AudioClip("item" + (i + 1)), "playOnAwake", false));
        }
        // Only the second exhibit gets the animation parts. Calling Play on its director runs this
        // handler inside Play, before Play returns.
        GameObject animated = points[1].target.gameObject;
        animated.AddComponent<Animator>();
        Item_Animation animation = Add<Item_Animation>(animated, "Tips", new[] { Obj("Item2Hint", 6, 3, 2) });
        animated.AddComponent<PlayableDirector>().played += d =>
        {
            animation.PlayAni();
            next.IsPlayeNext();
        };
        Btn("Play", () => points[0].IsPlay());
        // Both panels start hidden and their buttons are children, so press refuses those buttons
        // until a panel is activated.
        GameObject maps = Obj("Maps", 0, 0, 0, null, false), dialog = Obj("QuitDialog", 0, 0, 0, null, false);
        Btn("MapPoint1", () => manage.MapbuttonClick(points[0].transform), maps.transform);
        Btn("MapPoint2", () => manage.MapbuttonClick(points[1].transform), maps.transform);
        Btn("Determine", () => manage.DetermineClick(), dialog.transform);
        Btn("Cancel", () => manage.cancelClick(), dialog.transform);
        Button withdraw = Btn("Withdraw", () => manage.withdrawfromClick(), null, false);
        Set(manage, "Player", camera.transform, "menu", menu, "map", Btn("Map", () => manage.mapClick()), "withdrawfrom", withdraw, "ObjButton", Obj("ObjButton", 0, 0, 0, null, false),
            "Tips", dialog, "Maps", maps, "quitObj", new[] { withdraw.gameObject, Obj("QuitHint", 0, 0, 0) });
        GameObject screen = Obj("Screen1", 0, 3, 10);
        screen.AddComponent<VideoPlayer>();
        screen.AddComponent<IsVisible>();
        Obj("Label", -2, 2, 0).AddComponent<Flow>();
        Obj("RedPoint", 0, 0.1f, -10).AddComponent<RedPoint>();
        Obj("iOSandUnity", 0, 0, 0).AddComponent<iOSandUnity>();
        Add<jiaMi>(Obj("jiaMi", 0, 0, 0), "Shuiyin", Obj("Shuiyin", 0, 0, 0, null, false));
    }

    /// <summary>
    /// Scene 1, the orbit-camera hall.
    /// </summary>
    static void OrbitHall()
    {
        // The camera sits above and behind the centre and is turned to face it, so it looks down
        // towards the origin.
        GameObject camera = MainCamera(0, 5, -10), center = Obj("Center", 0, 0, 0), exhibit = Obj("Exhibit", -3, 1.5f, 2);
        camera.transform.LookAt(center.transform);
        Add<cam>(camera, "centerPoint", center.transform);
        // The tags Exhibits and Point must be listed in ProjectSettings/TagManager.asset, or the
        // tag setter throws and the build stops there.
        exhibit.tag = "Exhibits";
        exhibit.AddComponent<BoxCollider>();
        exhibit.AddComponent<HotPoint>();
        // Hidden, 1.3 units above the exhibit.
        GameObject label = Obj("ObjectTips", -3, 2.8f, 2, null, false);
        Add<Item>(exhibit, "TipsText", "An exhibit", "rotateSpeed", 30f, "ObejctTips", Add<ObjectTips>(label, "Tips", label.AddComponent<Text>()));
        GameObject[] points = { Obj("PointA", -3, 0, 0), Obj("PointB", 3, 0, 0) };
        foreach (GameObject p in points)
        {
            p.tag = "Point";
            Add<BoxCollider>(p, "size", new Vector3(1, 0.2f, 1));
            // Only PointA is locked and given the exhibit as target; PointB gets neither.
            Add<PointTest>(p, "isLock", p == points[0], "targetObj", p == points[0] ? exhibit.transform : null);
        }
        button ui = Obj("UI", 0, 0, 0).AddComponent<button>();
        GameObject maps = Obj("Maps", 0, 0, 0, null, false), dialog = Obj("QuitDialog", 0, 0, 0, null, false);
        Btn("MapPointA", () => ui.MapbuttonClick(points[0].transform), maps.transform);
        Btn("MapPointB", () => ui.MapbuttonClick(points[1].transform), maps.transform);
        Btn("Determine", () => ui.DetermineClick(), dialog.transform);
        Btn("Cancel", () => ui.cancelClick(), dialog.transform);
        // Name and value pairs shared by two components: buttonManage on the exhibit gets these
        // four, and ui gets them plus the pairs appended below.
        object[] buttons = { "Quit", Btn("Quit", () => ui.QuitClick(), null, false), "menu", Btn("Menu", () => ui.menuClick()), "map", Btn("Map", () => ui.mapClick()),
            "withdrawfrom", Btn("Withdraw", () => ui.withdrawfromClick()) };
        Add<buttonManage>(exhibit, buttons);
        Set(ui, buttons.Concat(new object[] { "camera", camera, "Exhibits", exhibit, "ObjButton", Obj("ObjButton", 0, 0, 0, null, false), "Tips", dialog, "Maps", maps }).ToArray());
    }
}
