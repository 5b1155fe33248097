using UnityEngine;

public class InitializeConst {
  /// <summary>
  /// The coins a new player starts with.
  /// </summary>
  public const int gameMoney = 10000;
  public const int characterId = 1;
}
