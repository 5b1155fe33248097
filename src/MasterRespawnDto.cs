/*
 * Holds one respawn row. MasterRespawnDao matches against its totalRemoveCount thresholds and
 * takes the minimum of its respawnScond values.
 */
using UnityEngine;

public class MasterRespawnDto : ScriptableObject {
	// マスターID
	public int id;

	// 出現名
	public string respawnName;

	// WAVE
	public float respawnScond;

	// 累積復活個数（次のWAVEになる個数
	public int totalRemoveCount;
	
	public MasterRespawnDto()
    {

	}

    public void Initialize(RespawnEntity.Param p)
	{
		this.id = p.id;
		this.respawnName = p.respawnName;
		this.respawnScond = p.respawnScond;
		this.totalRemoveCount = p.totalRemoveCount;
	}
}
