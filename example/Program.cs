// The start: plays the loader and the game. Starts a world with the player at the origin, loads the mod through the
// loader stand-in, then reads one command a line from standard input until it ends, letting frames pass after
// each, and prints the game's messages and log lines as they come.
using System;
using System.Globalization;
using System.Linq;
using BepInEx;
using BepInEx.Bootstrap;
using UnityEngine;

/// <summary>
/// Drives the mod from a script: each input line is split on spaces into words, the first word
/// picks an action in Run, and the rest are its arguments.
/// </summary>
static class Program
{
    /// <summary>
    /// Parses with the invariant culture, so "1.5" reads the same on any locale; text that is not a
    /// number throws FormatException, which Main reports as a "?" line.
    /// </summary>
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    static void Main()
    {
        // Both handlers are attached before the world starts and the mod loads, so lines written
        // while loading are echoed too.
        Application.logMessageReceived += (text, _, _) => System.Console.WriteLine("[log] " + text);
        MessageHud.OnMessage += (_, text) => System.Console.WriteLine("[message] " + text);
        World.Start();
        // The returned plugin is passed to every Run call, where the set command reaches its
        // Config.
        var mod = Chainloader.Load(typeof(ClientPortals.Plugin).Assembly);

        string line;
        while ((line = System.Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and lines whose first word starts with # are skipped without being
            // echoed.
            if (words.Length == 0 || words[0].StartsWith("#")) continue;
            System.Console.WriteLine("> " + line.Trim());
            // Only the four exception types below become a "?" line: a missing argument raises
            // IndexOutOfRangeException, and an unknown set key raises KeyNotFoundException; any
            // other exception leaves Main.
            try
            {
                if (!Run(mod, words, line)) System.Console.WriteLine("? " + words[0] + ": unknown command or no such thing");
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException
                || e is System.Collections.Generic.KeyNotFoundException)
            {
                System.Console.WriteLine("? " + e.Message);
            }
        }
    }

    static bool Run(BaseUnityPlugin mod, string[] w, string line)
    {
        // Any word but exactly "on" counts as off.
        bool On(int i) => w[i] == "on";
        bool done = true;
        switch (w[0])
        {
            case "host": World.Hosting = On(1); break;
            // Returns before World.Frames, so no frames pass after a registration.
            case "mod": Chainloader.Register(new BepInPlugin(w[1], w[1], "1.0")); return true;
            case "portal": World.Portal(w[1], Number(w[2]), Number(w[3]), w.Length > 4 ? Number(w[4]) : 0f); break;
            case "table": World.Table(Number(w[1]), Number(w[2])); break;
            case "ward": World.Ward(Number(w[1]), Number(w[2]), Number(w[3])); break;
            case "destroy": done = World.Destroy(w[1]); break;
            case "move": done = World.Move(w[1], Number(w[2]), Number(w[3])); break;
            case "join": World.Join(w.Length < 2 || w[1] != "new"); break;
            case "goto": World.Goto(Number(w[1]), Number(w[2])); break;
            case "look": done = World.Look(w[1]); break;
            case "use": World.Use(w.Length > 1 && w[1] == "alt"); break;
            case "write": World.Write(); break;
            case "enter": done = World.Enter(w[1]); break;
            case "key": World.Press(w.Skip(1).ToArray()); break;
            case "hold": World.Hold(Number(w[1]), w.Skip(2).ToArray()); break;
            // Keeps the raw text after "type " with its spacing: "type  a b" gives " a b". A bare
            // "type" makes Substring run past the end and throw ArgumentOutOfRangeException, which
            // is reported.
            case "type": World.Type(line.Substring(line.IndexOf("type", StringComparison.Ordinal) + 5)); break;
            case "click":
                // The count defaults to 1 and the button to left (0); an unlisted button name
                // gives -1, which is passed on.
                done = World.Click(w[1], w.Length > 2 ? int.Parse(w[2]) : 1,
                    w.Length > 3 ? Array.IndexOf(new[] { "left", "right", "middle" }, w[3]) : 0);
                break;
            case "point": done = World.Point(w[1]); break;
            case "mouse": World.Mouse(Array.IndexOf(new[] { "left", "right", "middle" }, w[1])); break;
            case "set":
                // Splits at the first dot, so "A.b.c" means section "A" and key "b.c"; with no
                // dot, Substring(0, -1) throws and the error is reported.
                var dot = w[1].IndexOf('.');
                var entry = mod.Config[w[1].Substring(0, dot), w[1].Substring(dot + 1)];
                // The remaining words are rejoined with single spaces and parsed as the setting's
                // type; echoing the stored value afterwards shows any clamping or refusal.
                entry.SetSerializedValue(string.Join(" ", w.Skip(2)));
                System.Console.WriteLine($"{w[1]} = {entry.GetSerializedValue()}");
                break;
            case "wheel": Input.SetScroll(Number(w[1])); break;
            case "pad": World.Pad(On(1)); break;
            case "carry": World.Carry(On(1)); break;
            case "global":
                // Matches the enum name ignoring case; an unknown name throws ArgumentException.
                var key = (GlobalKeys)Enum.Parse(typeof(GlobalKeys), w[1], true);
                if (On(2)) ZoneSystem.instance.SetGlobalKey(key); else ZoneSystem.instance.RemoveGlobalKey(key);
                break;
            case "boss": RandEventSystem.instance.m_bossEvent = w[1] == "none" ? null : w[1]; break;
            case "wait": World.Wait(Number(w[1])); return true;
            case "show": System.Console.WriteLine(World.Show()); return true;
            default: return false;
        }
        // Every other known command lets two frames pass before returning; done is false only
        // where the world reported no such thing.
        World.Frames(2);
        return done;
    }
}
