/*
 * Holds one mission row from the master table, filled from a MissionEntity row by Initialize.
 */
using UnityEngine;

public class MasterMissionDto : ScriptableObject
{
    // マスターユニークＩＤ
    public int id;

    // 指令ID
    public int missionGroupId;

    // 表示順
    public int orderNumber;
    
    //指令タイトル
    public string missionName;
    
    //指令内容
    public string description;

    // 報酬アイテム種別ID
    public int givingItemTypeId;

    // 報酬アイテムID
    public int givingItemId;

    // 報酬アイテム数量
    public int amount;

    // 指令開始までで使用する条件値
    public int conditionValue;

    // 指令終了までで使用する条件値
    public int conditionValue2;

    // 完了条件文言
    public string givingItemDescription;

    // 有効判定用
    public int activeValue;

    /// <summary>
    /// Starts at 9999, and Initialize never sets it, so it keeps that value until other code
    /// assigns one.
    /// </summary>
    public int status = 9999;

    public MasterMissionDto()
    {
    }

    /// <summary>
    /// Copies eleven values from the row; activeValue and status are left out and keep their
    /// defaults of 0 and 9999.
    /// </summary>
    public void Initialize(MissionEntity.Param p)
    {
        this.id = p.id;
        this.missionGroupId = p.missionGroupId;
        this.orderNumber = p.orderNumber;
        this.missionName = p.missionName;
        this.description = p.description;
        this.givingItemTypeId = p.givingItemTypeId;
        this.givingItemId = p.givingItemId;
        this.amount = p.amount;
        this.conditionValue = p.conditionValue;
        this.conditionValue2 = p.conditionValue2;
        this.givingItemDescription = p.givingItemDescription;
    }
}
