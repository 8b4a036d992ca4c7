// The example plays the engine's part: it builds each scene in code, runs the frame loop and reads
// the device's input from standard input, one command a line (see README.md).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Vuforia;

public static class Program
{
    /// <summary>
    /// Screen size in pixels and the first scene come from the optional arguments, with a 1080x1920
    /// portrait screen and StartScene as defaults; after that, each line read from standard input
    /// is one command, until input ends.
    /// </summary>
    public static void Main(string[] args)
    {
        // int.Parse throws on a non-number here, before the loop starts, so a bad size argument
        // ends the program instead of printing an error line.
        Screen.width = args.Length > 0 ? int.Parse(args[0]) : 1080;
        Screen.height = args.Length > 1 ? int.Parse(args[1]) : 1920;
        Open(args.Length > 2 ? args[2] : "StartScene");
        for (string line; (line = Console.ReadLine()) != null;)
        {
            // Any exception a command raises, such as a missing word or an unknown name, becomes
            // one "error:" line, and the loop goes on to the next command.
            try { Do(line); }
            catch (Exception e) { Console.WriteLine("error: " + e.Message); }
        }
    }

    /// <summary>Builds the named scene and runs its first frame.</summary>
    public static void Open(string scene)
    {
        // build must be set before Load, because Load clears every object and then calls build
        // with the scene name; the frame after it lets Start run on the new scene's scripts.
        Engine.build = Scenes.Build;
        Engine.Load(scene);
        Engine.Frame();
    }

    public static void Do(string line)
    {
        // Runs of spaces give no empty words, so "tap  924   1728" reads like "tap 924 1728"; an
        // empty line has no first word, and the null from FirstOrDefault falls through to the help
        // text.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Invariant culture keeps the decimal point a dot whatever the machine's locale, so "wait
        // 0.5" means half a second everywhere.
        float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
        switch (words.FirstOrDefault())
        {
            // A tap is two frames at the same screen pixel: Began presses and sends OnMouseDown to
            // whatever lies under it, and Ended releases. Pixels count from the bottom left, and
            // 192 pixels make one world unit on 1080x1920, so "tap 924 1728" lands at world (2,
            // 4).
            case "tap":
                Vector2 at = new Vector2(Number(1), Number(2));
                Engine.Frame(new Touch { phase = TouchPhase.Began, position = at });
                Engine.Frame(new Touch { phase = TouchPhase.Ended, position = at });
                break;
            case "key":
                // Enum.Parse is case-sensitive here, so only "Escape" is accepted; the key is held
                // for this one frame only.
                Engine.Frame(key: Enum.Parse<KeyCode>(words[1]));
                break;
            case "wait":
                Engine.Wait(Number(1));
                break;
            case "call":
                // The object must be active, or Find gives null. The behaviour picked is the first
                // one on it with a public method of that name, and one frame follows so the call's
                // effects run.
                GameObject.Find(words[1]).components.OfType<MonoBehaviour>()
                    .First(b => b.GetType().GetMethod(words[2]) != null).Send(words[2]);
                Engine.Frame();
                break;
            case "show":
                // The file name is the rest of the line after "show", so names with spaces
                // survive; a bare "show" fails in Substring and Main reports it.
                string picture = line.Trim().Substring(5).Trim();
                if (!File.Exists(picture)) throw new FileNotFoundException("no such picture: " + picture);
                // The picture stays set for later frames, and the decoder's Update reads it on
                // every frame while it works.
                QRCodeDecodeController.picture = picture;
                Engine.Frame();
                break;
            default:
                Console.WriteLine("commands: tap X Y, key Escape, wait SECONDS, call OBJECT METHOD, show FILE");
                break;
        }
    }
}

/// <summary>The game's scenes, built in code on the default 10-unit-high view.</summary>
static class Scenes
{
    /// <summary>
    /// A name that is not listed builds nothing and leaves an empty scene.
    /// </summary>
    public static void Build(string name)
    {
        switch (name)
        {
            case "StartScene": new GameObject("Start").AddComponent<StartControl>(); break;
            case "SplashScene": new GameObject("Splash").AddComponent<SplashControl>(); break;
            case "MainScene": case "ipad_MainScene": MainMenu(); break;
            case "QRScene": QRScene(); break;
            case "ScanScene": ScanScene(); break;
        }
    }

    /// <summary>
    /// position and scale are world values. size scales x and y alike, and since a collider's box
    /// is its object's position and scale, size is also the clickable width and height.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float size = 1)
    {
        GameObject g = new GameObject(name);
        g.transform.parent = parent?.transform;
        g.transform.position = new Vector3(x, y, 0);
        g.transform.localScale = new Vector3(size, size, 1);
        return g;
    }

    /// <summary>
    /// A hidden object is still in GameObject.all, but Find and clicks skip it until it is shown.
    /// </summary>
    static GameObject Hidden(string name, GameObject parent)
    {
        GameObject g = Make(name, parent);
        g.SetActive(false);
        return g;
    }

    /// <summary>
    /// The MainCamera tag makes this object Camera.main, which Frame needs before it sends any
    /// click.
    /// </summary>
    static GameObject MainCamera(string name)
    {
        GameObject g = Make(name);
        g.tag = "MainCamera";
        g.AddComponent<Camera>();
        return g;
    }

    /// <summary>
    /// The Collider2D makes a size-wide box clickable, and the SpriteRenderer holds the button's
    /// colour.
    /// </summary>
    static GameObject Button(string name, GameObject parent, float x, float y, float size = 1)
    {
        GameObject g = Make(name, parent, x, y, size);
        g.AddComponent<SpriteRenderer>();
        g.AddComponent<Collider2D>();
        return g;
    }

    static void MainMenu()
    {
        MainCamera("Main Camera");
        GameObject background = Make("BG", Make("Background", null, 0, 0.5f));
        background.AddComponent<SpriteRenderer>().size = new Vector2(10, 20);
        background.AddComponent<BGControl>();
        GameObject title = Make("Title", null, 0, 4);
        title.AddComponent<Renderer>();
        title.AddComponent<TextMesh>();
        title.AddComponent<TextUIControl>().titleBar = true;
        // The box runs from x 1.5 to 2.5 and y 3.5 to 4.5, around world (2, 4), which is pixel
        // (924, 1728).
        Button("AboutButton", null, 2, 4).AddComponent<AboutMenu>();

        GameObject manager = Make("GroupManager");
        GameObject about = Make("AboutMenu", manager);
        manager.AddComponent<GroupManager>().aboutMenu = about;
        string[] links = { "Facebook", "Instagram", "YouTube", "Home" };
        // The links sit at x -1.5, -0.5, 0.5 and 1.5 with bType 1 to 4; on 1080x1920 that is pixel
        // x = 252 + 192 * i at pixel y 960.
        for (int i = 0; i < links.Length; i++)
            Button(links[i], about, i - 1.5f, 0, 0.8f).AddComponent<AboutMenuControl>().bType = i + 1;
        // World (-2, -4) is pixel (156, 192) on 1080x1920.
        Button("Back", about, -2, -4).AddComponent<BackControl>();
        // The menu is hidden only after its children are built, so they can't be found by name
        // until it is shown.
        about.SetActive(false);
    }

    static void QRScene()
    {
        MainCamera("Main Camera");
        GameObject code = Make("QRCode");
        QRControl control = code.AddComponent<QRControl>();
        control.alert1 = Make("alert1", code);
        control.alert2 = Hidden("alert2", code);
        control.alert3 = Hidden("alert3", code);
        control.frame = Hidden("frame", code);
        // decoder and mDecoderer name one object, which also carries the decode controller.
        control.decoder = control.mDecoderer = Make("Decoder", code);
        control.mQRControl = control.decoder.AddComponent<QRCodeDecodeController>();
        control.mtext = Make("Text", code).AddComponent<TextMesh>();
        control.activateSound = Make("activateSound", code).AddComponent<AudioSource>();
        Button("Back", null, -2, -4).AddComponent<BackControl>().isQRScene = true;
    }

    static void ScanScene()
    {
        // TrackerManager.Instance is static and outlives Engine.Load, so each build of this scene
        // turns the tracker back on after BackControl has stopped it.
        TrackerManager.Instance.GetTracker<ObjectTracker>().IsActive = true;
        GameObject arCamera = MainCamera("ARCamera");
        arCamera.AddComponent<CameraImage>();
        GameObject capture = Make("CaptureCamera", arCamera);
        // 30 differs from the ARCamera's default of 60, and the scan tests expect 60 once the
        // scene runs.
        capture.AddComponent<Camera>().fieldOfView = 30;
        capture.AddComponent<CaptureCameraControl>();
        Animal("Giraffe", -1.5f);
        Animal("Lion", 1.5f);
        // The cat sits at world (0, -2), pixel (540, 576), with a 3D Collider that Physics.Raycast
        // reaches.
        GameObject cat = Make("Cat", null, 0, -2);
        cat.tag = "animal";
        cat.AddComponent<Collider>();
        cat.AddComponent<ClickCatControl>().catSound = cat.AddComponent<AudioSource>();
        Button("Back", null, -2, -4).AddComponent<BackControl>().isScanScene = true;
    }

    // Clips: idle and pose 1 s, the animal's sound 1.5 s, its name 1 s.
    static void Animal(string name, float x)
    {
        // A scale of 2 gives a 2-unit box; the lion at x 1.5 is centred on pixel (828, 1248).
        GameObject animal = Make(name, null, x, 1.5f, 2);
        animal.AddComponent<Collider2D>();
        AnimalControl control = animal.AddComponent<AnimalControl>();
        control.idleAnimal = Make("idle", animal);
        control.idleAnimal.AddComponent<Animator>();
        control.postAnimal = Hidden("pose", animal);
        control.postAnimal.AddComponent<Animator>();
        // aniSound lasts 1.5 s, while nameSound keeps the AudioSource default of 1 s.
        Make("aniSound", animal).AddComponent<AudioSource>().length = 1.5f;
        Make("nameSound", animal).AddComponent<AudioSource>();
        control.nameText = Make("name", animal);
        control.nameText.AddComponent<TextMesh>();
    }
}
