using HarmonyLib;
using UnityEngine;

namespace ClientPortals;

/// <summary>
/// The cartography table as a way of sharing out your portals.
/// </summary>
[HarmonyPatch(typeof(MapTable))]
internal static class TablePatches
{
	private static readonly int AtlasKey = "ClientPortals.Atlas".GetStableHashCode();

	// The count shown in the hover text, cached against the bytes it was read
	// from.
	private static byte[] counted;
	private static int count;

	private static Atlas ReadTable(ZDO zdo) =>
		Atlas.Deserialize(zdo.GetByteArray(AtlasKey));

	private static bool Enabled(MapTable table) =>
		Plugin.CartographyTable.Value && Journal.Current != null && table.m_nview && table.m_nview.IsValid();

	private static string Count(MapTable table)
	{
		if (!Enabled(table)) return "";

		var zdo = table.m_nview.GetZDO();
		var bytes = zdo.GetByteArray(AtlasKey);
		// Cached by array reference; a null array is always read again since it cannot be told
		// apart from an earlier null.
		if (bytes != counted || bytes == null)
		{
			count = ReadTable(zdo).KnownCount;
			counted = bytes;
		}

		return "\n" + Texts.T("table_count", count.ToString());
	}

	[HarmonyPostfix]
	[HarmonyPatch(nameof(MapTable.GetReadHoverText))]
	private static void ReadHover(MapTable __instance, ref string __result) => __result += Count(__instance);

	[HarmonyPostfix]
	[HarmonyPatch(nameof(MapTable.GetWriteHoverText))]
	private static void WriteHover(MapTable __instance, ref string __result) => __result += Count(__instance);

	// Reading the table adds the portals it holds to your journal. Only the
	// local player's read without an item counts.
	[HarmonyPostfix]
	[HarmonyPatch(nameof(MapTable.OnRead), typeof(Switch), typeof(Humanoid), typeof(ItemDrop.ItemData), typeof(bool))]
	private static void Read(MapTable __instance, Humanoid user, ItemDrop.ItemData item, bool showMessage)
	{
		// Reading with an item in hand, or by another player, does not touch the journal.
		if (item != null || user != Player.m_localPlayer || !Enabled(__instance)) return;

		// Merges every entry on the table, not only the known ones counted in the hover text.
		var learned = Journal.Merge(ReadTable(__instance.m_nview.GetZDO()).All);
		if (showMessage && learned > 0) Plugin.Message(Texts.T("table_learned", learned.ToString()), MessageHud.MessageType.TopLeft);
	}

	// Writing to the table merges both ways: the table's portals go into your
	// journal, and your journal goes onto the table.
	[HarmonyPostfix]
	[HarmonyPatch(nameof(MapTable.OnWrite))]
	private static void Write(MapTable __instance, Humanoid user, ItemDrop.ItemData item, bool __result)
	{
		// Only runs when the game's write succeeded.
		if (!__result || item != null || user != Player.m_localPlayer || !Enabled(__instance)) return;

		// Whatever is on the table is kept, and the journal is added to it.
		var zdo = __instance.m_nview.GetZDO();
		var atlas = ReadTable(zdo);
		Journal.Merge(atlas.All);
		// The count is taken after reading and before adding your journal, so the message reports
		// only what you newly added.
		var had = atlas.KnownCount;
		atlas.Merge(Journal.Current);
		// Ownership is taken before setting so the new bytes are written by this client.
		__instance.m_nview.ClaimOwnership();
		zdo.Set(AtlasKey, atlas.Serialize());

		var added = atlas.KnownCount - had;
		if (added > 0) Plugin.Message(Texts.T("table_recorded", added.ToString()), MessageHud.MessageType.TopLeft);
	}
}
