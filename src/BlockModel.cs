/// <summary>
/// Looks up the respawn interval for a total remove count in the respawn master table, and returns
/// the value from GetMinMasterRespawnDto when no row matches.
/// </summary>
public class BlockModel : BaseModel<BlockModel>
{
	public override void Initialize()
	{
	}
		
	/**
	 *リスポーン時間を取得
	 */
	public float GetIntervalRespawnScond (int totalRemoveCount)
	{
		MasterRespawnDto masterRespawnDto = 
			DaoFactory.GetMasterRespawnDao().GetMasterRespawnDtoByTotalRemoveCountAsc (totalRemoveCount);
		if (null == masterRespawnDto) {
			LogUtil.Log ("minmum");
			return DaoFactory.GetMasterRespawnDao ().GetMinMasterRespawnDto ();
		}
		return masterRespawnDto.respawnScond;
	}
}
