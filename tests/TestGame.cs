// Starts the game as the example does: its scenes and prefabs registered, then a fresh scene, fresh
// game data and the stand-ins back at their defaults.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

static class TestGame
{
    /// <summary>
    /// Set after the first Load, so Scenes.Register runs once per test process even though every
    /// test reloads.
    /// </summary>
    static bool registered;

    public static void Load(string scene)
    {
        Host.Reset();
        // Clears Main's private static field named instance, so a value from the previous test
        // does not carry into this one.
        typeof(Main).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        SDKManager.Instance().billingPaysForTest = false;
        SDKManager.Instance().rewardAdReadyForTest = false;
        foreach (string axis in new[] { "Vertical", "Horizontal", "TX", "TY" })
        {
            CrossPlatformInputManager.SetAxis(axis, 0);
            ETCInput.SetAxis(axis, 0);
        }
        // A fixed seed makes random draws repeat the same way in every test.
        UnityEngine.Random.InitState(7);
        // Zeroing the count means Wait's check fails only on errors logged during this test.
        Debug.errorCount = 0;
        if (!registered) Scenes.Register();
        registered = true;
        Open(scene);
    }

    public static void Open(string scene)
    {
        Host.LoadScene(scene);
        Wait(0);
    }

    public static CarParkGameRule Round(int level)
    {
        // Cover opens first so the level can be set on the game data before ingameDay is opened.
        Load("Cover");
        Main.Sington().GetUserData().nowlevel = level;
        Open("ingameDay");
        return CarParkGameRule.instanse;
    }

    // Runs frames for that long; nothing may have logged an error or exception.
    public static void Wait(float seconds)
    {
        Host.Run(seconds);
        Xunit.Assert.Equal(0, Debug.errorCount);
    }
    public static T Find<T>(int index = 0) where T : Object { return Object.FindObjectsOfType<T>()[index]; }
    /// <summary>
    /// First throws if no scene object has that name.
    /// </summary>
    public static GameObject Named(string name) { return Host.SceneObjects().First(go => go.name == name); }
    public static string Scene { get { return Application.loadedLevelName; } }

    public static void Send(Component target, string method, object arg = null) { target.SendMessage(method, arg); }

    public static bool Shown(string tweenName)
    {
        // All is true on an empty set, so a name that no tween has counts as shown.
        return Object.FindObjectsOfType<UITween>().Where(t => t.tweenName == tweenName).All(t => t.progress == 1);
    }
}
