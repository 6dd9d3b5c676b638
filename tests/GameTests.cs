/*
 * Drives whole games through Arena helpers: starting with a number of players, steering pads,
 * collecting pickups, hooking players to vault doors and entering codes. Each test then checks
 * pickups, HUD text and images, door state, positions and velocities. A door accepts a player only
 * once they hold four collected pickups. Hooking adds the four arrow IDs to the player's
 * PickupItems, giving the eight-entry code shown on the HUD. Entering the whole code removes the
 * player and frees the door. A wrong arrow is simply refused, but a wrong pickup unhooks the
 * player, frees the door and pushes players away.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class GameTests
{
    /// <summary>
    /// The four direction IDs, used below to tell the added arrows apart from collected pickups.
    /// </summary>
    private static readonly PickupID[] Arrows = { PickupID.Up, PickupID.Down, PickupID.Left, PickupID.Right };

    [Fact]
    public void StartGame_PlacesPickupsAndPlayersInsideTheBounds()
    {
        var players = Arena.Start(3);
        var manager = FSGSingleton<GameManager>.Instance;
        var pickups = Object.FindObjectsOfType<PickupItem>();

        // Twelve pickups appear. Each one's name, ID and texture name follow its index, so pickup
        // i carries PickupID i.
        Assert.Equal(12, pickups.Length);
        for (var i = 0; i < pickups.Length; i++)
        {
            Assert.Equal($"Pickup_{i}", pickups[i].name);
            Assert.Equal((PickupID) i, pickups[i].CurrentPickupId);
            Assert.Equal(((PickupID) i).ToString(), pickups[i].MeshRendererInstance.material.mainTexture.name);
        }

        Assert.Equal(3, players.Length);
        foreach (var position in pickups.Concat<Component>(players).Select(c => c.transform.position))
        {
            // Every pickup and player must lie inside the manager's bounds, with the upper limit
            // one short of each bound's y.
            Assert.InRange(position.x, manager.XBounds.x, manager.XBounds.y - 1);
            Assert.InRange(position.z, manager.ZBounds.x, manager.ZBounds.y - 1);
        }

        // Rumble appears three times in the console, the same count as the players started.
        Assert.Equal(3, Regex.Matches(Arena.Output.ToString(), "Rumble").Count);
    }

    [Fact]
    public void Stick_MovesThePlayerAndTurnsItItsWay()
    {
        var players = Arena.Start(2);
        var starts = players.Select(p => p.transform.position).ToArray();
        Arena.Pad(players[0]).SetStick(0, 1);
        Arena.Pad(players[1]).SetStick(1, 0);
        Arena.Frames(10);

        // Speed 7 for 0.2 s: the left controller's Y goes to -x, the right one's X to -z.
        Assert.Equal(starts[0].x - 1.4f, players[0].transform.position.x, 3);
        Assert.Equal(starts[1].z - 1.4f, players[1].transform.position.z, 3);
        // Player 0 ends up with a y angle of 270 and player 1 with 180.
        Assert.Equal(270, players[0].transform.rotation.eulerAngles.y, 2);
        Assert.Equal(180, players[1].transform.rotation.eulerAngles.y, 2);

        // With the stick released, five frames leave the heading as it was.
        Arena.Pad(players[0]).SetStick(0, 0);
        var rotation = players[0].transform.rotation;
        Arena.Frames(5);
        Assert.Equal(rotation, players[0].transform.rotation);
    }

    [Fact]
    public void TouchingPickups_FillsTheHudSlots_UntilFourAreHeld()
    {
        var player = Arena.Start(2)[0];
        var hud = Arena.Hud(player);
        // After two pickups, the HUD asks for the two still missing. The second Collect call
        // brings the player to four.
        Arena.Collect(player, 2);
        Assert.Equal("Collect 2 more ruins.", hud.Instruction.text);
        Arena.Collect(player);

        // Four pickups remain on the field. Each HUD slot shows the held pickup at the same index,
        // with a sprite named after it.
        Assert.Equal(4, Object.FindObjectsOfType<PickupItem>().Length);
        for (var slot = 0; slot < 4; slot++)
        {
            Assert.Equal(player.PickupItems[slot], hud.Slots[slot].CurrentPickupId);
            Assert.Equal(player.PickupItems[slot].ToString(), hud.Slots[slot].CurrentImage.sprite.name);
        }

        // Walking within 0.5 of a fifth pickup neither takes it nor removes it, and the HUD now
        // points the player to a door.
        var fifth = Object.FindObjectsOfType<PickupItem>()[0];
        Arena.WalkTo(player, fifth.transform.position, 0.5f);
        Assert.Equal(4, player.PickupItems.Count);
        Assert.Contains(fifth, Object.FindObjectsOfType<PickupItem>());
        Assert.Equal("Go to a Vault door!", hud.Instruction.text);
    }

    [Fact]
    public void FourRunesAtAFreeDoor_HookThePlayerAndShowTheCode()
    {
        var player = Arena.Start(1)[0];
        Arena.Collect(player);
        var door = Arena.Hook(player, DoorID.DoorTop);

        Assert.Same(door, player.HookedDoor);
        Assert.True(door.IsBusy);
        // Hooking adds all four arrows, growing the code from four held pickups to eight entries.
        Assert.Equal(Arrows.OrderBy(a => a), player.PickupItems.Where(Arrows.Contains).OrderBy(a => a));
        Assert.Equal(8, player.PickupItems.Count);
        var hud = Arena.Hud(player);
        // Disabled images map to null, so this equality holds only when the HUD has exactly eight
        // images, all enabled, each with the sprite of the matching code entry.
        Assert.Equal(player.PickupItems.Select(id => id.ToString()), hud.Sequence.Select(i => i.enabled ? i.sprite.name : null));
        Assert.Equal("Enter the sequence to open vault!", hud.Instruction.text);

        var position = player.transform.position;
        // A hooked player stays in place under stick input.
        Arena.Pad(player).SetStick(0.5f, 0.5f);
        Arena.Frames(5);
        Assert.Equal(position, player.transform.position);
    }

    [Fact]
    public void DoorRefusesAPlayerWithFewerRunes_OrHeldByAnother()
    {
        var players = Arena.Start(2);
        // Hooking with no pickups leaves the player unhooked, with a prompt to collect more.
        Arena.Hook(players[1], DoorID.DoorTop);
        Assert.Null(players[1].HookedDoor);
        Assert.Equal("Get more ruins first", Arena.Hud(players[1]).Instruction.text);

        Arena.Collect(players[0]);
        Arena.Hook(players[0], DoorID.DoorTop);
        // Once player 0 holds the top door, a fully stocked player 1 is turned away as busy.
        Arena.Collect(players[1]);
        Arena.Hook(players[1], DoorID.DoorTop);
        Assert.Null(players[1].HookedDoor);
        Assert.Equal("This vault is busy", Arena.Hud(players[1]).Instruction.text);
    }

    [Fact]
    public void TheFullCode_SendsThePlayerHomeAndFreesTheDoor_OnEitherController()
    {
        var players = Arena.Start(2);
        Arena.Collect(players[0]);
        var doors = new[] { Arena.Hook(players[0], DoorID.DoorTop), null };
        Arena.Collect(players[1]);
        doors[1] = Arena.Hook(players[1], DoorID.DoorBottom);

        foreach (var player in players)
        {
            var hud = Arena.Hud(player);
            // The code is copied first, so the loop does not depend on PickupItems staying
            // unchanged while entries are made.
            var code = player.PickupItems.ToList();
            for (var i = 0; i < code.Count; i++)
            {
                Arena.Enter(player, code[i]);
                // Each right entry turns its sequence image green. After the last one, the HUD
                // hides them all.
                Assert.Equal(Color.green, hud.Sequence[i].color);
            }

            Assert.Equal("You're safe at home!", hud.Instruction.text);
            Assert.All(hud.Sequence, image => Assert.False(image.enabled));
        }

        // Both players have left the scene, and both doors are free again.
        Assert.Empty(Object.FindObjectsOfType<Player>());
        Assert.All(doors, door => Assert.False(door.IsBusy));
    }

    [Fact]
    public void AWrongArrowCostsNothing_AWrongRuneBlastsAndFreesTheDoor_UntilARehook()
    {
        var player = Arena.Start(1)[0];
        var hud = Arena.Hud(player);
        Arena.Collect(player);
        var door = Arena.Hook(player, DoorID.DoorRight);
        var code = player.PickupItems.ToList();
        Arena.Enter(player, code[0]);

        // An arrow other than the expected second entry is refused without penalty: the player
        // stays hooked and image 1 stays white.
        Arena.Enter(player, Arrows.First(a => a != code[1]));
        Assert.Same(door, player.HookedDoor);
        Assert.Equal(Color.white, hud.Sequence[1].color);

        // A held pickup other than the expected entry triggers the blast message instead. It
        // unhooks the player, frees the door and hides the sequence.
        Arena.Enter(player, hud.Slots.Select(s => s.CurrentPickupId).First(id => id != code[1]));
        Assert.Equal("Nooooooooooooooo!!", hud.Instruction.text);
        Assert.Null(player.HookedDoor);
        Assert.False(door.IsBusy);
        Assert.All(hud.Sequence, image => Assert.False(image.enabled));
        // Fifty frames later, the player is between 4 and 20 units from the door.
        Arena.Frames(50);
        Assert.InRange((player.transform.position - door.transform.position).magnitude, 4, 20);

        // Rehooking needs no new pickups. The same door takes the player back with the same code
        // entries, and every image is reset to white.
        Arena.Hook(player, DoorID.DoorRight);
        Assert.Same(door, player.HookedDoor);
        Assert.Equal(code.OrderBy(id => id), player.PickupItems.OrderBy(id => id));
        Assert.All(hud.Sequence, image => Assert.Equal(Color.white, image.color));
    }

    [Fact]
    public void TheBlast_SparesOnlyPlayersHoldingAnotherDoor()
    {
        var players = Arena.Start(3);
        Arena.Collect(players[0]);
        var top = Arena.Hook(players[0], DoorID.DoorTop);
        Arena.Collect(players[1]);
        Arena.Hook(players[1], DoorID.DoorRight);
        // A radius of 40 puts every player in range, so only holding another door can account for
        // player 1 keeping a zero velocity.
        top.BlastRadius = 40;

        var code = players[0].PickupItems;
        // The first entry is a held pickup other than code[0], which sets off the blast at the top
        // door.
        Arena.Enter(players[0], Arena.Hud(players[0]).Slots.Select(s => s.CurrentPickupId).First(id => id != code[0]));

        Assert.NotEqual(Vector3.zero, players[0].PlayerRigidBody.velocity);
        Assert.Equal(Vector3.zero, players[1].PlayerRigidBody.velocity);
        Assert.NotEqual(Vector3.zero, players[2].PlayerRigidBody.velocity);
    }
}
