using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a new scene on the stand-in engine, with an empty save folder of its own.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Host.Reset();
        string path = Path.Combine(Path.GetTempPath(), "cricket-game-tests");
        if (Directory.Exists(path))
        {
            Directory.Delete(path, true);
        }

        Application.persistentDataPath = path;
    }
}
