using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the program as a new run would: the game's statics back at their defaults, its
/// saved data in a folder of its own, then the start's scenes driven by its commands.
/// </summary>
public abstract class GameTest
{
    readonly StringWriter output = new StringWriter();
    protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString());

    protected GameTest()
    {
        foreach (Type t in typeof(GameplayScreensHandler).Assembly.GetTypes().Where(t => t.Namespace == null))
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsInitOnly && !f.IsLiteral))
                f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", DataPath);
        Console.SetOut(output);
        Program.Start();
    }

    /// <summary>Runs the commands and returns what they printed.</summary>
    protected string Play(params string[] commands)
    {
        int from = output.GetStringBuilder().Length;
        foreach (string c in commands) Program.Command(c);
        return output.ToString().Substring(from);
    }

    protected string Show(string name = "") => Play("show " + name);

    protected string ToGameplay(int level = 1) => Play("wait 1.5", "click StartButton", "wait 0.1", "click Level" + level, "wait 0.1");

    /// <summary>
    /// Once the start has switched the vehicles' controllers off, walks the character into the
    /// entrance of vehicle v (0 excavator .. 3 leveler/ripper) and boards it.
    /// </summary>
    protected string Board(int v) => Play("wait 3.1", $"move Character {8 * v + 2.5} 1 -14", "click VehicleEntranceButton");

    protected static TerrainData Ground => GameObject.Find("Terrain").GetComponent<Terrain>().terrainData;

    protected static float[] Heights() => Ground.GetHeights(0, 0, Ground.heightmapWidth, Ground.heightmapHeight).Cast<float>().ToArray();
}
