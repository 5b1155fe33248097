/*
 * Holds one skill row from the master table. Initialize copies p.name into skillName and the other
 * values field for field.
 */
using UnityEngine;

public class MasterCharacterSkillDto : ScriptableObject
{
    public int id;
    public string skillName;
    public string description;
    public string resourceName;
    public MasterCharacterSkillDto()
    {
    }

    public void Initialize(CharacterSkillEntity.Param p)
    {
        this.id = p.id;
        this.skillName = p.name;
        this.description = p.description;
        this.resourceName = p.resourceName;
    }
}
