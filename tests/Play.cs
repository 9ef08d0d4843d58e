using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the example's scenes with its typed commands and the stand-in's input.</summary>
public static class Play
{
    public static void Run(params string[] commands)
    {
        foreach (string command in commands) Program.Execute(command);
    }

    /// <summary>A new run, past the cut scene, into a game whose players have spawned.</summary>
    public static void StartGame(string mode = "1v1")
    {
        Scenes.Start();
        Run("wait 3.2", "click " + mode, "click Play", "wait 0.04");
    }

    public static string Scene() => SceneManager.GetActiveScene().name;

    public static string Text(string name) => UnityEngine.Object.FindObjectsOfType<TextMeshProUGUI>().Single(t => t.gameObject.name == name).text;

    public static bool Playing(string clip) => UnityEngine.Object.FindObjectsOfType<AudioSource>().Any(a => a.isPlaying && a.clip.name == clip);

    public static PlayerController Player(int number) => UnityEngine.Object.FindObjectsOfType<PlayerController>().Single(p => p.PlayerNumber == number);

    public static TileController[] BlocksAt(float x, float z) => UnityEngine.Object.FindObjectsOfType<TileController>()
        .Where(t => t.transform.position.x == x && t.transform.position.z == z).ToArray();

    public static string Look(TileController tile) => tile.TileElements[0].GetComponent<MeshRenderer>().material.name;

    /// <summary>Walks along x, then along z, with the left stick, as a player would.</summary>
    public static void Walk(int number, float x, float z)
    {
        Transform t = Player(number).transform;
        Stick("Horizontal" + number, () => x - t.position.x);
        Stick("Vertical" + number, () => z - t.position.z);
    }

    private static void Stick(string axis, Func<float> distance)
    {
        for (int i = 0; i < 500 && Math.Abs(distance()) > 0.05f; i++)
        {
            Input.SetAxis(axis, Math.Sign(distance()));
            Host.Frame();
        }
        Input.SetAxis(axis, 0);
    }

    /// <summary>Walks to a block, grabs it with buttons 4 and 5, carries it and drops it.</summary>
    public static TileController Carry(int number, float fromX, float fromZ, float toX, float toZ)
    {
        Walk(number, fromX, fromZ);
        Run($"hold joystick {number} button 4", $"hold joystick {number} button 5");
        TileController tile = UnityEngine.Object.FindObjectsOfType<TileController>().SingleOrDefault(t => t.IsGrabbed);
        Walk(number, toX, toZ);
        Run($"release joystick {number} button 4");
        Input.SetKey($"joystick {number} button 5", false);
        return tile;
    }
}
