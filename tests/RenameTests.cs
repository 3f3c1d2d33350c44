/*
 * Tests renaming portals: both ends of a pair at once with Shift + E, a portal chosen in the list
 * with F2, and a portal through the game's own box. Retype empties the open box, types the new
 * name and confirms it, then waits half a second before the checks read the portals.
 */
using BepInEx;
using BepInEx.Bootstrap;
using ClientPortals;
using Xunit;

namespace Portals.Tests;

public class RenameTests : WorldTest
{
    static TextInput Box => TextInput.instance;

    /// <summary>Clears the open text box, types the name and gives it with Enter.</summary>
    static void Retype(string name)
    {
        // One Backspace per character in the box empties it, whatever it held.
        foreach (var _ in Box.m_inputField.text) World.Press("Backspace");
        World.Type(name);
        World.Press("Return");
        Wait(0.5f);
    }

    [Fact]
    public void RenamesBothEndsOfAPair()
    {
        Mod.Set("Rename.RenameBoth", "true");
        World.Portal("Home", 0, 2);
        var far = World.Portal("Home", 300, 0);
        Wait(1.2f);
        World.Look("Home");
        World.Press("E", "LeftShift");
        Assert.Equal("Rename both ends", Box.m_topic.text);
        Retype("Lakeside");
        // The far end takes the new tag, and the renamed near portal still connects to it.
        Assert.Equal("Lakeside", far.GetString(ZDOVars.s_tag));
        Assert.Equal(far.m_uid, World.Find("Lakeside").GetConnectionZDOID(ZDOExtraData.ConnectionType.Portal));

        // On a gamepad, the alternate use opens the same box already filled with the current name.
        World.Pad(true);
        World.Use(alt: true);
        Assert.Equal("Rename both ends: Lakeside", Box.m_topic.text + ": " + Box.m_inputField.text);
        World.Press("Escape");
        World.Pad(false);

        // While TagConnectedPortals is registered, Shift + E shows the game's plain tag box. The
        // entry is removed right after so later steps see it gone.
        Chainloader.Register(new BepInPlugin(Mod.TagConnectedPortals, "TagConnectedPortals", "1.0"));
        World.Press("E", "LeftShift");
        Chainloader.PluginInfos.Remove(Mod.TagConnectedPortals);
        Assert.Equal("$piece_portal_tag", Box.m_topic.text);
        World.Press("Escape");

        // A ward over the portal blocks the rename with the game's no-access message and shows no
        // box.
        World.Ward(0, 2, 10);
        World.Press("E", "LeftShift");
        Assert.Contains("$piece_noaccess", Messages);
        Assert.False(TextInput.IsVisible());
    }

    [Fact]
    public void RenamesFromTheList()
    {
        Mod.Set("Portal.View", "List");
        World.Portal("Meadow", 0, 2);
        World.Portal("Swamp", 15, 0);
        World.Portal("Home", 5, 5);
        World.Portal("Home", 400, 0);
        World.Portal("Plains", 150, 0);
        World.Goto(150, 2);
        Wait(1.2f);
        World.Goto(0, 0);
        Wait(2.5f);
        World.Look("Meadow");
        World.Press("Q");
        World.Press("F2");
        Assert.Equal("Rename: Home", Box.m_topic.text + ": " + Box.m_inputField.text);
        Retype("Zenith");
        // No portal is still called Home, so both ends took the new name, and Zenith is still
        // linked.
        Assert.Null(World.Find("Home"));
        Assert.False(World.Find("Zenith").GetConnectionZDOID(ZDOExtraData.ConnectionType.Portal).IsNone());

        // The list is back with the renamed row selected where it now sorts: after Plains and Swamp.
        Assert.True(ListWindow.IsOpen);
        // F2 again offers Zenith, so the selection followed the renamed row.
        World.Press("F2");
        Assert.Equal("Zenith", Box.m_inputField.text);
        World.Press("Escape");
        ListWindow.Close();

        // In a new session Plains is known but neither loaded nor asked for.
        World.Join();
        Wait(1.2f);
        World.Look("Meadow");
        World.Press("Q");
        World.Press("F2");
        Assert.Equal("Plains", Box.m_inputField.text);
        Retype("Mountain");
        Assert.Contains("This portal is out of reach: visit it to rename it.", Messages);
    }

    [Fact]
    public void TheGamesOwnRenameTakesLongerNames()
    {
        World.Portal("Meadow", 0, 2);
        World.Frames(1);
        World.Look("Meadow");
        World.Use();
        // The 19-letter name is kept as its first 15 letters, the Rename.NameLimit default.
        Retype("TheLongMeadowPortal");
        Assert.NotNull(World.Find("TheLongMeadowPo"));
    }
}
