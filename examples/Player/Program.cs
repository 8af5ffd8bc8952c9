using System;
using System.IO;
using UnityEngine;

// Does what Unity's player does for this game and no more: creates the GameObject holding
// GameClient.GameClient, points the engine stand-in's data paths at the data folder and runs
// frames until Application.Quit or the frame limit (first argument, 0 for none), then ends the
// process as Unity's player does, whatever threads the game left running.
static class Program
{
    static void Main(string[] args)
    {
        string here = Path.GetDirectoryName(Path.GetFullPath(typeof(Program).Assembly.Location));
        string data = Path.Combine(here, "Data");
        string persistent = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "GameClientPlayer");
        Directory.CreateDirectory(persistent);
        EngineHost.SetDataPath(data, persistent);
        new GameObject("GameClient").AddComponent<GameClient.GameClient>();
        EngineHost.Run(args.Length > 0 ? int.Parse(args[0]) : 0, true);
        Environment.Exit(0);
    }
}
