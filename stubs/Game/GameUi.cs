// Stand-in for the game's UI set-up when a world starts (the root canvas and its windows), with the
// game's small UI parts: UIGamePad, Localize and ConnectPanel.
using System.Runtime.CompilerServices;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class GameUi
{
    // Made when a world starts: the event system, the root canvas "GUI" (1920x1080 with its lower left at
    // the screen's origin, so a screen point is a world point) and the game's windows on it.
    public static void Create()
    {
        new GameObject("EventSystem").AddComponent<EventSystem>();
        RectTransform gui = Rect("GUI", null, 1920f, 1080f);
        gui.anchoredPosition = new Vector2(960f, 540f);
        gui.gameObject.AddComponent<Canvas>();
        Localization.m_instance = new Localization();
        InventoryGui.Create(gui);
        TextInput.Create(gui);
        Minimap.Create(gui);
        Hud.Create(gui);
        Rect("HotkeyBar", gui, 600f, 80f).gameObject.AddComponent<HotkeyBar>();
        ConnectPanel panel = Rect("ConnectPanel", gui, 600f, 400f).gameObject.AddComponent<ConnectPanel>();
        panel.m_root = Rect("root", panel.transform, 600f, 400f);
        panel.m_root.gameObject.SetActive(false);
        Rect("Chat", gui, 600f, 300f).gameObject.AddComponent<Chat>();
    }

    // A w x h rect centred on its parent.
    internal static RectTransform Rect(string name, Transform parent, float w, float h)
    {
        var rt = (RectTransform)new GameObject(name, typeof(RectTransform)).transform;
        if (parent) rt.SetParent(parent, false);
        rt.anchorMin = rt.anchorMax = rt.pivot = new Vector2(0.5f, 0.5f);
        rt.anchoredPosition = Vector2.zero;
        rt.sizeDelta = new Vector2(w, h);
        return rt;
    }

    internal static TMP_Text Text(string name, Transform parent, float w, float h, string text)
    {
        TMP_Text t = Rect(name, parent, w, h).gameObject.AddComponent<TextMeshProUGUI>();
        t.text = text;
        return t;
    }

    // A button with an image and a localized TMP label.
    internal static Button Button(string name, Transform parent, float w, float h, string label)
    {
        RectTransform rt = Rect(name, parent, w, h);
        rt.gameObject.AddComponent<Image>();
        Button button = rt.gameObject.AddComponent<Button>();
        Text("Text", rt, w, h, label).gameObject.AddComponent<Localize>();
        return button;
    }
}

// A pad button's hotkey on a control, with its floating hint.
public class UIGamePad : MonoBehaviour
{
    public GameObject m_hint;
}

// Translates its text by id in the game; nothing here.
public class Localize : MonoBehaviour
{
}

// The network status panel; F2 shows and hides it.
public class ConnectPanel : MonoBehaviour
{
    public Transform m_root;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Update()
    {
        if (ZInput.GetKeyDown(KeyCode.F2)) m_root.gameObject.SetActive(!m_root.gameObject.activeSelf);
    }
}
