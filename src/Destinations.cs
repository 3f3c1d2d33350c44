/*
 * Builds the destination list from the atlas's known portals. List drops removed entries and the
 * portal the player stands at. Outside the ignored tab, it also drops portals within the nearby
 * distance and nearer same-named twins. It then filters by tab and search and sorts. Names are
 * compared after DisplayName strips rich-text tags and Fold lowers case. Next, Step and ScrollTo
 * serve keyboard navigation: they cycle the sort mode, move the selection and keep the selected
 * row inside the scrolled view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

namespace ClientPortals
{
    /// <summary>How the destination list is ordered.</summary>
    public enum SortMode { Name, Nearest, Farthest }

    public sealed class ListOptions
    {
        public SortMode Sort;
        /// <summary>Which subset of the atlas is listed. The ignored tab skips the hiding rules.</summary>
        public ListTab Tab;
        public bool HideNearby;
        /// <summary>Of portals that share a name, keep only the farthest.</summary>
        public bool HideTwins;
        public bool FavoritesFirst = true;
        public float HideNearbyDistance = 30f;
        public string Search = "";
    }

    public static class Destinations
    {
        /// <summary>
        /// Anything closer than this to the starting point counts as the portal being used and is
        /// never listed.
        /// </summary>
        public const float SamePortal = 1.5f;
        static readonly Regex Tags = new(@"<[^>]*>", RegexOptions.Compiled);

        /// <summary>The name a portal carries, with its rich-text tags removed.</summary>
        public static string DisplayName(string tag, string unnamed = "Unnamed portal") =>
            Tags.Replace(tag ?? "", "").Trim() is { Length: > 0 } s ? s : unnamed;

        /// <summary>
        /// Treats ё as е, so a search matches either spelling.
        /// </summary>
        public static string Fold(string s) => (s ?? "").ToLowerInvariant().Replace('ё', 'е');

        public static bool IsUnnamed(PortalEntry e) => DisplayName(e.Name, "").Length == 0;

        /// <summary><paramref name="hidden"/> counts what the rules dropped, so the list can
        /// say why it is shorter than the atlas.</summary>
        public static List<PortalEntry> List(IEnumerable<PortalEntry> known, Vector3 from, Vector3 viewer,
            ListOptions o, Func<PortalPos, bool> isFavorite, Func<PortalEntry, bool> isIgnored, out int hidden)
        {
            hidden = 0;
            var list = new List<PortalEntry>();
            foreach (var e in known)
            {
                if (e.Removed) continue;
                float d = Vector3.Distance(from, e.Position);
                // The inequality shows ignored portals only on the ignored tab and drops them from
                // every other tab.
                if (d < SamePortal || (isIgnored(e) != (o.Tab == ListTab.Ignored))) continue;
                // Nearby portals are counted in hidden instead of listed. The ignored tab shows
                // them anyway.
                if (o.Tab != ListTab.Ignored && o.HideNearby && d < o.HideNearbyDistance) hidden++;
                else list.Add(e);
            }
            if (o.Tab != ListTab.Ignored && o.HideTwins) hidden += RemoveNearerTwins(list, from);

            string search = Fold(o.Search).Trim();
            IEnumerable<PortalEntry> ordered = list;
            // The favorites filter and the search narrow the list without adding to hidden.
            if (o.Tab == ListTab.Favorites)
                ordered = ordered.Where(e => isFavorite(e.Key));
            if (search.Length > 0)
                ordered = ordered.Where(e => Fold(DisplayName(e.Name, "")).IndexOf(search, StringComparison.Ordinal) >= 0);

            // OrderBy(_ => 0) makes the sequence orderable without moving anything, because LINQ's
            // sort is stable, so the ThenBy keys below apply whether or not favorites lead.
            var sorted = o.FavoritesFirst ? ordered.OrderByDescending(e => isFavorite(e.Key)) : ordered.OrderBy(_ => 0);
            // Distances here are measured from the viewer, not from the starting point, and each
            // mode breaks ties with the other key.
            sorted = o.Sort switch
            {
                SortMode.Nearest  => sorted.ThenBy(e => Vector3.Distance(viewer, e.Position))
                                           .ThenBy(e => DisplayName(e.Name), StringComparer.OrdinalIgnoreCase),
                SortMode.Farthest => sorted.ThenByDescending(e => Vector3.Distance(viewer, e.Position))
                                           .ThenBy(e => DisplayName(e.Name), StringComparer.OrdinalIgnoreCase),
                _                 => sorted.ThenBy(e => DisplayName(e.Name), StringComparer.OrdinalIgnoreCase)
                                           .ThenBy(e => Vector3.Distance(viewer, e.Position)),
            };
            return sorted.ToList();
        }

        /// <summary>Keeps the farthest portal of each name among those that share one.
        /// Unnamed ones survive: there is nothing to match on.</summary>
        public static int RemoveNearerTwins(List<PortalEntry> portals, Vector3 from)
        {
            var farthest = new Dictionary<string, PortalEntry>();
            foreach (var e in portals)
            {
                string key = Fold(DisplayName(e.Name, ""));
                if (key.Length == 0) continue;
                // The comparison is strictly greater, so of two twins at equal distance the one
                // earlier in the list is kept.
                if (!farthest.TryGetValue(key, out var f) ||
                    Vector3.Distance(from, e.Position) > Vector3.Distance(from, f.Position))
                    farthest[key] = e;
            }
            return portals.RemoveAll(e =>
            {
                string key = Fold(DisplayName(e.Name, ""));
                // Every named entry passed through the loop above, so its key is always present.
                // The reference comparison removes all but the chosen entry, and the count removed
                // is returned.
                return key.Length > 0 && farthest[key] != e;
            });
        }

        public static SortMode Next(SortMode mode) => mode switch
        {
            SortMode.Name             => SortMode.Nearest,
            SortMode.Nearest          => SortMode.Farthest,
            _                         => SortMode.Name,
        };

        /// <summary>
        /// For example, selected 3, delta +5 and count 6 clamp to 5. An empty list gives -1,
        /// meaning no selection.
        /// </summary>
        public static int Step(int selected, int delta, int count) => count <= 0 ? -1 : Mathf.Clamp(selected + delta, 0, count - 1);

        public static float ScrollTo(int index, float rowPitch, float rowHeight, float viewHeight, float scroll)
        {
            if (index < 0) return scroll;
            float top = index * rowPitch, bottom = top + rowHeight;
            // For example, with pitch 30, height 28, view 100 and scroll 0, index 4 spans 120 to
            // 148. It lies below the view, so scroll becomes 148 - 100 = 48.
            return top < scroll ? top : bottom > scroll + viewHeight ? bottom - viewHeight : scroll;
        }
    }
}
