using System.Reflection;
using ChartboostSDK;
using MelriRia;
using UnityEngine;
using Xunit;

// The engine's state is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a reset engine holding the game's assets, with a new screen stack
// listening for ads.
public abstract class GameTest
{
    protected GameTest()
    {
        Host.Reset();
        Prefabs.Install();
        Prefabs.made.Clear();
        typeof(ScreenManager).GetField("screenManager", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(Chartboost).GetField("onPause", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }
}
