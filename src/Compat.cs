/*
 * Detects, through BepInEx's table of loaded plugins, whether three other plugins are present, and
 * Log writes a Unity log line for each case that overlaps with this plugin's own features.
 */
using BepInEx;
using BepInEx.Bootstrap;
using UnityEngine;

namespace ClientPortals
{
    internal static class Compat
    {
        const string TagConnectedPortalsGuid = "neobotics.valheim_mod.tagconnectedportals";
        const string OverheadTextGuid = "ModdedWolf.Teleporter_Overhead_Text";
        const string ZenModLibGuid = "ZenDragon.Zen.ModLib";

        public static bool TagConnectedPortals => Chainloader.PluginInfos.ContainsKey(TagConnectedPortalsGuid);
        public static bool OverheadText => Chainloader.PluginInfos.ContainsKey(OverheadTextGuid);

        static KeyCode ZenAltKey
        {
            get
            {
                // Returns KeyCode.None when the plugin is absent or its instance no longer exists,
                // and also when its config has no such entry.
                if (!Chainloader.PluginInfos.TryGetValue(ZenModLibGuid, out var info) || !info.Instance) return KeyCode.None;
                return info.Instance.Config.TryGetEntry<KeyCode>("Input", "Alternate Interact Key", out var key)
                    ? key.Value : KeyCode.None;
            }
        }

        public static void Log()
        {
            var alt = ZenAltKey;
            // Only the main key is compared, and an unset key never counts as a clash, even if
            // TravelKey is also unset.
            if (alt != KeyCode.None && alt == Plugin.TravelKey.Value.MainKey)
                Debug.Log($"[ClientPortals] Zen.ModLib's Alternate Interact Key is {alt}, like TravelKey: at a portal it opens the destinations");
            if (TagConnectedPortals)
                Debug.Log("[ClientPortals] TagConnectedPortals is installed: renaming both ends of a pair is left to it (RenameBoth is off)");
            if (OverheadText)
                Debug.Log("[ClientPortals] Teleporter Overhead Text is installed: portal names above portals are left to it (Labels are off)");
        }
    }
}
