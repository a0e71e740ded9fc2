// The host's part: starts the game as Unity's player would. dotnet run --project example -- [commands-file] [--url host:port]
// The login service's address is LoginUI's url setting (127.0.0.1:8083) unless --url or KDSG_LOGIN_URL gives another.
// PlayerPrefs and the game's log (Debug.Log) are kept in ~/.kdsg/; commands come from the file, else from standard input.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        string file = null, url = Environment.GetEnvironmentVariable("KDSG_LOGIN_URL");
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--url" && i + 1 < args.Length)
                url = args[++i];
            else
                file = args[i];
        }
        string home = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".kdsg");
        Directory.CreateDirectory(home);
        PlayerPrefs.FilePath = Path.Combine(home, "prefs");
        using (StreamWriter log = new StreamWriter(Path.Combine(home, "log.txt")) { AutoFlush = true })
        using (TextReader input = file == null ? Console.In : File.OpenText(file))
        {
            Debug.Out = log;
            FirstScene.Load(url);
            FirstScene.Run(FirstScene.NewPlayer(), input);
            FirstScene.Quit();
        }
        return 0;
    }
}
