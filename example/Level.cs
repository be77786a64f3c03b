// The start: lays out a level as its scene would, with every script wired, and plays it from typed commands.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Level
{
    /// <summary>
    /// Step is the length of one simulated frame in seconds, so 50 frames make one second. Pace is
    /// the boat's speed in Steer, in units per scaled second, which gives 0.2 units a frame at
    /// timeScale 1.
    /// </summary>
    public const float Step = 0.02f, Pace = 10;
    /// <summary>
    /// Adds Step on every Frame, paused or not, and is never reset here, so it keeps counting
    /// across level loads.
    /// </summary>
    public static float Clock;

    /// <summary>
    /// An object made inactive stays out of GameObject.Find and out of the scripts the host runs
    /// until something activates it.
    /// </summary>
    static GameObject Thing(string name, float x, float z, Transform parent = null, bool active = true)
    {
        var o = new GameObject(name);
        o.transform.position = new Vector3(x, 0, z);
        if (parent != null) o.transform.SetParent(parent);
        o.SetActive(active);
        return o;
    }

    /// <summary>
    /// Builds a cube of edge size centred at (x, 0, z). Two boxes touch when their centres are
    /// closer than half the sum of their edges on every axis.
    /// </summary>
    static GameObject Box(string name, float x, float z, float size, bool trigger, string tag = "Untagged")
    {
        var o = Thing(name, x, z);
        o.tag = tag;
        var c = o.AddComponent<BoxCollider>();
        c.size = new Vector3(size, size, size);
        c.isTrigger = trigger;
        return o;
    }

    /// <summary>
    /// PlayOneShot logs the clip's name, which is how sounds are counted.
    /// </summary>
    static AudioClip Clip(string name) => new AudioClip { name = name };

    /// <summary>
    /// Only build indexes 2 to 7 get a layout, and all six get the same one. Anything else, such as
    /// "MainManu", prints the message and leaves the scene empty.
    /// </summary>
    public static void Layout(string level)
    {
        if (!int.TryParse(level, out var n) || n < 2 || n > 7)
        {
            Console.WriteLine("Scene " + level + ": none of its scripts are here");
            return;
        }
        var canvas = Thing("Canvas", 0, 0).transform;
        // UI panels start hidden under the canvas, and Status lists the ones that are later made
        // active.
        GameObject Ui(string name) => Thing(name, 0, 0, canvas, false);

        var point = Box("Point", 0, 0, 2, true, "point");
        var unload = Box("UnloadZone", -10, 0, 4, true);
        var delivery = Box("DeliveryPoint", 40, 40, 4, false);
        var playerCamera = Thing("PlayerCamera", 0, 0, null, false);

        // Every reference is set here, inside Host.Load and before its Wake, so the scripts' Awake
        // already sees them.
        var gm = Thing("GameplayManager", 0, 0).AddComponent<GameplayManager>();
        gm.Timer = Thing("Timer", 0, 0).AddComponent<Text>();
        gm.ojbsource = Thing("Music", 0, 0);
        gm.CamSwitch = playerCamera.AddComponent<Camera>();
        gm.LevelFailed = Ui("LevelFailed");
        gm.PasueScreen = Ui("PauseScreen");
        gm.GamePlayScreen = Ui("GamePlayScreen");
        gm.LevelComplete = Ui("LevelComplete");
        gm.MassageforUser = Ui("MessageForUser");

        var sounds = Thing("SoundManager", 0, 0);
        sounds.AddComponent<AudioSource>();
        Thing("ShipEngineSound", 0, 0, sounds.transform).AddComponent<AudioSource>();
        var sm = sounds.AddComponent<SoundManger>();
        (sm.ButtonSound1, sm.ButtonSound2, sm.GameMusic, sm.GoodsLoadSound) =
            (Clip("ButtonSound1"), Clip("ButtonSound2"), Clip("GameMusic"), Clip("GoodsLoadSound"));
        Thing("BackPlugin", 0, 0).AddComponent<StartAppBackPlugin>();
        Thing("Targets", 0, 0).AddComponent<TargetPositionScript>().targetPosition = new[] { unload.transform, delivery.transform };

        var ship = Box("BigShip", 0, -40, 4, false);
        ship.AddComponent<AudioSource>();
        var bs = ship.AddComponent<BigShipscript>();
        bs.point = point.transform;
        bs.playerCamera = playerCamera;
        bs.BigShipCamera = Thing("BigShipCamera", 0, -40);
        bs.BigShipCamera.AddComponent<Camera>();
        // As a child of the ship, the goods move with it whenever the ship's position changes.
        var shipGoods = Thing("ShipGoods", 0, -40, ship.transform);

        // Marks the boat's spawn point, which is the arrow's first target.
        var start = Thing("BoatStart", 30, -30);
        var player = Box("Player", 30, -30, 2, false, "Player");
        player.AddComponent<Rigidbody>();
        player.AddComponent<Animator>();
        player.AddComponent<Movenews>();
        // Hidden until the goods are moved onto the player.
        var playerGoods = Thing("PlayerGoods", 30, -30, player.transform, false);
        var arrow = Thing("Arrow", 30, -30, player.transform);
        var al = arrow.AddComponent<arrowloakAt>();
        al.arrow = arrow;
        // Index 0 is the start, 1 the unload zone and 2 the delivery point.
        al.target = new[] { start.transform, unload.transform, delivery.transform };

        var uc = unload.AddComponent<UnloadContainerColliderScript>();
        uc.goodsonplayer = playerGoods;
        uc.CargoShipGoods = shipGoods;
        delivery.AddComponent<level_1ColliederScript>().PlayerGoods = playerGoods;
        Box("Wall", 25, 0, 4, true).AddComponent<RightColliederScript1>().overseazr = Ui("OverSeaMessage");
        Box("Obstacle", 40, 10, 4, false).AddComponent<OverSeazeMessage>();
        // Sits 6 units behind the player's spawn. With edges 2 and 4 the two overlap only once the
        // gap along z is under 3, so the player must pass z -33 to touch it.
        Box("BackCollider", 30, -36, 4, false).AddComponent<PlayerBackColliedr>();

        // Box places it at y 0, and this line raises it to 0.5. The Goli box at (-30, 40) lies
        // halfway between B1Point0 and B1Point1, and the 0.5 rise still leaves the two boxes
        // overlapping on y (1 < 4).
        var b1 = Box("PatrolBoat1", -30, 30, 2, false, "goli");
        b1.transform.position = new Vector3(-30, 0.5f, 30);
        var w1 = b1.AddComponent<WayPointsB1Scripts>();
        w1.Boat1 = b1;
        w1.waypointB1 = new[] { Thing("B1Point0", -30, 30), Thing("B1Point1", -30, 50), Thing("B1Point2", -50, 50) };
        Box("Goli", -30, 40, 2, false).AddComponent<testing>();
        // Made with Thing, so this boat has no collider.
        var b2 = Thing("PatrolBoat2", 60, -10);
        b2.transform.position = new Vector3(60, 0.5f, -10);
        var w2 = b2.AddComponent<WayPointBB2>();
        w2.B2 = b2;
        w2.BB2 = new[] { Thing("B2Point0", 60, -10), Thing("B2Point1", 60, -50), Thing("B2Point2", 80, -50) };
    }

    public static void Frame()
    {
        Host.Frame(Step);
        Clock += Step;
    }

    public static void Wait(float seconds)
    {
        // The frame count is rounded, so 1.1 seconds runs 55 frames. The loop stops early once the
        // host quits.
        for (int i = 0; i < Math.Round(seconds / Step) && !Host.quit; i++) Frame();
    }

    // Stands in for the player's hand on the boat's controls.
    public static void Steer(float x, float z)
    {
        // The boat is looked up only once. The loop also ends when that object leaves the host's
        // list, as happens when a level loads. It ends too when timeScale is 0, since the step
        // would then be zero and the boat would never arrive.
        var boat = GameObject.Find("Player");
        var target = new Vector3(x, 0, z);
        while (boat != null && Host.objects.Contains(boat) && !Host.quit && Time.timeScale > 0)
        {
            var d = target - boat.transform.position;
            if (d.magnitude < 0.01f) break;
            // Sign gives -1, 0 or 1, so scripts reading the axis see the direction of travel along
            // x.
            Host.SetAxis("Horizontal", Math.Sign(d.x));
            arrowloakAt.playerStart = true;
            var step = Pace * Step * Time.timeScale;
            // The last move lands exactly on the target. Going from (30, 0, -30) to (25, 0, -30)
            // takes 25 steps of 0.2.
            boat.transform.position += d.magnitude <= step ? d : d.normalized * step;
            Frame();
        }
        // The axis is reset after the loop without running a frame, so scripts see 0 only on the
        // next frame.
        Host.SetAxis("Horizontal", 0);
    }

    // A UI button: the public method of that name on a script of the scene, given the named objects if any.
    public static void Click(string method, params string[] objects)
    {
        // Each name is found among active objects, giving null where none is found. All of them go
        // in as one GameObject[] argument, so only an overload taking GameObject[] matches. With
        // no names, only the parameterless overload matches.
        var args = objects.Length > 0 ? new object[] { objects.Select(GameObject.Find).ToArray() } : new object[0];
        var types = args.Select(a => a.GetType()).ToArray();
        // Calls the first active script that has a matching public method.
        var button = Host.Scripts().Select(s => (script: s, call: s.GetType().GetMethod(method, types))).FirstOrDefault(b => b.call != null);
        if (button.call == null) Console.WriteLine("No button " + method);
        else button.call.Invoke(button.script, args);
        // The frame runs after the call, so a level load that the button requests happens at the
        // end of this frame.
        Frame();
    }

    public static void Key(KeyCode key)
    {
        // The host turns the release into Input.GetKeyUp for exactly the next frame.
        Host.ReleaseKey(key);
        Frame();
    }

    public static string Status()
    {
        var gm = GameplayManager.Instance;
        var player = GameObject.Find("Player");
        // Without an active Player, as in a scene outside 2 to 7, only the clock is printed.
        if (player == null) return $"t={Clock:0.00} no level";
        // "shown" lists every active direct child of the canvas.
        var shown = Host.objects.Where(o => o.transform.parent?.gameObject.name == "Canvas" && o.activeSelf).Select(o => o.name);
        return $"t={Clock:0.00} {gm.CurrentStates} Timer {gm.Timer.text} timeScale {Time.timeScale} fov {gm.CamSwitch.fieldOfView} shown [{string.Join(", ", shown)}] player {player.transform.position}";
    }

    public static void Main(string[] args)
    {
        // Layout must be set before Load, because Load invokes it.
        Host.Layout = Layout;
        Host.Load(args.Length > 0 ? args[0] : "2");
        // Prints where the colliders sit, so steer commands can aim at them.
        foreach (var name in new[] { "Point", "UnloadZone", "DeliveryPoint", "Wall", "Obstacle", "BackCollider" })
            Console.WriteLine(name + " at " + GameObject.Find(name)?.transform.position);
        string line;
        while (!Host.quit && (line = Console.ReadLine()) != null)
        {
            var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) continue;
            // A command it doesn't know prints the list and skips the status line. Every known
            // command prints the status after it runs.
            if (w[0] == "wait") Wait(float.Parse(w[1]));
            else if (w[0] == "steer") Steer(float.Parse(w[1]), float.Parse(w[2]));
            else if (w[0] == "click") Click(w[1], w.Skip(2).ToArray());
            else if (w[0] == "key") Key(Enum.Parse<KeyCode>(w[1]));
            else { Console.WriteLine("Commands: wait S, steer X Z, click NAME [OBJECTS], key Escape"); continue; }
            Console.WriteLine(Status());
        }
    }
}
