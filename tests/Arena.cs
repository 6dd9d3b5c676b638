using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in's scene is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's scene with a fixed seed, steering the players by their Joy-Cons.
/// </summary>
internal static class Arena
{
    public const float FrameTime = 0.02f;

    public static StringWriter Output;

    public static GameManager Load()
    {
        Console.SetOut(Output = new StringWriter());
        Scene.Load(ArenaScene.Build());
        Frames(1);
        var manager = FSGSingleton<GameManager>.Instance;
        manager.RandomInstance = new System.Random(1);
        return manager;
    }

    public static Player[] Start(int players)
    {
        Load().StartGame(players);
        Frames(1);
        return UnityEngine.Object.FindObjectsOfType<Player>();
    }

    public static void Frames(int count, float deltaTime = FrameTime)
    {
        for (var i = 0; i < count; i++)
        {
            Scene.RunFrame(deltaTime);
        }
    }

    public static Joycon Pad(Player player) => JoyconManager.Instance.j[(int) player.CurrentPlayerId];

    public static HUDUI.Panel Hud(Player player) =>
        FSGSingleton<UIManager>.Instance.HUDUI.Panels[(int) player.CurrentPlayerId];

    /// <summary>
    /// Holds the stick toward the target, as the controller held sideways maps it, until the
    /// player is within reach or hooked to a door.
    /// </summary>
    public static void WalkTo(Player player, Vector3 target, float reach)
    {
        var pad = Pad(player);
        for (var i = 0; i < 500 && player.HookedDoor == null && (target - player.transform.position).magnitude > reach; i++)
        {
            var way = (target - player.transform.position).normalized;
            pad.SetStick(pad.isLeft ? way.z : -way.z, pad.isLeft ? -way.x : way.x);
            Frames(1);
        }

        pad.SetStick(0, 0);
    }

    public static void Collect(Player player, int runes = 4)
    {
        while (player.PickupItems.Count < runes)
        {
            var nearest = UnityEngine.Object.FindObjectsOfType<PickupItem>()
                .OrderBy(p => (p.transform.position - player.transform.position).magnitude).First();
            WalkTo(player, nearest.transform.position, 0.9f);
        }
    }

    public static Door Hook(Player player, DoorID doorId)
    {
        var door = UnityEngine.Object.FindObjectsOfType<Door>().First(d => d.CurrentDoorId == doorId);
        WalkTo(player, door.transform.position, 1.9f);
        return door;
    }

    /// <summary>
    /// An arrow by a stick push, a rune by the D-pad button of its HUD slot, for one frame.
    /// </summary>
    public static void Enter(Player player, PickupID entry)
    {
        var pad = Pad(player);
        var arrow = Array.IndexOf(new[] { PickupID.Up, PickupID.Down, PickupID.Left, PickupID.Right }, entry);
        if (arrow >= 0)
        {
            // The right controller's stick is inverted against the left's.
            var push = new[] { (1, 0), (-1, 0), (0, 1), (0, -1) }[arrow];
            var sign = pad.isLeft ? 1 : -1;
            pad.SetStick(sign * push.Item1, sign * push.Item2);
        }
        else
        {
            var slot = Array.FindIndex(Hud(player).Slots, s => s.CurrentPickupId == entry);
            var buttons = pad.isLeft
                ? new[] { Joycon.Button.DPAD_UP, Joycon.Button.DPAD_RIGHT, Joycon.Button.DPAD_DOWN, Joycon.Button.DPAD_LEFT }
                : new[] { Joycon.Button.DPAD_DOWN, Joycon.Button.DPAD_LEFT, Joycon.Button.DPAD_UP, Joycon.Button.DPAD_RIGHT };
            pad.Press(buttons[slot]);
        }

        Frames(1);
        pad.SetStick(0, 0);
    }
}
