/*
 * Drives the floating portal names: binds the Labels config section, toggles the names with a key,
 * and works out the color and font a name uses. The Attach patch adds a PortalLabel component to
 * each portal when it wakes, unless it already has one or Compat reports OverheadText. Active,
 * CurrentColor and ResolveFont are the public queries for drawing a name. Resolved fonts are
 * cached by requested name for the session, and the cache trusts an entry only while its Font
 * object is still alive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BepInEx.Configuration;
using HarmonyLib;
using UnityEngine;

namespace ClientPortals;

// names floating above the portals (in the world); the mod is client-only,
// so the names are only yours: other players don't see them
internal static class PortalLabels
{
    /// <summary>
    /// These entries stay null until Bind runs from Plugin.Awake; Active and Update read them
    /// without a check.
    /// </summary>
    public static ConfigEntry<bool> Enabled;
    public static ConfigEntry<KeyboardShortcut> ToggleKey;
    public static ConfigEntry<float> HeightOffset;
    public static ConfigEntry<string> FontName;
    public static ConfigEntry<float> Size;
    public static ConfigEntry<int> FontSize;
    public static ConfigEntry<LabelColor> ColorPreset;
    public static ConfigEntry<Color> CustomColor;
    public static ConfigEntry<float> MaxDistance;
    public static ConfigEntry<bool> RequireLineOfSight;
    public static ConfigEntry<bool> ShowWhenEmpty;
    public static ConfigEntry<float> UpdateInterval;

    /// <summary>
    /// In-game toggle state, not saved to config, so the names start shown again on every launch.
    /// </summary>
    private static bool shown = true;

    /// <summary>
    /// Names show only when the setting is on, the toggle hasn't hidden them, and Compat doesn't
    /// report OverheadText.
    /// </summary>
    public static bool Active => Enabled.Value && shown && !Compat.OverheadText;

    /// <summary>
    /// Maps a requested font name to the resolved font; a null name is stored under "".
    /// </summary>
    private static readonly Dictionary<string, Font> fonts = new();

    public static void Bind(ConfigFile config)
    {
        Enabled = config.Bind("Labels", "Enabled", false,
            "Portal names float above the portals. Off while the Teleporter Overhead Text mod is installed");
        ToggleKey = config.Bind("Labels", "ToggleKey", new KeyboardShortcut(KeyCode.F9),
            "Shows or hides the names in game. None: no key");
        HeightOffset = config.Bind("Labels", "HeightOffset", 2.5f,
            new ConfigDescription("Height of a name above the portal, in meters (at least above a tall portal's top)",
                new AcceptableValueRange<float>(0.5f, 8f)));
        FontName = config.Bind("Labels", "Font", "Game",
            "Font of the names: Game (the game's font), Arial, or the name of a font installed on your computer");
        Size = config.Bind("Labels", "Size", 0.12f,
            new ConfigDescription("Size of the names in the world", new AcceptableValueRange<float>(0.03f, 0.5f)));
        FontSize = config.Bind("Labels", "FontSize", 64,
            new ConfigDescription("Resolution of the letters: higher is sharper",
                new AcceptableValueRange<int>(16, 128)));
        ColorPreset = config.Bind("Labels", "ColorPreset", LabelColor.SoftGold,
            "Color of the names. Custom: the Color setting. RGBCycle*: changing rainbow colors");
        // The default custom color has the same RGB values as the SoftGold preset, at full
        // opacity.
        CustomColor = config.Bind("Labels", "Color", new Color(1f, 0.72156864f, 0.21960784f, 1f),
            "The color when ColorPreset is Custom; its alpha (opacity) also applies to the RGBCycle presets");
        // 0 turns the limit off.
        MaxDistance = config.Bind("Labels", "MaxDistance", 40f,
            new ConfigDescription("Names farther than this from you (in meters) are hidden. 0: any distance",
                new AcceptableValueRange<float>(0f, 200f)));
        RequireLineOfSight = config.Bind("Labels", "RequireLineOfSight", true,
            "Hide a name when a wall or other solid hides its portal");
        ShowWhenEmpty = config.Bind("Labels", "ShowWhenEmpty", false,
            "Unnamed portals show a placeholder name");
        UpdateInterval = config.Bind("Labels", "UpdateInterval", 0.5f,
            new ConfigDescription("How often (in seconds) a name is read again from its portal",
                new AcceptableValueRange<float>(0.1f, 5f)));
    }

    public static void Update()
    {
        // The key is ignored while names are disabled, while Compat reports OverheadText, or while
        // the player is typing.
        if (!Enabled.Value || Compat.OverheadText || !ToggleDown() || Typing())
        {
            return;
        }

        // Only the session toggle flips; the Enabled setting stays as it is.
        shown = !shown;
        Debug.Log($"[ClientPortals] portal names {(shown ? "shown" : "hidden")}");
    }

    private static bool ToggleDown()
    {
        KeyboardShortcut s = ToggleKey.Value;
        // Same test as Pad.Pressed: the main key must go down this frame while every modifier is
        // held, and a main key of None never toggles.
        return s.MainKey != KeyCode.None && ZInput.GetKeyDown(s.MainKey, false) &&
               s.Modifiers.All(k => ZInput.GetKey(k, false));
    }

    // don't toggle while typing in the chat or a text input
    private static bool Typing() =>
        (Console.IsVisible() || (Chat.instance && Chat.instance.HasFocus()) || TextInput.IsVisible());

    public static Color CurrentColor()
    {
        // Read before the switch because the cycling presets take their alpha from the custom
        // color.
        Color c = CustomColor.Value;
        switch (ColorPreset.Value)
        {
            case LabelColor.White: return Color.white;
            // The fixed presets use the three-value Color constructor, which sets alpha to 1, so
            // only Custom and the cycles honor the custom opacity.
            case LabelColor.SoftGold: return new Color(1f, 0.72156864f, 0.21960784f);
            case LabelColor.Red: return new Color(1f, 0.25f, 0.2f);
            case LabelColor.Green: return new Color(0.35f, 1f, 0.35f);
            case LabelColor.Blue: return new Color(0.35f, 0.55f, 1f);
            case LabelColor.Yellow: return new Color(1f, 0.95f, 0.3f);
            case LabelColor.Cyan: return new Color(0.3f, 1f, 1f);
            case LabelColor.Magenta: return new Color(1f, 0.35f, 1f);
            case LabelColor.Orange: return new Color(1f, 0.6f, 0.15f);
            case LabelColor.RGBCycleSlow: return Cycle(0.05f, c.a);
            case LabelColor.RGBCycleMedium: return Cycle(0.15f, c.a);
            case LabelColor.RGBCycleFast: return Cycle(0.4f, c.a);
            // Custom and any value not listed above.
            default: return c; // Custom
        }
    }

    private static Color Cycle(float speed, float alpha)
    {
        // Hue is Time.time times speed, wrapped into [0, 1), with saturation 0.75 and value 1: one
        // full cycle takes 20 s at speed 0.05 and 2.5 s at 0.4.
        Color c = Color.HSVToRGB(Time.time * speed % 1f, 0.75f, 1f);
        c.a = alpha;
        return c;
    }

    // "Game": the game's serif font; an installed font by name; the built-in
    // Arial otherwise (also when a font can't be found or read)
    public static Font ResolveFont(string name)
    {
        // A cached font is reused only while it still exists; a destroyed or null entry is
        // resolved again.
        if (fonts.TryGetValue(name ?? "", out Font cached) && cached)
        {
            return cached;
        }

        Font[] loaded = Resources.FindObjectsOfTypeAll<Font>();
        Font font;
        if (string.IsNullOrEmpty(name) || name == "Game")
        {
            // The bold variant comes first because OrderByDescending puts true before false; when
            // no such font is loaded, the Builtin fallback is used.
            font = loaded
                .Where(f => f.name.StartsWith("AveriaSerifLibre"))
                .OrderByDescending(f => f.name.Contains("Bold"))
                .FirstOrDefault();
        }
        else if (name == "Arial")
        {
            // Left null on purpose so the built-in fallback below supplies the font.
            font = null;
        }
        else
        {
            // A loaded font with exactly this name is used before asking the operating system.
            font = loaded.FirstOrDefault(f => f.name == name);
            if (!font)
            {
                try
                {
                    // The OS font is created at FontSize.Value; because the result is cached, a
                    // later FontSize change doesn't affect a name already resolved.
                    font = Font.CreateDynamicFontFromOSFont(name, FontSize.Value);
                }
                catch
                {
                    font = null;
                }
            }
        }

        if (!font)
        {
            font = Builtin();
        }

        // A null result is stored too, but the check at the top rejects it, so that name is
        // resolved again on the next call.
        fonts[name ?? ""] = font;
        return font;
    }

    private static Font Builtin()
    {
        // Each name is tried in turn; one that throws or gives null moves on to the next, and null
        // is returned when none works.
        foreach (string builtin in new[] { "LegacyRuntime.ttf", "Arial.ttf" })
        {
            try
            {
                Font f = Resources.GetBuiltinResource<Font>(builtin);
                if (f)
                {
                    return f;
                }
            }
            catch { }
        }

        return null;
    }

    [HarmonyPatch(typeof(TeleportWorld), nameof(TeleportWorld.Awake))]
    private static class Attach
    {
        private static void Postfix(TeleportWorld __instance)
        {
            // The GetComponent check keeps a portal from getting a second label when Awake runs
            // again.
            if (Compat.OverheadText || __instance.GetComponent<PortalLabel>())
            {
                return;
            }

            __instance.gameObject.AddComponent<PortalLabel>();
        }
    }
}
