// Stand-in for the Unity engine: KeyCode, Input (keys, typed text, pointer, wheel) and the Input System's Keyboard and Mouse.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using TMPro;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Exclaim = 33, DoubleQuote, Hash, Dollar, Percent, Ampersand, Quote, LeftParen, RightParen, Asterisk, Plus,
        Comma, Minus, Period, Slash,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        Colon = 58, Semicolon, Less, Equals, Greater, Question, At,
        LeftBracket = 91, Backslash, RightBracket, Caret, Underscore, BackQuote,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        LeftCurlyBracket = 123, Pipe, RightCurlyBracket, Tilde, Delete = 127,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        KeypadPeriod = 266, KeypadDivide, KeypadMultiply, KeypadMinus, KeypadPlus, KeypadEnter, KeypadEquals,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, F13, F14, F15,
        Numlock = 300, CapsLock, ScrollLock, RightShift, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        RightCommand, LeftCommand, LeftWindows, RightWindows, AltGr, Help = 315, Print, SysReq, Break, Menu,
        Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6,
        JoystickButton0 = 330, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4, JoystickButton5,
        JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9, JoystickButton10, JoystickButton11,
        JoystickButton12, JoystickButton13, JoystickButton14, JoystickButton15, JoystickButton16, JoystickButton17,
        JoystickButton18, JoystickButton19,
    }

    // Keys, typed text and the wheel set by the host take effect on the next frame.
    public static class Input
    {
        private static HashSet<KeyCode> held = new HashSet<KeyCode>(), last = new HashSet<KeyCode>(), next = new HashSet<KeyCode>();
        private static string text = "", nextText = "";
        private static float nextScroll;

        // Host side.
        public static void Hold(params KeyCode[] keys) => next = new HashSet<KeyCode>(keys);
        public static void Type(string typed) => nextText += typed;
        /// <summary>
        /// The host moves the pointer at once, so it can change within a frame; keys, text and the
        /// wheel wait for the next frame, as Unity's input does.
        /// </summary>
        public static void SetMousePosition(Vector3 p) => mousePosition = p;
        public static void SetScroll(float y) => nextScroll = y;

        // Raw readers (never patched).
        public static bool IsHeld(KeyCode key) => held.Contains(key);
        public static bool IsDown(KeyCode key) => held.Contains(key) && !last.Contains(key);
        public static bool IsUp(KeyCode key) => !held.Contains(key) && last.Contains(key);
        public static float ScrollY { get; private set; }

        public static Vector3 mousePosition { get; private set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool GetKey(KeyCode key) => IsHeld(key);
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool GetKeyDown(KeyCode key) => IsDown(key);
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool GetKeyUp(KeyCode key) => IsUp(key);

        internal static bool AnyKeyboardKey()
        {
            foreach (KeyCode k in held) if (k != KeyCode.None && k < KeyCode.Mouse0) return true;
            return false;
        }

        internal static void NextFrame()
        {
            last = held;
            held = new HashSet<KeyCode>(next);
            text = nextText;
            nextText = "";
            ScrollY = nextScroll;
            nextScroll = 0;
        }

        // Typed characters to Keyboard.onTextInput and the focused field; Backspace and Enter to the focused field.
        internal static void DeliverText()
        {
            foreach (char c in text)
            {
                InputSystem.Keyboard.current.RaiseText(c);
                TMP_InputField.Focused?.Type(c);
            }
            if (IsDown(KeyCode.Backspace)) TMP_InputField.Focused?.Backspace();
            if (IsDown(KeyCode.Return) || IsDown(KeyCode.KeypadEnter)) TMP_InputField.Focused?.Submit();
        }
    }
}

namespace UnityEngine.InputSystem
{
    public class ButtonControl
    {
        private readonly Func<bool> read;
        internal ButtonControl(Func<bool> read) => this.read = read;
        public bool isPressed => read();
    }

    public class Vector2Control
    {
        private readonly Func<Vector2> read;
        internal Vector2Control(Func<Vector2> read) => this.read = read;
        public Vector2 ReadValue() => read();
    }

    public class Keyboard
    {
        /// <summary>
        /// Never null in this stub; in the Input System, Keyboard.current is null when no keyboard
        /// is connected.
        /// </summary>
        public static Keyboard current { get; } = new Keyboard();
        public event Action<char> onTextInput;
        // Any keyboard key (below Mouse0) held.
        public ButtonControl anyKey { get; } = new ButtonControl(Input.AnyKeyboardKey);
        internal void RaiseText(char c) => onTextInput?.Invoke(c);
    }

    public class Mouse
    {
        public static Mouse current { get; } = new Mouse();
        /// <summary>
        /// Only the vertical axis comes from the host, so x always reads 0 here; the Input System's
        /// scroll also reports horizontal scrolling.
        /// </summary>
        public Vector2Control scroll { get; } = new Vector2Control(() => new Vector2(0, Input.ScrollY));
    }
}
