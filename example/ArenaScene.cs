/*
 * Builds the root objects that Scene.Load takes: a GameManager set up with the arena's bounds, one
 * placeholder sprite and texture per PickupID, four doors, and the player and pickup prefabs; a
 * JoyconManager holding four pads; and a HUD that UIManager points to. Scene objects go through
 * Add, which creates each object and records it in the returned list. Prefabs are made as bare
 * GameObjects that are never added, so they stay out of the scene until Instantiate copies them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scene that Unity would load: the GameManager with its doors, prefabs and placeholder art,
/// four connected stand-in Joy-Cons (left, right, left, right), and the HUD.
/// </summary>
public static class ArenaScene
{
    public static List<GameObject> Build()
    {
        var scene = new List<GameObject>();
        var manager = Add<GameManager>(scene, "GameManager");
        manager.XBounds = new Vector2Int(-8, 9);
        manager.yBounds = new Vector2Int(0, 1);
        manager.ZBounds = new Vector2Int(-8, 9);
        var pickupIds = Enum.GetValues<PickupID>();
        // Each sprite is named after its PickupID, so when a HUD image is given a sprite it prints
        // that pickup's name.
        manager.PickupItems2DSprites = pickupIds.Select(id => new Sprite { name = id.ToString() }).ToArray();
        manager.PickupItems3DTextures = pickupIds.Select(id => new Texture { name = id.ToString() }).ToArray<Texture>();

        // Clockwise from the top, outside the bounds.
        var doorPositions = new[] { new Vector3(0, 0, 12), new Vector3(12, 0, 0), new Vector3(0, 0, -12), new Vector3(-12, 0, 0) };
        var doors = new Door[4];
        for (var i = 0; i < doors.Length; i++)
        {
            // Door i takes DoorID i as its name and id, and doorPositions[i] as its place, so the
            // door with DoorID 0 stands at (0, 0, 12).
            doors[i] = Add<Door>(scene, ((DoorID) i).ToString());
            doors[i].CurrentDoorId = (DoorID) i;
            doors[i].transform.position = doorPositions[i];
            // With the stub's default player radius of 0.5, a player touches a door once the
            // centres are within 2 units of each other.
            doors[i].gameObject.AddComponent<SphereCollider>().radius = 1.5f;
        }

        (manager.Door1, manager.Door2, manager.Door3, manager.Door4) = (doors[0], doors[1], doors[2], doors[3]);

        // Prefabs stay out of the scene.
        for (var i = 0; i < manager.PlayersPrefabs.Length; i++)
        {
            var player = new GameObject($"Player{i + 1}").AddComponent<Player>();
            player.CurrentPlayerId = (PlayerID) i;
            // Doors and pickups have no Rigidbody, and Physics.Step reports a contact only when
            // one of the two objects has one, so the players' bodies are what make contacts
            // register.
            player.PlayerRigidBody = player.gameObject.AddComponent<Rigidbody>();
            player.gameObject.AddComponent<SphereCollider>();
            manager.PlayersPrefabs[i] = player;
        }

        var pickup = new GameObject("Pickup").AddComponent<PickupItem>();
        pickup.MeshRendererInstance = pickup.gameObject.AddComponent<MeshRenderer>();
        pickup.MeshRendererInstance.material = new Material { name = "Rune" };
        pickup.gameObject.AddComponent<SphereCollider>();
        manager.PickupItemPrefab = pickup;

        var joycons = Add<JoyconManager>(scene, "JoyconManager");
        // Pads 0 and 2 are left Joy-Cons and pads 1 and 3 are right ones.
        for (var i = 0; i < 4; i++)
        {
            joycons.j.Add(new Joycon(i % 2 == 0));
        }

        var hud = Add<HUDUI>(scene, "HUD");
        Add<UIManager>(scene, "UIManager").HUDUI = hud;
        for (var p = 0; p < hud.Panels.Length; p++)
        {
            // The Panels array starts with null entries, so each panel is created here before it
            // is filled.
            var panel = hud.Panels[p] = new HUDUI.Panel();
            panel.Instruction = Add<Text>(scene, $"P{p + 1} Instruction");
            for (var s = 0; s < panel.Slots.Length; s++)
            {
                // The slot's Image and its PickupHudId share one GameObject, named for example "P1
                // Slot0".
                panel.Slots[s] = Add<Image>(scene, $"P{p + 1} Slot{s}").gameObject.AddComponent<PickupHudId>();
            }

            for (var c = 0; c < panel.Sequence.Length; c++)
            {
                panel.Sequence[c] = Add<Image>(scene, $"P{p + 1} Code{c}");
                // Graphic.Show prints only for objects in the loaded scene, so hiding these before
                // Load prints nothing.
                panel.Sequence[c].enabled = false;
            }
        }

        return scene;
    }

    /// <summary>
    /// The object is added to the list so that Scene.Load includes it, and the new component is
    /// returned for setup.
    /// </summary>
    private static T Add<T>(List<GameObject> scene, string name) where T : Component, new()
    {
        var gameObject = new GameObject(name);
        scene.Add(gameObject);
        return gameObject.AddComponent<T>();
    }
}
