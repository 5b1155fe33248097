/*
 * Returns the last combo row, in list order, whose combo threshold is at most the given count, or
 * null.
 */
using System.Linq;

/// <summary>
/// MasterComboDao
/// </summary>
public class MasterComboDao : BaseDao
{
  public MasterComboDao() : base()
  {
  }

  public MasterComboDto GetMasterComboDtoByActiveCombo(int combo)
  {
      return SingletonMonoBehaviourFast<GameMasterDataManager>.Instance.MasterComboDtoList.Where(masterComboDto => masterComboDto.combo <= combo).LastOrDefault();
  }
}
