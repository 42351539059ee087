// A plain stand-in for the Unity engine, not the engine: objects, components, behaviours and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Object
{
    public string name;
    internal bool destroyed;

    // False for null or destroyed objects; a component goes with its object.
    public static implicit operator bool(Object o) => o is not null && !(o is Component c ? c.gameObject : o).destroyed;

    // Takes effect at the end of the frame.
    public static void Destroy(Object obj) => Engine.dying.Add((GameObject)obj);

    // Puts a copy of the prefab into the running scene: each component copied with its field values.
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var copy = new GameObject(original.name) { tag = original.tag, layer = original.layer };
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        copy.transform.localScale = original.transform.localScale;
        foreach (var component in original.components.Skip(1))
        {
            var clone = (Component)component.MemberwiseClone();
            clone.gameObject = copy;
            copy.components.Add(clone);
        }
        foreach (var behaviour in copy.components.OfType<MonoBehaviour>())
        {
            Engine.Awake(behaviour);
        }
        return copy;
    }

    public static T[] FindObjectsOfType<T>() => Engine.Components<T>().ToArray();
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public int layer;
    public Transform transform;
    internal List<Component> components = new List<Component>();

    // A prefab is made with inScene false: it neither updates nor collides until it is instantiated.
    public GameObject(string name, bool inScene = true)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        if (inScene)
        {
            Engine.scene.Add(this);
        }
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public static GameObject FindGameObjectWithTag(string tag) => Engine.scene.FirstOrDefault(g => g.tag == tag);
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }

    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component
{
    internal bool awoken, started;

    // Runs to the first yield now, then on once a frame until the routine ends.
    public void StartCoroutine(IEnumerator routine)
    {
        if (routine.MoveNext())
        {
            Engine.newRoutines.Add(routine);
        }
    }
}

public class Transform : Component
{
    public Transform parent;
    public Vector3 localPosition;
    public Vector3 localScale = new Vector3(1, 1, 1);
    public Quaternion rotation;

    // A child's offset is mirrored by its parent's scale, so it switches sides when the parent turns.
    // Only root objects are moved by setting it here.
    public Vector3 position
    {
        get => parent == null ? localPosition : parent.position + new Vector3(localPosition.x * parent.localScale.x, localPosition.y * parent.localScale.y, localPosition.z);
        set => localPosition = value;
    }

    public Vector3 right => new Vector3(MathF.Cos(rotation.z * MathF.PI / 180), MathF.Sin(rotation.z * MathF.PI / 180));
}
