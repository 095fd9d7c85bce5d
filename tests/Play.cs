using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the engine's part for a test: a fresh world with the example's scenes, and the player's taps.
public static class Play
{
    // A fresh world; the game's static state goes back to how a new run starts it.
    public static void Fresh()
    {
        Engine.Reset();
        Scenes.Register();
        GameData.setPrevScene(null);
        GameData.isFirst = true;
    }

    public static void Scene(string name)
    {
        Fresh();
        Engine.LoadScene(name);
        Engine.Step();
    }

    // A page scene of a test's own, built by the given code.
    public static void Page(string name, System.Action build)
    {
        Fresh();
        Engine.RegisterScene(name, build);
        Engine.LoadScene(name);
        Engine.Step();
    }

    public static GameObject Find(string name) { return GameObject.Find(name); }

    public static bool Logged(string text) { return Engine.Log.Any(l => l.Contains(text)); }
}
