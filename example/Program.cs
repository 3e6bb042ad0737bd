// Does the host's (Unity's) part for the scripts: starts the scene Start and runs frames on the
// commands typed on standard input (see README.md).
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Application.quitting += () => Commands.quit = true;
        Scenes.Start();
        string line;
        while (!Commands.quit && (line = Console.ReadLine()) != null)
        {
            var output = Commands.Run(line);
            if (output.Length > 0) Console.WriteLine(output);
        }
    }
}
