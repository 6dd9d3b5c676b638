/// <summary>
/// Sixteen ruin pickups, four numbered per colour, then four direction pickups.
/// </summary>
public enum PickupID
{
  RuinBlue1,
  RuinBlue2,
  RuinBlue3,
  RuinBlue4,
  RuinPurple1,
  RuinPurple2,
  RuinPurple3,
  RuinPurple4,
  RuinYellow1,
  RuinYellow2,
  RuinYellow3,
  RuinYellow4,
  RuinRed1,
  RuinRed2,
  RuinRed3,
  RuinRed4,
  Up,
  Down,
  Left,
  Right
}
