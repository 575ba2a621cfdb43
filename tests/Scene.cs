using System;
using UnityEngine;
using Xunit;

// The engine's scene, time and input are global, as in Unity: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Scene
{
    /// <summary>Starts an empty scene, with nothing kept from the last one.</summary>
    public static void New()
    {
        Engine.Reset();
        Zone.allZones.Clear();
        AkSoundEngine.calls.Clear();
    }

    public static GameObject Make(string name, Vector3 position, params Type[] components)
    {
        GameObject go = new GameObject(name);
        go.transform.position = position;
        foreach (Type t in components) go.AddComponent(t);
        return go;
    }

    public static GameObject Player(Vector3 position, params Type[] components)
    {
        GameObject player = Make("Player", position, components);
        player.tag = "Player";
        return player;
    }

    public static void Run(int frames)
    {
        for (int i = 0; i < frames; i++) Engine.Step();
    }

    /// <summary>Presses and releases a key, then steps the frame that sees the release.</summary>
    public static void Tap(string key)
    {
        Input.SetKey(key, true);
        Input.SetKey(key, false);
        Engine.Step();
    }
}
