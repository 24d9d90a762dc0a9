using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using CacingBesarAlaska;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the program in this process as its start does, with a data folder of the test's own.
public abstract class Game : IDisposable
{
    protected readonly string data = Directory.CreateTempSubdirectory("cacing").FullName;

    protected Game()
    {
        Environment.SetEnvironmentVariable("CACING_DATA", data);
        UnityEngine.Random.InitState(7);
        Persistence.fish.Value = Persistence.topScore.Value = Persistence.health.Value = Persistence.speed.Value = Persistence.hungry.Value = 0;
    }

    public void Dispose() => Directory.Delete(data, true);

    protected static string Output(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    protected static string Start(string scene) => Output(() => Program.Start(scene));

    protected static string Run(params string[] commands) => Output(() => Program.Run(new StringReader(string.Join("\n", commands))));

    protected static bool Active(string name) => GameObject.Find(name) != null;

    protected static string Text(string name) => GameObject.Find(name).GetComponent<UnityEngine.UI.Text>().text;

    protected static Snake Snake => Snake.Instance;

    protected static Transform Head => CacingFaceView.Instance.transform;

    // The active objects of a pool, such as Fish or Explosion.
    protected static T[] Pool<T>(Component pool) => Enumerable.Range(0, pool.transform.childCount)
        .Select(i => pool.transform.GetChild(i)).Where(t => t.gameObject.activeInHierarchy).Select(t => t.GetComponent<T>()).ToArray();

    // Puts the head, standing still, where the other thing is, so that they touch on the next frame.
    protected static string Touch(Transform other)
    {
        Head.GetComponent<Rigidbody>().velocity = Vector3.zero;
        Head.position = other.position;
        return Run("wait 0.02");
    }

    // Starts "Main Game" and waits for the hatch.
    protected static void Hatched()
    {
        Start("Main Game");
        Run("wait 1.1");
    }

    // Runs the built program as its own process, as the README starts it.
    protected string Process(string scene, string commands)
    {
        ProcessStartInfo info = new ProcessStartInfo("dotnet", new[] { typeof(Program).Assembly.Location, scene })
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        info.Environment["CACING_DATA"] = data;
        using Process process = System.Diagnostics.Process.Start(info);
        process.StandardInput.Write(commands);
        process.StandardInput.Close();
        string output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        return output;
    }
}
