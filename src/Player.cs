/*
 * Drives one player from its Joycon. The player moves by stick, collects four pickups on
 * collision, then hooks to a free door and must enter a shuffled sequence of those pickups plus
 * four arrows. Update sends input to movement or to key entry depending on HookedDoor. Key entry
 * goes through CheckCurrentInput, which either finishes by freeing the door and destroying the
 * player, or calls HasLostGame, which triggers the door's blast and lets the player move again.
 */
using System.Collections.Generic;
using UnityEngine;

public class Player : MonoBehaviour
{
    public float Speed = 7;

    public PlayerID CurrentPlayerId;

    public Rigidbody PlayerRigidBody;
    /// <summary>
    /// Set while the player is entering a code at a door. Update uses it to choose between movement
    /// and key entry, and Door.EmitPowerShock uses it to spare such players.
    /// </summary>
    public Door HookedDoor { get; private set; }
    /// <summary>
    /// Index in PickupItems of the next value to enter. It is reset only by HasLostGame.
    /// </summary>
    private int _answerIndex;
    private bool _isInCodeEnterMode = false;
    /// <summary>
    /// Collected pickup ids in the order they were picked up. On hooking a door the list grows to
    /// eight with the arrow ids and is shuffled in place, becoming the answer sequence.
    /// </summary>
    public List<PickupID> PickupItems = new List<PickupID>();
    private Joycon _joyconReference;

    private readonly List<PickupID> _arrowKeys = new List<PickupID>()
    {
        PickupID.Up,
        PickupID.Right,
        PickupID.Down,
        PickupID.Left
    };
    
    public void Start()
    {
        var index = (int) CurrentPlayerId;
        // Controllers are matched to players by the PlayerID value. Without a controller at that
        // index the reference stays null, and Update does nothing.
        if (JoyconManager.Instance.j.Count > index)
        {
            _joyconReference = JoyconManager.Instance.j[index];
        }

        if (_joyconReference != null)
        {
            _joyconReference.SetRumble(160, 320, 0.6f, 20);
        }
    }

    public void Update()
    {
        if (_joyconReference == null)
        {
            return;
        }

        var stick = _joyconReference.GetStick();
        
        // While hooked, the stick enters codes instead of moving the player.
        if (HookedDoor != null)
        {
            HandleKeyInput(stick);
            return;
        }
        
        HandlePlayerMovement(stick);
    }

    void OnCollisionEnter(Collision collision)
    {
        var pickupItem = collision.transform.GetComponent<PickupItem>();
        var door = collision.transform.GetComponent<Door>();
        // Computed before this collision's pickup is added, so the fourth pickup is still taken.
        // Later pickups only show a hint and stay in the scene.
        var hasAcquiredAllRuins = PickupItems.Count >= 4;
        if (pickupItem != null)
        {
            if (!hasAcquiredAllRuins)
            {
                Debug.LogFormat("Pickup {0} collided with {1}", CurrentPlayerId, pickupItem.CurrentPickupId);
                PickupItems.Add(pickupItem.CurrentPickupId);
                FSGSingleton<UIManager>.Instance.HUDUI.AnimatePickup(CurrentPlayerId, pickupItem.CurrentPickupId, PickupItems.Count-1, transform.position);
                Destroy(pickupItem.gameObject);
                // After the second pickup this reads "Collect 2 more ruins."
                FSGSingleton<UIManager>.Instance.HUDUI.SetInstruction(CurrentPlayerId, $"Collect {4 - PickupItems.Count} more ruins.");
            }
            else
            {
                FSGSingleton<UIManager>.Instance.HUDUI.SetInstruction(CurrentPlayerId, "Go to a Vault door!");
            }
        }
        else if (door != null)
        {
            // IsBusy lets one player use a door at a time. It is cleared again on both success and
            // failure.
            if (hasAcquiredAllRuins && !door.IsBusy)
            {
                HookedDoor = door;
                _isInCodeEnterMode = true;
                HookedDoor.IsBusy = true;
                // Arrows are added only at exactly four items. A re-hook after a failed attempt,
                // with eight already held, does not add them again, but the list is reshuffled
                // each time.
                if (PickupItems.Count == 4)
                {
                    PickupItems.AddRange(_arrowKeys);    
                }
                GameConstants.ShuffleList(PickupItems);
                // Position and rotation are frozen so the player stays at the door during entry.
                // HasLostGame releases the position again.
                PlayerRigidBody.constraints = RigidbodyConstraints.FreezePosition |
                                              RigidbodyConstraints.FreezeRotationX |
                                              RigidbodyConstraints.FreezeRotationY |
                                              RigidbodyConstraints.FreezeRotationZ;
                FSGSingleton<UIManager>.Instance.HUDUI.ShowSequence(CurrentPlayerId, PickupItems, true);
                Debug.LogFormat("Door: {0} collided with {1}", CurrentPlayerId, collision.transform.name);
                FSGSingleton<UIManager>.Instance.HUDUI.SetInstruction(CurrentPlayerId, "Enter the sequence to open vault!");
            }
            else
            {
                Debug.LogFormat("Cannot go to door yet");
                FSGSingleton<UIManager>.Instance.HUDUI.SetInstruction(CurrentPlayerId, hasAcquiredAllRuins ? "This vault is busy" : "Get more ruins first");
            }
        }
    }

    private void HandlePlayerMovement(float[] stickInput)
    {
        Vector3 dir = Vector3.zero;

        if (_joyconReference.isLeft)
        {
            // The left and right controllers read their stick axes rotated opposite ways. The step
            // is scaled by Speed and frame time, so a stick value of 1 at Speed 7 moves 7 units
            // per second.
            dir = new Vector3(-stickInput[1], 0, stickInput[0]) * Speed * Time.deltaTime;
        }
        else
        {
            dir = new Vector3(stickInput[1], 0, -stickInput[0]) * Speed * Time.deltaTime;
        }
         
        PlayerRigidBody.MovePosition(transform.position + dir);
        // LookRotation is skipped for a zero vector, which has no direction.
        if (dir.sqrMagnitude > 0f)
        {
            transform.rotation = Quaternion.LookRotation(dir);
        }
    }

    private void HandleKeyInput(float[] stickInput)
    {
        if (!_isInCodeEnterMode)
        {
            return;
        }

        // The two controllers map directions differently. A stick past 0.8 on an axis gives an
        // arrow id, and each D-pad button picks one HUD slot through GetPickupId. A held stick
        // calls CheckCurrentInput every frame, while buttons fire only on the frame they go down.
        if (_joyconReference.isLeft)
        {
            if (stickInput[0] > 0.8f)
            {
                CheckCurrentInput(PickupID.Up);
            }

            if (stickInput[0] < -0.8f)
            {
                CheckCurrentInput(PickupID.Down);
            }

            if (stickInput[1] > 0.8f)
            {
                CheckCurrentInput(PickupID.Left);
            }

            if (stickInput[1] < -0.8f)
            {
                CheckCurrentInput(PickupID.Right);
            }

            if (_joyconReference.GetButtonDown(Joycon.Button.DPAD_UP))
            {
                CheckCurrentInput(FSGSingleton<UIManager>.Instance.HUDUI.GetPickupId(CurrentPlayerId, 0));
            }

            if (_joyconReference.GetButtonDown(Joycon.Button.DPAD_LEFT))
            {
                CheckCurrentInput(FSGSingleton<UIManager>.Instance.HUDUI.GetPickupId(CurrentPlayerId, 3));
            }

            if (_joyconReference.GetButtonDown(Joycon.Button.DPAD_DOWN))
            {
                CheckCurrentInput(FSGSingleton<UIManager>.Instance.HUDUI.GetPickupId(CurrentPlayerId, 2));
            }

            if (_joyconReference.GetButtonDown(Joycon.Button.DPAD_RIGHT))
            {
                CheckCurrentInput(FSGSingleton<UIManager>.Instance.HUDUI.GetPickupId(CurrentPlayerId, 1));
            }
        }
        else
        {
            if (stickInput[0] > 0.8f)
            {
                CheckCurrentInput(PickupID.Down);
            }

            if (stickInput[0] < -0.8f)
            {
                CheckCurrentInput(PickupID.Up);
            }

            if (stickInput[1] > 0.8f)
            {
                CheckCurrentInput(PickupID.Right);
            }

            if (stickInput[1] < -0.8f)
            {
                CheckCurrentInput(PickupID.Left);
            }
            
            if (_joyconReference.GetButtonDown(Joycon.Button.DPAD_UP))
            {
                CheckCurrentInput(FSGSingleton<UIManager>.Instance.HUDUI.GetPickupId(CurrentPlayerId, 2));
            }

            if (_joyconReference.GetButtonDown(Joycon.Button.DPAD_LEFT))
            {
                CheckCurrentInput(FSGSingleton<UIManager>.Instance.HUDUI.GetPickupId(CurrentPlayerId, 1));
            }

            if (_joyconReference.GetButtonDown(Joycon.Button.DPAD_DOWN))
            {
                CheckCurrentInput(FSGSingleton<UIManager>.Instance.HUDUI.GetPickupId(CurrentPlayerId, 0));
            }

            if (_joyconReference.GetButtonDown(Joycon.Button.DPAD_RIGHT))
            {
                CheckCurrentInput(FSGSingleton<UIManager>.Instance.HUDUI.GetPickupId(CurrentPlayerId, 3));
            }
        }
    }

    private void CheckCurrentInput(PickupID mappedPickupId)
    {
        // Ignores input once every entry has been matched.
        if (_answerIndex >= PickupItems.Count)
        {
            return;
        }

        if (PickupItems[_answerIndex] == mappedPickupId)
        {
            FSGSingleton<UIManager>.Instance.HUDUI.UpdateSequence(CurrentPlayerId, _answerIndex);
            _answerIndex++;
            _joyconReference.SetRumble(160, 320, 0.6f, 100);
            Debug.LogFormat("Correct answer - Move to answer index: {0}", _answerIndex);
            // An index past the last entry means all eight values were entered. Destroy takes
            // effect at the end of the frame, so the HUD calls after it still run.
            if (_answerIndex > PickupItems.Count - 1)
            {
                HookedDoor.IsBusy = false;
                Destroy(gameObject);
                FSGSingleton<UIManager>.Instance.HUDUI.ShowSequence(CurrentPlayerId, PickupItems, false);
                //go into vault
                Debug.LogFormat("TODO All good - go into vault");
                FSGSingleton<UIManager>.Instance.HUDUI.SetInstruction(CurrentPlayerId, "You're safe at home!");
            }
        }
        else if (mappedPickupId == PickupID.Left || mappedPickupId == PickupID.Up || mappedPickupId == PickupID.Right|| mappedPickupId == PickupID.Down)
        {
            // A wrong arrow is only logged and leaves the index unchanged. Only a wrong pickup id
            // ends the attempt.
            Debug.LogFormat("This is your luckiest day - game design at 2:37am made us kind hearted and you dont die. ({0} but I want {1})", mappedPickupId, PickupItems[_answerIndex]);
        }
        else
        {
            FSGSingleton<UIManager>.Instance.HUDUI.SetInstruction(CurrentPlayerId, "Nooooooooooooooo!!");
            Debug.LogWarningFormat("You pressed {0} but I want {1}", mappedPickupId, PickupItems[_answerIndex]);
            HasLostGame();
        }
    }

    private void HasLostGame()
    {
        Debug.LogFormat("Lost game on answer index: {0}", _answerIndex);
        // Resetting the index means the next hook starts the sequence again from its first entry.
        _answerIndex = 0;
        _isInCodeEnterMode = false;
        if (HookedDoor != null)
        {
            HookedDoor.IsBusy = false;
            // The door is released before the blast. The blast pushes this player too, since it
            // passes itself as the player not to spare.
            HookedDoor.EmitPowerShock(this);
            _joyconReference.SetRumble(160, 320, 0.6f, 400);
            // Only rotation stays frozen, so the player can move again.
            PlayerRigidBody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
            FSGSingleton<UIManager>.Instance.HUDUI.ShowSequence(CurrentPlayerId, PickupItems, false);

            HookedDoor = null;
        }
    }
    
    public void Init()
    {
        // Uses the same upper-exclusive bounds as PickupItem.Init, and needs GameManager.Start to
        // have created RandomInstance.
        var x = FSGSingleton<GameManager>.Instance.RandomInstance.Next(FSGSingleton<GameManager>.Instance.XBounds.x,
            FSGSingleton<GameManager>.Instance.XBounds.y);
        var y = FSGSingleton<GameManager>.Instance.RandomInstance.Next(FSGSingleton<GameManager>.Instance.yBounds.x,
            FSGSingleton<GameManager>.Instance.yBounds.y);
        var z = FSGSingleton<GameManager>.Instance.RandomInstance.Next(FSGSingleton<GameManager>.Instance.ZBounds.x,
            FSGSingleton<GameManager>.Instance.ZBounds.y);

        // position
        transform.position = new Vector3(x, y, z);
    }
}
