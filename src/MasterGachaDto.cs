/*
 * Holds one gacha row pairing a character ID with an integer rate, copied unchanged by Initialize.
 */
using UnityEngine;

public class MasterGachaDto : ScriptableObject
{
    public int id;
    public int characterId;
    public int rate;

    public MasterGachaDto()
    {
    }

    public void Initialize(GachaEntity.Param p)
    {
        this.id = p.id;
        this.characterId = p.characterId;
        this.rate = p.rate;
    }
}
