/*
 * Runs the portal list window in a hosted world, where every loaded portal is known, opening it
 * with Q at Meadow and reading the window's text from the host's Screen line. Tests cover closing
 * when the portal goes, names and distances, search, tabs, sort, favourites and ignoring, keyboard
 * and wheel movement, travel, the map, hidden counts, and how long the game's own input is held
 * back. DestinationsTests then call the list logic in Destinations on fixed entries.
 */
using System.Collections.Generic;
using System.Linq;
using ClientPortals;
using UnityEngine;
using Xunit;

namespace Portals.Tests;

public class ListWindowTests : WorldTest
{
    public ListWindowTests() : base(hosting: true) { }

    /// <summary>What the open window shows, as the example host's `show` prints it.</summary>
    static string Screen => World.Show().Split('\n').FirstOrDefault(l => l.StartsWith("Screen: ")) ?? "";

    /// <summary>Meadow is the portal in use, beside the player; three others are known.</summary>
    static void Build()
    {
        World.Portal("Meadow", 0, 3);
        World.Portal("Swamp", 15, 0);
        World.Portal("BlackForest", 60, 40);
        // The Cyrillic name checks that search folds ё to е and that it sorts after the Latin
        // names.
        World.Portal("Ёлка", 30, -30);
        Wait(1.2f);
    }

    /// <summary>Q at Meadow, and a frame for the search box to take the keyboard.</summary>
    static void Open()
    {
        Mod.Set("Portal.View", "List");
        World.Look("Meadow");
        World.Press("Q");
        World.Frames(1);
        Assert.True(ListWindow.IsOpen);
    }

    [Fact]
    public void ThePickersCloseWhenTheirPortalIsDestroyed()
    {
        Build();
        Open();
        // Destroying the portal in use closes the list, and in the Map view it closes the map too.
        World.Destroy("Meadow");
        World.Frames(1);
        Assert.Equal("", Screen);

        World.Portal("Meadow", 0, 3);
        Mod.Set("Portal.View", "Map");
        World.Look("Meadow");
        World.Press("Q");
        World.Destroy("Meadow");
        World.Frames(1);
        Assert.Equal("", Screen);
        Assert.False(Minimap.IsOpen());
    }

    [Fact]
    public void TheListShowsTheOtherKnownPortalsByName()
    {
        World.Portal("Meadow", 0, 3);
        Wait(1.2f);
        Open();
        // Meadow, the portal in use, is left off every tab, so all three show zero.
        Assert.Contains("Portals / From: Meadow / Search... / All (0) / Favorites (0) / Ignored (0) / You don't know any other portal yet.", Screen);
        ListWindow.Close();

        World.Portal("Swamp", 15, 0);
        World.Portal("BlackForest", 60, 40);
        World.Portal("Mountain", 1500, 0);
        Wait(1.2f);
        // Mountain, 1500 m away, is learned only once the player has been near it; the list then
        // shows 72 m for BlackForest at (60, 40) and 1.5 km for Mountain.
        World.Goto(1500, 3);
        Wait(1.2f);
        World.Goto(0, 0);
        Open();
        Assert.Contains("All (3) / Favorites (0) / Ignored (0) / BlackForest / 72 m / Mountain / 1.5 km / Swamp / 15 m / Known portals: 4", Screen);
    }

    [Fact]
    public void TypingSearchesAndEscapeClearsThenCloses()
    {
        Build();
        Open();
        // Down leaves the search box; what is typed on the list goes into it.
        World.Press("DownArrow");
        // "ел" finds Ёлка, 42 m off at (30, -30), since ё folds to е.
        World.Type("ел");
        Assert.Contains("From: Meadow / ел / All (1) / Favorites (0) / Ignored (0) / Ёлка / 42 m / Known", Screen);

        // The first Escape empties the search, and so does the second after zzz; only the third,
        // with the box empty, closes the window.
        World.Press("Escape");
        Assert.Contains("Search... / All (3)", Screen);
        World.Type("zzz");
        Assert.Contains("/ No portal matches the search. /", Screen);
        World.Press("Escape");
        World.Press("Escape");
        Assert.False(ListWindow.IsOpen);
    }

    [Fact]
    public void TabsByClickOrArrows()
    {
        Build();
        Open();
        World.Press("DownArrow");
        World.Press("RightArrow");
        Assert.Contains("All (3) / Favorites (0) / Ignored (0) / No favorite portals yet.", Screen);
        World.Click("Ignored");
        Assert.Contains("Ignored (0) / No ignored portals.", Screen);
        // From the last tab Right wraps round to All.
        World.Press("RightArrow");
        Assert.Contains("Ignored (0) / BlackForest / 72 m / Swamp / 15 m / Ёлка / 42 m /", Screen);
    }

    [Fact]
    public void TheSortButtonCyclesAndTheSettingKeepsIt()
    {
        Build();
        Open();
        // Each click steps name, nearest, farthest, then name again, and the choice is written to
        // List.SortBy, so reopening starts at farthest.
        World.Click("Sort");
        Assert.Contains("Ignored (0) / Swamp / 15 m / Ёлка / 42 m / BlackForest / 72 m /", Screen);
        World.Click("Sort");
        Assert.Contains("Ignored (0) / BlackForest / 72 m / Ёлка / 42 m / Swamp / 15 m /", Screen);
        Assert.Equal(SortMode.Farthest, Mod.Get("List.SortBy"));

        ListWindow.Close();
        Wait(0.2f);
        Open();
        Assert.Contains("Ignored (0) / BlackForest / 72 m / Ёлка / 42 m / Swamp / 15 m / Known", Screen);
        World.Click("Sort");
        Assert.Contains("Ignored (0) / BlackForest / 72 m / Swamp / 15 m / Ёлка / 42 m /", Screen);
    }

    [Fact]
    public void FavoritesComeFirstAndIgnoredMoveToTheirTab()
    {
        Build();
        World.Portal("", -20, 10);
        World.Portal("", 20, 20);
        Wait(1.2f);
        Open();
        // Rows: BlackForest, Swamp, Unnamed, Unnamed, Ёлка; the last one becomes a favorite.
        World.Press("DownArrow");
        // PageDown stops at the last of the five rows, Ёлка, which as a favourite then moves ahead
        // of the others.
        World.Press("PageDown");
        World.Press("Insert");
        Assert.Contains("Favorites (1) / Ignored (0) / Ёлка / 42 m / BlackForest /", Screen);
        World.Press("RightArrow");
        Assert.Contains("Ignored (0) / Ёлка / 42 m / Known", Screen);

        World.Press("LeftArrow");
        // Left goes back to All, and Delete ignores the selected Ёлка.
        World.Press("Delete");
        Assert.Contains("Ёлка is ignored. It is on the Ignored tab.", Messages);
        // A middle click on the unnamed (third) row.
        World.Click("Portal", 3, 2);
        // Ignoring one unnamed portal ignores both, so Ignored holds three: Ёлка and the two
        // unnamed.
        Assert.Contains("Unnamed portals are ignored. They are on the Ignored tab.", Messages);
        Assert.Contains("All (2) / Favorites (0) / Ignored (3) / BlackForest / 72 m / Swamp / 15 m /", Screen);
    }

    [Fact]
    public void KeysAndTheWheelMoveAndEnterOrAClickTravels()
    {
        World.Portal("Meadow", 0, 3);
        // Twelve portals, Pa to Pl, at x 10, 12, up to 32.
        for (int i = 0; i < 12; i++) World.Portal("P" + (char)('a' + i), 10 + 2 * i, 0);
        Wait(1.2f);
        Open();
        var content = InventoryGui.instance.transform.parent.Find("ClientPortals List/Panel/List/Viewport/Content");
        Input.SetScroll(-120);
        World.Frames(1);
        // One wheel step of -120 scrolls the content by 38, one row's spacing.
        Assert.Equal(38f, ((RectTransform)content).anchoredPosition.y);

        World.Press("DownArrow");
        World.Press("PageDown");
        // Return travels to the row reached, Pj at x 10 + 2 × 9 = 28; the player lands at z 1
        // beside it.
        World.Press("Return");
        Assert.False(ListWindow.IsOpen);
        Wait(10f);
        Assert.Equal(new Vector2(28, 1), new Vector2(World.Player.transform.position.x, World.Player.transform.position.z));

        World.Look("Pj");
        World.Press("Q");
        // Rows: Meadow, Pa ...
        World.Click("Portal", 2);
        Wait(10f);
        // Standing at Pj, the second row is Pa at x 10.
        Assert.Equal(new Vector2(10, 1), new Vector2(World.Player.transform.position.x, World.Player.transform.position.z));
    }

    [Fact]
    public void TabOpensTheMapAndCloseEscapeOrWalkingAwayClose()
    {
        Build();
        Open();
        World.Press("Tab");
        Assert.True(MapPicker.IsOpen);
        MapPicker.Close();
        Wait(0.2f);

        Open();
        World.Click("Close");
        Assert.False(ListWindow.IsOpen);
        Wait(0.2f);
        Open();
        World.Press("Escape");
        Assert.False(ListWindow.IsOpen);
        Wait(0.2f);
        Open();
        // Meadow at (0, 3) is 5 m from (4, 0) and about 7.6 m from (7, 0); the window stays open
        // at the first and closes at the second.
        World.Goto(4, 0);
        World.Frames(1);
        Assert.True(ListWindow.IsOpen);
        World.Goto(7, 0);
        World.Frames(1);
        Assert.False(ListWindow.IsOpen);
    }

    [Fact]
    public void HidingNearbyAndTwinsIsCounted()
    {
        Build();
        // A second Swamp at 80 m makes the one at 15 m a twin; with HideTwins on by default the
        // nearer is hidden and counted.
        World.Portal("Swamp", 80, 0);
        Wait(1.2f);
        Open();
        Assert.Contains("Ignored (0) / BlackForest / 72 m / Swamp / 80 m / Ёлка / 42 m / Known portals: 5   ·   Hidden nearby: 1 |", Screen);
        Mod.Set("List.HideNearby", "true");
        // Nearby hiding at 50 also drops Ёлка at 42 m, so two are hidden.
        Mod.Set("List.HideNearbyDistance", "50");
        World.Frames(1);
        Assert.Contains("Ignored (0) / BlackForest / 72 m / Swamp / 80 m / Known portals: 5   ·   Hidden nearby: 2 |", Screen);
        Mod.Set("List.HideNearby", "false");
        // With both off, the two Swamps show together and no hidden count appears.
        Mod.Set("List.HideTwins", "false");
        World.Frames(1);
        Assert.Contains("Swamp / 15 m / Swamp / 80 m / Ёлка / 42 m / Known portals: 5 |", Screen);
    }

    [Fact]
    public void TheOpenListHoldsTheGamesInputBackTillTwoFramesAfter()
    {
        Build();
        var bar = Object.FindObjectsOfType<HotkeyBar>().Single();
        var panel = Object.FindObjectsOfType<ConnectPanel>().Single().m_root.gameObject;
        Open();
        Assert.True(TextInput.IsVisible());
        int icons = bar.m_iconUpdates;
        // While the list is open the hotbar ignores Alpha1 yet still refreshes its icons; Mouse0
        // still reads as held and the wheel reads 0.
        Input.Hold(KeyCode.Alpha1, KeyCode.Mouse0);
        Input.SetScroll(120);
        World.Frames(1);
        Assert.Equal(0, bar.m_lastUsed);
        Assert.True(bar.m_iconUpdates > icons);
        Assert.False(Input.GetKey(KeyCode.Alpha1));
        Assert.True(Input.GetKey(KeyCode.Mouse0));
        Assert.Equal(0f, ZInput.GetMouseScrollWheel());
        Input.Hold();
        World.Frames(1);

        // With no map, Tab is only the inventory's key; F2 (rename in the list) leaves the connection panel be.
        Game.m_noMap = true;
        World.Press("Tab");
        Game.m_noMap = false;
        Assert.False(InventoryGui.IsVisible());
        World.Press("F2");
        Assert.False(panel.activeSelf);
        World.Press("Escape");

        ListWindow.Close();
        // For two frames after closing, TextInput still reports visible; on the third it does not,
        // and Alpha1 reaches the hotbar again.
        World.Frames(2);
        Assert.True(TextInput.IsVisible());
        World.Frames(1);
        Assert.False(TextInput.IsVisible());
        World.Press("Alpha1");
        Assert.Equal(1, bar.m_lastUsed);
    }
}

public class DestinationsTests
{
    static PortalEntry E(string name, float x, float z = 0) => new() { Name = name, Position = new Vector3(x, 0, z) };

    /// <summary>
    /// Start at (0, 0, 1) is the portal in use, next to the origin; Gone is marked removed.
    /// </summary>
    static readonly PortalEntry Start = E("Start", 0, 1), Swamp = E("Swamp", 10), Ёж = E("ёж", 50), Ёлка = E("Ёлка", 200),
        Alpha = E("Alpha", 260), Zed = E("Zed", 5), Gone = new() { Name = "Gone", Position = new Vector3(30, 0, 0), Removed = true };
    static readonly PortalEntry[] Known = { Start, Swamp, Ёж, Ёлка, Alpha, Zed, Gone };

    /// <summary>
    /// Lists from the portal at the origin for a viewer at x 300, with Swamp as the favourite and
    /// Zed as the ignored entry.
    /// </summary>
    static string Names(ListOptions o, out int hidden) =>
        string.Join(",", Destinations.List(Known, Vector3.zero, new Vector3(300, 0, 0), o,
            key => key == Swamp.Key, e => e == Zed, out hidden).Select(e => e.Name));

    [Fact]
    public void ListHidesSearchesAndSorts()
    {
        // Not the portal in use, nor a removed or ignored one; the favorite first, then by name.
        Assert.Equal("Swamp,Alpha,ёж,Ёлка", Names(new ListOptions(), out var hidden));
        Assert.Equal(0, hidden);
        Assert.Equal("Alpha,Swamp,ёж,Ёлка", Names(new ListOptions { FavoritesFirst = false }, out _));
        // Nearby hiding counts what it drops, and leaves the Ignored tab alone.
        Assert.Equal("Alpha,ёж,Ёлка", Names(new ListOptions { HideNearby = true }, out hidden));
        Assert.Equal(1, hidden);
        Assert.Equal("Zed", Names(new ListOptions { Tab = ListTab.Ignored, HideNearby = true }, out hidden));
        Assert.Equal(0, hidden);
        Assert.Equal("Swamp", Names(new ListOptions { Tab = ListTab.Favorites }, out _));
        // ё folds to е, and case is ignored.
        Assert.Equal("ёж,Ёлка", Names(new ListOptions { Search = " Е " }, out _));
        // Distances from the viewer, at 300.
        Assert.Equal("Swamp,Alpha,Ёлка,ёж", Names(new ListOptions { Sort = SortMode.Nearest }, out _));
        // The Nearest order above reads Alpha 40, Ёлка 100, ёж 250, Swamp 290 from x 300; here it
        // is reversed, with the favourite Swamp still first.
        Assert.Equal("Swamp,ёж,Ёлка,Alpha", Names(new ListOptions { Sort = SortMode.Farthest }, out _));
    }

    [Fact]
    public void RemoveNearerTwinsKeepsTheFarthestOfEachName()
    {
        var far = E("Home", 100);
        var list = new List<PortalEntry> { E("Home", 10), far, E("home", 50), E("Ёж", 5), E("еж", 6), E("", 1), E("<b></b>", 2) };
        // Three go: Home at 10 and home at 50 lose to Home at 100 regardless of case, and Ёж at 5
        // loses to еж at 6; the empty name and the markup-only one both stay, and the survivors
        // keep their order.
        Assert.Equal(3, Destinations.RemoveNearerTwins(list, Vector3.zero));
        Assert.Equal(new[] { "Home", "еж", "", "<b></b>" }, list.Select(e => e.Name));
        Assert.Same(far, list[0]);
    }

    [Fact]
    public void StepAndScrollToStayInBounds()
    {
        // Step clamps to 0..count-1, so 1 + 8 stops at 4, and gives -1 on an empty list.
        Assert.Equal(0, Destinations.Step(0, -1, 5));
        Assert.Equal(3, Destinations.Step(2, 1, 5));
        Assert.Equal(4, Destinations.Step(1, 8, 5));
        Assert.Equal(-1, Destinations.Step(2, 1, 0));

        // Rows of 34 every 38, a view of 100.
        Assert.Equal(50f, Destinations.ScrollTo(-1, 38, 34, 100, 50));
        // Row 1 spans 38 to 72, above a view starting at 50, so the view moves up to 38; row 2, 76
        // to 110, already fits in 50 to 150; row 5, 190 to 224, needs 224 - 100 = 124; index -1
        // leaves 50.
        Assert.Equal(38f, Destinations.ScrollTo(1, 38, 34, 100, 50));
        Assert.Equal(50f, Destinations.ScrollTo(2, 38, 34, 100, 50));
        Assert.Equal(124f, Destinations.ScrollTo(5, 38, 34, 100, 50));
    }
}
