using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty engine and an empty save folder of its own.
public abstract class GameTest : IDisposable
{
    protected readonly string DataDir = Path.Combine(Path.GetTempPath(), "puzzle-tests-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        EngineHost.Reset();
        Directory.CreateDirectory(DataDir);
        Application.persistentDataPath = DataDir;
    }

    public void Dispose()
    {
        EngineHost.Reset();
        Directory.Delete(DataDir, true);
    }

    // A manager as the scenes hold it: on an object tagged GameController.
    protected static T Manager<T>() where T : Component
    {
        var go = new GameObject(typeof(T).Name);
        go.tag = "GameController";
        var c = go.AddComponent<T>();
        Xunit.Assert.Empty(EngineHost.Errors);
        return c;
    }
}
