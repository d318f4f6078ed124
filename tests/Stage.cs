using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine and the game keep static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A fresh start of one of the example's scenes, and the host's moves on it.
public abstract class Stage
{
    protected Stage(string scene)
    {
        Engine.Reset();
        Engine.BuildScene = Scenes.Build;
        Player.ResetLife();
        DataStorage.Instance.SetInt("SoulCount", 0);
        GameManager.Paused = false;
        Sound_Bank.Mute = false;
        Skills.listOfCd.Clear();
        Skills.amountOfCd = 0;
        typeof(Boss_Forest).GetField("bossAmount", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, 2);
        Scenes.Build(scene);
    }

    protected static void Run(int frames, params KeyCode[] keys)
    {
        for (int i = 0; i < frames; i++)
            Engine.Frame(keys);
    }

    // A tap: held one frame, let go the next.
    protected static void Press(params KeyCode[] keys)
    {
        Run(1, keys);
        Run(1);
    }

    // Past the walk-in, with the keys working.
    protected static void Play() => Run(115);

    protected static GameObject Find(string name) => GameObject.Find(name);
    protected static GameObject ThePlayer => Find("Player");
    protected static Rigidbody2D Body(string name) => Find(name).GetComponent<Rigidbody2D>();
    protected static Vector3 Position(string name) => Find(name).transform.position;
    protected static int SoulCount => DataStorage.Instance.GetInt("SoulCount", 0);

    // The lines the run writes while it does this.
    protected static string Output(Action act)
    {
        TextWriter before = Console.Out;
        var lines = new StringWriter();
        Console.SetOut(lines);
        try
        {
            act();
        }
        finally
        {
            Console.SetOut(before);
        }
        return lines.ToString();
    }

    // Whether its sprite goes off at some frame of the next ten.
    protected static bool Blinks(string name)
    {
        bool hidden = false;
        for (int i = 0; i < 10; i++)
        {
            Run(1);
            hidden |= !Find(name).GetComponent<SpriteRenderer>().enabled;
        }
        return hidden;
    }

    // Puts the object there, at rest.
    protected static void Place(string name, float x, float y)
    {
        Find(name).transform.position = new Vector3(x, y);
        if (Find(name).GetComponent<Rigidbody2D>() is Rigidbody2D rb)
            rb.velocity = Vector2.zero;
    }
}
