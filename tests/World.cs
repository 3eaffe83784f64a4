// Test helper: one fresh world a test, with its own save folder; collects the game's output.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class World : IDisposable
{
    public readonly string DataPath = Path.Combine(Path.GetTempPath(), "ride-test-" + Guid.NewGuid().ToString("N"));
    public readonly List<string> Lines = new List<string>();
    string serverFolder;

    public World(string serverFolder = "default")
    {
        this.serverFolder = serverFolder == "default" ? Host.DefaultServerFolder : serverFolder;
        Engine.Output += Lines.Add;
        Boot();
    }

    // Boots (or restarts) the game on the same save folder and waits past the title's lock.
    public void Boot(float seconds = 3f)
    {
        Host.Boot(DataPath, serverFolder);
        Engine.Run(seconds);
    }

    // Serves a folder holding only check/<file> with that text from now on, and boots on it.
    public void Serve(string file, string text, float seconds)
    {
        serverFolder = Path.Combine(DataPath, "www");
        Directory.CreateDirectory(Path.Combine(serverFolder, "check"));
        File.WriteAllText(Path.Combine(serverFolder, "check", file), text);
        Boot(seconds);
    }

    public void Do(params string[] commands)
    {
        foreach (string c in commands) Host.Execute(c);
    }

    public string Screen() { return Host.Screen(); }

    public bool Logged(string text) { return Lines.Any(l => l.Contains(text)); }

    public void Dispose()
    {
        Engine.Output -= Lines.Add;
        if (Host.Server != null) Host.Server.Stop();
        Host.Server = null;
        Engine.Reset();
        try { Directory.Delete(DataPath, true); } catch (IOException) { }
    }
}
