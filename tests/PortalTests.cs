/*
 * Tests what the mod adds at a portal: the hover text naming its keys, which view the travel key
 * opens, when that key opens nothing, how holding the key holds back the game's own use and
 * movement, walking into a portal, and the lit state of an unpaired portal. Most tests start from
 * AtMeadow, which places two portals, waits so Swamp is learned, and aims the crosshair at Meadow.
 */
using ClientPortals;
using UnityEngine;
using Xunit;

namespace Portals.Tests;

public class PortalTests : WorldTest
{
    /// <summary>The player stands at the origin beside Meadow, with Swamp known as somewhere to go.</summary>
    static TeleportWorld AtMeadow()
    {
        World.Portal("Meadow", 0, 2);
        World.Portal("Swamp", 15, 0);
        Wait(1.2f);
        World.Look("Meadow");
        return World.PortalObject("Meadow");
    }

    [Fact]
    public void HoverTextNamesTheKeys()
    {
        // Two portals named Home form a pair, so the rename-both hint appears alongside the travel
        // hint.
        Mod.Set("Rename.RenameBoth", "true");
        World.Portal("Home", 0, 2);
        World.Portal("Home", 300, 0);
        World.Frames(1);
        World.Look("Home");
        var text = World.PortalObject("Home").GetHoverText();
        Assert.Contains("[<b><color=yellow>Q</color></b>] Travel to...", text);
        Assert.Contains("[<b><color=yellow>Shift + E</color></b>] Rename both ends", text);

        // With a gamepad, the hint shows the game's bound string for the left stick, and the bold
        // and color tags come in the other order.
        World.Pad(true);
        Assert.Contains("[<color=yellow><b>" + Localization.instance.GetBoundKeyString("JoyLStick", true) + "</b></color>] Travel to...",
            World.PortalObject("Home").GetHoverText());
    }

    [Fact]
    public void TheTravelKeyOpensTheChosenView()
    {
        AtMeadow();
        Mod.Set("Portal.View", "List");
        World.Press("Q");
        Assert.True(ListWindow.IsOpen);
        ListWindow.Close();
        World.Frames(3);

        Mod.Set("Portal.View", "Map");
        World.Press("Q");
        Assert.True(MapPicker.IsOpen);
        MapPicker.Close();

        // Last: the view used last.
        Mod.Set("Portal.View", "Last");
        Journal.LastViewMap = true;
        World.Press("Q");
        Assert.True(MapPicker.IsOpen);
        MapPicker.Close();

        World.Pad(true);
        // The left stick is the gamepad travel key and follows the same Last choice.
        World.Press("JoyLStick");
        Assert.True(MapPicker.IsOpen);
    }

    [Fact]
    public void TheTravelKeyOpensNothingAwayFromPortalsOrOverGameWindows()
    {
        AtMeadow();
        // Looking at nothing, or at Meadow with the inventory open, both leave every picker
        // closed.
        World.Look("none");
        World.Press("Q");
        Assert.False(Picker.IsOpen);

        World.Look("Meadow");
        InventoryGui.instance.Show();
        World.Press("Q");
        Assert.False(Picker.IsOpen);
    }

    [Fact]
    public void HoldingTheTravelKeyHoldsBackTheGame()
    {
        var portal = AtMeadow();
        Mod.Set("Portal.View", "List");
        var controller = World.Player.GetComponent<PlayerController>();
        // Q stays held across frames, so the list opens on the first frame and the key still
        // counts as held after the list is closed.
        Input.Hold(KeyCode.Q);
        World.Frames(1);
        Assert.True(ListWindow.IsOpen);
        ListWindow.Close();
        World.Frames(3);

        // Still held over the portal, with no picker open: only looking goes on, and the game's use is skipped.
        Assert.False(controller.TakeInput(false));
        Assert.True(controller.TakeInput(true));
        Assert.False(World.Player.m_autoRun);
        Assert.True(portal.Interact(World.Player, false, false));
        Assert.False(TextInput.instance.m_panel.activeSelf);

        // Hold with no keys lets go of Q, which gives movement back and lets Interact open the
        // text box again.
        Input.Hold();
        World.Frames(1);
        Assert.True(controller.TakeInput(false));
        portal.Interact(World.Player, false, false);
        Assert.True(TextInput.instance.m_panel.activeSelf);
    }

    [Fact]
    public void WalkingInOpensThePickerOrTravelsThePair()
    {
        AtMeadow();
        // Walking into an unpaired portal opens the picker. Walking into one of two same-named
        // portals makes the game's own trip instead, ending near the far Home at x ≈ 401.
        World.Enter("Meadow");
        Assert.True(Picker.IsOpen);
        ListWindow.Close();

        World.Portal("Home", 30, 0, 90);
        World.Portal("Home", 400, 0, 90);
        World.Frames(2);
        World.Enter("Home");
        Assert.False(Picker.IsOpen);
        Wait(9f);
        Assert.Equal(401f, World.Player.transform.position.x, 1);
    }

    [Fact]
    public void UnpairedPortalsLightWhenThereIsSomewhereToGo()
    {
        var portal = AtMeadow();
        World.Frames(1);
        // An unpaired portal lights while another known portal exists. Carrying something, turning
        // ShowActive off, or destroying Swamp each leaves it dark.
        Assert.True(portal.m_target_found.activeSelf);

        World.Carry(true);
        World.Frames(1);
        Assert.False(portal.m_target_found.activeSelf);
        World.Carry(false);

        Mod.Set("Portal.ShowActive", "false");
        World.Frames(1);
        Assert.False(portal.m_target_found.activeSelf);

        Mod.Set("Portal.ShowActive", "true");
        World.Destroy("Swamp");
        World.Frames(1);
        Assert.False(portal.m_target_found.activeSelf);
    }
}
