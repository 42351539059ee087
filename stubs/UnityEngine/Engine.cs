// A plain stand-in for the Unity engine, not the engine: the scene, its frame loop, input and time.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

// The host calls Frame once a frame, as Unity's player loop would run.
public static class Engine
{
    internal static List<GameObject> scene = new List<GameObject>(), dying = new List<GameObject>();
    internal static List<IEnumerator> routines = new List<IEnumerator>(), newRoutines = new List<IEnumerator>();

    // A new level starts from an empty scene.
    public static void Clear()
    {
        scene.Clear();
        routines.Clear();
        Physics2D.touching.Clear();
        Input.before.Clear();
        Time.time = 0;
    }

    public static void Frame(params KeyCode[] keys)
    {
        Input.held = new HashSet<KeyCode>(keys);
        var fresh = Components<MonoBehaviour>().Where(b => !b.started).ToList();
        fresh.ForEach(Awake);
        foreach (var behaviour in fresh)
        {
            behaviour.started = true;
            Call(behaviour, "Start", null);
        }
        Send("FixedUpdate");
        Physics2D.Step(Time.deltaTime);
        Send("Update");
        routines.RemoveAll(routine => !routine.MoveNext());
        routines.AddRange(newRoutines);
        newRoutines.Clear();
        foreach (var source in Components<AudioSource>().Where(s => s.isPlaying))
        {
            source.time += Time.deltaTime;
        }
        foreach (var gone in dying)
        {
            scene.Remove(gone);
            gone.destroyed = true;
        }
        dying.Clear();
        Time.time += Time.deltaTime;
        Input.before = Input.held;
    }

    internal static List<T> Components<T>() => scene.SelectMany(g => g.components.OfType<T>()).ToList();

    internal static void Awake(MonoBehaviour behaviour)
    {
        if (!behaviour.awoken)
        {
            behaviour.awoken = true;
            Call(behaviour, "Awake", null);
        }
    }

    static void Send(string name) => Components<MonoBehaviour>().Where(b => b.started).ToList().ForEach(b => Call(b, name, null));

    internal static void Send(GameObject target, string name, object argument) => target.components.OfType<MonoBehaviour>().ToList().ForEach(b => Call(b, name, argument));

    // Messages reach the script's own methods by name, private ones too, only where it has one.
    static void Call(MonoBehaviour behaviour, string name, object argument)
    {
        var method = behaviour.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { argument }, null);
    }
}

public enum KeyCode
{
    Space,
    X,
    Z,
    DownArrow,
    LeftArrow,
    RightArrow
}

// The host sets the keys held for each frame.
public static class Input
{
    internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();

    public static bool GetKey(KeyCode key) => held.Contains(key);

    public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !before.Contains(key);

    // Only the Horizontal axis is here: -1, 0 or 1 from the arrows held.
    public static float GetAxis(string axisName) => (GetKey(KeyCode.RightArrow) ? 1 : 0) - (GetKey(KeyCode.LeftArrow) ? 1 : 0);

    public static float GetAxisRaw(string axisName) => GetAxis(axisName);
}

public static class Time
{
    public static float time { get; internal set; }

    // One fixed step for Update and FixedUpdate alike.
    public static float deltaTime => 0.02f;
}
