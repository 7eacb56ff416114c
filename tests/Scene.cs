using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The script logs to the console, which the tests capture one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Builds the scene with the example's own method and runs it on the stand-in's frame loop.
static class Scene
{
    public static readonly string[] Clips = { "v5_poly_pad14_C#4", "v5_poly_pad13_C#5", "v5_poly_pad3_C#4", "v5_poly_pad12_C#5", "v5_poly_pad6_bass_C#1", "rain", "GrandPianoC#1", "GrandPianoC#5", "GrandPianoPadC#5" };

    public static int Shell(Component voice) => voice.gameObject.name[6] - '0';

    public static List<Transform> Voices(GameObject[] roots)
    {
        var spheres = roots[3].transform;
        return Enumerable.Range(0, spheres.childCount).Select(spheres.GetChild).ToList();
    }

    // Runs one frame at a time, calling frame after each.
    public static void Step(GameObject[] roots, float seconds, Action frame)
    {
        for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++) { Engine.Run(Time.deltaTime, roots); frame(); }
    }

    public static string[] Log(Action run)
    {
        var log = new StringWriter();
        var console = Console.Out;
        Console.SetOut(log);
        try { run(); }
        finally { Console.SetOut(console); }
        return log.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
    }
}
