/// <summary>
/// Status of a mission as the mission code reads it: 3 is received.
/// </summary>
public enum MissionState
{
	Desired = 3,
}
