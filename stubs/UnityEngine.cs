// Stand-in for the Unity engine: what the scripts call, run by a plain player loop.
global using LayerMask = int;
global using Quaternion = System.Numerics.Quaternion;
global using Vector3 = System.Numerics.Vector3;
using System.Collections;
using System.Reflection;

namespace UnityEngine;

// The host's side of the loop.
public static class Engine
{
    public static Dictionary<string, Action> scenes = new();
    public static List<GameObject> objects = new();
    public static string pending;
    public static bool quit;
    static HashSet<MonoBehaviour> started = new();
    static List<(IEnumerator routine, float at)> routines = new();

    public static void Load(string scene)
    {
        objects.Clear();
        routines.Clear();
        pending = null;
        Time.frames = 0;
        scenes[scene]();
    }

    public static void Frame(params string[] keys)
    {
        Input.last = Input.held;
        Input.held = keys;
        Time.frames++;
        foreach (var b in All<MonoBehaviour>().Where(started.Add)) Call(b, "Start");
        foreach (var b in All<MonoBehaviour>()) Call(b, "FixedUpdate");
        Physics.Step();
        foreach (var b in All<MonoBehaviour>()) Call(b, "Update");
        foreach (var r in routines.Where(r => r.at <= Time.timeSinceLevelLoad).ToList())
        {
            routines.Remove(r);
            Resume(r.routine);
        }
        if (pending != null) Load(pending);
    }

    internal static List<T> All<T>() => objects.SelectMany(o => o.components).OfType<T>().ToList();

    internal static object Call(Component c, string method, params object[] args) =>
        c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, args);

    internal static void Resume(IEnumerator routine)
    {
        // Every yield must be a WaitForSeconds, or the cast throws, while Unity also takes null
        // and other yield instructions.
        if (routine.MoveNext()) routines.Add((routine, Time.timeSinceLevelLoad + ((WaitForSeconds)routine.Current).seconds));
    }
}

public static class Time
{
    /// <summary>
    /// Fixed at 0.02 s for every frame here, where Unity measures each frame.
    /// </summary>
    public static float deltaTime = 0.02f;
    internal static int frames;
    public static float timeSinceLevelLoad => frames * deltaTime;
}

public static class Application
{
    public static void Quit() => Engine.quit = true;
}

public static class Input
{
    internal static string[] held = [], last = [];
    public static bool anyKeyDown => held.Except(last).Any();
    public static bool GetKey(string key) => held.Contains(key);
    public static bool GetKeyDown(string key) => GetKey(key) && !last.Contains(key);
    public static bool GetKeyUp(string key) => last.Contains(key) && !GetKey(key);

    /// <summary>
    /// Values jump straight to -1, 0 or 1 from the arrow keys, unlike Unity, which smooths them;
    /// any axis but Vertical reads as Horizontal.
    /// </summary>
    public static float GetAxis(string axis) => axis == "Vertical"
        ? (GetKey("up") ? 1 : 0) - (GetKey("down") ? 1 : 0)
        : (GetKey("right") ? 1 : 0) - (GetKey("left") ? 1 : 0);
}

// What System.Numerics lacks.
public static class UnityMaths
{
    extension(Vector3 v)
    {
        public float x => v.X;
        public float y => v.Y;
        public float z => v.Z;
    }

    extension(Quaternion)
    {
        public static Quaternion FromToRotation(Vector3 from, Vector3 to)
        {
            var q = new Quaternion(Vector3.Cross(from, to), from.Length() * to.Length() + Vector3.Dot(from, to));
            // A missed raycast's zero normal gives no rotation.
            return q == default ? Quaternion.Identity : Quaternion.Normalize(q);
        }
    }
}

public struct RaycastHit { public Vector3 normal; }

public enum ForceMode { Acceleration, Impulse }

public record WaitForSeconds(float seconds);

public class GameObject
{
    public string name;
    public int layer;
    public Transform transform;
    internal List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public T AddComponent<T>() where T : Component, new()
    {
        var c = new T { gameObject = this };
        components.Add(c);
        return c;
    }
}

public class Component
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public string name => gameObject.name;
    public T GetComponent<T>() => gameObject.components.OfType<T>().FirstOrDefault();
    /// <summary>
    /// Removes at once, while Unity destroys at the end of the frame.
    /// </summary>
    public static void Destroy(Component c) => c.gameObject.components.Remove(c);
}

public class Transform : Component
{
    const float Degree = MathF.PI / 180;
    public Vector3 position;
    public Quaternion rotation = Quaternion.Identity;
    /// <summary>
    /// Only stored here: children do not follow their parent, unlike Unity.
    /// </summary>
    public Transform parent;
    public Vector3 up => Vector3.Transform(Vector3.UnitY, rotation);
    public Vector3 right => Vector3.Transform(Vector3.UnitX, rotation);
    public Vector3 forward => Vector3.Transform(Vector3.UnitZ, rotation);

    public void Rotate(float x, float y, float z) =>
        rotation *= Quaternion.CreateFromYawPitchRoll(y * Degree, x * Degree, z * Degree);
}

public class MonoBehaviour : Component
{
    public static void print(object message) => Console.WriteLine(message);
    public void StartCoroutine(string methodName) => Engine.Resume((IEnumerator)Engine.Call(this, methodName));
}

public class Animator : Component
{
    public Dictionary<string, bool> bools = new();
    public void SetBool(string name, bool value) => bools[name] = value;
}

public class AudioSource : Component
{
    public bool isPlaying;

    public void Play()
    {
        isPlaying = true;
        Console.WriteLine(name + " plays");
    }
}

// Of mass 1.
public class Rigidbody : Component
{
    public float drag;
    internal Vector3 velocity;

    public void AddForce(Vector3 force, ForceMode mode) =>
        velocity += force * (mode == ForceMode.Acceleration ? Time.deltaTime : 1);
}

// An axis-aligned box.
public class Collider : Component
{
    public Vector3 size;
    public bool isTrigger;
}

public static class Physics
{
    static HashSet<(Collider, Collider)> inside = new();

    // Exact for rays along an axis, as here.
    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, LayerMask layerMask)
    {
        var end = origin + direction * maxDistance;
        var box = Engine.All<Collider>().FirstOrDefault(c => !c.isTrigger && (layerMask >> c.gameObject.layer & 1) == 1 &&
            Overlap(c, (origin + end) / 2, Vector3.Abs(end - origin)));
        // The normal is the hit box's up, not the surface's own normal as in Unity.
        hit = new() { normal = box?.transform.up ?? default };
        return box != null;
    }

    static bool Overlap(Collider c, Vector3 center, Vector3 size) =>
        Vector3.LessThanAll(Vector3.Abs(center - c.transform.position) * 2, size + c.size);

    internal static void Step()
    {
        foreach (var body in Engine.All<Rigidbody>())
        {
            var dt = Time.deltaTime;
            body.velocity = (body.velocity + new Vector3(0, -9.81f * dt, 0)) * MathF.Max(0, 1 - body.drag * dt);
            var t = body.transform;
            t.position += body.velocity * dt;
            var box = body.GetComponent<Collider>();
            foreach (var other in Engine.All<Collider>())
            {
                if (other == box || !Overlap(other, t.position, box.size)) inside.Remove((box, other));
                else if (!other.isTrigger)
                {
                    t.position.Y = other.transform.position.Y + (other.size.Y + box.size.Y) / 2;
                    body.velocity.Y = MathF.Max(body.velocity.Y, 0);
                }
                else if (inside.Add((box, other)))
                    foreach (var c in other.gameObject.components.ToList()) Engine.Call(c, "OnTriggerEnter", box);
            }
        }
    }
}
