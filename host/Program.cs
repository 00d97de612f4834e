// The start: `dotnet run --project host [-- SCENE] [--cohort FILE] [--input FILE]` loads the scene
// (default Game) and plays the typed commands read from standard input or the input file.
using System;
using System.IO;

public static class Program
{
    public static int Main(string[] args)
    {
        string scene = "Game";
        string cohortPath = null;
        string inputPath = null;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--cohort" && i + 1 < args.Length)
            {
                cohortPath = args[++i];
            }
            else if (args[i] == "--input" && i + 1 < args.Length)
            {
                inputPath = args[++i];
            }
            else
            {
                scene = args[i];
            }
        }

        GameHost.Boot(scene, cohortPath);
        // The first frame is shown before the player can type anything.
        UnityEngine.PlayerLoop.Frame();
        TextReader input = inputPath != null ? File.OpenText(inputPath) : Console.In;
        string line;
        while ((line = input.ReadLine()) != null && GameHost.Execute(line))
        {
        }
        return 0;
    }
}
