/*
 * Runs the game from the command line. Main builds the named scene through Engine.BuildScene, then
 * passes each line of standard input to Engine.Frame and prints a status line every 30 frames and
 * once more at the end. The BuildScene wrapper is also what Engine.Frame calls when a script loads
 * another scene, so every scene built, first or later, has its root objects listed. Status reads
 * the running scene through Engine.Scene, GameObject.Find and the game's own components.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

// The host's part: builds the scene named on the command line, holds the keys typed on standard
// input ("FRAMES KEY...") for that many frames, and prints the game's state as text.
public static class Program
{
    public static int Main(string[] args)
    {
        string scene = args.Length > 0 ? args[0] : "forest";
        Engine.Reset();
        // Installed before the first build, so the same listing of root objects (name, tag,
        // position) also appears when a script loads a scene later and Engine.Frame asks the host
        // for it.
        Engine.BuildScene = name =>
        {
            bool held = Scenes.Build(name);
            if (held)
                foreach (GameObject g in Engine.Scene.Where(g => g.transform.parent == null))
                    Console.WriteLine($"{g.name} [{g.tag}] {g.transform.position}");
            return held;
        };
        // An unknown name exits with code 1 before any frame runs.
        if (!Engine.BuildScene(scene))
        {
            Console.Error.WriteLine($"No scene '{scene}': forest, boss or ending");
            return 1;
        }
        int frames = 0;
        string line;
        // Stops at the end of input, or once a scene load that the host cannot build has set
        // Engine.Ended.
        while (!Engine.Ended && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Blank lines, and lines whose first word is not a whole number, are skipped without a
            // message.
            if (words.Length == 0 || !int.TryParse(words[0], out int count))
                continue;
            // One unknown key name rejects the whole line, so no frames run for it. Key names must
            // match KeyCode members exactly, because this parse is case-sensitive.
            string unknown = words.Skip(1).FirstOrDefault(k => !Enum.TryParse(k, out KeyCode _));
            if (unknown != null)
            {
                Console.Error.WriteLine($"Unknown key '{unknown}'");
                continue;
            }
            KeyCode[] keys = words.Skip(1).Select(Enum.Parse<KeyCode>).ToArray();
            // The same keys are held for every frame of the line, and frames counts across lines.
            // After 20 frames, "45 RightArrow" runs frames 21 to 65 and prints status at 30 and
            // 60.
            for (int i = 0; i < count && !Engine.Ended; i++)
            {
                Engine.Frame(keys);
                if (++frames % 30 == 0)
                    Status(frames);
            }
        }
        // The last line comes after input runs out or the run ends, even if it repeats the last
        // periodic line.
        Status(frames);
        return 0;
    }

    static void Status(int frames)
    {
        // Time is taken from the frame count at 60 frames a second, not from game time, so it
        // keeps rising while paused: 90 frames gives t=1.50s.
        var parts = new List<string> { $"t={frames / 60f:0.00}s" };
        GameObject player = GameObject.Find("Player");
        if (player != null)
        {
            var anim = player.GetComponent<Animator>();
            // A missing State parameter reads as 0 and is shown as that value of
            // Player_Anim.PlayerAnimation.
            parts.Add($"Player {player.transform.position} v{player.GetComponent<Rigidbody2D>().velocity} lives {Player.GetLife()} "
                + $"souls {DataStorage.Instance.GetInt("SoulCount", 0)} anim {anim.State ?? "-"} State {(Player_Anim.PlayerAnimation)(int)anim.Parameters.GetValueOrDefault("State", 0)}");
        }
        if (GameObject.Find("Main Camera") is GameObject cam)
            parts.Add($"Camera {cam.transform.position}");
        // Sorted, so the made list comes out in name order on every run.
        var made = new SortedDictionary<string, int>();
        foreach (GameObject g in Engine.Scene)
        {
            // Souls, falling platforms, shots and spikes by place; what else the scripts make, counted by name.
            bool actor = g == player || g.GetComponent<AI_Parent>() != null || g.GetComponent<Boss>() != null;
            // A clone with a Rigidbody2D is listed by place and never counted. Only non-actor
            // clones without one reach made, keyed by their full name, so three such clones of one
            // prefab show as Name(Clone) x3.
            if (!actor && (g.GetComponent<Rigidbody2D>() != null || g.GetComponent<ClampWithinCamera>() != null))
                parts.Add($"{g.name} {g.transform.position}");
            else if (!actor && g.name.EndsWith("(Clone)"))
                made[g.name] = made.GetValueOrDefault(g.name) + 1;
            // Enemies and bosses get their own entries whichever branch above ran.
            if (g.GetComponent<AI_Parent>() is AI_Parent enemy)
                parts.Add($"{g.name} hp {enemy.Health} {g.transform.position}");
            if (g.GetComponent<Boss>() is Boss boss)
                parts.Add($"{g.name} hp {boss.GetHealth()} lives {boss.GetLife()} {g.transform.position}");
            if (g.GetComponent<Pause_Menu>() is Pause_Menu menu && GameManager.Paused)
            {
                // ReturnToMenu is private, so it is read by reflection. When it is true the quit
                // confirmation is up and its Yes/No images are listed instead of the pause
                // buttons; a fresh menu shows "paused: Resume_On HowToPlay Quit".
                bool confirm = (bool)typeof(Pause_Menu).GetField("ReturnToMenu", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(menu);
                parts.Add("paused: " + string.Join(" ", (confirm ? menu.QuitButtonImage : menu.PauseButtonImage).Select(i => i.sprite.name)));
            }
            if (g.GetComponent<End_Behaviour>() is End_Behaviour ending)
                parts.Add($"clip {ending.Player.clip?.name} at {ending.Player.time:0.00}s \"{ending.DialogueText.text}\"");
        }
        if (made.Count > 0)
            parts.Add("made: " + string.Join(" ", made.Select(m => $"{m.Key} x{m.Value}")));
        Console.WriteLine(string.Join(" | ", parts));
    }
}
