// The start: plays Unity's part for the scripts in src/. It builds the scene that Unity's scene
// file would hold, reads commands from standard input and runs frames through the stand-in.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Builds the scene once, then hands each input line to Command until ReadLine gives null at
    /// the end of input; Command reports a bad line itself, so one bad line does not end the run.
    /// </summary>
    public static void Main()
    {
        BuildScene();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Command(line);
        }
    }

    /// <summary>Builds the level, wiring every public field as the inspector would.</summary>
    public static void BuildScene()
    {
        // Clearing first lets tests call BuildScene again: Get returns the first object with a
        // name, so objects left from an earlier build would shadow the new ones, and old prefs
        // would carry over.
        Engine.Clear();
        PlayerPrefs.DeleteAll();
        // Touches become rays from this camera's position moved by the touch's x and y, so a touch
        // at (20, 30.7) starts at (20, 30.7, -10) and reaches any collider whose z plus half its
        // size is at least -10.
        var hud = Make("Hud Camera", 0, 0, -10);
        var camera = hud.AddComponent<Camera>();
        hud.AddComponent<HudCameraScript>().objectiveBar = Make("ObjectiveBar", 0, 5, 0, false);

        var controls = Make("Controls", 0, 0, 0).AddComponent<touchrace>();
        controls.Camra = camera;
        // The six buttons sit 2 apart along x at y 0 with colliders of size 1, so a touch at x 4
        // hits only Race; only the two truck buttons get named sprites.
        controls.raceButtonLeft = Button("RaceButtonLeft", 0, null);
        controls.raceButtonRight = Button("RaceButtonRight", 2, null);
        controls.race = Button("Race", 4, null);
        controls.breakButton = Button("BreakButton", 6, null);
        controls.raceTruck = Button("RaceTruck", 8, "Race Right");
        controls.breakTruck = Button("BreakTruck", 10, "Break");
        controls.Vehicle1 = Make("Excavator", 100, 0, 50);
        controls.Vehicle2 = Make("Truck", 120, 0, 50);
        controls.Vehicle1.AddComponent<DriveScript>();
        controls.Vehicle2.AddComponent<DriveScript>();

        var throttle = Make("Throttle", 20, 30.7061f, 0);
        throttle.AddComponent<Collider>();
        throttle.AddComponent<touchThrottle>().hudCamera = camera;

        // Inactive objects are passed over by GameObject.Find and by the frame loop, so their
        // scripts don't run until something activates them.
        var sound = Make("ExcavatorSound", 100, 0, 0, false);
        var mudImage = Make("MudImage", 0, -5, 0, false);
        var dust = Make("Dust", 100, 0, 0, false);
        Make("Dipper", 100, 2, 0).AddComponent<dipperRotation>().ExcavatorSound = sound;
        var bucket = Make("Bucket", 100, 1, 0);
        var rotation = bucket.AddComponent<MyBucketRotation>();
        rotation.ExcavatorSound = sound;
        rotation.MudImage = mudImage;
        rotation.dustParticles = dust;
        rotation.MudOnTruck = Make("MudOnTruck", 120, 1, 50, false);
        rotation.EndPoint = Make("EndPoint", 250, 0, 0, false);
        rotation.MyBucket = bucket;
        rotation.arrow = Make("Arrow", 150, 0, 0, false);
        rotation.pointerScript = rotation.arrow.AddComponent<PointerScript>();
        // Arrow at (150, 0, 0) and EndPoint at (250, 0, 0) give a way of (100, 0, 0), so
        // ChangeDirection turns the arrow to y = atan2(100, 0) = 90 degrees.
        rotation.pointerScript.target = rotation.EndPoint.transform;
        var scoop = bucket.AddComponent<MudCollider>();
        scoop.DustParticles = dust;
        scoop.MudImage = mudImage;

        foreach (var mud in new[] { Make("MudLarge", 100, -2, 0), Make("MudDetection", 110, 0, 0) })
        {
            // Each mud object's tag equals its name, and its Collider is what the enter and exit
            // commands hand to OnTriggerEnter and OnTriggerExit.
            mud.tag = mud.name;
            mud.AddComponent<Collider>();
        }
        Make("Cube", 0, -10, 0).AddComponent<ItweenScaling>();
        // Set after DeleteAll has wiped the prefs, so every fresh scene starts with Vehicle 1.
        PlayerPrefs.SetInt("Vehicle", 1);
    }

    private static GameObject Make(string name, float x, float y, float z, bool active = true)
    {
        var made = new GameObject(name);
        made.transform.position = new Vector3(x, y, z);
        made.SetActive(active);
        return made;
    }

    private static GameObject Button(string name, float x, string sprite)
    {
        var button = Make(name, x, 0, 0);
        button.AddComponent<Collider>();
        button.AddComponent<SpriteRenderer>().sprite = sprite == null ? null : new Sprite { name = sprite };
        return button;
    }

    /// <summary>Any object of the scene by name, active or not.</summary>
    public static GameObject Get(string name)
    {
        // First throws when no object has the name; inside Command that becomes a printed message.
        return Engine.Objects.First(o => o.name == name);
    }

    /// <summary>Runs one command line: pref, frames, touch, enter, exit or show.</summary>
    public static void Command(string line)
    {
        // RemoveEmptyEntries drops repeated spaces, and a blank line gives an empty array whose
        // FirstOrDefault is null, which the switch ignores.
        string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (word.FirstOrDefault())
            {
                case null:
                    break;
                case "pref":
                    PlayerPrefs.SetFloat(word[1], Number(word[2]));
                    break;
                case "frames":
                    // Each frame is 1/60 s, so frames 600 runs 10 seconds of play; a count of zero
                    // or less runs none.
                    for (int i = int.Parse(word[1]); i > 0; i--)
                    {
                        Engine.Frame(1 / 60f);
                    }
                    break;
                case "touch":
                    // A touch runs exactly one frame, after which Engine.Frame clears the touches.
                    // The phase ignores case, and deltaPosition is read only when both dx and dy
                    // follow the position; otherwise it is zero.
                    Engine.Frame(1 / 60f, new Touch
                    {
                        phase = Enum.Parse<TouchPhase>(word[1], true),
                        position = new Vector2(Number(word[2]), Number(word[3])),
                        deltaPosition = word.Length > 5 ? new Vector2(Number(word[4]), Number(word[5])) : new Vector2(0, 0)
                    });
                    break;
                case "enter":
                    // Calls OnTriggerEnter on every script of the first object with the second
                    // object's Collider, which is null if it has none.
                    Get(word[1]).SendMessage("OnTriggerEnter", Get(word[2]).GetComponent<Collider>());
                    break;
                case "exit":
                    Get(word[1]).SendMessage("OnTriggerExit", Get(word[2]).GetComponent<Collider>());
                    break;
                case "show":
                    Show();
                    break;
                default:
                    Console.WriteLine($"unknown command: {line}");
                    break;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine($"cannot run '{line}': {e.Message}");
        }
    }

    private static float Number(string text)
    {
        // Invariant culture makes 30.7 parse the same whatever the machine's locale.
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Prints every object in creation order, inactive ones included, then the prefs; GetFloat also
    /// reads the int prefs and gives 0 for unset keys.
    /// </summary>
    private static void Show()
    {
        foreach (var o in Engine.Objects)
        {
            Vector3 p = o.transform.position, a = o.transform.localEulerAngles;
            string text = FormattableString.Invariant($"{o.name}: active {o.activeSelf}, position ({p.x:0.##}, {p.y:0.####}, {p.z:0.##}), angles ({a.x:0.##}, {a.y:0.##}, {a.z:0.##})");
            var look = o.GetComponent<SpriteRenderer>();
            if (look != null)
            {
                text += FormattableString.Invariant($", sprite {look.sprite?.name ?? "none"}, alpha {look.color.a}");
            }
            var drive = o.GetComponent<DriveScript>();
            if (drive != null)
            {
                text += FormattableString.Invariant($", steer {drive.steer}, accelerator {drive.accelerator}, raceOn {drive.raceOn}, engineStart {drive.engineStart}, brake {drive.brake}");
            }
            Console.WriteLine(text);
        }
        foreach (string key in new[] { "throttle", "horn", "MudActive", "Triggered", "Vehicle", "VehicleSwitch" })
        {
            Console.WriteLine(FormattableString.Invariant($"{key} = {PlayerPrefs.GetFloat(key)}"));
        }
    }
}
