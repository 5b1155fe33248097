/*
 * Builds the list of missions to show from the master missions and the player's mission records.
 * GetAllMasterMissionDtoListByMissionGroup first writes each player's status onto the shared
 * master rows, then groups the rows by missionGroupId. A first pass adds, for each group, the
 * pending mission with the lowest orderNumber. A second pass adds the group's highest-ordered
 * mission when the player's record for it is already received. First-pass entries come first, and
 * one group can appear in both passes.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

/// <summary>
/// MasterMissionDao
/// </summary>
public class MasterMissionDao : BaseDao
{
  public MasterMissionDao() : base()
  {
  }

  /// <summary>
  /// StatusかつMissionGroupIdを考慮して取得する
  /// </summary>
  /// <returns>The all master mission dto list by mission group.</returns>
  public List<MasterMissionDto> GetAllMasterMissionDtoListByMissionGroup ()
  {
    // 返却用リスト
    List<MasterMissionDto> masterMissionDtos = new List<MasterMissionDto>();

    // 前提条件にマスターデータを更新する
    foreach (var masterMissionDto in SingletonMonoBehaviourFast<GameMasterDataManager>.Instance.MasterMissionDtoList)
    {
      // When several records exist for one mission, the first one's status is used.
      UserMissionDto userMissionDto = SingletonMonoBehaviourFast<GameUserDataManager>.Instance.UserMissionDtoList
        .Where(um =>
          um.missionId == masterMissionDto.id
        ).FirstOrDefault();

      // ユーザーマスタが存在しない場合はLockにする
      if (userMissionDto == null)
      {
        masterMissionDto.status = Common.MISSION_STATUS_NOT_ACHIEVED;
        continue;
      }

      masterMissionDto.status = userMissionDto.status;
    }

    // MissionGroupId毎に分ける
    var groupByMissionGroupIdList = SingletonMonoBehaviourFast<GameMasterDataManager>.Instance.MasterMissionDtoList
     .GroupBy(masterMissionDto => masterMissionDto.missionGroupId);

    // ステータスがLockとAvailableを抽出して、OrderNumber昇順で【最初】の Dto だけ返却用リストにadd
    foreach (var groupByMissionGroupId in groupByMissionGroupIdList)
    {
      // Pending here means status ACHIEVEMENT or NOT_ACHIEVED; a group with no such mission adds
      // nothing in this pass.
      MasterMissionDto targetMissionDto = groupByMissionGroupId
      .Where(masterMissionDto =>
        masterMissionDto.status == Common.MISSION_STATUS_ACHIEVEMENT
        || masterMissionDto.status == Common.MISSION_STATUS_NOT_ACHIEVED
      )
      .OrderBy(masterMissionDto => masterMissionDto.orderNumber)
      .FirstOrDefault();

      if (null == targetMissionDto)
      {
        continue;
      }

      masterMissionDtos.Add(targetMissionDto);
    }

      // ステータスがClearを抽出して、OrderNumber降順で【最初】の Dto だけ返却用リストにadd
      foreach (var groupByMissionGroupId in groupByMissionGroupIdList)
    {
      // Every group produced by GroupBy has at least one row, so this result is never null.
      MasterMissionDto targetMissionDto = groupByMissionGroupId
      .OrderByDescending(masterMissionDto =>
        masterMissionDto.orderNumber
      )
      .FirstOrDefault();

      // The status is checked on the player's record from UserModel, not on the status written
      // onto the master row above.
      UserMissionDto userMissionDto = BaseModel<UserModel>.Instance.GetUserMissionDtoByMissionId(targetMissionDto.id);

      if (null == userMissionDto || Common.MISSION_STATUS_ALREADY_RECEIVED != userMissionDto.status)
      {
        continue;
      }

      masterMissionDtos.Add(targetMissionDto);
    }

    return masterMissionDtos;
  }

  /// <summary>
  /// Gets all master mission dto list.
  /// </summary>
  /// <returns>The all master mission dto list.</returns>
  public List<MasterMissionDto> GetAllMasterMissionDtoList ()
  {
    return SingletonMonoBehaviourFast<GameMasterDataManager>.Instance.MasterMissionDtoList;
  }

  /// <summary>
  /// Gets the master mission dto by identifier.
  /// </summary>
  /// <returns>The master mission dto by identifier.</returns>
  /// <param name="id">Identifier.</param>
  public MasterMissionDto GetMasterMissionDtoById (int id)
  {
    // Returns the first match by id, or null when there is none.
    return SingletonMonoBehaviourFast<GameMasterDataManager>.Instance.MasterMissionDtoList.Where(masterMissionDto => masterMissionDto.id == id).FirstOrDefault();
  }
}
