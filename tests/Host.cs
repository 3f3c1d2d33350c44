// Loads the mod once per test run, as the loader does, and starts a new world for each test.
using System.Collections.Generic;
using System.Linq;
using BepInEx;
using BepInEx.Bootstrap;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Portals.Tests;

public static class Mod
{
    public const string TagConnectedPortals = "neobotics.valheim_mod.tagconnectedportals";
    public const string OverheadText = "ModdedWolf.Teleporter_Overhead_Text";

    public static readonly BaseUnityPlugin Plugin;
    /// <summary>What the mod logged on its first frame, with the two mods that Compat.cs names installed.</summary>
    public static readonly List<string> StartLog = new();
    public static readonly List<string> Log = new();

    static Mod()
    {
        Application.logMessageReceived += (text, _, _) => Log.Add(text);
        World.Start();
        Plugin = Chainloader.Load(typeof(ClientPortals.Plugin).Assembly);
        Chainloader.Register(new BepInPlugin(TagConnectedPortals, "TagConnectedPortals", "1.0"));
        Chainloader.Register(new BepInPlugin(OverheadText, "Teleporter Overhead Text", "1.0"));
        World.Frames(1);
        StartLog.AddRange(Log);
        Chainloader.PluginInfos.Remove(TagConnectedPortals);
        Chainloader.PluginInfos.Remove(OverheadText);
    }

    public static void Set(string setting, string value)
    {
        var dot = setting.IndexOf('.');
        Plugin.Config[setting.Substring(0, dot), setting.Substring(dot + 1)].SetSerializedValue(value);
    }

    public static object Get(string setting)
    {
        var dot = setting.IndexOf('.');
        return Plugin.Config[setting.Substring(0, dot), setting.Substring(dot + 1)].BoxedValue;
    }
}

/// <summary>A new world per test: a client of a dedicated server unless said otherwise, settings at their defaults.</summary>
public abstract class WorldTest
{
    protected WorldTest(bool hosting = false)
    {
        foreach (var entry in Mod.Plugin.Config.Entries) entry.BoxedValue = entry.DefaultValue;
        Input.Hold();
        Input.SetMousePosition(Vector3.zero);
        Game.m_noMap = false;
        World.Pad(false);
        World.Start(hosting);
        MessageHud.Shown.Clear();
        Mod.Log.Clear();
    }

    protected static List<string> Messages => MessageHud.Shown;

    protected static void Wait(float seconds) => World.Wait(seconds);
}
