// Stand-in for the Everyplay plug-in: a recording flag; playing the last recording is printed.
using System;
using UnityEngine;

public static class Everyplay
{
    // Never raised: recording is always ready.
    public static event Action<bool> ReadyForRecording { add { } remove { } }
    private static bool recording;
    private static int recordings;

    static Everyplay()
    {
        Engine.OnReset += () => { recording = false; recordings = 0; };
    }

    /// <summary>
    /// These return a fixed true in this stub; the plug-in answers by the device it runs on.
    /// </summary>
    public static bool IsSupported() { return true; }
    public static bool IsRecordingSupported() { return true; }
    public static bool IsRecording() { return recording; }

    public static void StartRecording()
    {
        recording = true;
        recordings++;
    }

    public static void StopRecording()
    {
        recording = false;
    }

    public static void PlayLastRecording()
    {
        Engine.Log(recordings > 0 ? "Everyplay plays recording " + recordings : "Everyplay has no recording to play");
    }

    public static void SetMetadata(string key, object value)
    {
        Engine.Log("Everyplay metadata " + key + " = " + value);
    }
}
