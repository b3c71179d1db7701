// The start: loads level N (the first argument) through Application.LoadLevel, as Unity would
// start the game, then plays the touch commands read from standard input and prints the trace.
// Exits 1 when an error line was printed, else 0.
using System;
using UnityEngine;

static class Program
{
    static int Main(string[] args)
    {
        Application.LoadLevel(args.Length > 0 ? int.Parse(args[0]) : 1);
        Engine.Frame();
        string line;
        while ((line = Console.ReadLine()) != null) TouchScreen.Command(line);
        return Engine.errors > 0 ? 1 : 0;
    }
}
