/*
 * Base for the test classes, which share the stubs' static state, so the assembly runs tests one
 * at a time. xUnit makes a new instance for each test, so the constructor clears prefs, store
 * balances and flags and reinstalls the example layouts every time. The helpers open a scene,
 * advance game time in frames of 1/30 s and capture console output.
 */
using System;
using System.IO;
using Soomla.Store;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from clean prefs, store and statics, and opens its scene as the example lays it out.
public abstract class GameTest
{
    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        StoreInventory.balances.Clear();
        SoomlaStore.marketPays = SoomlaStore.Initialized = GameConstants.soomlaInit = PauseMenuScript.isGamePaused = false;
        Time.timeScale = 1;
        Layouts.Install();
    }

    protected static T Open<T>(string scene) where T : Object
    {
        Engine.Load(scene);
        return Object.FindObjectOfType<T>();
    }

    protected static void Wait(float seconds)
    {
        // Runs seconds*30 frames, rounded up: Wait(1.5) runs 45; while timeScale is 0 these frames
        // add no game time.
        for (int i = 0; i < seconds * 30; i++) Engine.Frame();
    }

    protected static bool Active(string name) => GameObject.Find(name) != null;

    protected static bool Enabled<T>(string name) where T : Behaviour => GameObject.Find(name).GetComponent<T>().enabled;

    protected static string Log(Action act)
    {
        var output = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        // The finally restores the console even when act throws.
        try { act(); }
        finally { Console.SetOut(output); }
        return log.ToString();
    }
}
