/*
 * Reads commands from the console and runs the game by them until Application.hasQuit is set or
 * input ends. Main builds the scenes once through Scenes.Start, then passes each line to Execute.
 * A failing line is reported and the loop goes on. Execute turns a command into a button call, an
 * input change or a wait, and runs one Host.Frame after each command that acts. Show reads the
 * scene back as text: its name, each TextMeshProUGUI, the playing clips, the players and the
 * blocks.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: does Unity's part. It builds the scenes (Scenes.cs), loads the cut scene and reads
/// typed commands, one a line, until the game quits or the input ends.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Start();
        string line;
        while (!Application.hasQuit && (line = Console.ReadLine()) != null)
        {
            try
            {
                Console.Write(Execute(line));
            }
            catch (Exception e)
            {
                Console.WriteLine("cannot run '" + line + "': " + e.Message);
            }
        }
    }

    /// <summary>
    /// click Play|Exit|Back|MainMenu|1v1|2v2, press KEYCODE, hold NAME, release NAME and axis NAME
    /// VALUE act, then one frame runs; wait SECONDS runs frames; show returns what the scene shows.
    /// </summary>
    public static string Execute(string line)
    {
        // Splits at the first space only, so "axis Horizontal 0.5" gives the command "axis" and
        // arg "Horizontal 0.5"; a bare word leaves arg empty.
        string[] words = line.Trim().Split(' ', 2);
        string arg = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            // The guarded 1v1 and 2v2 cases have to stay ahead of the plain click case, which
            // would otherwise take them as button names.
            case "click" when arg == "1v1":
                Scenes.Configuration.Set1v1();
                break;
            case "click" when arg == "2v2":
                Scenes.Configuration.Set2V2();
                break;
            case "click":
                // Other names are looked up as public methods of UIManager, so "click Play"
                // invokes PlayButtonPressed with no arguments on the current instance.
                if (UIManager.Instance == null) throw new InvalidOperationException("no menu in this scene");
                (typeof(UIManager).GetMethod(arg + "ButtonPressed") ?? throw new ArgumentException("no button " + arg))
                    .Invoke(UIManager.Instance, null);
                break;
            case "press":
                Input.Press(Enum.Parse<KeyCode>(arg));
                break;
            case "hold":
            case "release":
                Input.SetKey(arg, words[0] == "hold");
                break;
            case "axis":
                string[] axis = arg.Split(' ');
                Input.SetAxis(axis[0], float.Parse(axis[1], CultureInfo.InvariantCulture));
                break;
            case "wait":
                Host.Wait(float.Parse(arg, CultureInfo.InvariantCulture));
                return "";
            case "show":
                return Show();
            default:
                throw new ArgumentException("commands are click, press, hold, release, axis, wait and show");
        }
        // A key from press stays down only until the end of the next frame, so this single frame
        // is what lets scripts see it.
        Host.Frame();
        return "";
    }

    private static string Show()
    {
        StringBuilder s = new StringBuilder("scene " + SceneManager.GetActiveScene().name + "\n");
        foreach (TextMeshProUGUI text in UnityEngine.Object.FindObjectsOfType<TextMeshProUGUI>())
        {
            s.AppendLine(text.gameObject.name + ": " + text.text);
        }
        s.AppendLine("playing: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<AudioSource>().Where(a => a.isPlaying).Select(a => a.clip.name)));
        foreach (PlayerController p in UnityEngine.Object.FindObjectsOfType<PlayerController>())
        {
            s.AppendLine($"player {p.PlayerNumber} {p.PlayerTeamId} at {p.transform.position} facing {p.transform.forward}");
        }
        foreach (TileController t in UnityEngine.Object.FindObjectsOfType<TileController>())
        {
            s.AppendLine($"block {t.gameObject.name} at {t.transform.position} {t.TileElements[0].GetComponent<MeshRenderer>().material.name}"
                + (t.IsGrabbed ? " grabbed" : "") + (t.IsBlocked ? " blocked" : ""));
        }
        return s.ToString();
    }
}
