/*
 * Hands out data access objects through static methods. Each call builds a fresh instance and
 * nothing is cached, so callers can hold or drop them freely.
 */
using UnityEngine;

public class DaoFactory
{

    /// <summary>
    /// The constructor is empty, and the getters are static, so no DaoFactory object is needed.
    /// </summary>
    public DaoFactory()
    {
    }

    public static MasterCharacterDao GetMasterCharacterDao()
    {
        return new MasterCharacterDao();
    }

    public static MasterCharacterSkillDao GetMasterCharacterSkillDao()
    {
        return new MasterCharacterSkillDao();
    }

    public static MasterMissionDao GetMasterMissionDao()
    {
        return new MasterMissionDao();
    }

    public static MasterRespawnDao GetMasterRespawnDao()
    {
        return new MasterRespawnDao();
    }

    public static UserCharacterDao GetUserCharacterDao()
    {
        return new UserCharacterDao();
    }

    public static UserMissionDao GetUserMissionrDao()
    {
        return new UserMissionDao();
    }

    public static MasterComboDao GetMasterComboDao()
    {
        return new MasterComboDao();
    }
}
