using System.Linq;
using ClientPortals;
using UnityEngine;
using Xunit;

namespace Portals.Tests;

public class TableTests : WorldTest
{
    static string[] Known() => Journal.Current.Known.Select(e => e.Name).OrderBy(n => n).ToArray();

    static MapTable Table() => World.Player.GetHoverObject().GetComponentInParent<MapTable>();

    /// <summary>Meadow and Swamp are known, and the crosshair rests on the table away from them.</summary>
    static void AtTable()
    {
        World.Portal("Meadow", 10, 0);
        World.Portal("Swamp", 0, 12);
        World.Table(60, 0);
        Wait(1.2f);
        ToTable();
    }

    static void ToTable()
    {
        World.Goto(60, 0);
        World.Look("table");
    }

    [Fact]
    public void WritingRecordsTheKnownPortals()
    {
        AtTable();
        World.Write();
        Assert.Contains("New portals recorded on the table: 2", Messages);
        Assert.EndsWith("\nPortals recorded: 2", Table().GetReadHoverText());
        Assert.EndsWith("\nPortals recorded: 2", Table().GetWriteHoverText());
    }

    [Fact]
    public void ReadingLearnsWhatIsNewAndWhatWasRemoved()
    {
        AtTable();
        World.Write();
        var first = World.Player.m_customData;

        // Another character learns both from the table, and only once.
        World.Join(false);
        ToTable();
        World.Use();
        World.Use();
        Assert.Equal(new[] { "Meadow", "Swamp" }, Known());
        Assert.Single(Messages, "Portals learned from the table: 2");

        // Meadow goes while the first character is away; the second sees it go and records that.
        World.Goto(0, 0);
        Wait(1.2f);
        World.Destroy("Meadow");
        ToTable();
        World.Write();
        // The first character comes back with its saved data and reads Meadow as removed.
        World.Join(false);
        World.Player.m_customData = first;
        ToTable();
        Assert.Equal(new[] { "Meadow", "Swamp" }, Known());
        World.Use();
        Assert.Equal(new[] { "Swamp" }, Known());
    }

    [Fact]
    public void OnlyYourOwnEmptyHandedReadCounts()
    {
        AtTable();
        World.Write();
        World.Join(false);
        ToTable();
        var table = Table();

        table.OnRead(table.m_readSwitch, World.Player, new ItemDrop.ItemData(), true);
        table.OnRead(table.m_readSwitch, new GameObject("Other").AddComponent<Player>(), null, true);
        Mod.Set("Learning.CartographyTable", "false");
        World.Use();
        Assert.Empty(Known());
        Assert.DoesNotContain("recorded", table.GetReadHoverText());
    }
}
