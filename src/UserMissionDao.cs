/*
 * Reads and appends the player's mission records held by GameUserDataManager.
 */
using UnityEngine;
using System.Linq;

public class UserMissionDao : BaseDao
{

    public UserMissionDao()
    {

    }

    public UserMissionDto GetUserMissionDtoByMissionId(int missionId)
    {
        // Returns the first record with this missionId, or null when there is none.
        return SingletonMonoBehaviourFast<GameUserDataManager>.Instance.UserMissionDtoList.Where(userMissionDto => userMissionDto.missionId == missionId).FirstOrDefault();
    }

    /// <summary>
    /// Appends without checking for an existing record, so a repeated ID adds a second entry and
    /// lookups keep returning the earlier one. The whole list is saved right away.
    /// </summary>
    public void InsertUserMissionDto(int missionId, int status)
    {
        UserMissionDto userMissionDto = new UserMissionDto();
        userMissionDto.missionId = missionId;
        userMissionDto.status = status;
        // Reading the property loads the list first, so SaveUserMissionDtoList below works on the
        // loaded list.
        SingletonMonoBehaviourFast<GameUserDataManager>.Instance.UserMissionDtoList.Add(userMissionDto);
        SingletonMonoBehaviourFast<GameUserDataManager>.Instance.SaveUserMissionDtoList();

    }
}
