/*
 * Checks, in a test world, that loading the mod binds its settings with their default values,
 * patches the listed game methods through Harmony, and notes in the start log which other mods are
 * present. It also checks that out-of-range settings are pulled back into range and that texts
 * follow the chosen language or, on Auto, the game's language.
 */
using System.Linq;
using BepInEx.Configuration;
using ClientPortals;
using HarmonyLib;
using UnityEngine;
using Xunit;

namespace Portals.Tests;

public class LoadTests : WorldTest
{
    [Fact]
    public void LoadingBindsTheSettingsPatchesTheGameAndNotesOtherMods()
    {
        Assert.Equal(new KeyboardShortcut(KeyCode.Q).ToString(), Mod.Get("Portal.TravelKey").ToString());
        Assert.Equal(15, Mod.Get("Rename.NameLimit"));
        Assert.Equal(false, Mod.Get("Labels.Enabled"));

        // Each patched method becomes its type name plus method name, so overloads collapse into
        // one entry and the checks below match by name only.
        var patched = Harmony.GetAllPatchedMethods().Select(m => m.DeclaringType.Name + "." + m.Name).ToList();
        // Every listed method must be among the patched ones; other patched methods do not fail
        // the test.
        foreach (var target in new[]
                 {
                     "TeleportWorld.GetHoverText", "TeleportWorld.Interact", "TeleportWorld.Teleport", "TeleportWorld.UpdatePortal",
                     "TeleportWorld.Awake", "MapTable.OnRead", "MapTable.OnWrite", "MapTable.GetReadHoverText", "MapTable.GetWriteHoverText",
                     "PlayerController.TakeInput", "TextInput.IsVisible", "TextInput.RequestText", "HotkeyBar.Update", "InventoryGui.Update",
                     "ZInput.Internal_GetMouseScrollWheel", "Input.GetKey", "Input.GetKeyDown", "Input.GetKeyUp", "ConnectPanel.Update",
                     "Player.UpdateTeleport", "ZDOMan.HandleDestroyedZDO", "Minimap.OnMapLeftClick", "Minimap.RemovePinUnderPointer",
                     "Minimap.OnMapMiddleClick", "Minimap.UpdateMap", "Minimap.SetMapMode",
                 })
            Assert.Contains(target, patched);

        // Two other mods are expected in the log as installed and the third not at all.
        Assert.Contains(Mod.StartLog, l => l.Contains("TagConnectedPortals is installed"));
        Assert.Contains(Mod.StartLog, l => l.Contains("Teleporter Overhead Text is installed"));
        Assert.DoesNotContain(Mod.StartLog, l => l.Contains("Alternate Interact Key"));
    }

    [Fact]
    public void SettingsKeepToTheirRanges()
    {
        // A limit of 5 is below the allowed range, so the value is expected to be raised to 10.
        Mod.Set("Rename.NameLimit", "5");
        Assert.Equal(10, Plugin.NameLimit.Value);
        // An unknown language falls back to Auto, while a listed one such as French is kept as
        // given.
        Mod.Set("General.Language", "Klingon");
        Assert.Equal("Auto", Plugin.Language.Value);
        Mod.Set("General.Language", "French");
        Assert.Equal("French", Plugin.Language.Value);
    }
}

public class TextsTests : WorldTest
{
    [Fact]
    public void TextsFollowTheChosenLanguage()
    {
        Mod.Set("General.Language", "French");
        Assert.Equal("Depuis : Oak", Texts.T("from", "Oak"));

        // On Auto the text follows the game's own language, here Russian.
        Mod.Set("General.Language", "Auto");
        Localization.instance.SetLanguage("Russian");
        Assert.Equal("Отсюда: Oak", Texts.T("from", "Oak"));

        // Abenaki is one of the game's languages that has no row.
        Localization.instance.SetLanguage("Abenaki");
        // A language without a row gives the English text, and a key with no text comes back
        // unchanged as the key itself.
        Assert.Equal("Known portals: 3", Texts.T("known", "3"));
        Assert.Equal("no_such_key", Texts.T("no_such_key"));
    }
}
