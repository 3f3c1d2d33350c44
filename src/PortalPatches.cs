using HarmonyLib;
using UnityEngine;

namespace ClientPortals;

/// <summary>
/// Adds the picker to the game's portals: hover hints, interaction, walking in
/// and the active light.
/// </summary>
[HarmonyPatch(typeof(TeleportWorld))]
internal static class PortalPatches
{
	[HarmonyPostfix]
	[HarmonyPatch(nameof(TeleportWorld.GetHoverText))]
	private static void HoverText(TeleportWorld __instance, ref string __result)
	{
		if (Journal.Current == null) return;

		__result += "\n" + (Pad.Active ? PadHint(TravelKey.Hint) : KeyHint(TravelKey.Hint)) + Texts.T("travel_to");

		if (!PairRename.CanRename(__instance))
		{
			return;
		}

		if (Pad.Active)
		{
			// On the pad renaming is the alternate use, shown with the game's
			// own button names.
			var pressKeyAlt = (ZInput.IsNonClassicFunctionality() ? "$KEY_AltKeys" : "$KEY_AltPlace") + " + $KEY_Use";
			__result += Localization.instance.Localize("\n[<color=yellow><b>" + pressKeyAlt + "</b></color>] ") + Texts.T("rename_both");
		}
		else
		{
			__result += "\n" + KeyHint(Pad.KeyName(Plugin.RenameKey.Value)) + Texts.T("rename_both");
		}
	}

	// The game's hover hint layout, for a key name and for a pad glyph.
	private static string KeyHint(string key) => "[<b><color=yellow>" + key + "</color></b>] ";

	private static string PadHint(string glyph) => "[<color=yellow><b>" + glyph + "</b></color>] ";

	[HarmonyPrefix]
	[HarmonyPatch(nameof(TeleportWorld.Interact))]
	private static bool Interact(TeleportWorld __instance, Humanoid human, bool hold, bool alt, ref bool __result)
	{
		// Holding, other players, and having no journal all leave the game's own interaction in
		// place.
		if (hold || human != Player.m_localPlayer || Journal.Current == null) return true;

		if (Pad.Active)
		{
			// On the pad only the alternate use renames; a plain use goes on to the game.
			if (!alt || !PairRename.CanRename(__instance)) return true;
			PairRename.Open(__instance);
		}
		else if (!TravelKey.KeyHeld)
		{
			// With the travel key held the game's own interaction is skipped.
			if (!PairRename.CanRename(__instance) || !Pad.Held(Plugin.RenameKey.Value)) return true;
		}

		// Reports the interaction as handled and skips the game's own method.
		__result = true;
		return false;
	}

	[HarmonyPrefix]
	[HarmonyPatch(nameof(TeleportWorld.Teleport))]
	private static bool Teleport(TeleportWorld __instance, Player player)
	{
		// Other players go through as usual: only your own travel is replaced.
		if (player != Player.m_localPlayer) return true;

		// Right after arriving, or while a trip is running, the portal's own teleport is blocked
		// so you are not sent on again.
		if (Travel.JustArrived || Travel.Busy) return false;
		if (PortalWorld.IsPaired(__instance)) return true;

		if (Plugin.WalkIn.Value
			&& PortalWorld.HasDestinations(PortalWorld.PositionOf(__instance)))
		{
			Picker.Open(__instance);
		}

		// The game still runs its own teleport for an unpaired portal after the picker opens.
		return true;
	}

	// Lights an unpaired portal that has somewhere to go while the local player
	// is near it and may travel.
	[HarmonyPostfix]
	[HarmonyPatch(nameof(TeleportWorld.UpdatePortal))]
	private static void UpdatePortal(TeleportWorld __instance)
	{
		if (!Plugin.ShowActive.Value || !__instance.m_nview || !__instance.m_nview.IsValid()
			|| !__instance.m_proximityRoot) return;

		// Paired portals are left to the game.
		if (PortalWorld.IsPaired(__instance)) return;
		if (!PortalWorld.HasDestinations(PortalWorld.PositionOf(__instance))) return;

		// Marked as having a target so the game treats the portal as in use for its visuals.
		__instance.m_hadTarget = true;
		var nearest = Player.GetClosestPlayer(__instance.m_proximityRoot.position, __instance.m_activationRange);
		// The light is on only when the nearest player in range is you and you may travel with
		// what you carry.
		__instance.m_target_found.SetActive(nearest && nearest == Player.m_localPlayer && nearest.IsTeleportable(__instance.m_allowAllItems));
	}
}
