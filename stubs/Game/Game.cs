// Stand-in for the game's session object (portal prefabs, player stats, no-map worlds), its random events, its
// small helpers, and the platform's local user.
using System.Collections.Generic;
using UnityEngine;

public class Game : MonoBehaviour
{
    public static Game instance;
    public static bool m_noMap;
    internal static readonly int[] PortalPrefabs = { Pieces.Portal.GetStableHashCode() };

    public List<int> PortalPrefabHash = new List<int>(PortalPrefabs);
    public readonly Dictionary<PlayerStatType, float> m_playerStats = new Dictionary<PlayerStatType, float>();

    private void Awake() => instance = this;

    public void IncrementPlayerStat(PlayerStatType stat, float amount = 1f, bool ignoreSave = false) =>
        m_playerStats[stat] = (m_playerStats.TryGetValue(stat, out float value) ? value : 0f) + amount;
}

public class RandEventSystem : MonoBehaviour
{
    public static RandEventSystem instance;
    /// <summary>The boss event running, if any.</summary>
    public string m_bossEvent;

    private void Awake() => instance = this;

    public string GetBossEvent() => m_bossEvent;
}

public static class Utils
{
    public static float DistanceXZ(Vector3 a, Vector3 b) => new Vector2(a.x - b.x, a.z - b.z).magnitude;

    public static Camera GetMainCamera() => Camera.main;
}

namespace Splatform
{
    public static class PlatformManager
    {
        public static DistributionPlatform DistributionPlatform { get; } = new DistributionPlatform();
    }

    public class DistributionPlatform
    {
        public PlatformUser LocalUser => new PlatformUser(new PlatformUserID("Local", World.Character.ToString()));
    }

    public class PlatformUser
    {
        public PlatformUser(PlatformUserID id) => PlatformUserID = id;

        public PlatformUserID PlatformUserID { get; }
    }

    public readonly struct PlatformUserID
    {
        private readonly string platform, id;

        public PlatformUserID(string platform, string id)
        {
            this.platform = platform;
            this.id = id;
        }

        public override string ToString() => platform + "_" + id;
    }
}
