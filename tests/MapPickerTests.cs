/*
 * Drives the map view of the portal picker: opening it at a portal, pointing at and clicking
 * badges on the large map, searching, hiding pins and names, and moving between map, list and
 * closed with keys and gamepad. Each test starts from OpenAtMeadow, which places four portals,
 * walks past each so they are learned, and opens the picker on the map with the travel key. Badges
 * counts only the active children under the badge root, so a badge that is hidden rather than
 * removed drops out of the count.
 */
using System.Linq;
using ClientPortals;
using UnityEngine;
using Xunit;

namespace Portals.Tests;

public class MapPickerTests : WorldTest
{
    static Minimap Map => Minimap.instance;

    /// <summary>The badges shown on the large map, the portal in use's among them.</summary>
    static int Badges()
    {
        var root = Map.m_pinRootLarge.Find("ClientPortals Badges");
        // A child that exists but is inactive, such as a badge filtered out by search, is not
        // counted.
        return Enumerable.Range(0, root.childCount).Count(i => root.GetChild(i).gameObject.activeSelf);
    }

    /// <summary>Presses the keys, then lets frames pass as the example host does after each command.</summary>
    static void Key(params string[] keys)
    {
        World.Press(keys);
        World.Frames(2);
    }

    /// <summary>
    /// True when the portal's world position falls inside the visible part of the large map image,
    /// which is how zoom and panning are checked.
    /// </summary>
    static bool InView(string name) => Map.IsPointVisible(World.Find(name).GetPosition(), Map.m_mapImageLarge);

    /// <summary>Swamp, Plains and far Mistlands learned on a walk, then the map opened at Meadow by the origin.</summary>
    static void OpenAtMeadow()
    {
        World.Portal("Meadow", 0, 2);
        World.Portal("Swamp", 150, 0);
        World.Portal("Plains", -2500, 200);
        World.Portal("Mistlands", 6000, 6000);
        // The walk ends at the origin, with a wait of a little over a second at each stop.
        foreach (var (x, z) in new[] { (150, 0), (-2500, 200), (6000, 6000), (0, 0) })
        {
            World.Goto(x, z);
            Wait(1.2f);
        }
        World.Look("Meadow");
        // With the view set to Map, the travel key opens the map picker rather than the list.
        Mod.Set("Portal.View", "Map");
        Key("Q");
    }

    [Fact]
    public void OpensOnTheLargeMapZoomedToFitTheNearest()
    {
        OpenAtMeadow();
        Assert.True(MapPicker.IsOpen);
        Assert.Equal(Minimap.MapMode.Large, Map.m_mode);
        Assert.Equal(3, Badges());
        // Zoom fits the nearer portals: Swamp at 150 m and Plains at about 2.5 km (√(2500² + 200²)
        // ≈ 2508 m), but not Mistlands at about 8.5 km (√(6000² + 6000²) ≈ 8485 m).
        Assert.True(InView("Swamp") && InView("Plains"));
        Assert.False(InView("Mistlands"));
        var screen = World.Show();
        Assert.Contains("Choose a portal on the map", screen);
        Assert.Contains("Search... / Only portals / Portal names", screen);
    }

    [Fact]
    public void PointingAtABadgeNamesItAndClicksChoose()
    {
        OpenAtMeadow();
        World.Point("Swamp");
        // The hover label gives the name and the distance from the player.
        Assert.Contains("Swamp  150 m", World.Show());

        // A right click marks the pointed portal as a favorite, and the map's own right-click
        // handling is expected not to run.
        World.Mouse(1);
        Assert.True(Journal.IsFavorite(Journal.Current.Known.Single(e => e.Name == "Swamp").Key));
        Assert.Equal(0, Map.m_rightClicks);
        // A middle click ignores the portal and takes its badge off the map, so the count goes
        // from 3 to 2.
        World.Mouse(2);
        Assert.Contains("Swamp is ignored. It is on the Ignored tab.", Messages);
        Assert.Equal(2, Badges());

        World.Point("Plains");
        // A left click chooses Plains and closes the picker; after the trip the player is at x =
        // -2500, and the map's own left click never ran.
        World.Mouse(0);
        Assert.False(MapPicker.IsOpen);
        Wait(10f);
        Assert.Equal(-2500f, World.Player.transform.position.x, 0);
        Assert.Equal(0, Map.m_leftClicks);
    }

    [Fact]
    public void SearchNarrowsTheBadgesAndEnterChooses()
    {
        OpenAtMeadow();
        // When nothing matches, one badge still shows along with the message.
        World.Type("zz");
        Assert.Contains("No portal matches the search.", World.Show());
        Assert.Equal(1, Badges());
        // Escape here clears the search without closing the picker, so the next typing starts a
        // new search.
        Key("Escape");
        // "mist" matches only Mistlands, so the map brings it into view and Return travels there,
        // to x = 6000.
        World.Type("mist");
        Assert.True(InView("Mistlands"));
        Assert.Equal(1, Badges());
        Key("Return");
        Wait(10f);
        Assert.Equal(6000f, World.Player.transform.position.x, 0);

        World.Goto(0, 0);
        World.Look("Meadow");
        Key("Q");
        // "l" matches both Plains and Mistlands, so Return opens the list of the two matches with
        // their distances instead of travelling.
        World.Type("l");
        Key("Return");
        Assert.True(ListWindow.IsOpen);
        Assert.Contains("Mistlands / 8.5 km / Plains / 2.5 km / Known", World.Show());
    }

    [Fact]
    public void OnlyPortalsHidesThePinsAndNamesAreWrittenUnderTheBadges()
    {
        OpenAtMeadow();
        Assert.Contains("Plains", World.Show());
        // Turning off portal names removes the text written under the badges, so Plains leaves the
        // screen text.
        World.Click("PortalNames");
        Assert.DoesNotContain("Plains", World.Show());

        // "Only portals" hides every game pin type, and closing the picker brings them all back.
        World.Click("OnlyPortals");
        Assert.All(Map.m_visibleIconTypes, Assert.False);
        Key("Escape");
        Assert.False(MapPicker.IsOpen);
        Assert.All(Map.m_visibleIconTypes, Assert.True);
    }

    [Fact]
    public void KeysGoBetweenTheViewsAndClose()
    {
        OpenAtMeadow();
        // Tab swaps between list and map. The game's map key shrinks the map to small and leaves
        // the list showing.
        Key("Tab");
        Assert.True(ListWindow.IsOpen);
        Key("Tab");
        Assert.True(MapPicker.IsOpen);
        Key("Map");
        Assert.Equal(Minimap.MapMode.Small, Map.m_mode);
        Assert.True(ListWindow.IsOpen);
        Key("Tab");

        // The first Escape only clears the search and stays on the map; the second closes the
        // picker.
        World.Type("zz");
        Key("Escape");
        Assert.Contains("Choose a portal on the map", World.Show());
        Key("Escape");
        Assert.False(MapPicker.IsOpen);

        // Stepping 10 m away from the portal closes the open picker within one frame.
        Key("Q");
        World.Goto(10, 0);
        World.Frames(1);
        Assert.False(MapPicker.IsOpen);

        World.Goto(0, 0);
        World.Look("Meadow");
        // On a gamepad, the left stick opens the picker and holding zoom-in lowers LargeZoom. The
        // right bumper steps through the badges from the nearest, Swamp then Plains.
        World.Pad(true);
        Key("JoyLStick");
        float zoom = Map.LargeZoom;
        World.Hold(0.5f, "JoyMapZoomIn");
        Assert.True(Map.LargeZoom < zoom);
        Key("JoyRBumper");
        Assert.Contains("Swamp  150 m", World.Show());
        Key("JoyRBumper");
        Assert.Contains("Plains  2.5 km", World.Show());
    }
}
