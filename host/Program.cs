using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: builds the scene, then runs the commands read from standard input until "quit" or
/// the end of input. The save folder is --data DIR, else $GAME_HOST_DATA, else
/// ~/.local/share/game-host.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        string data = null;
        for (int i = 0; i < args.Length - 1; i++)
            if (args[i] == "--data")
                data = args[i + 1];
        data ??= Environment.GetEnvironmentVariable("GAME_HOST_DATA");
        data ??= Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "game-host");
        Directory.CreateDirectory(data);
        Application.persistentDataPath = data;

        Scene.Build();
        string line;
        while ((line = Console.ReadLine()) != null)
            if (!Commands.Run(line))
                break;
    }
}
