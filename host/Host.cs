// The host: plays the game engine's part. It builds the three scenes in code, as the scene files would
// hold them (plain objects: art is a blank placeholder), wires the scripts' fields and buttons, runs the
// frames and reads one typed command a line from standard input (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using ZenFulcrum.Track;

public static class Host
{
    static readonly List<GameObject> scene = new List<GameObject>();
    static readonly HashSet<GameObject> placed = new HashSet<GameObject>();
    static bool canvasMenu;
    static string channel;
    static QudaoScript qudao;

    public static void Main(string[] args)
    {
        Start(args);
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null) Do(line);
        Console.WriteLine(Engine.quit ? "quit" : "end of input");
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Options: "canvas" (scene 0 holds CanvasController's menu) and "--channel CODE" (the activity's
    /// answer to Qudao). Loads scene 0 and runs its first frame.
    /// </summary>
    public static void Start(string[] args)
    {
        canvasMenu = args.Contains("canvas");
        int c = Array.IndexOf(args, "--channel");
        channel = c >= 0 && c + 1 < args.Length ? args[c + 1] : null;
        AndroidJavaObject.handler = Activity;
        Engine.sceneBuilder = Build;
        Application.LoadLevel(0);
        Engine.Frame();
    }

    /// <summary>
    /// The phone's side: ads, Kefu and Yinsi are printed only; Qudao is answered with the channel
    /// given; the ad/billing service that would grant a train answers unpaid.
    /// </summary>
    static void Activity(string name)
    {
        if (name == "Qudao" && channel != null) qudao.QudaoReward(channel);
        if (name.StartsWith("bought")) Console.WriteLine("ad service: unpaid, nothing granted");
    }

    /// <summary>
    /// The active object of that name in the scene.
    /// </summary>
    public static GameObject Find(string name) => scene.LastOrDefault(o => o.activeInHierarchy && o.name == name);

    public static void Do(string line)
    {
        string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (word.Length == 0) return;
        string name = word.Length > 1 ? word[1] : "";
        GameObject target = Find(name);
        float value = 0;
        switch (word[0])
        {
            case "click" when target && target.GetComponent<Button>() is Button button && button.interactable:
                button.onClick();
                Engine.Frame();
                break;
            case "slide" when target && target.GetComponent<Slider>() is Slider slider && word.Length > 2 && float.TryParse(word[2], NumberStyles.Float, CultureInfo.InvariantCulture, out value):
                slider.value = value;
                Engine.Frame();
                break;
            case "key" when Enum.TryParse(name, true, out KeyCode key):
                Engine.Press(key);
                Engine.Frame();
                break;
            case "wait" when float.TryParse(name, NumberStyles.Float, CultureInfo.InvariantCulture, out value):
                Engine.Run(value);
                break;
            case "show":
                Show();
                break;
            case "click":
            case "slide":
                Console.WriteLine("no active " + (word[0] == "click" ? "interactable button" : "slider") + " named " + name);
                break;
            default:
                Console.WriteLine("unknown command: " + line + " (click NAME, slide NAME VALUE, key NAME, wait SECONDS, show)");
                break;
        }
    }

    /// <summary>
    /// Prints the screen: the active objects by depth, each label's text and colour, each image's
    /// sprite, each slider's value, each button, and where the placed objects are.
    /// </summary>
    static void Show()
    {
        Console.WriteLine("scene " + Application.loadedLevel);
        foreach (GameObject o in scene.Where(o => o.activeInHierarchy))
        {
            string line = new string(' ', 2 * Depth(o.transform)) + o.name;
            if (o.GetComponent<Button>() is Button button) line += button.interactable ? " [button]" : " [button, locked]";
            if (o.GetComponent<Slider>() is Slider slider) line += " value " + slider.value.ToString("0.##", CultureInfo.InvariantCulture);
            if (o.GetComponent<Text>() is Text text) line += " text \"" + text.text + "\" " + text.color;
            if (o.GetComponent<Image>() is Image image) line += " sprite " + image.sprite.name;
            if (placed.Contains(o)) line += " at " + o.transform.position;
            Console.WriteLine(line);
        }
    }

    static int Depth(Transform t) => t.parent == null ? 0 : 1 + Depth(t.parent);

    static void Build(int level)
    {
        scene.Clear();
        placed.Clear();
        if (level == 0 && canvasMenu) CanvasMenu();
        else if (level == 0) Menu();
        else if (level == 1) Trains();
        else Game();
    }

    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        GameObject o = new GameObject(name);
        if (parent) o.transform.parent = parent.transform;
        o.SetActive(active);
        scene.Add(o);
        return o;
    }

    static GameObject Place(string name, GameObject parent, float x, float y, float z)
    {
        GameObject o = Make(name, parent);
        o.transform.position = new Vector3(x, y, z);
        placed.Add(o);
        return o;
    }

    static GameObject MakeButton(string name, GameObject parent, Action onClick, bool interactable = true)
    {
        Button button = Make(name, parent).AddComponent<Button>();
        button.onClick = onClick;
        button.interactable = interactable;
        return button.gameObject;
    }

    static Slider MakeSlider(string name, GameObject parent, float maxValue, float value)
    {
        Slider slider = Make(name, parent).AddComponent<Slider>();
        slider.maxValue = maxValue;
        slider.value = value;
        return slider;
    }

    /// <summary>
    /// A box along the track: a trigger zone, or a solid object the train runs into.
    /// </summary>
    static GameObject Box(string name, GameObject parent, float z, bool trigger)
    {
        GameObject o = Place(name, parent, 0, 0, z);
        Collider box = o.AddComponent<Collider>();
        box.size = new Vector3(4, 4, 1);
        box.isTrigger = trigger;
        return o;
    }

    /// <summary>
    /// Scene 0: the main menu, with the levels panel and the quit panel.
    /// </summary>
    static void Menu()
    {
        VehicleCameraController camera = Place("Camera", null, 0, 2, -10).AddComponent<VehicleCameraController>();
        GameObject menuObject = Make("Menu");
        menuObject.AddComponent<AudioSource>();
        MainMenuManager menu = menuObject.AddComponent<MainMenuManager>();
        menu.CameraScript = camera;
        menu.camPos1 = Place("Spot1", null, 10, 2, 0).transform;
        menu.camPos2 = Place("Spot2", null, 0, 2, 10).transform;
        menu.camPos3 = Place("Spot3", null, -10, 2, 0).transform;
        menu.tick = new AudioClip { name = "tick" };
        GameObject main = menu.MainMenuBtn = Make("MainMenu");
        MakeButton("Play", main, menu.Play);
        MakeButton("More", main, menu.MoreBtnFun);
        menu.soundOn = MakeButton("SoundOn", main, menu.soundOnM);
        menu.soundOff = MakeButton("SoundOff", main, menu.soundOffM);
        qudao = Make("Qudao").AddComponent<QudaoScript>();
        MakeButton("Kefu", main, qudao.Kefu);
        qudao.ys = MakeButton("Yinsi", main, qudao.Yinsi);
        qudao.game = Make("Game", main);
        qudao.game.AddComponent<Image>().sprite = new Sprite { name = "game" };
        qudao.sprite = new Sprite { name = "game-channel" };

        GameObject levels = menu.LevelsPanel = Make("LevelsPanel", null, false);
        LevelselectionNew selection = levels.AddComponent<LevelselectionNew>();
        selection.Locks = new GameObject[20];
        selection.ButtonsAll = new Button[20];
        for (int n = 1; n <= 20; n++)
        {
            int target = n;
            selection.Locks[n - 1] = Make("Lock" + n, levels);
            selection.ButtonsAll[n - 1] = MakeButton("Level" + n, levels, () => selection.Goto_Level_X(target), false).GetComponent<Button>();
        }
        MakeButton("LevelsBack", levels, menu.LevelsBack);

        GameObject quit = menu.QuitPanel = Make("QuitPanel", null, false);
        MakeButton("Yes", quit, menu.Yes);
        MakeButton("No", quit, menu.No);
    }

    /// <summary>
    /// Scene 0 with the "canvas" option: CanvasController's menu.
    /// </summary>
    static void CanvasMenu()
    {
        GameObject canvas = Make("Canvas");
        CanvasController controller = canvas.AddComponent<CanvasController>();
        GameObject panel = controller.MainMenuPanel = Make("MainMenuPanel", canvas);
        MakeButton("Play", panel, controller.Play);
        MakeButton("More", panel, controller.MoreGames);
        GameObject sound = MakeButton("Sound", panel, controller.Sound);
        controller.soundOn = Make("SoundOn", sound);
        controller.soundOff = Make("SoundOff", sound);
        controller.Exit_box = Make("ExitBox", canvas);
        MakeButton("Yes", controller.Exit_box, controller.ExitYes);
        MakeButton("No", controller.Exit_box, controller.ExitNo);
        controller.sc = MakeSlider("Slider", canvas, 10, 0);
    }

    /// <summary>
    /// Scene 1: train selection.
    /// </summary>
    static void Trains()
    {
        TrainSelection selection = Place("TrainSelection", null, 0, 0, 0).AddComponent<TrainSelection>();
        selection.targets = Enumerable.Range(0, 4).Select(i => Place("Spot" + (i + 1), null, 10 * i, 0, 0)).ToArray();
        selection.t1 = Make("t1");
        selection.t2 = Make("t2", null, false);
        selection.t3 = Make("t3", null, false);
        selection.t4 = Make("t4", null, false);
        selection.Buy1 = MakeButton("Buy1", null, selection.buy);
        selection.Buy2 = MakeButton("Buy2", null, selection.buy);
        selection.Buy3 = MakeButton("Buy3", null, selection.buy);
        foreach (GameObject buy in new[] { selection.Buy1, selection.Buy2, selection.Buy3 }) buy.SetActive(false);
        selection.leftButtonn = MakeButton("Left", null, selection.left);
        MakeButton("Right", null, selection.right);
        MakeButton("Next", null, selection.Next);
        MakeButton("Back", null, selection.Back);
    }

    /// <summary>
    /// Scene 2: the game, with the four trains and the 20 levels along the track.
    /// </summary>
    static void Game()
    {
        GameObject managerObject = Make("GamePlayManager");
        GamePlayManager manager = managerObject.AddComponent<GamePlayManager>();
        canvascontro levelControl = manager.levels = managerObject.AddComponent<canvascontro>();
        GameObject play = manager.gamePlay = Make("GamePlay");
        Slider speed = MakeSlider("Speed", play, 10, 0);
        Slider leftRight = MakeSlider("LeftRight", play, 1, 0.5f);
        TrackCarController[] drivers = new TrackCarController[4];
        MakeButton("Brake", play, () => drivers.First(d => d.gameObject.activeSelf).Brake());
        GameObject counter = Make("Countdown", null, false);
        counter.AddComponent<CountDownText>().countGo = counter.AddComponent<Text>();
        Track track = Make("Track").AddComponent<Track>();
        manager.trains = new GameObject[4];
        GameObject[] cameras = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            GameObject train = manager.trains[i] = Place("Train" + (i + 1), null, 0, 0, 0);
            train.tag = "TrEngine";
            train.AddComponent<Collider>().size = new Vector3(2, 2, 4);
            train.AddComponent<TrackCart>().CurrentTrack = track;
            drivers[i] = train.AddComponent<TrackCarController>();
            drivers[i].speedSlider = speed;
            cameras[i] = Place("Camera" + (i + 1), train, 0, 0, -7.96f);
            cameras[i].AddComponent<SmoothlyFollowObject>().lookat = train.transform;
        }
        GameObject viewCamera = Place("ViewCamera", null, 20, 10, 0);
        viewCamera.SetActive(false);
        manager.gameOverPanel = Make("GameOver", null, false);
        manager.levelCompletePanel = Make("LevelComplete", null, false);
        MakeButton("Next", manager.levelCompletePanel, levelControl.OnLevelChange);

        LevelsController levels = Make("Levels").AddComponent<LevelsController>();
        levels.LevelObjects = new GameObject[20];
        for (int n = 1; n <= 20; n++)
        {
            GameObject level = levels.LevelObjects[n - 1] = Make("Level" + n, levels.gameObject);
            float station = 40 + 10 * n;
            GameObject zone = Box("ViewZone", level, 15, true);
            // The four view-change kinds in turn; they hold the same fields.
            dynamic view = ((n - 1) % 4) switch
            {
                0 => zone.AddComponent<ChangeCameraView>(),
                1 => zone.AddComponent<ChangeCameraView1>(),
                2 => zone.AddComponent<ChangeCameraView2>(),
                _ => (MonoBehaviour)zone.AddComponent<ChangeCameraView3>(),
            };
            view.camsssssssssssssss = cameras[0];
            view.camsssssssssssssss1 = cameras[1];
            view.camsssssssssssssss2 = cameras[2];
            view.camsssssssssssssss3 = cameras[3];
            view.viewCam = viewCamera;
            view.canvas = play;
            if (view is ChangeCameraView first) first.leftright = leftRight;
            Box("CountdownZone", level, station - 25, true).AddComponent<CounterOnOff>().counter = counter;
            Box("Station", level, station, true).AddComponent<FinishPoint>();
            // The end of line past the station: the three kinds in turn.
            if (n % 3 == 1)
            {
                GameObject end = Box("ColOver", level, station + 12, true);
                end.tag = "ColOver";
                end.AddComponent<CollDetection>();
            }
            else if (n % 3 == 2)
            {
                GameOverCollision barrier = Box("Barrier", level, station + 12, false).AddComponent<GameOverCollision>();
                barrier.over = manager.gameOverPanel;
                barrier.gamePlay = play;
            }
            else
            {
                GameObject wagon = Box("Wagon", level, station + 12, false);
                GameOverCollision1 crash = wagon.AddComponent<GameOverCollision1>();
                crash.over = manager.gameOverPanel;
                crash.gamePlay = play;
                crash.Explosion = Make("Explosion", wagon, false);
            }
        }
        Place("Car", null, 8, 0, 0).AddComponent<movings>().speed = 3;
        GameObject smoke = Place("Smoke", null, 0, 0, 0);
        smoke.AddComponent<ParticleSystem>();
        smoke.AddComponent<CFX_AutoDestructShuriken>();
    }
}
