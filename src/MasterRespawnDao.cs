/*
 * Queries the respawn table held by GameMasterDataManager.
 */
using UnityEngine;
using System.Linq;

public class MasterRespawnDao : BaseDao
{
    public MasterRespawnDao()
    {
    }

    public MasterRespawnDto GetMasterRespawnDtoByTotalRemoveCountAsc(int totalRemoveCount)
    {
        // Returns the first row in list order whose totalRemoveCount is at least the argument, or
        // null if none. With totals 10, 30 and 60, an argument of 25 gives the 30 row and 70 gives
        // null.
        return SingletonMonoBehaviourFast<GameMasterDataManager>.Instance.MasterRespawnDtoList.Where(masterRespawnDto => masterRespawnDto.totalRemoveCount >= totalRemoveCount).FirstOrDefault();
    }

    public float GetMinMasterRespawnDto()
    {
        // Min throws InvalidOperationException on an empty table.
        return SingletonMonoBehaviourFast<GameMasterDataManager>.Instance.MasterRespawnDtoList.Select(masterRespawnDto => masterRespawnDto.respawnScond).Min();
    }
}
