/// <summary>
/// Mission groups; the values are the missionGroupId of the Mission sheet.
/// </summary>
public enum MissionGroupType
{
	Play = 1,
	BaseScore = 2,
	TotalScore = 3,
	BaseGameMoney = 4,
	TotalGameMoney = 5,
	BestCombo = 6,
	BestEraserBlock = 7,
	TotalEraserBlock = 8,
	TotalBombSkillCount = 9,
	TotalBombSkillEraserBlockCount = 10,
	TotalColorChangeSkillCount = 11,
	TotalBigBlockSkillCount = 12,
	TotalDeleteLineSkillCount = 13,
	TotalDeleteLineSkillEraserBlockCount = 14,
	TotalRainbowBlockSkillCount = 15,
}
