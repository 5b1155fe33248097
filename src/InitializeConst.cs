using UnityEngine;

public class InitializeConst {
  /// <summary>
  /// Equals the 10000 coins GachaController deducts for each draw.
  /// </summary>
  public const int gameMoney = 10000;
  public const int characterId = 1;
}
