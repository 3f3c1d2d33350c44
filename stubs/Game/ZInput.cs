// Stand-in for the game's input layer (ZInput): keys, buttons by name, gamepad or mouse in use, the wheel.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public static class ZInput
{
    // Button name -> key. The pad's buttons are JoystickButton0..19; JoyUse shares A and JoyMap shares Back.
    private static readonly Dictionary<string, KeyCode> buttons = new Dictionary<string, KeyCode>
    {
        ["Map"] = KeyCode.M, ["Use"] = KeyCode.E, ["Inventory"] = KeyCode.Tab, ["AltPlace"] = KeyCode.LeftShift,
        ["AutoRun"] = KeyCode.Q,
        ["JoyUse"] = KeyCode.JoystickButton0, ["JoyMap"] = KeyCode.JoystickButton6,
    };

    // The pad's buttons in JoystickButton order, with the short names shown for them.
    private static readonly string[] pad =
    {
        "JoyButtonA", "JoyButtonB", "JoyButtonX", "JoyButtonY", "JoyLBumper", "JoyRBumper", "JoyBack", "JoyStart",
        "JoyLStick", "JoyRStick", "JoyDPadUp", "JoyDPadDown", "JoyDPadLeft", "JoyDPadRight", "JoyLStickUp",
        "JoyLStickDown", "JoyLTrigger", "JoyRTrigger", "JoyMapZoomIn", "JoyMapZoomOut",
    };
    private static readonly string[] glyphs =
    {
        "A", "B", "X", "Y", "LB", "RB", "Back", "Start", "L3", "R3", "Up", "Down", "Left", "Right", "LS Up",
        "LS Down", "LT", "RT", "Zoom In", "Zoom Out",
    };

    static ZInput()
    {
        for (int i = 0; i < pad.Length; i++) buttons[pad[i]] = KeyCode.JoystickButton0 + i;
    }

    private static bool gamepad;

    // Host side: the key a button name is bound to (None when unbound), and whether the pad is in use.
    public static KeyCode ButtonKey(string name) => buttons.TryGetValue(name, out KeyCode key) ? key : KeyCode.None;
    public static void SetGamepad(bool on) => gamepad = on;

    public static bool IsGamepadActive() => gamepad;
    public static bool IsMouseActive() => !gamepad;
    public static bool IsNonClassicFunctionality() => false;

    public static bool GetKey(KeyCode key, bool logWarning = true) => Input.IsHeld(key);
    public static bool GetKeyDown(KeyCode key, bool logWarning = true) => Input.IsDown(key);
    public static bool GetKeyUp(KeyCode key, bool logWarning = true) => Input.IsUp(key);

    public static bool GetButton(string name) => Input.IsHeld(ButtonKey(name));
    public static bool GetButtonDown(string name) => Input.IsDown(ButtonKey(name));
    public static bool GetButtonUp(string name) => Input.IsUp(ButtonKey(name));

    public static bool GetMouseButtonDown(int button) => Input.IsDown(KeyCode.Mouse0 + button);

    public static Vector3 pointerPosition => Input.mousePosition;

    public static float GetMouseScrollWheel() => Internal_GetMouseScrollWheel();

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static float Internal_GetMouseScrollWheel() => Input.ScrollY;

    // A key's name; a pad button's short name.
    public static string KeyCodeToDisplayName(KeyCode key)
    {
        int i = key - KeyCode.JoystickButton0;
        return i >= 0 && i < glyphs.Length ? glyphs[i] : key.ToString();
    }
}
