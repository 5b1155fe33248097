/*
 * Reads character rows from the master data list held by GameMasterDataManager, either by id, by a
 * sort-number bound, or as the whole list. The lookups return null when no row matches.
 */
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// MasterCharacterDao
/// </summary>
public class MasterCharacterDao : BaseDao
{
  public MasterCharacterDao() : base()
  {
  }

  public MasterCharacterDto GetMasterCharacterDtoById (int id)
  {
    return SingletonMonoBehaviourFast<GameMasterDataManager>.Instance.MasterCharacterDtoList.Where(masterCharacterDto => masterCharacterDto.id == id).LastOrDefault();
  }

  public MasterCharacterDto GetMasterCharacterDtoBySortNumberAscFirstRow (int sortNumber)
  {
    // The first match in list order is returned, so it is the smallest sortNumber at or above the
    // argument only when the list is ascending: with rows 1, 3, 5, an argument of 2 returns 3.
    return SingletonMonoBehaviourFast<GameMasterDataManager>.Instance.MasterCharacterDtoList.Where(masterCharacterDto => masterCharacterDto.sortNumber >= sortNumber).FirstOrDefault();
  }
  public MasterCharacterDto GetMasterCharacterDtoBySortNumberDescLastRow (int sortNumber)
  {
    // The last match in list order is returned: with rows 1, 3, 5, an argument of 4 returns 3.
    return SingletonMonoBehaviourFast<GameMasterDataManager>.Instance.MasterCharacterDtoList.Where(masterCharacterDto => masterCharacterDto.sortNumber <= sortNumber).LastOrDefault();
  }


  public List<MasterCharacterDto> GetAllMasterCharacterDtoList ()
  {
    return SingletonMonoBehaviourFast<GameMasterDataManager>.Instance.MasterCharacterDtoList;
  }
}
