using System.Reflection;
using ChartboostSDK;
using MelriRia;
using UnityEngine;
using Xunit;

// The engine's state is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a reset engine, with a new screen stack listening for ads.
public abstract class GameTest
{
    protected GameTest()
    {
        Host.Reset();
        typeof(ScreenManager).GetField("screenManager", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(Chartboost).GetField("onPause", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    // A new object under parent; a prefab's root is made inactive until its fields are set.
    protected static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }

    protected static T Add<T>(string name, GameObject parent) where T : Component
    {
        return Make(name, parent).AddComponent<T>();
    }
}
