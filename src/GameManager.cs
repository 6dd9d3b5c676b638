/*
 * Singleton that sets up a round. It spawns four pickups per player, then one player per prefab
 * slot. It holds the spawn bounds, the pickup art and the shared generator that PickupItem.Init
 * and Player.Init read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = System.Random;

public class GameManager : FSGSingleton<GameManager>
{
    public Door Door1;
    public Door Door2;
    public Door Door3;
    public Door Door4;

    public Vector2Int XBounds;
    public Vector2Int yBounds;
    public Vector2Int ZBounds;

    [Tooltip("These have to be placed in the same order as PickupID enum")]
    public Sprite[] PickupItems2DSprites;

    [Tooltip("These have to be placed in the same order as PickupID enum")]
    public Texture[] PickupItems3DTextures;

    public Player[] PlayersPrefabs = new Player[4];
    public PickupItem PickupItemPrefab; 
    
    private List<Player> CurrentPlayerList = new List<Player>();
    private List<PickupItem> PickupItems = new List<PickupItem>();
    public Random RandomInstance; 

    void Start()
    {
        // The seed is the current second, so only 60 seeds are possible. Start must run before
        // StartGame, because both Init methods draw from this generator.
        RandomInstance = new Random(DateTime.Now.Second);
    }

    public void StartGame(int playerCount)
    {
        // Two players give eight pickups with ids 0 to 7. Each id also indexes
        // PickupItems3DTextures, so that array needs at least playerCount*4 entries, and
        // playerCount cannot exceed PlayersPrefabs.Length.
        var pickupCount = playerCount * 4;
        for (var i = 0; i < pickupCount; i++)
        {
            // create pickup items
            var pickupItem = Instantiate(PickupItemPrefab);
            pickupItem.Init(i);
            PickupItems.Add(pickupItem);
        }

        for (var i = 0; i < playerCount; i++)
        {
            // create players
            var player = Instantiate(PlayersPrefabs[i]);
            CurrentPlayerList.Add(player);
            player.Init();
        }
    }
}
