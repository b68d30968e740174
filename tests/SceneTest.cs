using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test loads the example's scene afresh, with PlayerPrefs empty and kept apart from the
/// player's own.
/// </summary>
public class SceneTest
{
    protected readonly Scene scene;

    static SceneTest()
    {
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Path.GetTempPath(), "scene-tests"));
    }

    public SceneTest()
    {
        PlayerPrefs.DeleteAll();
        CharacterSelectorManager.animationChangeCount = 0;
        scene = new Scene();
    }

    protected static void SetTimes(double lastSessionHours, double startHours)
    {
        PlayerPrefs.SetString("LastSessionTime", DateTime.Now.AddHours(-lastSessionHours).ToString());
        PlayerPrefs.SetString("StartOnlineSession", DateTime.Now.AddHours(-startHours).ToString());
    }
}
