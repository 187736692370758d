using System;
using System.Linq;
using UnityEngine;

/// <summary>Each test starts the game as a first run: no saved settings, a freshly loaded scene.</summary>
public abstract class GameTest
{
    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.InitState(7);
        Scene.Load();
        Engine.Frame();
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands) Host.Run(command);
    }

    /// <summary>Starts play past the tutorial.</summary>
    protected static void StartPlaying() => Run("play", "wait 0.4", "howplay");

    protected static EnamyShoot[] Enemies() =>
        GameObject.FindGameObjectsWithTag("destroid").Select(o => o.GetComponent<EnamyShoot>()).Where(e => e).ToArray();
}
