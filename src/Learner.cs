using System.Collections.Generic;
using UnityEngine;

namespace ClientPortals
{
    /// <summary>Once a second, records the portals loaded around the player and forgets
    /// known ones that have gone.</summary>
    internal static class Learner
    {
        const float Interval = 1f;
        const float MissingFor = 5f;
        const float PairRequestInterval = 5f;
        static float next;

        static readonly Dictionary<PortalPos, float> missingSince = new();
        static readonly Dictionary<ZDOID, float> pairRequested = new();
        static readonly HashSet<PortalPos> present = new();

        public static void Tick()
        {
            // Runs at most once per Interval.
            if (Time.time < next) return;
            next = Time.time + Interval;

            var player = Player.m_localPlayer;
            var atlas = Journal.Current;
            // Skipped while teleporting, when loaded zones change and a pass would see portals
            // missing.
            if (!player || atlas == null || !ZNet.instance || player.IsTeleporting()) return;

            var here = player.transform.position;
            float near = Plugin.NearbyDistance.Value;
            // The host, with HostKnowsAll, learns every loaded portal silently, wherever it is.
            bool host = ZNet.instance.IsServer() && Plugin.HostKnowsAll.Value;
            present.Clear();

            foreach (var zdo in PortalWorld.Loaded())
            {
                if (!PortalWorld.IsPortal(zdo)) continue;
                var p = zdo.GetPosition();
                // Recorded before any learning, so CheckMissing sees every loaded portal this
                // pass.
                present.Add(PortalPos.Of(p));
                bool close = Utils.DistanceXZ(here, p) <= near;
                if (host) Journal.Learn(zdo, false);
                else if (close && Plugin.Nearby.Value) Journal.Learn(zdo, true);
                else Journal.Refresh(zdo);   // re-record a known portal's current name
                // The other end of a connected pair is learned too.
                if (close && Plugin.TagPairs.Value) LearnPair(zdo, !host);
            }

            if (Plugin.ForgetMissing.Value) CheckMissing(atlas, here, near);
        }

        /// <summary>Learn the far end of a connected portal, asking for it when it is not loaded.</summary>
        static void LearnPair(ZDO portal, bool announce)
        {
            var pair = portal.GetConnectionZDOID(ZDOExtraData.ConnectionType.Portal);
            if (pair.IsNone()) return;
            var far = ZDOMan.instance.GetZDO(pair);
            if (far != null) { Journal.Learn(far, announce); return; }
            // Ask at most once per interval.
            if (!pairRequested.TryGetValue(pair, out float at) || Time.time - at > PairRequestInterval)
            { pairRequested[pair] = Time.time; ZDOMan.instance.RequestZDO(pair); }
        }

        /// <summary>A known portal near the player, in a loaded zone, that has not been seen
        /// for the whole window below leaves the atlas. One pass that merely missed a loaded
        /// portal is not enough.</summary>
        static void CheckMissing(Atlas atlas, Vector3 here, float nearby)
        {
            List<PortalEntry> gone = null;
            foreach (var e in atlas.Known)
            {
                var key = e.Key;
                // A portal that is out of range, in an unloaded zone, or seen again restarts its
                // window.
                if (present.Contains(key) || Utils.DistanceXZ(here, e.Position) > nearby ||
                    !ZoneSystem.instance.IsZoneLoaded(e.Position))
                { missingSince.Remove(key); continue; }
                if (!missingSince.TryGetValue(key, out float since)) missingSince[key] = Time.time;
                else if (Time.time - since >= MissingFor) (gone ??= new List<PortalEntry>()).Add(e);
            }
            if (gone == null) return;
            foreach (var e in gone)
            {
                missingSince.Remove(e.Key);
                if (Journal.Forget(e.Key))
                    Plugin.Message(Texts.T("gone", Destinations.DisplayName(e.Name, Texts.T("unnamed"))), MessageHud.MessageType.TopLeft);
            }
        }
    }
}
