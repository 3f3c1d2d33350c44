using System.Collections;
using HarmonyLib;
using UnityEngine;

namespace ClientPortals
{
    internal static class Travel
    {
        private const float FetchTimeout = 6f;
        private const float ArrivalTimeout = 60f;
        private const float FindTimeout = 6f;
        private const float ArrivalGrace = 2.5f;
        private const float MovedRadius = 50f;
        private const float HoldFor = 4f;
        private const float GoneAfter = 12f;

        /// <summary>
        /// State shared between Run and the UpdateTeleport prefix for the single trip in progress.
        /// </summary>
        private sealed class Trip
        {
            public PortalPos Key;
            public string Name;
            public Vector3 Position;
            public float ExitDistance;
            public Vector3 HomeExit;
            public Quaternion HomeRotation;
            public float Started;
            public bool Checked;
            public bool Returned;
            public float HoldUntil = -1f;
        }

        private static Trip trip;
        private static float arrivedAt = -100f;

        public static bool Busy { get; private set; }
        /// <summary>
        /// True for ArrivalGrace seconds after each arrivedAt stamp; the -100 start keeps it false
        /// until the first arrival.
        /// </summary>
        public static bool JustArrived => Time.time - arrivedAt < ArrivalGrace;

        public static void Go(TeleportWorld from, PortalEntry target)
        {
            // Busy allows only one trip at a time; a second request while one runs is dropped.
            if (Busy || !from || target == null) return;
            Plugin.Instance.StartCoroutine(Run(from, target.Key));
        }

        /// The same checks the game makes before letting a player use a portal.
        public static bool Allowed(Player player, TeleportWorld from)
        {
            if (ZoneSystem.instance.GetGlobalKey(GlobalKeys.NoPortals))
            {
                player.Message(MessageHud.MessageType.Center, "$msg_blocked");
                return false;
            }
            if (ZoneSystem.instance.GetGlobalKey(GlobalKeys.NoBossPortals)
                && (RandEventSystem.instance.GetBossEvent() != null
                    || (ZoneSystem.instance.GetGlobalKey(GlobalKeys.Dungeon, out float level) && level > 0f)))
            {
                player.Message(MessageHud.MessageType.Center, "$msg_blockedbyboss");
                return false;
            }
            if (!player.IsTeleportable(from.m_allowAllItems))
            {
                player.Message(MessageHud.MessageType.Center, "$msg_noteleport");
                return false;
            }
            return true;
        }

        private static IEnumerator Run(TeleportWorld from, PortalPos target)
        {
            var player = Player.m_localPlayer;
            var atlas = Journal.Current;
            if (!player || atlas == null || !atlas.TryGet(target, out var entry) || entry.Removed)
                yield break;
            if (!Allowed(player, from)) yield break;
            Busy = true;
            try
            {
                // If the destination's area isn't loaded here, ask for it before trusting
                // the remembered position.
                var zdo = PortalWorld.Find(target) ?? PortalWorld.BySessionId(target);
                // With no session id to request there is nothing to wait for, and the remembered
                // position is used as is.
                if (zdo == null && PortalWorld.TryGetSessionId(target, out var session))
                {
                    ZDOMan.instance.RequestZDO(session);
                    float until = Time.time + FetchTimeout;
                    while (zdo == null && Time.time < until)
                    {
                        yield return null;
                        zdo = PortalWorld.Find(target) ?? PortalWorld.BySessionId(target);
                    }
                }

                // It moved while we weren't looking.
                if (zdo != null && PortalPos.Of(zdo.GetPosition()) != target)
                {
                    Journal.Moved(target, zdo);
                    target = PortalPos.Of(zdo.GetPosition());
                }

                var portal = zdo != null ? zdo.GetPosition() : entry.Position;
                var rotation = zdo != null ? zdo.GetRotation() : entry.Rotation;

                // The player is fetched and checked again because the fetch loop yielded for up to
                // FetchTimeout seconds, and the rules or the player may have changed meanwhile.
                player = Player.m_localPlayer;
                if (!player || !from || !Allowed(player, from)) yield break;

                // If this portal never delivered, we need to know our way back while we still
                // know where we are.
                var facing = from.transform.rotation;
                // HomeExit is computed now, from the departure portal, because CheckDestination
                // may need it after the player has left this area.
                trip = new Trip
                {
                    Key = target,
                    Name = entry.Name,
                    Position = portal,
                    ExitDistance = from.m_exitDistance,
                    HomeExit = Exit(PortalWorld.PositionOf(from), facing, from.m_exitDistance),
                    HomeRotation = facing,
                    Started = Time.time,
                };

                if (!player.TeleportTo(Exit(portal, rotation, from.m_exitDistance), rotation, true))
                    yield break;

                // Same stat the real travel counts.
                Game.instance.IncrementPlayerStat(PlayerStatType.PortalsUsed, 1f, false);

                // Hold until the game's own save-and-spawn has finished before the next one is allowed.
                float deadline = Time.time + ArrivalTimeout;
                // One frame is yielded first so IsTeleporting has turned true before the wait loop
                // tests it.
                yield return null;
                while (Player.m_localPlayer == player && player.IsTeleporting() && Time.time < deadline)
                    yield return null;

                // We disconnected, or something else took us somewhere.
                if (Player.m_localPlayer != player || player.IsDead()) yield break;
                // Stamped here as well, so JustArrived holds during the loading screen and the
                // arrival search that follow.
                arrivedAt = Time.time;

                if (trip.Returned)
                {
                    yield return LoadingScreenGone();
                    Plugin.Message(Texts.T("returned", Destinations.DisplayName(trip.Name, Texts.T("unnamed"))));
                    yield break;
                }

                // Where did it actually come out?
                target = trip.Key;
                float findUntil = Time.time + FindTimeout;
                ZDO arrived = null;
                while (arrived == null && Time.time < findUntil)
                {
                    arrived = PortalWorld.Find(target);
                    if (arrived == null) yield return null;
                }

                arrivedAt = Time.time;

                if (arrived == null)
                {
                    Journal.Forget(target);
                    yield return LoadingScreenGone();
                    Plugin.Message(Texts.T("missing"));
                    yield break;
                }
                Journal.Learn(arrived, false);
            }
            finally
            {
                // Clearing these in finally means a yield break or an exception still frees the
                // next trip and stops CheckDestination acting on a stale one.
                Busy = false;
                trip = null;
            }
        }

        private static IEnumerator LoadingScreenGone()
        {
            // Capped at 5 seconds so the message is still shown if the loading screen never
            // closes.
            float until = Time.time + 5f;
            while (Hud.instance && Hud.instance.m_loadingScreen.gameObject.activeSelf && Time.time < until)
                yield return null;
        }

        /// Where TeleportWorld.Teleport puts you: in front of the portal, same facing.
        private static Vector3 Exit(Vector3 portal, Quaternion rotation, float distance)
            => portal + rotation * Vector3.forward * distance + Vector3.up;

        /// Runs just before UpdateTeleport, which is the one that uses the target.
        internal static void CheckDestination(Player player, float dt)
        {
            var t = trip;
            if (t == null || t.Checked || player != Player.m_localPlayer) return;
            if (!player.m_teleporting || !player.m_distantTeleport) return;
            // The pre-update timer plus dt must pass 8 before the target is inspected; earlier the
            // loading transition is still running and the target isn't read yet.
            if (player.m_teleportTimer + dt <= 8f) return;  // the game's transition window
            if (!ZNetScene.instance || !ZNetScene.instance.IsAreaReady(player.m_teleportTargetPos)) return;

            // The right portal is loaded right here. If it isn't, the target stands.
            if (PortalWorld.Find(t.Key) != null) { t.Checked = true; return; }

            // Moved more than a step or two: take it where it is.
            var moved = PortalWorld.NearestNamed(t.Name, t.Position, MovedRadius);
            if (moved != null)
            {
                t.Checked = true;
                Journal.Moved(t.Key, moved);
                // The key is updated so Run's arrival search looks for the portal at its new
                // position.
                t.Key = PortalPos.Of(moved.GetPosition());
                player.m_teleportTargetPos = Exit(moved.GetPosition(), moved.GetRotation(), t.ExitDistance);
                player.m_teleportTargetRot = moved.GetRotation();
                return;
            }

            // Not there. Hold for long enough to tell, keeping the timer back so the trip
            // doesn't complete mid-wait, then put them back where they were.
            if (t.HoldUntil < 0f)
                t.HoldUntil = Mathf.Max(Time.time + HoldFor, t.Started + GoneAfter);
            if (Time.time < t.HoldUntil)
            {
                // Pinning the timer at 6 keeps it under the 8 threshold, so UpdateTeleport can't
                // finish the trip while we wait for the portal to appear.
                player.m_teleportTimer = 6f;
                return;
            }

            t.Checked = true;
            t.Returned = true;
            // The destination is forgotten before the player lands back home, so it no longer
            // appears as a choice.
            Journal.Forget(t.Key);
            player.m_teleportTargetPos = t.HomeExit;
            player.m_teleportTargetRot = t.HomeRotation;
            // Resetting to 6 restarts the final stretch so the game carries the player to the home
            // exit instead of the missing destination.
            player.m_teleportTimer = 6f;
        }

        /// A known portal being destroyed removes it from the journal.
        internal static void Destroyed(ZDOID id)
        {
            if (!PortalWorld.TryGetKey(id, out var key)) return;
            var atlas = Journal.Current;
            if (atlas == null || !atlas.TryGet(key, out var entry) || entry.Removed) return;
            // An object with the same id somewhere else is a different portal, not a deleted one.
            var gone = ZDOMan.instance.GetZDO(id);
            // A ZDO still present under this id at a different position is another portal, so the
            // journal entry is kept.
            if (gone != null && PortalPos.Of(gone.GetPosition()) != key) return;
            // When Forget reports nothing removed, no message is shown.
            if (!Journal.Forget(key)) return;

            Plugin.Message(Texts.T("gone", Destinations.DisplayName(entry.Name, Texts.T("unnamed"))),
                MessageHud.MessageType.TopLeft);
        }
    }

    // Runs right before the game reads its target: replace it for a portal we've learned about.
    [HarmonyPatch(typeof(Player), nameof(Player.UpdateTeleport))]
    internal static class TravelCheckPatch
    {
        /// <summary>
        /// Priority Last runs this prefix after other prefixes, so its target replacement is the
        /// one UpdateTeleport reads.
        /// </summary>
        [HarmonyPriority(Priority.Last)]
        private static void Prefix(Player __instance, float dt) => Travel.CheckDestination(__instance, dt);
    }

    [HarmonyPatch(typeof(ZDOMan), nameof(ZDOMan.HandleDestroyedZDO))]
    internal static class PortalDestroyedPatch
    {
        private static void Prefix(ZDOID uid) => Travel.Destroyed(uid);
    }
}
