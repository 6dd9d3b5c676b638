/*
 * Runs the arena in the console. It loads the scene, runs one frame, then reads commands until
 * input ends. Only press and frames advance time. Stick values and games that have been started
 * take effect in later frames.
 */
using System;
using System.Linq;
using UnityEngine;

// Does Unity's part: loads the arena scene, runs its first frame, then plays it from typed commands.
const float FrameTime = 0.02f;
Scene.Load(ArenaScene.Build());
// This first frame sends Start to every enabled behaviour. Awake already ran during Load.
Scene.RunFrame(FrameTime);
// JoyconManager.Instance is set in its Awake, so it can only be read after Load.
var joycons = JoyconManager.Instance.j;
Console.WriteLine("Commands: start N | stick P X Y | press P BUTTON | frames K | look");

string line;
while ((line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    var command = words.FirstOrDefault();
    if (command == "start" && words.Length == 2 && int.TryParse(words[1], out var count) && count is >= 1 and <= 4)
    {
        // No frame runs here; the new game shows up at the next press or frames command.
        FSGSingleton<GameManager>.Instance.StartGame(count);
    }
    else if (command == "stick" && words.Length == 4 && Pad(words[1], out var pad) &&
             float.TryParse(words[2], out var x) && float.TryParse(words[3], out var y))
    {
        // The stick keeps these values in every later frame until it is set again.
        pad.SetStick(x, y);
    }
    else if (command == "press" && words.Length == 3 && Pad(words[1], out pad) &&
             Enum.TryParse(words[2], out Joycon.Button button) && Enum.IsDefined(button))
    {
        pad.Press(button);
        // Press stores the next frame number, and GetButtonDown is true only in that frame. So the
        // frame run here is the one that sees the press: a press at frame 5 registers in frame 6.
        Scene.RunFrame(FrameTime);
    }
    else if (command == "frames" && words.Length == 2 && int.TryParse(words[1], out var frames) && frames >= 0)
    {
        for (var i = 0; i < frames; i++)
        {
            Scene.RunFrame(FrameTime);
        }
    }
    else if (command == "look" && words.Length == 1)
    {
        // FindObjectsOfType searches only objects in the scene, so prefabs are not listed.
        foreach (var item in UnityEngine.Object.FindObjectsOfType<Player>().Concat<Component>(
                     UnityEngine.Object.FindObjectsOfType<PickupItem>()).Concat(UnityEngine.Object.FindObjectsOfType<Door>()))
        {
            Console.WriteLine($"{item.name} at {item.transform.position}");
        }
    }
    else
    {
        Console.WriteLine($"Not a command: {line}");
    }
}

bool Pad(string player, out Joycon pad)
{
    // "1" to "4" select pads 0 to 3; "3" gives a left pad. Any other text gives null and false.
    pad = int.TryParse(player, out var p) && p is >= 1 and <= 4 ? joycons[p - 1] : null;
    return pad != null;
}
