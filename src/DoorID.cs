/// <summary>
/// The four sides where a door can sit, listed clockwise from the top.
/// </summary>
public enum DoorID
{
  DoorTop,
  DoorRight,
  DoorBottom,
  DoorLeft,
}
