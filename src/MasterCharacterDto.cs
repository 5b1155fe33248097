/*
 * Holds one character row from the master table as a ScriptableObject. GameMasterDataManager fills
 * it through Initialize from a CharacterEntity.Param, and other code reads its public fields.
 */
using UnityEngine;

public class MasterCharacterDto : ScriptableObject
{
    // マスターID
    public int id;

    // キャラクター名
    public string characterName;

    // レアリティ
    public int rarityId;

    // ボーナス倍率
    public float bonusScore;

    // スキルID
    public int skillId;

    // スキル倍率
    public float skillValue;

    // スキル倍率
    public float skillValue2;

    // 基礎点
    public float baseScore;

    // 継続ボーナスコイン
    public float baseCoin;

    // 説明
    public string description;

    // プレハブ名
    public string prefabName;

    // 大サイズのファイルパス
    public string largeSizeFilePath;

    // 中サイズのファイルパス
    public string middleSizeFilePath;

    // 表示順
    public int sortNumber;

    // スキルポイント
    public int skillGaugeValue;

    /// <summary>
    /// Empty constructor; GameMasterDataManager creates instances with
    /// ScriptableObject.CreateInstance and then fills them through Initialize.
    /// </summary>
    public MasterCharacterDto()
    {
    }

    /// <summary>
    /// Copies every value from the row one to one; characterName is the only renamed member and is
    /// taken from p.name. Nothing is checked, so values reach callers exactly as the Param holds
    /// them.
    /// </summary>
    public void Initialize(CharacterEntity.Param p)
    {
        this.id = p.id;
        this.characterName = p.name;
        this.rarityId = p.rarityId;
        this.bonusScore = p.bonusScore;
        this.skillId = p.skillId;
        this.skillValue = p.skillValue;
        this.skillValue2 = p.skillValue2;
        this.baseScore = p.baseScore;
        this.baseCoin = p.baseCoin;
        this.description = p.description;
        this.prefabName = p.prefabName;
        this.largeSizeFilePath = p.largeSizeFilePath;
        this.middleSizeFilePath = p.middleSizeFilePath;
        this.sortNumber = p.sortNumber;
        this.skillGaugeValue = p.skillGaugeValue;
    }
}
