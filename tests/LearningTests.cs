/*
 * Checks how the client's Journal learns portals: those loaded close by, the far end of a nearby
 * name, renames, removal after a delay or at once on destruction, and an atlas kept per character
 * and world. AtlasTests then drive Atlas directly, with stamps given by hand, through observe,
 * forget, merge, prune and a serialized round trip.
 */
using System.Linq;
using ClientPortals;
using UnityEngine;
using Xunit;

namespace Portals.Tests;

public class LearningTests : WorldTest
{
    /// <summary>
    /// Sorted names, so duplicates such as two Homes show and learning order doesn't matter.
    /// </summary>
    static string[] Known() => Journal.Current.Known.Select(e => e.Name).OrderBy(n => n).ToArray();

    [Fact]
    public void LearnsPortalsNearbyWithTheirOtherEnds()
    {
        var near = World.Portal("Meadow", 10, 0);
        World.Portal("Swamp", 50, 0);
        World.Portal("Home", 5, 5);
        var far = World.Portal("Home", 900, 0);
        Assert.Null(ZDOMan.instance.GetZDO(far.m_uid));

        // The far end isn't loaded: it is asked for, and learned once it has arrived.
        Wait(2.4f);
        // On a client Swamp at 50 m is not learned, while the far Home at 900 is, as the other end
        // of the Home close by.
        Assert.Equal(new[] { "Home", "Home", "Meadow" }, Known());
        Assert.Contains("New portal: Meadow", Messages);

        near.Set(ZDOVars.s_tag, "Plains");
        Wait(1.2f);
        // The rename replaces the entry's name rather than adding a second entry.
        Assert.Equal(new[] { "Home", "Home", "Plains" }, Known());
    }

    [Fact]
    public void HostKnowsEveryLoadedPortal()
    {
        World.Hosting = true;
        World.Portal("Meadow", 10, 0);
        World.Portal("Swamp", 80, 0);
        World.Portal("Home", 5, 5);
        World.Portal("Home", 900, 0);
        Wait(2.4f);
        Assert.Equal(new[] { "Home", "Home", "Meadow", "Swamp" }, Known());
        Assert.Empty(Messages);
    }

    [Fact]
    public void ForgetsPortalsThatAreGone()
    {
        World.Portal("Meadow", 10, 0);
        World.Portal("Swamp", 0, 12);
        Wait(1.2f);
        // At 500 m Meadow is out of reach yet still listed two seconds later; by seven seconds it
        // is dropped with a message.
        World.Move("Meadow", 500, 0);
        Wait(2f);
        Assert.Contains("Meadow", Known());
        Wait(5f);
        Assert.DoesNotContain("Meadow", Known());
        Assert.Contains("Portal Meadow is gone. Removed from your list.", Messages);

        // Destroying a portal drops it at once, with no wait.
        World.Destroy("Swamp");
        Assert.DoesNotContain("Swamp", Known());
        Assert.Contains("Portal Swamp is gone. Removed from your list.", Messages);
    }

    [Fact]
    public void TheAtlasStaysWithTheCharacterInEachWorld()
    {
        World.Portal("Meadow", 10, 0);
        Wait(1.2f);
        var key = Journal.Current.Known.Single().Key;
        Journal.ToggleFavorite(key);

        World.Join();
        Assert.Equal(new[] { "Meadow" }, Known());
        Assert.True(Journal.IsFavorite(key));

        // World 2 starts with an empty atlas for the same character, and an entry under its
        // custom-data key that is not an atlas also leaves the list empty.
        World.Start(false, 2, sameCharacter: true);
        Assert.Empty(Known());

        World.Player.m_customData["ClientPortals.Atlas.2"] = "not an atlas";
        World.Join();
        Assert.Empty(Known());
    }
}

public class AtlasTests
{
    static readonly Vector3 Here = new(10, 0, 20);

    [Fact]
    public void ObserveTellsNewsFromChanges()
    {
        var atlas = new Atlas();
        // Observe is true only for a portal not known before; a 0.02 shift maps to the same key.
        // Each change gets a stamp at least one above the last: 10, 11, 12, then 5 gives 13.
        Assert.True(atlas.Observe(Here, Quaternion.identity, "Meadow", 10));
        Assert.False(atlas.Observe(Here + new Vector3(0.02f, 0, 0), Quaternion.identity, "Meadow", 11));
        Assert.False(atlas.Observe(Here, Quaternion.identity, "Plains", 12));
        Assert.False(atlas.Observe(Here, Quaternion.Euler(0, 90, 0), "Plains", 5));
        atlas.TryGet(PortalPos.Of(Here), out var entry);
        Assert.Equal("Plains", entry.Name);
        Assert.Equal(13, entry.Stamp);

        Assert.True(atlas.Forget(entry.Key, 20));
        Assert.False(atlas.Forget(entry.Key, 21));
        Assert.False(atlas.Knows(entry.Key));
        Assert.True(atlas.Observe(Here, Quaternion.identity, "Plains", 15));
        // Forget at 20 stamps 20, the second Forget changes nothing, and observing again at 15
        // gives 21 on the same entry object.
        Assert.Equal(21, entry.Stamp);
    }

    [Fact]
    public void MergeKeepsTheNewerRecord()
    {
        var mine = new Atlas();
        mine.Observe(Here, Quaternion.identity, "Meadow", 10);
        mine.Observe(-Here, Quaternion.identity, "Swamp", 10);
        var theirs = new Atlas();
        theirs.Observe(Here, Quaternion.identity, "Plains", 10);
        theirs.Observe(-Here, Quaternion.identity, "Swamp", 5);
        theirs.Forget(PortalPos.Of(-Here), 30);
        theirs.Observe(Vector3.one * 100, Quaternion.identity, "Far", 1);

        // The tie at stamp 10 keeps Meadow, and their removal of Swamp at 30 beats mine at 10.
        Assert.Equal(1, mine.Merge(theirs));
        Assert.True(mine.TryGet(PortalPos.Of(Here), out var tie) && tie.Name == "Meadow");
        Assert.False(mine.Knows(PortalPos.Of(-Here)));
        Assert.Equal(0, mine.Merge(theirs));

        // The removed Swamp, stamped 30, is dropped when pruning at 31.
        Assert.Equal(1, mine.PruneRemoved(31));
        Assert.False(mine.TryGet(PortalPos.Of(-Here), out _));
    }

    [Fact]
    public void SerializeRoundTripsAndRefusesOtherData()
    {
        var atlas = new Atlas();
        atlas.Observe(Here, Quaternion.Euler(0, 45, 0), "Meadow", 10);
        atlas.Observe(-Here, Quaternion.identity, "Swamp", 11);
        atlas.Forget(PortalPos.Of(-Here), 12);

        var copy = Atlas.Deserialize(atlas.Serialize());
        Assert.Equal(2, copy.All.Count());
        Assert.True(copy.TryGet(PortalPos.Of(Here), out var e) && e.Name == "Meadow" && e.Stamp == 10);
        Assert.True(Quaternion.Angle(e.Rotation, Quaternion.Euler(0, 45, 0)) < 0.1f);
        Assert.False(copy.Knows(PortalPos.Of(-Here)));

        // A well-formed deflate stream holding 2 where the version is read, then a count of 0.
        var wrongVersion = new System.IO.MemoryStream();
        using (var deflate = new System.IO.Compression.DeflateStream(wrongVersion, System.IO.Compression.CompressionMode.Compress, true))
        using (var w = new System.IO.BinaryWriter(deflate)) { w.Write(2); w.Write(0); }
        Assert.Empty(Atlas.Deserialize(wrongVersion.ToArray()).All);
        Assert.Empty(Atlas.Deserialize(new byte[] { 1, 2, 3 }).All);
    }
}
