/*
 * Holds one mission record: the mission's ID and an integer status.
 */
using UnityEngine;

public class UserMissionDto
{
    public int missionId;

    public int status;

    public UserMissionDto()
    {

    }
}
