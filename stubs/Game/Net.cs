// Stand-in for the game's world data: objects (ZDO) with their ids and values, the client's object manager, the
// network session, the scene of loaded objects and the zones. Every object lives on the "server" (World's state);
// the client sees those within LoadRadius of the player and those it asked for, a few frames after asking.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public struct ZDOID : IEquatable<ZDOID>
{
    public static readonly ZDOID None = default;

    public long UserID;
    public uint ID;

    public ZDOID(long userID, uint id)
    {
        UserID = userID;
        ID = id;
    }

    public bool IsNone() => UserID == 0 && ID == 0;
    public bool Equals(ZDOID other) => UserID == other.UserID && ID == other.ID;
    public override bool Equals(object obj) => obj is ZDOID other && Equals(other);
    public override int GetHashCode() => UserID.GetHashCode() ^ (int)ID;
    public static bool operator ==(ZDOID a, ZDOID b) => a.Equals(b);
    public static bool operator !=(ZDOID a, ZDOID b) => !a.Equals(b);
    public override string ToString() => UserID + ":" + ID;
}

public static class ZDOVars
{
    public static readonly int s_tag = "tag".GetStableHashCode();
    public static readonly int s_tagauthor = "tagauthor".GetStableHashCode();
}

public static class ZDOExtraData
{
    public enum ConnectionType { None, Portal }
}

public static class StringExtensionMethods
{
    /// <summary>The same number for the same text on every run and machine (FNV-1a).</summary>
    public static int GetStableHashCode(this string text)
    {
        unchecked
        {
            uint hash = 2166136261;
            foreach (char c in text) hash = (hash ^ c) * 16777619;
            return (int)hash;
        }
    }
}

/// <summary>One object of the world: prefab, place, named values and its portal connection.</summary>
public class ZDO
{
    public ZDOID m_uid;
    public long m_owner;
    internal int prefab;
    internal Vector3 position;
    internal Quaternion rotation = Quaternion.identity;
    internal bool valid = true;
    internal ZDOID connection;
    private readonly Dictionary<int, string> strings = new Dictionary<int, string>();
    private readonly Dictionary<int, float> floats = new Dictionary<int, float>();
    private readonly Dictionary<int, byte[]> bytes = new Dictionary<int, byte[]>();

    public bool IsValid() => valid;
    public int GetPrefab() => prefab;
    public Vector3 GetPosition() => position;
    public Quaternion GetRotation() => rotation;

    public string GetString(int hash, string defaultValue = "") =>
        strings.TryGetValue(hash, out var value) ? value : defaultValue;

    public float GetFloat(int hash, float defaultValue = 0f) =>
        floats.TryGetValue(hash, out var value) ? value : defaultValue;

    public byte[] GetByteArray(int hash, byte[] defaultValue = null) =>
        bytes.TryGetValue(hash, out var value) ? value : defaultValue;

    /// <summary>A new tag redoes the portal connections, as the game's server does.</summary>
    public void Set(int hash, string value)
    {
        strings[hash] = value;
        if (hash == ZDOVars.s_tag) ZDOMan.Connect();
    }

    public void Set(int hash, float value) => floats[hash] = value;
    public void Set(int hash, byte[] value) => bytes[hash] = value;

    public ZDOID GetConnectionZDOID(ZDOExtraData.ConnectionType type) =>
        type == ZDOExtraData.ConnectionType.Portal ? connection : ZDOID.None;
}

/// <summary>The client's view of the world's objects.</summary>
public class ZDOMan
{
    public static ZDOMan instance;
    /// <summary>Frames an asked-for object takes to arrive.</summary>
    public const int RequestFrames = 3;

    private readonly Dictionary<ZDOID, int> requested = new Dictionary<ZDOID, int>();

    internal ZDOMan() => instance = this;

    internal static List<ZDO> Server => World.Objects;

    internal bool IsLoaded(ZDO zdo) =>
        zdo.valid && (ZoneSystem.instance && ZoneSystem.instance.IsZoneLoaded(zdo.position)
            || requested.TryGetValue(zdo.m_uid, out int frame) && Time.frameCount >= frame);

    public ZDO GetZDO(ZDOID id) => id.IsNone() ? null : Server.FirstOrDefault(z => z.m_uid == id && IsLoaded(z));

    /// <summary>Asks the server for an object; it arrives RequestFrames frames later.</summary>
    public void RequestZDO(ZDOID id)
    {
        if (!requested.ContainsKey(id)) requested[id] = Time.frameCount + RequestFrames;
    }

    public List<ZDO> GetPortalList() =>
        Server.Where(z => Game.instance && Game.instance.PortalPrefabHash.Contains(z.prefab) && IsLoaded(z)).ToList();

    /// <summary>The server says an object is gone: it leaves the world and its loaded instance goes.</summary>
    public void HandleDestroyedZDO(ZDOID uid)
    {
        var zdo = Server.FirstOrDefault(z => z.m_uid == uid);
        if (zdo == null) return;
        zdo.valid = false;
        Server.Remove(zdo);
        if (ZNetScene.instance) ZNetScene.instance.UpdateInstances();
        Connect();
    }

    /// <summary>Two portals with the same tag, and only two, are connected.</summary>
    internal static void Connect()
    {
        var portals = Server.Where(z => Game.PortalPrefabs.Contains(z.prefab)).ToList();
        foreach (var portal in portals) portal.connection = ZDOID.None;
        foreach (var pair in portals.GroupBy(z => z.GetString(ZDOVars.s_tag)).Where(g => g.Count() == 2))
        {
            pair.First().connection = pair.Last().m_uid;
            pair.Last().connection = pair.First().m_uid;
        }
    }
}

public class ZNet : MonoBehaviour
{
    public static ZNet instance;

    private void Awake() => instance = this;

    /// <summary>Single player or hosting; false for a client of a dedicated server.</summary>
    public bool IsServer() => World.Hosting;
    public long GetWorldUID() => World.UID;
    public DateTime GetTime() => World.Time;
    public long GetUID() => World.Character;

    private void Update() => World.Time += TimeSpan.FromSeconds(Time.deltaTime);
}

public class ZNetView : MonoBehaviour
{
    public ZDO m_zdo;

    public ZDO GetZDO() => m_zdo;
    public bool IsValid() => m_zdo != null && m_zdo.IsValid();

    public void ClaimOwnership()
    {
        if (IsValid()) m_zdo.m_owner = ZNet.instance.GetUID();
    }
}

/// <summary>Keeps a live object for each world object near the player, and the prefabs.</summary>
public class ZNetScene : MonoBehaviour
{
    public static ZNetScene instance;
    /// <summary>How far from the player (on the ground) objects are loaded.</summary>
    public const float LoadRadius = 100f;

    private readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
    private readonly Dictionary<ZDO, GameObject> instances = new Dictionary<ZDO, GameObject>();

    private void Awake()
    {
        instance = this;
        // The portal piece, for its icon; missing art gets a blank sprite.
        var portal = new GameObject("portal_wood");
        portal.SetActive(false);
        portal.transform.SetParent(transform, false);
        portal.AddComponent<Piece>().m_icon = Sprite.Create(new Texture2D(64, 64, TextureFormat.RGBA32, false),
            new Rect(0, 0, 64, 64), new Vector2(0.5f, 0.5f), 100f);
        prefabs[portal.name] = portal;
    }

    public GameObject GetPrefab(string name) => prefabs.TryGetValue(name, out var prefab) ? prefab : null;

    public bool IsAreaReady(Vector3 point) => ZoneSystem.instance.IsZoneLoaded(point);

    internal GameObject InstanceOf(ZDO zdo) => instances.TryGetValue(zdo, out var go) && go ? go : null;

    private void Update() => UpdateInstances();

    /// <summary>Builds what came into range, removes what left it or is gone, and moves what moved.</summary>
    internal void UpdateInstances()
    {
        foreach (var zdo in instances.Keys.ToList())
        {
            if (zdo.valid && ZoneSystem.instance.IsZoneLoaded(zdo.position) && instances[zdo]) continue;
            if (instances[zdo]) Destroy(instances[zdo]);
            instances.Remove(zdo);
        }
        foreach (var zdo in World.Objects)
        {
            if (!ZoneSystem.instance.IsZoneLoaded(zdo.position)) continue;
            if (!instances.TryGetValue(zdo, out var go)) instances[zdo] = go = Pieces.Build(zdo);
            go.transform.position = zdo.position;
            go.transform.rotation = zdo.rotation;
        }
    }
}

public enum GlobalKeys { NoPortals, NoBossPortals, Dungeon }

public class ZoneSystem : MonoBehaviour
{
    public static ZoneSystem instance;

    private readonly Dictionary<GlobalKeys, float> globalKeys = new Dictionary<GlobalKeys, float>();

    private void Awake() => instance = this;

    public bool IsZoneLoaded(Vector3 point) =>
        Player.m_localPlayer && Utils.DistanceXZ(Player.m_localPlayer.transform.position, point) <= ZNetScene.LoadRadius;

    public void SetGlobalKey(GlobalKeys key, float value = 0f) => globalKeys[key] = value;
    public void RemoveGlobalKey(GlobalKeys key) => globalKeys.Remove(key);
    public bool GetGlobalKey(GlobalKeys key) => globalKeys.ContainsKey(key);
    public bool GetGlobalKey(GlobalKeys key, out float value) => globalKeys.TryGetValue(key, out value);
}
