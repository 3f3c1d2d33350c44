/*
 * Renames portals through the game's text dialog: either a hovered tag-paired portal (both ends at
 * once) or a portal chosen in the list by its entry. A TextReceiver passes the entered text to
 * Apply or RenameEntry; each writes the tag on its own portal, then runs RenameOther as a
 * coroutine on the plugin instance for the ZDO the portal's connection points to. When a ZDO isn't
 * loaded it is requested from ZDOMan and polled once per frame for up to FetchTimeout seconds.
 * SetTag writes tag and author together and refreshes the journal.
 */
using BepInEx.Configuration;
using Splatform;
using UnityEngine;

namespace ClientPortals;

// rename both ends of a vanilla tag-paired portal: the player edits one end's
// tag, we write the same tag onto the other end (ZDO-to-ZDO connection)
internal static class PairRename
{
    /// <summary>
    /// Seconds of real time, not game time, that a ZDO fetch waits before giving up.
    /// </summary>
    private const float FetchTimeout = 5f;

    /// <summary>
    /// Off whenever Compat reports TagConnectedPortals, even with RenameBoth on.
    /// </summary>
    public static bool Enabled => Plugin.RenameBoth.Value && !Compat.TagConnectedPortals;

    public static bool CanRename(TeleportWorld portal) => Enabled && PortalWorld.IsPaired(portal);

    public static void UpdateKey()
    {
        // Called every frame from Plugin.Update; nothing happens while the picker is open, without
        // a journal, or unless the rename shortcut went down this frame.
        if (!Enabled || Picker.IsOpen || Journal.Current == null || !Pad.Pressed(Plugin.RenameKey.Value))
        {
            return;
        }

        if (TravelKey.GameUiOpen)
        {
            return;
        }

        TeleportWorld portal = TravelKey.Hovered();
        if (portal && CanRename(portal))
        {
            Open(portal);
        }
    }

    public static void Open(TeleportWorld portal)
    {
        Player player = Player.m_localPlayer;
        if (!player || !CanRename(portal))
        {
            return;
        }

        // The ward check happens before the dialog opens, so a denied player never gets to type.
        if (!PrivateArea.CheckAccess(portal.transform.position))
        {
            player.Message(MessageHud.MessageType.Center, "$piece_noaccess");
            return;
        }

        // Input is capped at NameLimit characters; the text comes back through Receiver.SetText.
        TextInput.instance.RequestText(new Receiver(portal), Texts.T("rename_both"), Plugin.NameLimit.Value);
    }

    // entry-based rename (in the list): like the game's rename, with the
    // ZDO loaded first if the portal isn't nearby
    public static void OpenFor(PortalEntry entry)
    {
        if (!TextInput.instance)
        {
            return;
        }

        TextInput.instance.RequestText(new EntryReceiver(entry), Texts.T("rename"), Plugin.NameLimit.Value);
    }

    private static System.Collections.IEnumerator RenameEntry(PortalEntry entry, string text)
    {
        ZDO zdo = PortalWorld.Find(entry.Key);
        // The ZDO is requested only when it isn't loaded and a session id is known for the entry;
        // without an id the rename fails at once as unreachable.
        if (zdo == null && PortalWorld.TryGetSessionId(entry.Key, out ZDOID id))
        {
            ZDOMan.instance.RequestZDO(id);
            float until = Time.realtimeSinceStartup + FetchTimeout;
            while (zdo == null && Time.realtimeSinceStartup < until)
            {
                yield return null;
                zdo = PortalWorld.Find(entry.Key);
            }
        }

        // Access is checked at the entry's stored position, so this works for portals far from the
        // player.
        if (zdo == null || !PrivateArea.CheckAccess(entry.Position, 0f, false, false))
        {
            Plugin.Message(zdo == null ? Texts.T("rename_unreachable") : Localization.instance.Localize("$piece_noaccess"));
            yield break;
        }

        // The partner id is read from the ZDO; an unpaired portal has none and only its own tag
        // changes.
        ZDOID other = zdo.GetConnectionZDOID(ZDOExtraData.ConnectionType.Portal);
        SetTag(zdo, text);
        if (!other.IsNone())
        {
            // Yielding the enumerator runs it as a nested coroutine, so RenameEntry ends only
            // after the partner attempt.
            yield return RenameOther(other, text);
        }
    }

    private static void SetTag(ZDO zdo, string text)
    {
        zdo.Set(ZDOVars.s_tag, text);
        zdo.Set(ZDOVars.s_tagauthor, PlatformManager.DistributionPlatform.LocalUser.PlatformUserID.ToString());
        Journal.Refresh(zdo);
    }

    private static void Apply(TeleportWorld portal, string text)
    {
        if (!portal || !portal.m_nview || !portal.m_nview.IsValid())
        {
            return;
        }

        // The partner is renamed later in its own coroutine, so the two ends can hold different
        // tags for up to FetchTimeout seconds.
        ZDOID other = portal.m_nview.GetZDO().GetConnectionZDOID(ZDOExtraData.ConnectionType.Portal);
        portal.SetText(text);
        if (!other.IsNone())
        {
            Plugin.Instance.StartCoroutine(RenameOther(other, text));
        }
    }

    private static System.Collections.IEnumerator RenameOther(ZDOID id, string text)
    {
        ZDO otherZdo = ZDOMan.instance.GetZDO(id);
        if (otherZdo == null)
        {
            ZDOMan.instance.RequestZDO(id);
            float until = Time.realtimeSinceStartup + FetchTimeout;
            while (otherZdo == null && Time.realtimeSinceStartup < until)
            {
                yield return null;
                // The manager can disappear while waiting, as when leaving the world; the loop
                // then stops without a message.
                if (ZDOMan.instance == null)
                {
                    yield break;
                }

                otherZdo = ZDOMan.instance.GetZDO(id);
            }
        }

        // Also fails when the ZDO arrives but is no longer valid; the first end keeps its new tag
        // either way.
        if (otherZdo == null || !otherZdo.IsValid())
        {
            Plugin.Message(Texts.T("rename_failed"));
            yield break;
        }

        SetTag(otherZdo, text);
    }

    private sealed class Receiver : TextReceiver
    {
        private readonly TeleportWorld portal;

        public Receiver(TeleportWorld portal) => this.portal = portal;

        /// <summary>
        /// The dialog is prefilled with the current name, or an empty string once the portal is
        /// destroyed.
        /// </summary>
        public string GetText() => portal ? portal.GetText() : "";

        public void SetText(string text) => Apply(portal, text);
    }

    private sealed class EntryReceiver : TextReceiver
    {
        private readonly PortalEntry entry;

        public EntryReceiver(PortalEntry entry) => this.entry = entry;

        public string GetText() => Destinations.DisplayName(entry.Name, "");

        /// <summary>
        /// Runs as a coroutine on the plugin because the ZDO may have to be fetched first.
        /// </summary>
        public void SetText(string text) => Plugin.Instance.StartCoroutine(RenameEntry(entry, text));
    }
}
