/// <summary>
/// Status of a mission as the mission code reads it: 1 not met, 2 met and claimable, 3 received.
/// </summary>
public enum MissionState
{
	Lock = 1,
	Available = 2,
	Desired = 3,
}
