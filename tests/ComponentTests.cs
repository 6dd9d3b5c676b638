/*
 * Exercises key-combo, movement and rotation components by building each one in a loaded scene,
 * stepping frames through Arena, then checking positions, angles, key lists and console text.
 * Place and ComboWithItsCode each hand back a ready component. Each test then advances time with
 * Arena.Frames, mostly in steps of Quarter. Place routes console output into Arena.Output, so
 * logged text can be asserted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ComponentTests
{
    private const float Quarter = 0.25f;

    /// <summary>
    /// Swaps the console writer for a fresh one that is also stored in Arena.Output, so output
    /// assertions see only text written after this call. setup runs on the new component before
    /// Scene.Load, so its fields are already set when the scene loads. The component is then
    /// fetched back from the object and returned.
    /// </summary>
    private static T Place<T>(Vector3 position, Quaternion rotation, Action<T> setup) where T : MonoBehaviour, new()
    {
        Console.SetOut(Arena.Output = new StringWriter());
        var gameObject = new GameObject(typeof(T).Name);
        gameObject.transform.position = position;
        gameObject.transform.rotation = rotation;
        setup(gameObject.AddComponent<T>());
        Scene.Load(new[] { gameObject });
        return gameObject.GetComponent<T>();
    }

    /// <summary>
    /// On a player prefab of the example's scene, with the player's four pickups set.
    /// </summary>
    private static KeyCombo ComboWithItsCode()
    {
        // KeyCombo goes on the first player prefab before StartGame, so the spawned player carries
        // it. One frame lets that player appear before FindObjectOfType looks it up.
        var manager = Arena.Load();
        manager.PlayersPrefabs[0].gameObject.AddComponent<KeyCombo>();
        manager.StartGame(1);
        Arena.Frames(1);
        var player = UnityEngine.Object.FindObjectOfType<Player>();
        // The four pickups are assigned before GenerateCodeForSequence, so the code is generated
        // from them.
        player.PickupItems = new List<PickupID> { PickupID.RuinBlue2, PickupID.RuinRed1, PickupID.RuinYellow3, PickupID.RuinPurple4 };
        var combo = player.GetComponent<KeyCombo>();
        combo.GenerateCodeForSequence();
        return combo;
    }

    [Fact]
    public void KeyCombo_EightRightKeysOpenTheDoorOnTheNextFrame()
    {
        var combo = ComboWithItsCode();
        // These four pickups yield eight complete keys, compared sorted because their order is not
        // checked here.
        Assert.Equal(new[] { 1, 7, 10, 12, 16, 17, 18, 19 }, combo.CompleteKeys.OrderBy(k => k));
        // A snapshot is iterated, so the loop does not depend on CompleteKeys staying unchanged
        // while buttons are added.
        foreach (var key in combo.CompleteKeys.ToList())
        {
            combo.AddButton(key);
        }

        // Success is not logged while the keys are entered. Only the following frame logs it and
        // leaves Keys empty.
        Assert.DoesNotContain("Sequence Correct", Arena.Output.ToString());
        Arena.Frames(1);
        Assert.Contains("Sequence Correct: :DDoor Open.", Arena.Output.ToString());
        Assert.Empty(combo.Keys);
    }

    [Fact]
    public void KeyCombo_AWrongKeyOrTheTimerClearsTheAttempt()
    {
        var combo = ComboWithItsCode();
        // Skipping the second key makes the entry out of order, which clears every key entered so
        // far.
        combo.AddButton(combo.CompleteKeys[0]);
        combo.AddButton(combo.CompleteKeys[2]);
        Assert.Empty(combo.Keys);

        combo.AddButton(combo.CompleteKeys[0]);
        // A single entered key survives one 2.5 step, but a second step, five in all, clears it.
        Arena.Frames(1, 2.5f);
        Assert.Single(combo.Keys);
        Arena.Frames(1, 2.5f);
        Assert.Empty(combo.Keys);
    }

    [Fact]
    public void SimpleMovePosition_TakesAnimationTimeForALeg_AndLoopRepeatsIt()
    {
        var mover = Place<SimpleMovePosition>(Vector3.zero, Quaternion.identity, m =>
        {
            m.AnimationAxis = Vector2.one;
            m.AnimationType = SimpleMovePosition.AnimType.Loop;
            m.TargetLocalPosition = new Vector2(4, 2);
        });
        // Looping on both axes toward (4, 2), two quarter-steps give the halfway point (2, 1) and
        // four reach the target. Two more give (1, 0.5), a quarter of the way again, because Loop
        // restarts from the start.
        Arena.Frames(2, Quarter);
        Assert.Equal(new Vector3(2, 1, 0), mover.transform.localPosition);
        Arena.Frames(2, Quarter);
        Assert.Equal(new Vector3(4, 2, 0), mover.transform.localPosition);
        Arena.Frames(2, Quarter);
        Assert.Equal(new Vector3(1, 0.5f, 0), mover.transform.localPosition);
    }

    [Fact]
    public void SimpleMovePosition_NoneStops_PingPongReturns_OneAxisKeepsTheOther()
    {
        // The type is left at its default, and only the x axis is animated toward (4, 9), so y
        // keeps its placed 3.
        var none = Place<SimpleMovePosition>(new Vector3(0, 3, 0), Quaternion.identity, m =>
        {
            m.AnimationAxis = Vector2.right;
            m.TargetLocalPosition = new Vector2(4, 9);
        });
        // After five quarter-steps the component has disabled itself. Four more frames leave it at
        // x 4.
        Arena.Frames(5, Quarter);
        Assert.False(none.enabled);
        Arena.Frames(4, Quarter);
        Assert.Equal(new Vector3(4, 3, 0), none.transform.localPosition);

        // Only y is animated, from -2 to 2, so x stays at the placed 1. The mover reaches 2, then
        // four quarter-steps later is back at -2.
        var pingPong = Place<SimpleMovePosition>(new Vector3(1, 0, 0), Quaternion.identity, m =>
        {
            m.AnimationAxis = Vector2.up;
            m.AnimationType = SimpleMovePosition.AnimType.PingPong;
            m.StartLocalPosition = new Vector2(0, -2);
            m.TargetLocalPosition = new Vector2(0, 2);
        });
        Arena.Frames(5, Quarter);
        Assert.Equal(new Vector3(1, 2, 0), pingPong.transform.localPosition);
        Arena.Frames(4, Quarter);
        Assert.Equal(new Vector3(1, -2, 0), pingPong.transform.localPosition);
    }

    [Fact]
    public void SimpleRotate_LoopTurnsEachStep_FromMinYAngle()
    {
        // The placed y of 80 is replaced by MinYAngle before any frame runs. Each default frame
        // then adds RotateSpeed: 30 + 3 × 5 = 45.
        var rotate = Place<SimpleRotate>(Vector3.zero, Quaternion.Euler(0, 80, 0), r =>
        {
            r.MinYAngle = 30;
            r.RotateSpeed = 5;
        });
        Assert.Equal(30, rotate.transform.rotation.eulerAngles.y, 3);
        Arena.Frames(3);
        Assert.Equal(45, rotate.transform.rotation.eulerAngles.y, 3);
    }

    [Fact]
    public void SimpleRotate_WaitsDelayOnce_KeepsXAndZ_PingPongTurnsFromMinYAngle()
    {
        // Only y is reset to MinYAngle. The placed x of 10 and z of 20 remain, and are compared
        // after rounding because the Euler angles come back as floats.
        var delayed = Place<SimpleRotate>(Vector3.zero, Quaternion.Euler(10, 80, 20), r =>
        {
            r.MinYAngle = 30;
            r.Delay = 1;
        });
        var angles = delayed.transform.rotation.eulerAngles;
        Assert.Equal((10, 30, 20), ((int) MathF.Round(angles.x), (int) MathF.Round(angles.y), (int) MathF.Round(angles.z)));
        // With Delay 1, three quarter-steps (0.75) leave the rotation untouched, and the fourth
        // (1.0) starts it turning.
        Arena.Frames(3, Quarter);
        Assert.Equal(angles, delayed.transform.rotation.eulerAngles);
        Arena.Frames(1, Quarter);
        Assert.NotEqual(angles, delayed.transform.rotation.eulerAngles);

        var pingPong = Place<SimpleRotate>(Vector3.zero, Quaternion.identity, r =>
        {
            r.AnimationType = SimpleRotate.AnimType.PingPong;
            r.MaxYAngle = 90;
            r.TimeToAnimate = 1;
        });
        // Starting from identity, PingPong swings between 0 and 90 over TimeToAnimate 1, so one
        // quarter-step gives 22.5. Four more reach 90, and four after that bring it back to 0.
        Arena.Frames(1, Quarter);
        Assert.Equal(22.5f, pingPong.transform.rotation.eulerAngles.y, 3);
        Arena.Frames(4, Quarter);
        Assert.Equal(90, pingPong.transform.rotation.eulerAngles.y, 3);
        Arena.Frames(4, Quarter);
        Assert.Equal(0, pingPong.transform.rotation.eulerAngles.y, 3);
    }
}
