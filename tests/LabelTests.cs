/*
 * Turns labels on, places portals around the player and reads the label lines from the host's text
 * dump to check which names float above their portals, how a label looks and sits, and when labels
 * hide: behind a wall, after F9, or while the overhead-text mod is registered. The last test reads
 * the colour each preset gives straight from PortalLabels.
 */
using System.Linq;
using BepInEx;
using BepInEx.Bootstrap;
using ClientPortals;
using UnityEngine;
using Xunit;

namespace Portals.Tests;

public class LabelTests : WorldTest
{
    /// <summary>
    /// Keeps only the label lines of World.Show, so each assertion compares the labels seen, in the
    /// order shown.
    /// </summary>
    static string[] Above() => World.Show().Split('\n').Where(l => l.StartsWith("Above")).ToArray();

    [Fact]
    public void NamesFloatAbovePortalsInSight()
    {
        Mod.Set("Labels.Enabled", "true");
        World.Portal("Meadow", 0, 10);
        World.Portal("Far", 70, 0);
        // Only Meadow is labelled at first: Far at (70, 0) gets none, and this portal has no name
        // until ShowWhenEmpty is on.
        World.Portal("", -10, 0);
        Wait(1);
        Assert.Equal(new[] { "Above the portal at (0, 10): Meadow" }, Above());

        // Golden, above the portal, turned to the camera.
        var label = World.PortalObject("Meadow").transform.Find("ClientPortals Label");
        Assert.Equal(new Color(1f, 0.72156864f, 0.21960784f), label.Find("Text").GetComponent<TextMesh>().color);
        Assert.Equal(2.5f, label.localPosition.y, 3);
        var toward = (label.position - Utils.GetMainCamera().transform.position).normalized;
        Assert.True(Quaternion.Angle(label.rotation, Quaternion.LookRotation(toward, Vector3.up)) < 0.1f);

        Mod.Set("Labels.ShowWhenEmpty", "true");
        World.Find("Meadow").Set(ZDOVars.s_tag, "Plains");
        Wait(0.7f);
        Assert.Equal(new[] { "Above the portal at (0, 10): Plains", "Above the portal at (-10, 0): Unnamed portal" }, Above());

        // The wall at z 5 blocks the view of Meadow at (0, 10) only, so Meadow's label drops while
        // the unnamed one at (-10, 0) stays.
        var wall = new GameObject("wall") { layer = LayerMask.NameToLayer("static_solid") };
        wall.transform.position = new Vector3(0, 1.5f, 5);
        wall.AddComponent<BoxCollider>().size = new Vector3(4, 3, 0.3f);
        Wait(0.1f);
        Assert.Equal(new[] { "Above the portal at (-10, 0): Unnamed portal" }, Above());

        World.Press("F9");
        Assert.Empty(Above());
        World.Press("F9");
        Assert.Single(Above());
    }

    [Fact]
    public void OffWhileTheOverheadTextModIsInstalled()
    {
        Mod.Set("Labels.Enabled", "true");
        Chainloader.Register(new BepInPlugin(Mod.OverheadText, "Teleporter Overhead Text", "1.0"));
        try
        {
            World.Portal("Meadow", 0, 10);
            Wait(1);
            Assert.Null(World.PortalObject("Meadow").GetComponent<PortalLabel>());
            Assert.Empty(Above());
        }
        finally
        {
            // Unregisters it even when an assertion fails, so later tests start without it.
            Chainloader.PluginInfos.Remove(Mod.OverheadText);
        }
    }

    [Fact]
    public void ThePresetPicksTheColour()
    {
        Mod.Set("Labels.ColorPreset", "Red");
        Assert.Equal(new Color(1f, 0.25f, 0.2f), PortalLabels.CurrentColor());

        Mod.Set("Labels.ColorPreset", "Custom");
        Mod.Set("Labels.Color", "336699CC");
        Assert.Equal(PortalLabels.CustomColor.Value, PortalLabels.CurrentColor());

        // A cycle keeps the custom alpha and changes hue with time.
        Mod.Set("Labels.ColorPreset", "RGBCycleFast");
        var before = PortalLabels.CurrentColor();
        Wait(0.5f);
        Assert.NotEqual(before, PortalLabels.CurrentColor());
        // CC is 204, and 204 / 255 = 0.8.
        Assert.Equal(0.8f, before.a, 3);
    }
}
