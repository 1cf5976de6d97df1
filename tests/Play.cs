using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game from the host, as a player does, with its own data folder and output.</summary>
public abstract class Play
{
    protected readonly StringWriter output = new StringWriter();
    protected readonly string data = Path.Combine(Directory.CreateTempSubdirectory().FullName, "data");

    protected Play()
    {
        Console.SetOut(output);
        Console.SetError(TextWriter.Null);
        Host.Start(data);
    }

    protected void Run(params string[] lines)
    {
        foreach (string line in lines) Host.Run(line);
    }

    protected static T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
}
