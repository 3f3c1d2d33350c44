// Stand-in for the game's characters: the local player (place, saved custom data, messages, what the crosshair rests
// on, teleporting with its loading screen) and its controller, which takes the player's input every frame.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public enum PlayerStatType { PortalsUsed }

public class Character : MonoBehaviour
{
    public bool m_dead;

    public bool IsDead() => m_dead;
}

public class Humanoid : Character
{
    public virtual void Message(MessageHud.MessageType type, string msg, int amount = 0, Sprite icon = null) { }
}

public class ItemDrop : MonoBehaviour
{
    public class ItemData
    {
        public string m_name = "";
    }
}

/// <summary>What the game shows the player in the middle and the corner of the screen.</summary>
public static class MessageHud
{
    public enum MessageType { TopLeft = 1, Center = 2 }

    public static readonly List<string> Shown = new List<string>();
    public static event Action<MessageType, string> OnMessage;

    internal static void Show(MessageType type, string text)
    {
        Shown.Add(text);
        OnMessage?.Invoke(type, text);
    }
}

public class Player : Humanoid
{
    public static Player m_localPlayer;
    private static readonly List<Player> players = new List<Player>();

    /// <summary>Kept with the character and saved with it.</summary>
    public Dictionary<string, string> m_customData = new Dictionary<string, string>();
    /// <summary>What the crosshair rests on.</summary>
    public GameObject m_hovering;
    /// <summary>Carrying what may not travel through a portal (ores and the like).</summary>
    public bool m_noTeleportItems;
    public bool m_autoRun;

    public bool m_teleporting;
    public bool m_distantTeleport;
    public float m_teleportTimer;
    public Vector3 m_teleportTargetPos;
    public Quaternion m_teleportTargetRot;

    private void Awake() => players.Add(this);
    private void OnDestroy() => players.Remove(this);

    public override void Message(MessageHud.MessageType type, string msg, int amount = 0, Sprite icon = null)
    {
        if (this == m_localPlayer) MessageHud.Show(type, msg);
    }

    public GameObject GetHoverObject() => m_hovering;

    public static Player GetClosestPlayer(Vector3 point, float maxRange) => players
        .Where(p => p && Vector3.Distance(p.transform.position, point) <= maxRange)
        .OrderBy(p => Vector3.Distance(p.transform.position, point)).FirstOrDefault();

    public bool IsTeleportable(bool allowAllItems) => allowAllItems || !m_noTeleportItems;

    public bool IsTeleporting() => m_teleporting;

    public bool TeleportTo(Vector3 pos, Quaternion rot, bool distantTeleport)
    {
        if (m_teleporting) return false;
        m_teleporting = true;
        m_distantTeleport = distantTeleport;
        m_teleportTimer = 0f;
        m_teleportTargetPos = pos;
        m_teleportTargetRot = rot;
        return true;
    }

    /// <summary>The loading screen shows while the timer runs; after 2 s the player waits at the target so
    /// the area round it loads, and past 8 s, once it is ready, the trip ends there.</summary>
    public void UpdateTeleport(float dt)
    {
        if (!m_teleporting) return;
        if (Hud.instance) Hud.instance.m_loadingScreen.gameObject.SetActive(true);
        m_teleportTimer += dt;
        if (m_teleportTimer > 2f) transform.position = m_teleportTargetPos;
        if (m_teleportTimer <= 8f || !ZNetScene.instance.IsAreaReady(m_teleportTargetPos)) return;
        transform.position = m_teleportTargetPos;
        transform.rotation = m_teleportTargetRot;
        m_teleporting = false;
        m_hovering = null;
        if (Hud.instance) Hud.instance.m_loadingScreen.gameObject.SetActive(false);
    }

    /// <summary>Uses what the crosshair rests on: a portal's interaction, or reading a table.</summary>
    public void Interact(bool alt)
    {
        if (!m_hovering) return;
        var portal = m_hovering.GetComponentInParent<TeleportWorld>();
        var table = m_hovering.GetComponentInParent<MapTable>();
        if (portal) portal.Interact(this, false, alt);
        else if (table) table.OnRead(table.m_readSwitch, this, null, true);
    }

    private void Update()
    {
        UpdateTeleport(Time.deltaTime);
        var camera = Utils.GetMainCamera();
        if (this == m_localPlayer && camera) camera.transform.position = transform.position + Vector3.up * 1.8f;
    }
}

public class PlayerController : MonoBehaviour
{
    /// <summary>Whether the player's input counts now: not while a game window or text box has it.</summary>
    public bool TakeInput(bool look) =>
        !TextInput.IsVisible() && !Menu.IsVisible() && !Console.IsVisible() && !InventoryGui.IsVisible()
        && !Minimap.IsOpen() && !(Chat.instance && Chat.instance.HasFocus());

    private void Update()
    {
        var player = GetComponent<Player>();
        if (!TakeInput(false)) return;
        if (ZInput.GetButtonDown("Use")) player.Interact(ZInput.GetButton("AltPlace"));
        if (ZInput.GetButtonDown("AutoRun")) player.m_autoRun = !player.m_autoRun;
    }
}
