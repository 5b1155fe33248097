/*
 * Finds a character skill row by id in the master data; when ids repeat the last row wins, and
 * null is returned when none matches.
 */
using System.Linq;

/// <summary>
/// MasterCharacterSkillDao
/// </summary>
public class MasterCharacterSkillDao : BaseDao
{
  public MasterCharacterSkillDao() : base()
  {
  }

  public MasterCharacterSkillDto GetMasterCharacterSkillDtoById(int id)
  {
      return SingletonMonoBehaviourFast<GameMasterDataManager>.Instance.MasterCharacterSkillDtoList.Where(masterCharacterSkillDto => masterCharacterSkillDto.id == id).LastOrDefault();
  }
}
