using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using UnityEngine;

namespace ClientPortals
{
    /// <summary>A place a portal was, rounded to a tenth of a unit. A portal atom can settle a
    /// hair to one side after it is saved, so remembering it by its exact position would show
    /// the same portal twice.</summary>
    public readonly struct PortalPos : IEquatable<PortalPos>
    {
        public readonly int X;
        public readonly int Y;
        public readonly int Z;

        public PortalPos(int x, int y, int z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        /// <summary>
        /// Positions are kept as tenths, so 12.34 becomes 123 and 12.36 becomes 124; two points a
        /// hair apart can still fall on either side of a rounding boundary.
        /// </summary>
        public static PortalPos Of(Vector3 p) => new(
            Mathf.RoundToInt(p.x * 10f),
            Mathf.RoundToInt(p.y * 10f),
            Mathf.RoundToInt(p.z * 10f));

        public bool Equals(PortalPos o) => X == o.X && Y == o.Y && Z == o.Z;
        public override bool Equals(object obj) => obj is PortalPos p && Equals(p);
        /// <summary>
        /// Must agree with Equals: equal keys give equal hashes, since the atlas and the favorite
        /// and ignored sets are keyed on this.
        /// </summary>
        public override int GetHashCode() => (X * 397 ^ Y) * 397 ^ Z;
        public static bool operator ==(PortalPos a, PortalPos b) => a.Equals(b);
        public static bool operator !=(PortalPos a, PortalPos b) => !a.Equals(b);

        /// <summary>
        /// Shows the rounded place, so (123, 5, -40) prints as (12.3, 0.5, -4.0).
        /// </summary>
        public override string ToString() => $"({X / 10f:0.0}, {Y / 10f:0.0}, {Z / 10f:0.0})";
    }

    /// <summary>One portal on the atlas. <see cref="Removed"/> is a tombstone: a portal
    /// destroyed now must not reappear from a peer that still has it.</summary>
    public sealed class PortalEntry
    {
        public Vector3 Position;
        public Quaternion Rotation = Quaternion.identity;
        public string Name = "";
        /// <summary>When this record changed.</summary>
        public long Stamp;
        public bool Removed;

        public PortalPos Key => PortalPos.Of(Position);
        /// <summary>
        /// A shallow copy is enough because every field is a value or an immutable string.
        /// </summary>
        public PortalEntry Clone() => (PortalEntry)MemberwiseClone();
    }

    /// <summary>Everything one player knows about the portals in one world. Knowledge only
    /// grows and spreads; what a portal is named somewhere shows until it is named somewhere
    /// else, and 'removed' is how deleting one travels.</summary>
    public sealed class Atlas
    {
        const int Version = 1;
        readonly Dictionary<PortalPos, PortalEntry> entries = new();

        public IEnumerable<PortalEntry> All => entries.Values;
        public IEnumerable<PortalEntry> Known => entries.Values.Where(e => !e.Removed);
        public int KnownCount => entries.Values.Count(e => !e.Removed);

        public bool TryGet(PortalPos key, out PortalEntry entry) => entries.TryGetValue(key, out entry);
        public bool Knows(PortalPos key) => entries.TryGetValue(key, out var e) && !e.Removed;

        /// <summary>Record a portal as it is seen now. True when this is news: a place not
        /// seen before, or one that was gone and is back.</summary>
        public bool Observe(Vector3 position, Quaternion rotation, string name, long stamp)
        {
            var key = PortalPos.Of(position);
            name ??= "";
            if (entries.TryGetValue(key, out var old))
            {
                bool reborn = old.Removed;
                // A rotation change of one degree or less is treated as the same portal and leaves
                // the record and its stamp alone.
                if (reborn || old.Name != name || Quaternion.Angle(old.Rotation, rotation) > 1f)
                {
                    old.Position = position;
                    old.Rotation = rotation;
                    old.Name = name;
                    old.Removed = false;
                    // The stamp always moves forward, even when the given time is behind the
                    // stored one, so a local change beats the record it replaces in a later merge.
                    old.Stamp = Math.Max(stamp, old.Stamp + 1);
                }
                // A rename or turn of a known portal updates it but is not news; only a return
                // from removal is.
                return reborn;
            }

            entries[key] = new PortalEntry
            {
                Position = position,
                Rotation = rotation,
                Name = name,
                Stamp = stamp,
            };
            return true;
        }

        /// <summary>Forget a portal, but remember that it is gone, so a peer still holding it
        /// cannot bring it back.</summary>
        public bool Forget(PortalPos key, long stamp)
        {
            if (!entries.TryGetValue(key, out var e) || e.Removed) return false;
            e.Removed = true;
            // Same forward-only stamp as Observe, so the tombstone outranks the record it hides.
            e.Stamp = Math.Max(stamp, e.Stamp + 1);
            return true;
        }

        public int Merge(Atlas other) => Merge(other.All);

        /// <summary>Fold in what someone else knows. The newer record wins, removal included;
        /// a tie keeps what is already here, which is what makes repeated merging converge.</summary>
        public int Merge(IEnumerable<PortalEntry> incoming)
        {
            int learned = 0;
            foreach (var h in incoming)
            {
                var key = h.Key;
                if (entries.TryGetValue(key, out var mine))
                {
                    // Only a strictly newer record replaces: keeping your own record on a tie
                    // is what lets merging stop.
                    if (h.Stamp <= mine.Stamp) continue;
                    // Counts a portal that comes back; a rename of one already known is not
                    // counted.
                    if (mine.Removed && !h.Removed) learned++;
                }
                else if (!h.Removed)
                {
                    learned++;
                }

                // Cloned so the caller's record is never shared with this atlas and later edits on
                // either side stay apart.
                entries[key] = h.Clone();
            }
            return learned;
        }

        /// <summary>Drop tombstones older than this. By then every peer has had the news, and
        /// without it the pile grows until reading it costs more than the data is worth.</summary>
        public int PruneRemoved(long before)
        {
            // Collected first because the dictionary cannot be changed while it is being
            // enumerated.
            var old = entries.Where(kv => kv.Value.Removed && kv.Value.Stamp < before)
                .Select(kv => kv.Key).ToList();
            foreach (var key in old) entries.Remove(key);
            return old.Count;
        }

        // ---- byte form: deflated ----

        public byte[] Serialize()
        {
            using var mem = new MemoryStream();
            // The deflate stream leaves the memory stream open and must be disposed before
            // ToArray, or its last block is never written.
            using (var deflate = new DeflateStream(mem, CompressionMode.Compress, true))
            using (var w = new BinaryWriter(deflate))
            {
                // The field order below is the format; Deserialize reads it back in exactly this
                // order.
                w.Write(Version);
                w.Write(entries.Count);
                foreach (var e in entries.Values)
                {
                    w.Write(e.Position.x);
                    w.Write(e.Position.y);
                    w.Write(e.Position.z);
                    w.Write(e.Rotation.x);
                    w.Write(e.Rotation.y);
                    w.Write(e.Rotation.z);
                    w.Write(e.Rotation.w);
                    w.Write(e.Name ?? "");
                    w.Write(e.Stamp);
                    w.Write(e.Removed);
                }
            }
            return mem.ToArray();
        }

        public static Atlas Deserialize(byte[] data)
        {
            var atlas = new Atlas();
            if (data == null || data.Length == 0) return atlas;
            try
            {
                using var mem = new MemoryStream(data);
                using var deflate = new DeflateStream(mem, CompressionMode.Decompress);
                using var r = new BinaryReader(deflate);
                // Any other version yields an empty atlas rather than a misread one.
                if (r.ReadInt32() != Version) return atlas;
                int count = r.ReadInt32();
                var incoming = new List<PortalEntry>(count);
                for (int i = 0; i < count; i++)
                {
                    incoming.Add(new PortalEntry
                    {
                        Position = new Vector3(r.ReadSingle(), r.ReadSingle(), r.ReadSingle()),
                        Rotation = new Quaternion(r.ReadSingle(), r.ReadSingle(), r.ReadSingle(), r.ReadSingle()),
                        Name = r.ReadString(),
                        Stamp = r.ReadInt64(),
                        Removed = r.ReadBoolean(),
                    });
                }
                // Going through Merge means a duplicate key in the payload keeps only its newest
                // record.
                atlas.Merge(incoming);
            }
            catch (Exception)
            {
                // A damaged payload. Skipping it beats answering with garbage.
                return new Atlas();
            }
            return atlas;
        }
    }
}
