/*
 * Tests a trip to a chosen portal: where the player arrives and which way they face, the game
 * rules that refuse a trip, finding a destination that has moved, and coming back when it is gone.
 * AtMeadowKnowingFar places Far at x = 500 facing 90°, walks to within 5 m of it so it is learned,
 * and returns to Meadow at the origin, so Far is known but out of reach.
 */
using System.Linq;
using ClientPortals;
using UnityEngine;
using Xunit;

namespace Portals.Tests;

public class TravelTests : WorldTest
{
    /// <summary>The player stands at the origin beside Meadow and has learned Far, 500 m away and out of reach.</summary>
    static TeleportWorld AtMeadowKnowingFar()
    {
        World.Portal("Meadow", 0, 2);
        World.Portal("Far", 500, 0, 90);
        World.Goto(495, 0);
        Wait(1.2f);
        World.Goto(0, 0);
        Wait(1.2f);
        World.Look("Meadow");
        return World.PortalObject("Meadow");
    }

    /// <summary>
    /// Single throws unless exactly one known entry has this name.
    /// </summary>
    static PortalEntry Known(string name) => Journal.Current.Known.Single(e => e.Name == name);

    [Fact]
    public void ChoosingAPortalTakesYouInFrontOfIt()
    {
        var meadow = AtMeadowKnowingFar();
        // Far's tag changes before the trip, and on arrival the known entry carries the new name,
        // Mountain.
        World.Find("Far").Set(ZDOVars.s_tag, "Mountain");
        Mod.Set("Portal.View", "List");
        World.Press("Q");
        World.Press("Return");
        // One trip at a time: a second choice while travelling is dropped.
        Travel.Go(meadow, Known("Meadow"));
        Wait(9f);
        // Far at x = 500 turned 90° puts the arrival 1 m in front of it, at (501, 1, 0), facing
        // the same way.
        Assert.True(World.Player.transform.position == new Vector3(501, 1, 0));
        Assert.True(Quaternion.Angle(Quaternion.Euler(0, 90, 0), World.Player.transform.rotation) < 1f);
        Assert.Equal(1f, Game.instance.m_playerStats[PlayerStatType.PortalsUsed]);
        Assert.Equal("Mountain", Known("Mountain").Name);

        // Right after arriving the portal at hand doesn't send you on; a little later it does.
        World.Enter("Mountain");
        Assert.False(Picker.IsOpen);
        Wait(3f);
        World.Enter("Mountain");
        Assert.True(Picker.IsOpen);
    }

    [Fact]
    public void TheGameRulesCanStopTheTrip()
    {
        var meadow = AtMeadowKnowingFar();
        var far = Known("Far");
        Messages.Clear();
        // Three refusals in a row: the NoPortals key, NoBossPortals during a boss event, and
        // carrying. Each adds its own game message and starts no trip.
        ZoneSystem.instance.SetGlobalKey(GlobalKeys.NoPortals);
        Travel.Go(meadow, far);
        ZoneSystem.instance.RemoveGlobalKey(GlobalKeys.NoPortals);
        ZoneSystem.instance.SetGlobalKey(GlobalKeys.NoBossPortals);
        RandEventSystem.instance.m_bossEvent = "boss";
        Travel.Go(meadow, far);
        RandEventSystem.instance.m_bossEvent = null;
        World.Carry(true);
        Travel.Go(meadow, far);
        Assert.Equal(new[] { "$msg_blocked", "$msg_blockedbyboss", "$msg_noteleport" }, Messages);
        Assert.False(World.Player.IsTeleporting());

        World.Carry(false);
        // With nothing holding it back, the trip is under way within half a second.
        Travel.Go(meadow, far);
        Wait(0.5f);
        Assert.True(World.Player.IsTeleporting());
    }

    [Fact]
    public void AMovedDestinationTakesItsFavoriteAlong()
    {
        AtMeadowKnowingFar();
        var far = Known("Far");
        // Far becomes a favorite. After a new join it is moved 30 m along z and is found there by
        // place and name, landing the player at (501, 1, 30). The favorite moves to the new
        // position's key, and the old key is no longer known.
        Journal.ToggleFavorite(far.Key);
        // A new session: the mod no longer knows Far by its id, only by its place and name.
        World.Join();
        World.Move("Far", 500, 30);
        Travel.Go(World.PortalObject("Meadow"), far);
        Wait(11f);
        Assert.True(World.Player.transform.position == new Vector3(501, 1, 30));
        var moved = PortalPos.Of(new Vector3(500, 0, 30));
        Assert.True(Journal.IsFavorite(moved));
        Assert.False(Journal.Current.Knows(far.Key));
    }

    [Fact]
    public void AGoneDestinationBringsYouBack()
    {
        AtMeadowKnowingFar();
        var far = Known("Far");
        World.Join();
        // With Far destroyed, the player is still teleporting after 10 s. After 10 s more they are
        // back in front of Meadow at (0, 1, 3), and Far is dropped from the list.
        World.Destroy("Far");
        Travel.Go(World.PortalObject("Meadow"), far);
        Wait(10f);
        Assert.True(World.Player.IsTeleporting());
        Wait(10f);
        Assert.True(World.Player.transform.position == new Vector3(0, 1, 3));
        Assert.Contains("Portal Far is gone, so you are back where you started. Removed from your list.", Messages);
        Assert.False(Journal.Current.Knows(far.Key));
    }
}
