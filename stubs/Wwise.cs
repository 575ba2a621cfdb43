// Stand-in for the Wwise sound engine's Unity integration (AkSoundEngine): nothing is heard. Each
// call is kept, in order, in calls and printed, so a run can read what the project asked for.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AkSoundEngine
{
    public static readonly List<string> calls = new List<string>();

    public static void PostEvent(string eventName, GameObject gameObject)
    {
        Keep(string.Format("PostEvent {0} on {1}", eventName, gameObject.name));
    }

    public static void SetACPTotalInstances(int instances)
    {
        Keep("SetACPTotalInstances " + instances);
    }

    static void Keep(string call)
    {
        calls.Add(call);
        Console.WriteLine("[Wwise] " + call);
    }
}
