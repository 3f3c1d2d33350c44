using System.Collections.Generic;
using UnityEngine;

namespace ClientPortals;

/// <summary>
/// Finds portals among the loaded world objects and works out where a portal
/// can send you.
/// </summary>
internal static class PortalWorld
{
	private static ZDOMan sessionOf;
	private static readonly Dictionary<PortalPos, ZDOID> sessionIds = new Dictionary<PortalPos, ZDOID>();
	private static readonly Dictionary<ZDOID, PortalPos> keysById = new Dictionary<ZDOID, PortalPos>();

	public static bool IsPortal(ZDO zdo) =>
		zdo != null && zdo.IsValid() && Game.instance && Game.instance.PortalPrefabHash.Contains(zdo.GetPrefab());

	public static string Tag(ZDO zdo) => zdo.GetString(ZDOVars.s_tag, "");

	public static List<ZDO> Loaded() => ZDOMan.instance == null ? new List<ZDO>() : ZDOMan.instance.GetPortalList();

	public static void Remember(ZDO zdo)
	{
		// Ids only hold within one session, so the cache is dropped when the
		// session changes.
		if (sessionOf != ZDOMan.instance)
		{
			sessionIds.Clear();
			keysById.Clear();
			sessionOf = ZDOMan.instance;
		}

		// Positions are keyed through PortalPos, so the same spot maps to the same key across
		// sessions.
		var key = PortalPos.Of(zdo.GetPosition());
		sessionIds[key] = zdo.m_uid;
		keysById[zdo.m_uid] = key;
	}

	public static bool TryGetSessionId(PortalPos key, out ZDOID id)
	{
		// Cached ids from an earlier session are never returned, even before Remember has cleared
		// them.
		if (sessionOf != ZDOMan.instance)
		{
			id = ZDOID.None;
			return false;
		}

		return sessionIds.TryGetValue(key, out id);
	}

	public static bool TryGetKey(ZDOID id, out PortalPos key)
	{
		if (sessionOf != ZDOMan.instance)
		{
			key = default;
			return false;
		}

		return keysById.TryGetValue(id, out key);
	}

	/// <summary>
	/// The portal remembered at this position in this session, looked up by
	/// its id.
	/// </summary>
	public static ZDO BySessionId(PortalPos key)
	{
		if (ZDOMan.instance == null || !TryGetSessionId(key, out var id)) return null;

		var zdo = ZDOMan.instance.GetZDO(id);
		return IsPortal(zdo) ? zdo : null;
	}

	public static ZDO NearestNamed(string name, Vector3 pos, float radius)
	{
		ZDO closest = null;
		// Starts at the radius, so only portals no farther than that on the ground plane are
		// found; ties keep the later one.
		var distance = radius;
		foreach (var zdo in Loaded())
		{
			if (!IsPortal(zdo) || Tag(zdo) != name) continue;

			var d = Utils.DistanceXZ(pos, zdo.GetPosition());
			if (d > distance) continue;

			closest = zdo;
			distance = d;
		}

		return closest;
	}

	public static ZDO Find(PortalPos key)
	{
		if (ZDOMan.instance == null) return null;

		// The id remembered this session first, as long as it is still a portal
		// at that position.
		if (TryGetSessionId(key, out var id))
		{
			var byId = ZDOMan.instance.GetZDO(id);
			// The position is checked again because an id may now point to a portal that has moved
			// or been replaced.
			if (IsPortal(byId) && PortalPos.Of(byId.GetPosition()) == key) return byId;
		}

		// Otherwise the loaded portals are searched for one at that position.
		foreach (var zdo in Loaded())
		{
			if (!IsPortal(zdo) || PortalPos.Of(zdo.GetPosition()) != key) continue;
			// A portal found by search is remembered, so the next lookup takes the faster id
			// route.
			Remember(zdo);
			return zdo;
		}

		return null;
	}

	public static bool IsPaired(TeleportWorld portal)
	{
		var zdo = portal && portal.m_nview ? portal.m_nview.GetZDO() : null;
		// A portal counts as paired whenever its portal connection id is set.
		return zdo != null && !zdo.GetConnectionZDOID(ZDOExtraData.ConnectionType.Portal).IsNone();
	}

	public static Vector3 PositionOf(TeleportWorld portal)
	{
		var zdo = portal.m_nview ? portal.m_nview.GetZDO() : null;
		// Falls back to the transform when there is no ZDO yet.
		return zdo != null ? zdo.GetPosition() : portal.transform.position;
	}

	/// <summary>
	/// Whether there is any known portal to send you to from here, checked
	/// without building the list.
	/// </summary>
	public static bool HasDestinations(Vector3 from)
	{
		var atlas = Journal.Current;
		if (atlas == null) return false;

		var hideNearby = Plugin.HideNearby.Value;
		var hideNear = Plugin.HideNearbyDistance.Value;

		foreach (var entry in atlas.Known)
		{
			var d = Vector3.Distance(from, entry.Position);
			// Anything within SamePortal is taken to be this same portal and skipped.
			if (d < Destinations.SamePortal) continue;
			// This mirrors the nearby filter in the full list, so the light and walk-in agree with
			// what the list would show.
			if (hideNearby && d < hideNear) continue;
			if (Journal.IsIgnored(entry)) continue;
			return true;
		}

		return false;
	}

	public static List<PortalEntry> DestinationsFrom(Vector3 from, ListTab tab, string search, out int hidden)
	{
		hidden = 0;
		var atlas = Journal.Current;
		var player = Player.m_localPlayer;
		if (atlas == null || !player) return new List<PortalEntry>();

		var options = new ListOptions
		{
			Sort = Plugin.SortBy.Value,
			Tab = tab,
			FavoritesFirst = Plugin.FavoritesFirst.Value,
			HideNearby = Plugin.HideNearby.Value,
			HideNearbyDistance = Plugin.HideNearbyDistance.Value,
			HideTwins = Plugin.HideTwins.Value,
			Search = search,
		};

		return Destinations.List(atlas.Known, from, player.transform.position, options, Journal.IsFavorite, Journal.IsIgnored, out hidden);
	}
}
