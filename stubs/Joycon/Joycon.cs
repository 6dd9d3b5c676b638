// Stand-in for the Joy-Con library, written for this project: no device is read. The caller sets the
// stick and presses the buttons.
using System.Collections.Generic;
using UnityEngine;

public class Joycon
{
    public enum Button
    {
        DPAD_DOWN,
        DPAD_RIGHT,
        DPAD_LEFT,
        DPAD_UP
    }

    public bool isLeft;

    private readonly float[] _stick = new float[2];
    private readonly Dictionary<Button, int> _pressFrames = new Dictionary<Button, int>();

    public Joycon(bool isLeft)
    {
        this.isLeft = isLeft;
    }

    public float[] GetStick() => _stick;

    /// <summary>
    /// True only in the frame after the press.
    /// </summary>
    public bool GetButtonDown(Button button) =>
        _pressFrames.TryGetValue(button, out var frame) && frame == Time.frameCount;

    public void SetRumble(float lowFreq, float highFreq, float amp, int time)
    {
        Debug.LogFormat("Rumble on the {0} Joy-Con: {1} Hz and {2} Hz, amplitude {3}, {4} ms",
            isLeft ? "left" : "right", lowFreq, highFreq, amp, time);
    }

    public void SetStick(float x, float y)
    {
        _stick[0] = x;
        _stick[1] = y;
    }

    public void Press(Button button)
    {
        _pressFrames[button] = Time.frameCount + 1;
    }
}
