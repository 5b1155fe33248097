/*
 * Reads mission master data through the mission DAO, checks whether the user has met a mission,
 * and records the start of a mission. CheckMissionCondition chooses a user statistic by
 * missionGroupId and compares it with the mission's threshold. SetUserMissionDto inserts a user
 * mission row in the Desired state only when that mission id has no row yet.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionModel : BaseModel<MissionModel>
{
	public override void Initialize ()
	{
	}

	public List<MasterMissionDto> GetAllMissionDtoListByMissionGroup ()
	{
		return DaoFactory.GetMasterMissionDao ().GetAllMasterMissionDtoListByMissionGroup ();
	}

	public List<MasterMissionDto> GetALLMissionDtoList()
	{
		return DaoFactory.GetMasterMissionDao ().GetAllMasterMissionDtoList ();
	}

	/// <summary>
	/// ミッションの達成状態をチェック
	/// </summary>
	/// <returns><c>true</c>, if mission condition was checked, <c>false</c> otherwise.</returns>
	/// <param name="masterMissionDto">Master mission dto.</param>
	public bool CheckMissionCondition (MasterMissionDto masterMissionDto)
	{
		UserDto userDto = UserModel.Instance.GetUserDto ();

		// Each group compares one user statistic with the threshold using >=, so reaching the
		// value exactly counts. For example, a bestScore of 5000 against a conditionValue of 5000
		// returns true. A missionGroupId that matches no case returns false.
		switch (masterMissionDto.missionGroupId) {
		case (int)MissionGroupType.Play:
			if (userDto.totalPlay >= masterMissionDto.conditionValue) {
				return true;
			}
			break;
		case (int)MissionGroupType.BaseScore:
			if (userDto.bestScore >= masterMissionDto.conditionValue) {
				return true;
			}
			break;
		case (int)MissionGroupType.TotalScore:
			if (userDto.totalScore >= masterMissionDto.conditionValue) {
				return true;
			}
			break;
		case (int)MissionGroupType.BaseGameMoney:
			if (userDto.bestGameMoney >= masterMissionDto.conditionValue) {
				return true;
			}
			break;
		case (int)MissionGroupType.TotalGameMoney:
			if (userDto.totalGameMoney >= masterMissionDto.conditionValue) {
				return true;
			}
			break;
		case (int)MissionGroupType.BestCombo:
			if (userDto.bestMaxCombo >= masterMissionDto.conditionValue) {
				return true;
			}
			break;
		case (int)MissionGroupType.BestEraserBlock:
			if (userDto.bestEraserBlock >= masterMissionDto.conditionValue) {
				return true;
			}
			break;
		case (int)MissionGroupType.TotalEraserBlock:
			if (userDto.totalEraserBlock >= masterMissionDto.conditionValue) {
				return true;
			}
			break;
		// The skill groups from here on compare against conditionValue2, not conditionValue.
		case (int)MissionGroupType.TotalBombSkillCount:
			if (userDto.totalBombSkillCount >= masterMissionDto.conditionValue2) {
				return true;
			}
			break;
		case (int)MissionGroupType.TotalBombSkillEraserBlockCount:
			if (userDto.totalBombSkillEraserBlockCount >= masterMissionDto.conditionValue2) {
				return true;
			}
			break;
		case (int)MissionGroupType.TotalColorChangeSkillCount:
			if (userDto.totalColorChangeSkillCount >= masterMissionDto.conditionValue2) {
				return true;
			}
			break;
		case (int)MissionGroupType.TotalBigBlockSkillCount:
			if (userDto.totalBigBlockSkillCount >= masterMissionDto.conditionValue2) {
				return true;
			}
			break;
		case (int)MissionGroupType.TotalDeleteLineSkillCount:
			if (userDto.totalDeleteLineSkillCount >= masterMissionDto.conditionValue2) {
				return true;
			}
			break;
		case (int)MissionGroupType.TotalDeleteLineSkillEraserBlockCount:
			if (userDto.totalDeleteLineSkillEraserBlockCount >= masterMissionDto.conditionValue2) {
				return true;
			}
			break;
		case (int)MissionGroupType.TotalRainbowBlockSkillCount:
			if (userDto.totalRainbowBlockSkillCount >= masterMissionDto.conditionValue2) {
				return true;
			}
			break;
		}

		return false;
	}
	public MasterMissionDto GetMasterMissionDtoById (int missionId)
	{
		return DaoFactory.GetMasterMissionDao ().GetMasterMissionDtoById (missionId);
	}


	/// <summary>
	/// ミッション挑戦を開始する
	/// </summary>
	public void SetUserMissionDto (int missionId)
	{
		// An existing row means the mission is already in progress, so repeated calls insert no
		// duplicate and leave its state unchanged.
		UserMissionDto userMissionDto = DaoFactory.GetUserMissionrDao ().GetUserMissionDtoByMissionId (missionId);

		//ミッション中
		if (null != userMissionDto) {
			return;
		}
		//ミッション開始
		DaoFactory.GetUserMissionrDao ().InsertUserMissionDto (missionId, (int)MissionState.Desired);
	}
}
