using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one world, as Unity's is: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads a level as the start does and plays touch commands on it, keeping the trace.</summary>
static class Play
{
    public static List<string> Level(int level, string commands)
    {
        var trace = new List<string>();
        Engine.output = trace.Add;
        Application.LoadLevel(level);
        Engine.Frame();
        More(commands);
        return trace;
    }

    public static void More(string commands)
    {
        foreach (string line in commands.Split('\n')) TouchScreen.Command(line);
    }

    /// <summary>Fits each part onto its outline: down on it, slide to partNa, lift.</summary>
    public static string Fit(params int[] parts) =>
        string.Concat(parts.Select(i => $"down part{i}\nmove part{i}a\nup\n"));

    public static void NoErrors(List<string> trace) => Assert.DoesNotContain(trace, l => l.StartsWith("error"));

    /// <summary>The lines appear in this order in the trace, with others between them.</summary>
    public static void InOrder(List<string> trace, params string[] lines)
    {
        int at = 0;
        foreach (string line in lines)
        {
            int found = trace.FindIndex(at, l => l == line);
            Assert.True(found >= 0, $"'{line}' not found after line {at}:\n" + string.Join("\n", trace.Skip(at).Take(60)));
            at = found + 1;
        }
    }
}
