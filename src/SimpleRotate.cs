/*
 * Rotates an object each physics step after an optional delay, either spinning about an axis or
 * swinging its Y angle between two limits. Awake sets the Y angle to MinYAngle and keeps x and z.
 */
using UnityEngine;

public class SimpleRotate : MonoBehaviour
{
  public enum AnimType
  {
    Loop,
    PingPong
  }

  public float RotateSpeed = 5f;
  public Vector3 AxisVector3 = Vector3.up;

  public AnimType AnimationType;
  public float TimeToAnimate;

  private bool _direction = true;

  private float _elapsedTimeWaiting;
  private float _elapsedTimeAnimating;

  public float Delay;
  public float MinYAngle;
  public float MaxYAngle;

  void Awake()
  {
    transform.rotation = Quaternion.Euler(
      transform.rotation.eulerAngles.x,
      MinYAngle,
      transform.rotation.eulerAngles.z
    );
  }

  public void FixedUpdate()
  {
    // The wait is counted only once, and rotation begins on the same step the delay runs out.
    if (Delay > 0f)
    {
      if (_elapsedTimeWaiting < Delay)
      {
        _elapsedTimeWaiting += Time.deltaTime;
        if (_elapsedTimeWaiting < Delay)
        {
          return;
        }
      }
    }

    if (AnimationType == AnimType.Loop)
    {
      // No deltaTime is applied, so RotateSpeed is degrees per physics step.
      transform.Rotate(AxisVector3, RotateSpeed);
    }
    else
    {
      if (AnimationType == AnimType.PingPong)
      {
        _elapsedTimeAnimating += Time.deltaTime;
        float yAngle = _direction
          ? Mathf.Lerp(MinYAngle, MaxYAngle, _elapsedTimeAnimating / TimeToAnimate)
          : Mathf.Lerp(MaxYAngle, MinYAngle, _elapsedTimeAnimating / TimeToAnimate);
        // This writes zero for x and z, discarding the x and z that Awake kept.
        transform.rotation = Quaternion.Euler(0, yAngle, 0);
        // With TimeToAnimate 2, Min 0 and Max 90, the angle is 45 after 1 s; just past 2 s, it
        // flips and swings back from 90.
        if (_elapsedTimeAnimating > TimeToAnimate)
        {
          _direction = !_direction;
          _elapsedTimeAnimating = 0f;
        }
      }
    }
  }
}
