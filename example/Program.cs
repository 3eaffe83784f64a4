// The host's entry point: boots the game and reads typed commands, one a line, from standard input.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        string data = Path.GetFullPath("save");
        string server = Host.DefaultServerFolder;
        SystemLanguage language = SystemLanguage.English;
        for (int i = 0; i < args.Length; i++)
        {
            switch (args[i])
            {
                case "--data": data = Path.GetFullPath(args[++i]); break;
                case "--server": server = Path.GetFullPath(args[++i]); break;
                case "--no-server": server = null; break;
                case "--language": language = (SystemLanguage)Enum.Parse(typeof(SystemLanguage), args[++i], true); break;
            }
        }
        Engine.Output += Console.WriteLine;
        Host.Boot(data, server, language);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            if (!Host.Execute(line)) break;
        }
        if (Host.Server != null) Host.Server.Stop();
        return 0;
    }
}
