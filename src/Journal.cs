using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace ClientPortals
{
    /// <summary>The atlas lives with the character, one for each world.</summary>
    internal static class Journal
    {
        const string AtlasKeyPrefix = "ClientPortals.Atlas.";
        const string FavoritesKeyPrefix = "ClientPortals.Favorites.";
        const string IgnoredKeyPrefix = "ClientPortals.Ignored.";
        const string IgnoreUnnamedKeyPrefix = "ClientPortals.IgnoreUnnamed.";
        const string LastViewKey = "ClientPortals.LastView";

        /// <summary>Long enough for every player this could have met to have that news,
        /// short enough that the file does not grow without end.</summary>
        static readonly long RemovedLifetime = TimeSpan.FromDays(60).Ticks;

        static Player owner;
        static long world;
        static Atlas atlas;
        static readonly HashSet<PortalPos> favorites = new();
        static readonly HashSet<PortalPos> ignored = new();
        static bool ignoreUnnamed;

        public static Atlas Current => Ensure() ? atlas : null;

        public static long Now => ZNet.instance ? ZNet.instance.GetTime().Ticks : DateTime.UtcNow.Ticks;

        static bool Ensure()
        {
            var player = Player.m_localPlayer;
            if (!player || !ZNet.instance) return false;
            long uid = ZNet.instance.GetWorldUID();
            // A change of character or world reloads everything, so one character's favorites
            // never leak into another's.
            if (player != owner || uid != world || atlas == null) Load(player, uid);
            return true;
        }

        static void Load(Player player, long uid)
        {
            owner = player;
            world = uid;
            favorites.Clear();
            ignored.Clear();
            ignoreUnnamed = false;
            var data = player.m_customData;

            if (data.TryGetValue(AtlasKeyPrefix + uid, out var b64))
            {
                atlas = Atlas.Deserialize(FromBase64(b64));
                // No favorites yet on a character that only ever learned portals.
                if (data.TryGetValue(FavoritesKeyPrefix + uid, out var favB64)) ReadSet(FromBase64(favB64), favorites);
                if (data.TryGetValue(IgnoredKeyPrefix + uid, out var ignB64)) ReadSet(FromBase64(ignB64), ignored);
                ignoreUnnamed = data.TryGetValue(IgnoreUnnamedKeyPrefix + uid, out var iu) && iu == "1";
            }
            else
            {
                atlas = new Atlas();
            }
            // Pruning runs on every load, so the tombstone pile stays bounded by RemovedLifetime.
            atlas.PruneRemoved(Now - RemovedLifetime);
        }

        /// <summary>Written on change. m_customData is sent with the character, so the atlas
        /// follows a player to other worlds; the world UID in its key keeps different worlds'
        /// portal positions from being read as this world's.</summary>
        public static void Save()
        {
            if (!owner || atlas == null) return;
            // Keys carry the world UID, so each world keeps its own atlas in the same character.
            owner.m_customData[AtlasKeyPrefix + world] = Convert.ToBase64String(atlas.Serialize());
            owner.m_customData[FavoritesKeyPrefix + world] = Convert.ToBase64String(WriteSet(favorites));
            owner.m_customData[IgnoredKeyPrefix + world] = Convert.ToBase64String(WriteSet(ignored));
            if (ignoreUnnamed) owner.m_customData[IgnoreUnnamedKeyPrefix + world] = "1";
            else owner.m_customData.Remove(IgnoreUnnamedKeyPrefix + world);
        }

        static byte[] WriteSet(HashSet<PortalPos> set)
        {
            using var mem = new MemoryStream();
            using (var w = new BinaryWriter(mem))
            {
                // The leading 1 is the set format version that ReadSet checks.
                w.Write(1);
                w.Write(set.Count);
                foreach (var p in set) { w.Write(p.X); w.Write(p.Y); w.Write(p.Z); }
                w.Flush();
                return mem.ToArray();
            }
        }

        static void ReadSet(byte[] data, HashSet<PortalPos> into)
        {
            // Fewer than 8 bytes cannot hold the version and count.
            if (data == null || data.Length < 8) return;
            try
            {
                using var mem = new MemoryStream(data);
                using var r = new BinaryReader(mem);
                if (r.ReadInt32() != 1) return;
                int n = r.ReadInt32();
                for (int i = 0; i < n; i++) into.Add(new PortalPos(r.ReadInt32(), r.ReadInt32(), r.ReadInt32()));
            }
            catch (Exception ex) { Debug.LogWarning("[ClientPortals] could not read a portal set: " + ex.Message); }
        }

        static byte[] FromBase64(string s)
        {
            try { return Convert.FromBase64String(s); }
            catch (FormatException) { return null; }
        }

        /// <summary>Called as a portal comes loaded beside the player. False when it was
        /// already known: most calls, for every known portal every second while it is near.</summary>
        public static bool Learn(ZDO zdo, bool announce)
        {
            var a = Current;
            if (a == null || !PortalWorld.IsPortal(zdo)) return false;
            PortalWorld.Remember(zdo);
            var key = PortalPos.Of(zdo.GetPosition());
            var tag = PortalWorld.Tag(zdo);
            // A rename is not news from Observe, yet it still needs saving.
            bool renamed = !a.TryGet(key, out var before) || before.Removed || before.Name != tag;
            bool news = a.Observe(zdo.GetPosition(), zdo.GetRotation(), tag, Now);
            if (renamed || news) Save();
            if (news && announce)
                Plugin.Message(Texts.T("new", Destinations.DisplayName(tag, Texts.T("unnamed"))), MessageHud.MessageType.TopLeft);
            return news;
        }

        /// <summary>Refresh a portal already known, without announcing it.</summary>
        public static void Refresh(ZDO zdo)
        {
            var a = Current;
            if (a == null) return;
            // Only known portals are refreshed, so this never adds one or announces it.
            if (a.Knows(PortalPos.Of(zdo.GetPosition()))) Learn(zdo, false);
        }

        public static bool Forget(PortalPos key)
        {
            var a = Current;
            if (a == null || !a.Forget(key, Now)) return false;
            Save();
            return true;
        }

        /// <summary>An atom that moved is the same portal in a new place. Carry its favorite
        /// with it rather than leaving a star behind on empty ground and starring a new row.</summary>
        public static void Moved(PortalPos from, ZDO now)
        {
            if (!Ensure()) return;
            var to = PortalPos.Of(now.GetPosition());
            // Movement within rounding keeps the same key, and nothing changes.
            if (to == from) return;
            if (favorites.Remove(from)) favorites.Add(to);
            if (ignored.Remove(from)) ignored.Add(to);
            // The old place becomes a tombstone so peers drop it too, rather than listing the
            // portal twice.
            atlas.Forget(from, Now);
            Learn(now, false);
            Save();
        }

        /// <summary>New knowledge from elsewhere, folded into this character's atlas and saved.</summary>
        public static int Merge(IEnumerable<PortalEntry> entries)
        {
            var a = Current;
            if (a == null) return 0;
            int news = a.Merge(entries);
            Save();
            return news;
        }

        public static bool IsFavorite(PortalPos key) => Ensure() && favorites.Contains(key);

        public static void ToggleFavorite(PortalPos key)
        {
            if (!Ensure()) return;
            if (!favorites.Remove(key)) favorites.Add(key);
            Save();
        }

        /// <summary>All unnamed portals are one toggle rather than one each: next to hundreds
        /// of duplicates, finding a single wanted dot on the map is the problem this exists for.</summary>
        public static bool IsIgnored(PortalEntry e) => Ensure() && (ignored.Contains(e.Key) || (ignoreUnnamed && Destinations.IsUnnamed(e)));

        /// <returns>True when it is ignored after the toggle.</returns>
        public static bool ToggleIgnored(PortalEntry e)
        {
            if (!Ensure()) return false;
            // For an unnamed portal this flips the shared unnamed toggle, not just this one.
            bool now = !IsIgnored(e);
            if (Destinations.IsUnnamed(e))
            {
                ignoreUnnamed = now;
                // Turning the toggle off also clears any separately ignored unnamed portals, so
                // they all show again.
                if (!now) foreach (var k in atlas.Known) if (Destinations.IsUnnamed(k)) ignored.Remove(k.Key);
            }
            else if (now) ignored.Add(e.Key);
            else ignored.Remove(e.Key);
            Save();
            return now;
        }

        /// <summary>Whether the destinations were last shown on the map rather than as a list.</summary>
        public static bool LastViewMap
        {
            get => Player.m_localPlayer && Player.m_localPlayer.m_customData.TryGetValue(LastViewKey, out var v) && v == "Map";
            set { if (Player.m_localPlayer) Player.m_localPlayer.m_customData[LastViewKey] = value ? "Map" : "List"; }
        }
    }
}
