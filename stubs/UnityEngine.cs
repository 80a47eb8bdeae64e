// A stand-in for the Unity engine, on a grid of whole units.
using System.Collections;
using System.Reflection;

namespace UnityEngine;

public record struct Vector2(float x, float y)
{
    public static Vector2 zero => new(0, 0);
    public static Vector2 right => new(1, 0);
    public static Vector2 left => new(-1, 0);
    public static Vector2 up => new(0, 1);
    public static Vector2 down => new(0, -1);
    public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
}

/// <summary>
/// Equality here is exact, as a record struct's, while Unity's == treats vectors within a tiny
/// distance as equal.
/// </summary>
public record struct Vector3(float x, float y, float z)
{
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator *(Vector3 v, float f) => new(v.x * f, v.y * f, v.z * f);
    public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
}

public record struct Color(float r, float g, float b);

public record struct LayerMask(int value)
{
    public static implicit operator int(LayerMask mask) => mask.value;
}

public enum KeyCode { None, R, LeftArrow, RightArrow, UpArrow, DownArrow }

public record struct RaycastHit2D(Collider2D collider)
{
    public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
}

public record WaitForSeconds(float seconds);

public class GameObject
{
    public string name, tag;
    public int layer;
    public readonly Transform transform;
    internal readonly List<Component> components = [];
    internal bool kept;

    public GameObject()
    {
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        Engine.Send(component, "Awake");
        return component;
    }
}

public class Component
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.components.OfType<T>().FirstOrDefault();
    public bool CompareTag(string tag) => gameObject.tag == tag;
}

public class Transform : Component
{
    public Vector3 position;

    /// <summary>
    /// Trigger messages go out at once and only to this object's components; Unity sends them
    /// during the physics step, to both objects.
    /// </summary>
    public void Translate(Vector3 move)
    {
        var before = Touching();
        position += move;
        var after = Touching();
        Notify("OnTriggerExit2D", before.Except(after));
        Notify("OnTriggerEnter2D", after.Except(before));
    }

    void Notify(string message, IEnumerable<Collider2D> others) =>
        others.ToList().ForEach(other => gameObject.components.ForEach(c => Engine.Send(c, message, other)));

    List<Collider2D> Touching() => Engine.Find<Collider2D>().Where(c => c.transform != this && c.transform.position == position).ToList();
}

public class SpriteRenderer : Component
{
    public Color color;
}

public class Collider2D : Component;

public class MonoBehaviour : Component
{
    internal bool started;

    public static void print(object message) => Console.WriteLine(message);
    /// <summary>
    /// Removes the object at once; Unity destroys it after the current Update loop.
    /// </summary>
    public static void Destroy(GameObject gameObject) => Engine.objects.Remove(gameObject);
    public static void DontDestroyOnLoad(GameObject gameObject) => gameObject.kept = true;
    public void StartCoroutine(IEnumerator routine) => Engine.Run(routine);
}

public static class Input
{
    public static bool GetKeyDown(KeyCode key) => key == Engine.key;
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
    public static void LogError(object message) => Log(message);
}

public static class Application
{
    public static bool quitRequested;
    public static void Quit() => quitRequested = true;
}

public static class Physics2D
{
    // A ray leaving a square from its edge misses it.
    public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask = -1) =>
        new((from c in Engine.Find<Collider2D>()
             let x = c.transform.position.x - origin.x
             let y = c.transform.position.y - origin.y
             let along = x * direction.x + y * direction.y
             where (layerMask >> c.gameObject.layer & 1) != 0 && Math.Abs(x * direction.y - y * direction.x) < 0.5f && along > -0.5f && along <= distance + 0.5f
             orderby along
             select c).FirstOrDefault());
}

public static class Engine
{
    internal static readonly List<GameObject> objects = [];
    internal static readonly List<(IEnumerator routine, int wake)> routines = [];
    static int frame;
    internal static KeyCode key;

    public static List<T> Find<T>() => objects.SelectMany(g => g.components.OfType<T>()).ToList();

    public static void Frame(KeyCode pressed = KeyCode.None)
    {
        key = pressed;
        frame++;
        var scripts = Find<MonoBehaviour>();
        foreach (var script in scripts.Where(s => !s.started))
        {
            script.started = true;
            Send(script, "Start");
        }
        scripts.ForEach(s => Send(s, "Update"));
        var due = routines.FindAll(r => r.wake <= frame);
        routines.RemoveAll(due.Contains);
        due.ForEach(r => Run(r.routine));
    }

    internal static void Run(IEnumerator routine)
    {
        if (routine.MoveNext())
        {
            // A WaitForSeconds here waits a fixed count of frames, ten per second, where Unity
            // waits in game time.
            routines.Add((routine, frame + (routine.Current is WaitForSeconds wait ? (int)(wait.seconds * 10) : 1)));
        }
    }

    internal static void Send(Component component, string message, params object[] args) =>
        component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, args);
}
