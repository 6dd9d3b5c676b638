/*
 * Moves an object's local position over AnimationTime seconds toward a target, on both axes or on
 * x or y alone. LateUpdate advances a timer and interpolates from the leg's start toward its
 * target. Once the time passes, StartNewCycle either disables the component or, for ping-pong,
 * swaps the target between the two configured positions, starting from wherever the object now is.
 */
using UnityEngine;

public class SimpleMovePosition : MonoBehaviour
{
  public enum AnimType
  {
    None,
    Loop,
    PingPong
  }

  public Vector2 AnimationAxis;

  public AnimType AnimationType;
  public float AnimationTime = 1f;

  public Vector2 StartLocalPosition;
  public Vector2 TargetLocalPosition;

  private Vector2 _startPos;
  private Vector2 _targetPos;
  private float _elapsedTime;
  private bool _pingPongDirection;

  void Awake()
  {
    // The first leg starts from the object's position in the scene, not from StartLocalPosition.
    _startPos = transform.localPosition;
    _targetPos = TargetLocalPosition;
  }

  void LateUpdate()
  {
    _elapsedTime += Time.deltaTime;
    if (_elapsedTime > AnimationTime)
    {
      // Resetting the timer and returning means this frame does no interpolation.
      _elapsedTime = 0f;
      StartNewCycle();
      return;
    }

    // Only exact matches on (1,1), (1,0) or (0,1) move the object; any other axis leaves it still.
    if (AnimationAxis == Vector2.one)
    {
      transform.localPosition = Vector3.Lerp(_startPos, _targetPos, _elapsedTime / AnimationTime);
    }
    else if (AnimationAxis == Vector2.right)
    {
      float t = _elapsedTime / AnimationTime;
      float x = Mathf.Lerp(_startPos.x, _targetPos.x, t);
      // y is left as it is, so only x moves.
      float y = transform.localPosition.y;
      transform.localPosition = new Vector2(x, y);
    }
    else if (AnimationAxis == Vector2.up)
    {
      float t = _elapsedTime / AnimationTime;
      float x = transform.localPosition.x;
      float y = Mathf.Lerp(_startPos.y, _targetPos.y, t);
      transform.localPosition = new Vector2(x, y);
    }
  }

  void StartNewCycle()
  {
    if (AnimationType == AnimType.None)
    {
      enabled = false;
    }
    else if (AnimationType == AnimType.Loop)
    {
      Debug.LogFormat("TODO Loop on {0}", name);
    }
    else if (AnimationType == AnimType.PingPong)
    {
      _startPos = transform.localPosition;
      // Because the flag starts false, the first flip sends the object toward StartLocalPosition,
      // and the next one sends it back toward TargetLocalPosition.
      _pingPongDirection = !_pingPongDirection;
      if (_pingPongDirection)
      {
        _targetPos = StartLocalPosition;
      }
      else
      {
        _targetPos = TargetLocalPosition;
      }
    }
  }
}
