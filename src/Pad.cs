/*
 * Wraps the game's input layer and key-binding text into small helpers: whether a gamepad is in
 * use, button presses, and readable names for bindings and BepInEx shortcuts. KeyName builds a
 * shortcut's text from each key's name, and Held and Pressed test a shortcut against the current
 * key state.
 */
using System;
using System.Linq;
using BepInEx.Configuration;
using UnityEngine;

namespace ClientPortals;

// ZInput and key names for the key settings
internal static class Pad
{
    /// <summary>
    /// A gamepad counts as active only while the mouse isn't.
    /// </summary>
    public static bool Active => ZInput.IsGamepadActive() && !ZInput.IsMouseActive();
    public static bool Down(string button) => ZInput.GetButtonDown(button);
    public static string Glyph(string button) => Localization.instance.GetBoundKeyString(button, true);

    // "key" colored as a key mark: "<key> label"
    public static string Hint(string key, string text) =>
        $"<color=yellow><b>{key}</b></color> {text}";

    public static string KeyName(string binding) => Localization.instance.GetBoundKeyString(binding, true);

    /// <summary>
    /// Modifiers come first, then the main key, each named by the KeyCode overload and joined with
    /// " + ": LeftShift with E gives "Shift + E".
    /// </summary>
    public static string KeyName(KeyboardShortcut shortcut) =>
        string.Join(" + ", shortcut.Modifiers.Concat(new[] { shortcut.MainKey }).Select(KeyName));

    public static string KeyName(KeyCode key)
    {
        // Left and right variants collapse to one name, so a shortcut reads the same whichever
        // side is bound.
        switch (key)
        {
            case KeyCode.LeftShift or KeyCode.RightShift: return "Shift";
            case KeyCode.LeftControl or KeyCode.RightControl: return "Ctrl";
            case KeyCode.LeftAlt or KeyCode.RightAlt: return "Alt";
        }

        try
        {
            string name = ZInput.KeyCodeToDisplayName(key);
            // An empty name or one starting with "$" is an untranslated token, so it falls through
            // to the enum name.
            if (!string.IsNullOrEmpty(name) && !name.StartsWith("$"))
            {
                // A single-character name is upper-cased, so a letter key shows as "E".
                return name.Length == 1 ? name.ToUpperInvariant() : name;
            }
        }
        catch (Exception) { }

        // Reached when the lookup throws or gives nothing usable.
        return key.ToString();
    }

    public static bool Held(KeyboardShortcut s)
    {
        // A shortcut with no main key is never held; otherwise every modifier must be down
        // together with the main key.
        return s.MainKey != KeyCode.None && ZInput.GetKey(s.MainKey, false) &&
               s.Modifiers.All(m => ZInput.GetKey(m, false));
    }

    public static bool Pressed(KeyboardShortcut s)
    {
        // Unlike Held, the main key must go down this frame while the modifiers only need to be
        // held, so pressing a modifier last doesn't fire.
        return s.MainKey != KeyCode.None && ZInput.GetKeyDown(s.MainKey, false) &&
               s.Modifiers.All(m => ZInput.GetKey(m, false));
    }
}
