using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test opens its screen afresh, as the example does, on empty PlayerPrefs and an unpaid store.</summary>
public abstract class Screen
{
    protected Screen()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        Store.paid = false;
        Engine.buildScene = Scenes.Build;
    }

    protected static GameObject Find(string name) => Engine.Objects.First(o => o.name == name);
}
