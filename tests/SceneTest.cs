using System;
using System.IO;
using UnityEngine;
using Xunit;

// The stand-in engine is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds the start's scene for a project with no dataset, runs frames, and destroys the scene after the test.
/// </summary>
public class SceneTest : IDisposable
{
    protected readonly ModuleScene scene;

    public SceneTest()
    {
        StaticData.CurrentAppInfo = new AppInfo { id = "test-no-dataset" };
        scene = new ModuleScene();
    }

    protected static void Frames(int count, params KeyCode[] keysDown)
    {
        Engine.Frame(0.1f, keysDown);
        for (int i = 1; i < count; i++)
            Engine.Frame(0.1f);
    }

    /// <summary>
    /// What the action writes to standard output and standard error.
    /// </summary>
    protected static string Output(Action action)
    {
        var written = new StringWriter();
        TextWriter output = Console.Out, error = Console.Error;
        Console.SetOut(written);
        Console.SetError(written);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(output);
            Console.SetError(error);
        }
        return written.ToString();
    }

    public void Dispose()
    {
        foreach (var root in scene.roots)
            UnityEngine.Object.Destroy(root);
    }
}
