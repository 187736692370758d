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

    protected static void RunUntil(Func<bool> condition, float seconds = 30)
    {
        for (int i = 0; i < seconds / Time.fixedDeltaTime && !condition(); i++) Engine.Frame();
        if (!condition()) throw new TimeoutException();
    }

    /// <summary>A shot of the player's arrow, as the arrow rain fires one, two units left of the point.</summary>
    protected static ArrowCtrl Fire(Vector3 at, RoleType side = RoleType.Play)
    {
        GameObject arrow = UnityEngine.Object.Instantiate(Controil.instance.arrchypreabfab, at - new Vector3(2, 0, 0), Quaternion.identity);
        ArrowCtrl ctrl = arrow.GetComponent<ArrowCtrl>();
        ctrl.InitData(side, 50);
        ctrl.Shot(new Vector2(30, 0));
        Run("wait 0.2");
        return ctrl;
    }

    /// <summary>Presses at the screen centre and drags away from the point, for a full-draw shot at it.</summary>
    protected static void AimAndShoot(Vector3 target)
    {
        Vector3 bow = Controil.instance.parent.position;
        float flight = (target - bow).magnitude / Controil.instance.maxSpeed;
        Vector2 direction = (target + new Vector3(0, 9 * flight * flight, 0) - bow).normalized;
        Run("down 640 360", $"move {640 - direction.x * 500} {360 - direction.y * 500}", "up", "wait 0.6");
    }

    /// <summary>Starts play and waits for the first enemy archer.</summary>
    protected static EnamyShoot FirstEnemy()
    {
        StartPlaying();
        RunUntil(() => Enemies().Length > 0);
        return Enemies()[0];
    }

    /// <summary>How often the sources of one SoundManager group have played, all together.</summary>
    protected static int Plays(string group) =>
        SoundManager.Instance.transform.Find(group).Cast<Transform>().Sum(t => t.GetComponent<AudioSource>().playCount);

    protected static EnamyShoot[] Enemies() =>
        GameObject.FindGameObjectsWithTag("destroid").Select(o => o.GetComponent<EnamyShoot>()).Where(e => e).ToArray();
}
