// Stand-in for the game's pieces: portals, cartography tables and wards, as their live objects are built when
// they come into range.
using System.Collections.Generic;
using System.Linq;
using Splatform;
using UnityEngine;

/// <summary>
/// Builds the live object for a world object from its prefab hash, giving it the components that
/// the game's portal, cartography table and ward scripts read. ZNetScene calls Pieces.Build when an
/// object comes into range. A ward gets only a PrivateArea, and the other pieces get a solid model
/// child. A portal also gets a proximity point and a hidden "found" object, which UpdatePortal
/// switches on. TeleportWorld reads its tag and connection from the object's values, and SetText
/// writes a new tag through ZDO.Set, which reconnects the portals.
/// </summary>
public interface Hoverable
{
    string GetHoverText();
}

public class Piece : MonoBehaviour
{
    public Sprite m_icon;
}

public class Switch : MonoBehaviour { }

public class TeleportWorld : MonoBehaviour, Hoverable, TextReceiver
{
    public ZNetView m_nview;
    public Transform m_proximityRoot;
    public GameObject m_target_found;
    public float m_activationRange = 5f;
    public float m_exitDistance = 1f;
    public bool m_allowAllItems;
    public bool m_hadTarget;

    public void Awake() => m_nview = GetComponent<ZNetView>();

    private bool TargetFound() => m_nview.IsValid()
        && !m_nview.GetZDO().GetConnectionZDOID(ZDOExtraData.ConnectionType.Portal).IsNone();

    public string GetHoverText() =>
        Localization.instance.Localize($"Portal \"{GetText()}\"\n[<color=yellow><b>E</b></color>] Set tag");

    /// <summary>The game's rename box, inside a ward only with access.</summary>
    public bool Interact(Humanoid human, bool hold, bool alt)
    {
        if (hold) return false;
        if (!PrivateArea.CheckAccess(transform.position))
        {
            human.Message(MessageHud.MessageType.Center, "$piece_noaccess");
            return true;
        }
        TextInput.instance.RequestText(this, "$piece_portal_tag", 10);
        return true;
    }

    /// <summary>Walked into: a connected portal sends the player out in front of its other end.</summary>
    public void Teleport(Player player)
    {
        if (!TargetFound()) return;
        if (!player.IsTeleportable(m_allowAllItems))
        {
            player.Message(MessageHud.MessageType.Center, "$msg_noteleport");
            return;
        }
        var target = World.Objects.FirstOrDefault(z => z.m_uid == m_nview.GetZDO().connection);
        if (target == null) return;
        player.TeleportTo(target.position + target.rotation * Vector3.forward * m_exitDistance + Vector3.up,
            target.rotation, true);
    }

    /// <summary>Lit while connected and the nearest player in range may travel.</summary>
    public void UpdatePortal()
    {
        if (!m_nview.IsValid()) return;
        var closest = Player.GetClosestPlayer(m_proximityRoot.position, m_activationRange);
        bool found = TargetFound();
        if (found) m_hadTarget = true;
        m_target_found.SetActive(closest && found && closest.IsTeleportable(m_allowAllItems));
    }

    private void Update() => UpdatePortal();

    public string GetText() => m_nview.IsValid() ? m_nview.GetZDO().GetString(ZDOVars.s_tag) : "";

    public void SetText(string text)
    {
        if (!m_nview.IsValid()) return;
        m_nview.GetZDO().Set(ZDOVars.s_tagauthor, PlatformManager.DistributionPlatform.LocalUser.PlatformUserID.ToString());
        m_nview.GetZDO().Set(ZDOVars.s_tag, text);
    }
}

public class MapTable : MonoBehaviour
{
    public ZNetView m_nview;
    public Switch m_readSwitch;
    public Switch m_writeSwitch;

    private void Awake() => m_nview = GetComponent<ZNetView>();

    public string GetReadHoverText() => Localization.instance.Localize("Cartography table\n[E] Read map");
    public string GetWriteHoverText() => Localization.instance.Localize("Cartography table\n[E] Record map");

    /// <summary>Reading shares the table's map; nothing is read with an item in hand.</summary>
    public bool OnRead(Switch caller, Humanoid user, ItemDrop.ItemData item, bool showMessage) => item == null;

    public bool OnWrite(Switch caller, Humanoid user, ItemDrop.ItemData item) => item == null;
}

/// <summary>A ward; the player has access to none of them.</summary>
public class PrivateArea : MonoBehaviour
{
    private static readonly List<PrivateArea> areas = new List<PrivateArea>();
    public ZNetView m_nview;

    public float Radius => m_nview.GetZDO().GetFloat(Pieces.Radius);

    private void Awake()
    {
        m_nview = GetComponent<ZNetView>();
        areas.Add(this);
    }

    private void OnDestroy() => areas.Remove(this);

    /// <summary>False inside a ward that is loaded and gives no access.</summary>
    public static bool CheckAccess(Vector3 point, float radius = 0f, bool flash = true, bool wardCheck = false) =>
        !areas.Any(a => a && a.m_nview.IsValid() && Utils.DistanceXZ(a.transform.position, point) <= a.Radius + radius);
}

/// <summary>Builds the live object of a world object by its prefab.</summary>
internal static class Pieces
{
    public const string Portal = "portal_wood", Table = "piece_cartographytable", Ward = "guard_stone";
    public static readonly int Radius = "radius".GetStableHashCode();

    public static GameObject Build(ZDO zdo)
    {
        string prefab = new[] { Portal, Table, Ward }.First(p => p.GetStableHashCode() == zdo.prefab);
        var go = new GameObject(prefab + "(Clone)");
        go.transform.position = zdo.position;
        go.transform.rotation = zdo.rotation;
        go.AddComponent<ZNetView>().m_zdo = zdo;
        if (prefab == Ward)
        {
            go.AddComponent<PrivateArea>();
            return go;
        }

        // The model: a solid box that the crosshair and sight lines meet.
        var model = Child(go, "model");
        model.layer = LayerMask.NameToLayer("piece");
        model.transform.localPosition = new Vector3(0f, 1.5f, 0f);
        model.AddComponent<MeshRenderer>();
        model.AddComponent<BoxCollider>().size = new Vector3(2f, 3f, 0.5f);

        if (prefab == Table)
        {
            var table = go.AddComponent<MapTable>();
            table.m_readSwitch = Child(go, "ReadSwitch").AddComponent<Switch>();
            table.m_writeSwitch = Child(go, "WriteSwitch").AddComponent<Switch>();
            return go;
        }

        var proximity = Child(go, "proximity");
        proximity.transform.localPosition = Vector3.up;
        var found = Child(go, "_target_found");
        found.SetActive(false);
        var portal = go.AddComponent<TeleportWorld>();
        portal.m_proximityRoot = proximity.transform;
        portal.m_target_found = found;
        return go;
    }

    private static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform, false);
        return child;
    }
}
