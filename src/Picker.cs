using UnityEngine;

namespace ClientPortals;

/// <summary>
/// Opens the picker on whichever kind this computer is set to.
/// </summary>
internal static class Picker
{
	public static bool IsOpen => ListWindow.IsOpen || MapPicker.IsOpen;

	public static void Open(TeleportWorld portal)
	{
		if (IsOpen || Travel.Busy || !portal) return;

		// When the view is set to neither Map nor List, the last view used by the journal is
		// chosen.
		var map = Plugin.View.Value == PickerView.Map
			|| (Plugin.View.Value != PickerView.List && Journal.LastViewMap);

		// The map view falls back to the list when the world has no map or the minimap does not
		// exist.
		if (map && !Game.m_noMap && Minimap.instance)
		{
			MapPicker.Open(portal, "");
		}
		else
		{
			ListWindow.Open(portal, "", false, false);
		}
	}
}
