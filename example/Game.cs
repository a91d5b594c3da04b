// The start: builds both scenes in code and plays them from lines typed on standard input.
using Cinemachine;
using UnityEngine;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// Set by the scene builders below: Menu clears gm, so a null gm tells Play that the menu is
    /// showing and which report to give.
    /// </summary>
    public static menuPodium podium;
    public static gameManager gm;
    /// <summary>
    /// Size shared by every trigger box on the track, 20 wide across the 200-wide ground.
    /// </summary>
    static Vector3 Gate = new(20, 10, 1);

    public static void Main()
    {
        Start("Menu");
        // Stops at the end of input or once a frame sets Engine.quit; each line's report is
        // printed as it is played.
        for (string line; !Engine.quit && (line = Console.ReadLine()) != null;) Console.WriteLine(Play(line));
    }

    public static string Play(string line)
    {
        var keys = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var frames = 1;
        // A leading number is the frame count, so "50 up space" runs 50 frames holding up and
        // space; "up" alone runs one frame, and an empty line runs one frame with no keys held.
        if (int.TryParse(keys.FirstOrDefault(), out var n)) (frames, keys) = (n, keys[1..]);
        // Checks quit before each frame so a quit cuts the count short.
        for (var i = 0; i < frames && !Engine.quit; i++) Engine.Frame(keys);
        var r = gm?.raptor;
        return gm == null ? $"podium facing {podium.transform.forward:F2}" : $"{gm.timer.text} | {gm.checkpoint.text} | " +
            $"{gm.finished.text} | rider at {r.transform.position:F2} facing {r.transform.forward:F2} grounded {r.isGrounded}";
    }

    public static void Start(string scene)
    {
        // Registered on every call so Engine.Load, here or on a later scene change, finds both
        // builders by name; quit is reset so an earlier quit cannot end a fresh run.
        Engine.scenes["Menu"] = Menu;
        Engine.scenes["SampleScene"] = Race;
        Engine.quit = false;
        Engine.Load(scene);
    }

    static void Menu()
    {
        gm = null;
        podium = new GameObject("Podium").AddComponent<menuPodium>();
        podium.speed = 45;
    }

    static void Race()
    {
        // Layer 8 is the bit that the mask 1 << 8 given to raptor.ground selects in
        // Physics.Raycast.
        Box("Ground", new(0, -0.5f, 480), new(200, 1, 1000)).layer = 8;
        var raptor = new GameObject("Raptor").AddComponent<RaptorController>();
        raptor.animator = raptor.gameObject.AddComponent<Animator>();
        // The ball is a separate 2-unit box carrying the Rigidbody, so the physics step moves it
        // and lands it on the ground.
        raptor.roller = Box("Ball", new(0, 1, 0), new(2, 2, 2)).AddComponent<Rigidbody>();
        raptor.roller.transform.parent = raptor.transform;
        raptor.accelForce = 30;
        raptor.turnSpeed = 90;
        raptor.groundDrag = 1;
        raptor.airDrag = 0.1f;
        raptor.ollieForce = 5;
        raptor.ground = 1 << 8;
        var cam = new GameObject("Camera");
        // The noise and transposer sit on the camera's own object so GetCinemachineComponent finds
        // them there.
        raptor.cam = cam.AddComponent<CinemachineVirtualCamera>();
        cam.AddComponent<CinemachineBasicMultiChannelPerlin>();
        cam.AddComponent<CinemachineTransposer>();

        gm = new GameObject("Game Manager").AddComponent<gameManager>();
        gm.raptor = raptor;
        gm.timer = new GameObject("Timer").AddComponent<Text>();
        gm.checkpoint = new GameObject("Checkpoints").AddComponent<Text>();
        gm.finished = new GameObject("Finished").AddComponent<Text>();
        // Triggers lie along z: cart at 40, booster at 60, then the checkpoints.
        Box("Cabbage Cart", new(0, 1, 40), Gate, true).AddComponent<cabbageCart>().gm = gm;
        // Turned to push along the path.
        Box("Booster", new(0, 1, 60), Gate, true).AddComponent<booster>().transform.Rotate(0, 90, 0);
        for (var i = 1; i <= 5; i++)
        {
            // Checkpoint i sits at 60 + 20i, from 80 for i = 1 to 160 for i = 5.
            var c = Box("Checkpoint " + i, new(0, 1, 60 + 20 * i), Gate, true).AddComponent<checkpoint>();
            c.gm = gm;
            c.sound = c.gameObject.AddComponent<AudioSource>();
        }
    }

    static GameObject Box(string name, Vector3 position, Vector3 size, bool isTrigger = false)
    {
        // The collider is centred on position and size holds its full extents, not half-extents.
        var box = new GameObject(name).AddComponent<Collider>();
        box.transform.position = position;
        box.size = size;
        box.isTrigger = isTrigger;
        return box.gameObject;
    }
}
