// A plain stand-in for the Unity engine, not the engine: animator values, silent audio and sprites.
using System.Collections.Generic;

namespace UnityEngine;

public class Animator : Component
{
    // Floats, bools and triggers by name; a trigger stays set, since no state machine takes it.
    Dictionary<string, float> values = new Dictionary<string, float>();

    public void SetFloat(string name, float value) => values[name] = value;

    public void SetBool(string name, bool value) => values[name] = value ? 1 : 0;

    public void SetTrigger(string name) => values[name] = 1;

    public float GetFloat(string name) => values.GetValueOrDefault(name);

    public bool GetBool(string name) => GetFloat(name) != 0;
}

// Makes no sound: it keeps its clip, whether it plays and for how long since Play.
public class AudioSource : Component
{
    public AudioClip clip;
    public bool playOnAwake = true;

    public bool isPlaying { get; private set; }

    public float time { get; internal set; }

    public void Play()
    {
        isPlaying = true;
        time = 0;
    }

    public void Stop() => isPlaying = false;
}

// A blank placeholder with no sound in it.
public class AudioClip : Object
{
}

public class SpriteRenderer : Component
{
    public bool flipX;
}
