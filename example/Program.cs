// The start: the example plays the engine's part. It opens the loading scene, which goes on to the
// menu, then reads commands from standard input, one a line, until the input ends.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Console.WriteLine(Commands.Help);
        Scenes.Register();
        Engine.LoadScene("LoadingScene");
        Commands.Run(Console.In);
    }
}
