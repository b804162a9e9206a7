/*
 * Before each test, resets the static engine and fall flag, registers the scenes, captures Console
 * output and loads the named scene. Tests then step frames and look objects up by name.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts a scene, as the example builds it, from an emptied engine; steps frames with keys held.</summary>
public abstract class Play
{
    readonly StringWriter log = new StringWriter();

    protected Play(string scene)
    {
        Engine.Reset();
        SkyManager.GlobalVariables.fallStarted = false;
        Scenes.Register();
        Console.SetOut(log);
        Engine.Load(scene);
        // Runs one start-up frame before seeding Random, so every random draw the test makes
        // follows the same sequence.
        Run(1);
        UnityEngine.Random.InitState(1);
    }

    /// <summary>
    /// Splits the captured Console output into its non-empty lines.
    /// </summary>
    protected string[] Logged => log.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);

    protected static void Run(int frames, params KeyCode[] held)
    {
        for (int i = 0; i < frames; i++)
            Engine.Step(held);
    }

    protected static void RunUntil(Func<bool> done)
    {
        // Stops after 20000 frames, and the assertion then fails a wait that never finishes.
        for (int i = 0; i < 20000 && !done(); i++)
            Engine.Step(new KeyCode[0]);
        Assert.True(done());
    }

    protected static T Component<T>(string name) => GameObject.Find(name).GetComponent<T>();
    protected static Vector3 Position(string name) => GameObject.Find(name).transform.position;
    /// <summary>
    /// Reads a private instance field by reflection on the object's runtime type.
    /// </summary>
    protected static T Field<T>(object target, string name) => (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
}
