/// <summary>
/// Identifies one of four players, numbered one through four.
/// </summary>
public enum PlayerID
{
  Player1,
  Player2,
  Player3,
  Player4
}
