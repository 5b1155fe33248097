/*
 * Wraps the user mission list so it is serialized and saved as one value.
 */
using UnityEngine;
using System.Collections.Generic;

public class SaveUserMission
{

    public List<UserMissionDto> userMissionDtoList;
}
