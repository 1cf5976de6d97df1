using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game from the host, as a player does, with its own data folder and output.</summary>
public abstract class Play
{
    /// <summary>The score files of Simple, Medium, Hard and Brutal.</summary>
    protected static readonly string[] Files = { "ERisAnnVgX", "PnigEE7ZTV", "qDzYBTolkr", "RNNmQrEOGb" };
    protected static readonly string[] Levels = { "SimpleDiff", "MediumDiff", "HardDiff", "BrutalDiff" };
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

    protected static GameObject[] Balls() => Engine.objects.Where(obj => obj.live && obj.GetComponent<BallMovement>() != null).ToArray();

    /// <summary>The oldest ball, once one has spawned.</summary>
    protected GameObject OldestBall()
    {
        while (Balls().Length == 0) Run("wait 0.5");
        return Balls()[0];
    }

    /// <summary>Lets the oldest ball pass a segment of its own colour, as often as asked.</summary>
    protected void Score(int passes)
    {
        for (int pass = 0; pass < passes; pass++) Run("exit " + OldestBall().tag);
    }

    /// <summary>The oldest ball touches a segment of another colour.</summary>
    protected void GameOver() => Run("enter " + (OldestBall().tag == "red" ? "blue" : "red"));

    /// <summary>Chooses the level (1 to 4) on the menu and starts the game.</summary>
    protected void StartLevel(int level) => Run("click _MenuManager " + Levels[level - 1], "click _MenuManager StartTheGame", "wait 0.02");
}
