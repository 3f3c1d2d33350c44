// Stand-in for the game server and the player's hands: starts a world (or a new session of it), builds and changes
// its objects, and does what the player does (move, look, use, walk in, press keys, type, click, point), letting the
// engine's frames pass. The example host and the tests drive the game through these calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class World
{
    /// <summary>The length of one frame, in seconds.</summary>
    public const float FrameTime = 0.05f;

    /// <summary>Every object of the world, as the server holds it.</summary>
    internal static List<ZDO> Objects = new List<ZDO>();
    public static bool Hosting { get; set; } = true;
    public static long UID { get; private set; }
    public static DateTime Time { get; internal set; } = new DateTime(2026, 1, 1);
    /// <summary>Which character plays: a new one starts with no saved data.</summary>
    public static long Character { get; private set; }
    private static uint nextId;

    public static Player Player => Player.m_localPlayer;

    /// <summary>A new world: empty, with the player (a new character unless said) at the origin.</summary>
    public static void Start(bool hosting = true, long uid = 1, bool sameCharacter = false)
    {
        Objects = new List<ZDO>();
        Hosting = hosting;
        UID = uid;
        Join(sameCharacter);
    }

    /// <summary>A new session of the same world, by the same character (with its saved data) or a new one.</summary>
    public static void Join(bool sameCharacter = true)
    {
        var data = sameCharacter && Player.m_localPlayer ? Player.m_localPlayer.m_customData : new Dictionary<string, string>();
        if (!sameCharacter) Character++;
        Engine.NewScene();
        var net = new GameObject("_NetScene");
        net.AddComponent<ZNet>();
        net.AddComponent<ZoneSystem>();
        net.AddComponent<Game>();
        net.AddComponent<RandEventSystem>();
        new ZDOMan();
        new GameObject("Main Camera").AddComponent<Camera>();
        var body = new GameObject("Player");
        Player.m_localPlayer = body.AddComponent<Player>();
        Player.m_customData = data;
        body.AddComponent<PlayerController>();
        GameUi.Create();
        net.AddComponent<ZNetScene>().UpdateInstances();
    }

    private static ZDO Add(string prefab, float x, float z, float angle = 0f)
    {
        var zdo = new ZDO
        {
            m_uid = new ZDOID(1, ++nextId),
            prefab = prefab.GetStableHashCode(),
            position = new Vector3(x, 0f, z),
            rotation = Quaternion.Euler(0f, angle, 0f),
        };
        Objects.Add(zdo);
        return zdo;
    }

    /// <summary>Builds a portal tagged NAME facing ANGLE degrees round from north.</summary>
    public static ZDO Portal(string name, float x, float z, float angle = 0f)
    {
        var zdo = Add(Pieces.Portal, x, z, angle);
        zdo.Set(ZDOVars.s_tag, name);
        UpdateInstances();
        return zdo;
    }

    public static ZDO Table(float x, float z)
    {
        var zdo = Add(Pieces.Table, x, z);
        UpdateInstances();
        return zdo;
    }

    /// <summary>A ward the player has no access to.</summary>
    public static ZDO Ward(float x, float z, float radius)
    {
        var zdo = Add(Pieces.Ward, x, z);
        zdo.Set(Pieces.Radius, radius);
        UpdateInstances();
        return zdo;
    }

    /// <summary>The portal of that name nearest the player.</summary>
    public static ZDO Find(string name) => Objects
        .Where(z => z.prefab == Pieces.Portal.GetStableHashCode() && z.GetString(ZDOVars.s_tag) == name)
        .OrderBy(z => Vector3.Distance(z.position, Player.transform.position)).FirstOrDefault();

    public static TeleportWorld PortalObject(string name)
    {
        var zdo = Find(name);
        var go = zdo != null ? ZNetScene.instance.InstanceOf(zdo) : null;
        return go ? go.GetComponent<TeleportWorld>() : null;
    }

    public static bool Destroy(string name)
    {
        var zdo = Find(name);
        if (zdo == null) return false;
        ZDOMan.instance.HandleDestroyedZDO(zdo.m_uid);
        return true;
    }

    public static bool Move(string name, float x, float z)
    {
        var zdo = Find(name);
        if (zdo == null) return false;
        zdo.position = new Vector3(x, 0f, z);
        UpdateInstances();
        return true;
    }

    public static void Goto(float x, float z)
    {
        Player.transform.position = new Vector3(x, 0f, z);
        Player.m_hovering = null;
        UpdateInstances();
    }

    /// <summary>The crosshair rests on a portal (by name), the nearest table, or nothing.</summary>
    public static bool Look(string what)
    {
        GameObject target = null;
        if (what == "table")
        {
            var table = UnityEngine.Object.FindObjectsOfType<MapTable>()
                .OrderBy(t => Vector3.Distance(t.transform.position, Player.transform.position)).FirstOrDefault();
            target = table ? table.gameObject : null;
        }
        else if (what != "none")
        {
            var portal = PortalObject(what);
            target = portal ? portal.gameObject : null;
        }
        Player.m_hovering = target ? target.transform.Find("model").gameObject : null;
        return target || what == "none";
    }

    /// <summary>Uses what the crosshair rests on (a table: reads it).</summary>
    public static void Use(bool alt = false) => Player.Interact(alt);

    /// <summary>Writes to the table under the crosshair.</summary>
    public static void Write()
    {
        var table = Player.m_hovering ? Player.m_hovering.GetComponentInParent<MapTable>() : null;
        if (table) table.OnWrite(table.m_writeSwitch, Player, null);
    }

    /// <summary>Walks into the portal of that name.</summary>
    public static bool Enter(string name)
    {
        var portal = PortalObject(name);
        if (!portal) return false;
        Player.transform.position = portal.transform.position;
        portal.Teleport(Player);
        return true;
    }

    /// <summary>A KeyCode name or a game button name (Map, JoyButtonA ...).</summary>
    public static KeyCode Key(string name) =>
        Enum.TryParse(name, true, out KeyCode key) ? key : ZInput.ButtonKey(name);

    /// <summary>Presses the keys together for one frame, then lets them go.</summary>
    public static void Press(params string[] keys) => Hold(FrameTime, keys);

    /// <summary>Holds the keys down together for that many seconds, then lets them go.</summary>
    public static void Hold(float seconds, params string[] keys)
    {
        Input.Hold(keys.Select(Key).ToArray());
        Wait(seconds);
        Input.Hold();
        Frames(1);
    }

    public static void Type(string text)
    {
        Input.Type(text);
        Frames(1);
    }

    /// <summary>Clicks the Nth (from 1) active button or toggle of that name with a mouse button (0 left, 1 right,
    /// 2 middle): every pointer-click handler on it hears the click, as the event system would send it.</summary>
    public static bool Click(string name, int n = 1, int button = 0)
    {
        var control = Resources.FindObjectsOfTypeAll<Selectable>()
            .Where(s => s && s.name == name && s.gameObject.activeInHierarchy && (s is Button || s is Toggle))
            .Skip(n - 1).FirstOrDefault();
        if (!control || !control.interactable) return false;
        var click = new PointerEventData(EventSystem.current) { button = (PointerEventData.InputButton)button };
        foreach (var handler in control.GetComponents<IPointerClickHandler>()) handler.OnPointerClick(click);
        Frames(1);
        return true;
    }

    /// <summary>The pointer rests on where that portal is drawn on the large map.</summary>
    public static bool Point(string name)
    {
        var zdo = Find(name);
        if (zdo == null || !Minimap.instance) return false;
        Input.SetMousePosition(Minimap.instance.ScreenPointOf(zdo.position));
        Frames(1);
        return true;
    }

    public static void Mouse(int button) => Press(((KeyCode)((int)KeyCode.Mouse0 + button)).ToString());

    public static void Pad(bool on) => ZInput.SetGamepad(on);

    public static void Carry(bool on) => Player.m_noTeleportItems = on;

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Frame(FrameTime);
    }

    public static void Wait(float seconds) => Frames(Mathf.Max(1, Mathf.RoundToInt(seconds / FrameTime)));

    private static void UpdateInstances()
    {
        if (ZNetScene.instance) ZNetScene.instance.UpdateInstances();
    }

    /// <summary>Outside the area of a mask above it, such as a list row scrolled out of view.</summary>
    private static bool Clipped(RectTransform rt) => rt.GetComponentsInParent<RectMask2D>()
        .Any(mask => !Area((RectTransform)mask.transform).Contains(Area(rt).center));

    private static Rect Area(RectTransform rt)
    {
        var corners = new Vector3[4];
        rt.GetWorldCorners(corners);
        return Rect.MinMaxRect(corners[0].x, corners[0].y, corners[2].x, corners[2].y);
    }

    private static readonly Regex Tags = new Regex("<[^>]*>");

    private static string Plain(string text) => Tags.Replace(text ?? "", "").Replace("\n", " | ").Trim();

    /// <summary>What the screen shows: the hover text, the open window's texts in order, the text box, the
    /// names above portals, and where the player is.</summary>
    public static string Show()
    {
        var lines = new List<string>();
        var hover = Player.m_hovering;
        var hoverable = hover ? hover.GetComponentInParent<Hoverable>() : null;
        var table = hover ? hover.GetComponentInParent<MapTable>() : null;
        var lit = hover ? hover.GetComponentInParent<TeleportWorld>() : null;
        if (hoverable != null) lines.Add("Hover: " + Plain(hoverable.GetHoverText()) + (lit && lit.m_target_found.activeSelf ? " (lit)" : ""));
        else if (table) lines.Add("Hover: " + Plain(table.GetReadHoverText()) + " | " + Plain(table.GetWriteHoverText()));

        var box = TextInput.instance;
        var canvas = InventoryGui.instance.GetComponentInParent<Canvas>().rootCanvas;
        var texts = canvas.GetComponentsInChildren<TMP_Text>(false)
            .Where(t => t.enabled && !t.transform.IsChildOf(box.m_panel.transform) && !Clipped(t.rectTransform))
            .Select(t => Plain(t.text)).Where(t => t.Length > 0).ToList();
        if (texts.Count > 0) lines.Add("Screen: " + string.Join(" / ", texts));
        if (box.m_panel.activeSelf) lines.Add($"Text box: {Plain(box.m_topic.text)}: {box.m_inputField.text}");

        foreach (var portal in UnityEngine.Object.FindObjectsOfType<TeleportWorld>())
        {
            var above = portal.GetComponentsInChildren<TextMesh>(true)
                .Where(t => t.GetComponent<MeshRenderer>().enabled && t.text.Length > 0)
                .Select(t => t.text).Distinct();
            foreach (var name in above) lines.Add($"Above the portal at ({portal.transform.position.x:0}, {portal.transform.position.z:0}): {name}");
        }
        var at = Player.transform.position;
        lines.Add($"Position: ({at.x:0.0}, {at.z:0.0})");
        return string.Join("\n", lines);
    }
}
