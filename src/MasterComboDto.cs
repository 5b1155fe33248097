/*
 * Holds one combo row from the master table. Initialize copies id, comboName, combo and
 * maxInterVal from the ComboEntity row unchanged.
 */
using UnityEngine;

public class MasterComboDto : ScriptableObject
{
    public int id;
    public string comboName;
    public int combo;
    public float maxInterVal;
    public MasterComboDto()
    {

    }

    public void Initialize(ComboEntity.Param p)
    {
        this.id = p.id;
        this.comboName = p.comboName;
        this.combo = p.combo;
        this.maxInterVal = p.maxInterVal;
    }
}
