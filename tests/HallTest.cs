using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the player as the example does, with a fresh PlayerPrefs folder (a first
/// launch), and drives it with the example's commands.
/// </summary>
public abstract class HallTest
{
    protected HallTest()
    {
        PlayerPrefs.folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        Host.Start();
    }

    protected static void Run(params string[] commands) => Array.ForEach(commands, Host.Run);

    protected static T Get<T>(string name) => Host.Find(name).GetComponent<T>();

    protected static bool Shown(string name) => Host.Find(name).activeInHierarchy;

    protected static Transform Camera => Host.Find("Main Camera").transform;

    protected static void Near(float x, float y, float z, Vector3 v)
    {
        Assert.Equal(x, v.x, 1);
        Assert.Equal(y, v.y, 1);
        Assert.Equal(z, v.z, 1);
    }
}
