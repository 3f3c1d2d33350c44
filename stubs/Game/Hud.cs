// Stand-in for the game's HUD (loading screen, piece selection), hotbar, menu, console and chat.
using System.Runtime.CompilerServices;
using UnityEngine;

public class Hud : MonoBehaviour
{
    public static Hud instance;

    // Host side: the build menu is open.
    public static bool PieceSelectionShown;

    // Shown while teleporting (the player turns it on and off).
    public RectTransform m_loadingScreen;

    private void Awake() => instance = this;

    public static bool IsPieceSelectionVisible() => PieceSelectionShown;

    internal static void Create(Transform gui)
    {
        Hud hud = GameUi.Rect("Hud", gui, 1920f, 1080f).gameObject.AddComponent<Hud>();
        hud.m_loadingScreen = GameUi.Rect("LoadingScreen", hud.transform, 1920f, 1080f);
        hud.m_loadingScreen.gameObject.SetActive(false);
    }
}

// The number keys use the hotbar's slots.
public class HotkeyBar : MonoBehaviour
{
    // The slot last used (1..8, 0 for none) and how often the icons were refreshed.
    public int m_lastUsed;
    public int m_iconUpdates;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Update()
    {
        for (int i = 0; i < 8; i++)
        {
            if (ZInput.GetKeyDown(KeyCode.Alpha1 + i)) m_lastUsed = i + 1;
        }
        UpdateIcons(Player.m_localPlayer);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateIcons(Player player) => m_iconUpdates++;
}

// The game's menu; Shown is set by the host.
public static class Menu
{
    public static bool Shown;
    public static bool IsVisible() => Shown;
}

// The game's console (not System.Console); Shown is set by the host.
public static class Console
{
    public static bool Shown;
    public static bool IsVisible() => Shown;
}

public class Chat : MonoBehaviour
{
    public static Chat instance;

    // Host side: the chat's input line has the keyboard.
    public bool Focused;

    private void Awake() => instance = this;

    public bool HasFocus() => Focused;
}
